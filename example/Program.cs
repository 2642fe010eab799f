/*
 * Builds a five-row sales table in memory and feeds it to two separate generators. The first
 * writes a table report grouped by Region, with per-group and overall Amount totals, then binds it
 * to a WinForms viewer and exports it. The second writes a column chart of summed Amount per
 * Region. Each generator is configured completely before its generate call, and the paths of the
 * written files are printed.
 */
using System;
using System.Data;
using System.IO;
using RdlcRptGen;

namespace Example
{
	// Writes a grouped sales report, its PDF and a chart into the folder given
	class Program
	{
		static void Main(string[] args)
		{
			// The output folder is required as the first argument; running with none throws
			// IndexOutOfRangeException.
			string OutDir = args[0];
			Directory.CreateDirectory(OutDir);
			
			DataTable Sales = new DataTable("Sales");
			Sales.Columns.Add("Region", typeof(string));
			Sales.Columns.Add("Sales Rep", typeof(string));
			Sales.Columns.Add("Sold", typeof(DateTime));
			Sales.Columns.Add("Amount", typeof(decimal));
			Sales.Rows.Add("North", "Ann Lee", new DateTime(2026, 1, 5), 1200.50m);
			Sales.Rows.Add("South", "Bo Chan", new DateTime(2026, 1, 9), 830.00m);
			Sales.Rows.Add("North", "Cy Diaz", new DateTime(2026, 2, 2), 415.25m);
			Sales.Rows.Add("East", "Di Egan", new DateTime(2026, 2, 14), 990.75m);
			Sales.Rows.Add("South", "Bo Chan", new DateTime(2026, 3, 1), 310.00m);
			
			// Table report grouped by Region, with totals, shown in the viewer and exported to PDF
			RdlcGenClass Report = new RdlcGenClass(Sales);
			// The trailing true makes Region the grouping column, so it moves to the row header
			// instead of the detail columns.
			Report.AddReportColumns("Region", "1in", "Region", "Left", null, true);
			Report.AddReportColumns("Sales Rep", "1.5in", "Sales Rep", "Left", null);
			Report.AddReportColumns("Sold", "1in", "Sold", "Center", null);
			Report.AddReportColumns("Amount", "1in", "Amount", "Right", null);
			Report.AddGroupTotalFields("Amount");
			Report.AddReportTotalFields("Amount");
			Report.ReportHeader = "Sales by Region";
			Report.ReportFooter = "Sales report";
			Report.FontFamily = "Arial";
			Report.FontSize = 10;
			Report.HeaderFontSize = 14;
			string RdlcFile = Path.Combine(OutDir, "sales.rdlc");
			Report.GenerateRdl(RdlcFile);
			// Comes after GenerateRdl so the viewer loads the definition just written; false skips
			// printing and true exports a PDF beside the .rdlc file.
			Report.ShowReport(new Microsoft.Reporting.WinForms.ReportViewer(), false, true);
			Console.WriteLine(RdlcFile);
			Console.WriteLine(Report.PdfName);
			
			// Column chart of the Amount sum by Region
			RdlcGenClass Chart = new RdlcGenClass(Sales);
			Chart.AddChartTypeAndGrouping("Column", "Region");
			Chart.AddChartDataPoint("Amount", "Sum");
			Chart.AddChartTitle("Sales by Region");
			Chart.ChartLables(true, "Region", "Amount");
			string ChartFile = Path.Combine(OutDir, "chart.rdlc");
			Chart.GenerateChartRdlc(ChartFile);
			Console.WriteLine(ChartFile);
		}
	}
}
