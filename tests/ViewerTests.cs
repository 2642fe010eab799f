/*
 * Checks how the generator hands reports and charts to the WinForms and WebForms viewers. It
 * covers the definition loaded, the table bound as data source DummyDataSet, viewer switches
 * copied from generator properties, exported files and page settings.
 */
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;
using WinForms = Microsoft.Reporting.WinForms;
using WebForms = Microsoft.Reporting.WebForms;

namespace RdlcRptGen.Tests
{
	public class ViewerTests
	{
		static readonly XNamespace Ns = Rdl.Ns;
		
		[Fact]
		public void ShowReportBindsAndExportsToTheWinFormsViewer()
		{
			DataTable table = Rdl.Table();
			RdlcGenClass gen = new RdlcGenClass(table);
			gen.AddReportColumns("Region");
			gen.ReportHeader = "Sales";
			gen.ShowPrintButton = false;
			gen.PrintToExcel = true;
			string path = Rdl.TempPath("show.rdlc");
			gen.GenerateRdl(path);
			WinForms.ReportViewer viewer = new WinForms.ReportViewer();
			// Second argument false skips printing; third argument true exports a PDF, and with
			// PrintToExcel also an XLS, next to the .rdlc with its extension changed.
			gen.ShowReport(viewer, false, true);
			
			// The viewer receives definition bytes identical to the written file and loads them
			// from a stream, so ReportPath stays empty.
			Assert.Equal(XDocument.Load(path).ToString(), Rdl.Load(viewer.LocalReport.Definition).ToString());
			Assert.Equal("", viewer.LocalReport.ReportPath);
			WinForms.ReportDataSource source = viewer.LocalReport.DataSources.Single();
			Assert.Equal("DummyDataSet", source.Name);
			// The bound value is the caller's table itself, not a copy.
			Assert.Same(table, source.Value);
			Assert.True(viewer.ShowExportButton);
			Assert.False(viewer.ShowPrintButton);
			// DisplayName takes ReportHeader's text.
			Assert.Equal("Sales", viewer.LocalReport.DisplayName);
			Assert.True(File.Exists(Path.ChangeExtension(path, ".pdf")));
			Assert.True(File.Exists(Path.ChangeExtension(path, ".xls")));
		}
		
		[Fact]
		public void ShowReportBindsToTheWebFormsViewer()
		{
			RdlcGenClass gen = new RdlcGenClass(Rdl.Table());
			gen.AddReportColumns("Region");
			gen.ShowExportControls = false;
			gen.AsyncRendering = false;
			WebForms.ReportViewer viewer = new WebForms.ReportViewer();
			// Called without GenerateRdl, so ShowReport builds the definition itself; the viewer
			// still lists the chosen Region field.
			gen.ShowReport(viewer);
			
			Assert.Equal(new[] { "Region" }, Rdl.Names(Rdl.Load(viewer.LocalReport.Definition), "Field"));
			Assert.Equal("DummyDataSet", viewer.LocalReport.DataSources.Single().Name);
			Assert.False(viewer.ShowExportControls);
			Assert.False(viewer.AsyncRendering);
		}
		
		[Fact]
		public void ConstructorWithViewerBindsEveryColumnAtOnce()
		{
			DataTable table = Rdl.Table();
			WinForms.ReportViewer viewer = new WinForms.ReportViewer();
			// This constructor generates and binds in one step, with every column and the given
			// header, needing no other call.
			new RdlcGenClass(table, viewer, "Header");
			
			XDocument x = Rdl.Load(viewer.LocalReport.Definition);
			Assert.Equal(new[] { "Id", "Region", "Sales_Rep", "Unit_Price", "Qty", "Sold" }, Rdl.Names(x, "Field"));
			Assert.Equal(6, x.Descendants(Ns + "TablixColumn").Count());
			Assert.Equal("Header", Rdl.Run(x, "txtHeaderReminder", "Value"));
			Assert.Same(table, viewer.LocalReport.DataSources.Single(s => s.Name == "DummyDataSet").Value);
		}
		
		[Fact]
		public void ShowChartBindsTheChart()
		{
			RdlcGenClass gen = new RdlcGenClass(Rdl.Table());
			gen.AddChartTypeAndGrouping("Column", "Region");
			gen.AddChartDataPoint("Qty");
			WinForms.ReportViewer viewer = new WinForms.ReportViewer();
			// ShowChart loads the chart definition under the same data-source name that table
			// reports use.
			gen.ShowChart(viewer);
			
			XDocument x = Rdl.Load(viewer.LocalReport.Definition);
			Assert.Equal("=Sum(Fields!Qty.Value)", Rdl.Values(x.Descendants(Ns + "Chart").Single(), "Y").Single());
			Assert.Equal("DummyDataSet", viewer.LocalReport.DataSources.Single().Name);
		}
		
		[Fact]
		public void PageSettingsReachBothViewers()
		{
			RdlcGenClass gen = new RdlcGenClass(Rdl.Table());
			gen.PageSettings = new PageSettings();
			gen.PaperSize = PaperKind.A4;
			gen.LandScape = false;
			WinForms.ReportViewer winViewer = new WinForms.ReportViewer();
			WebForms.ReportViewer webViewer = new WebForms.ReportViewer();
			// One generator's PaperSize and LandScape reach both viewer kinds through their
			// SetPageSettings.
			gen.SetPageSettings(winViewer);
			gen.SetPageSettings(webViewer);
			
			foreach (PageSettings settings in new[] { winViewer.PageSettings, webViewer.PageSettings }) {
				Assert.Equal(PaperKind.A4, settings.PaperSize.Kind);
				Assert.False(settings.Landscape);
			}
		}
	}
}
