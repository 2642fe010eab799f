/*
 * Writes table reports from the shared sales table and loads each .rdlc as XML to check fields,
 * column widths, textbox values, formats, styling, grouping, totals, drill-through links and
 * markup. Textboxes are found by generated names: txHeader_ plus the field name for column
 * headers, tx plus it for detail cells, and txGrpFooter_ and txFooter_ for group and report
 * totals. Spaces in column names become underscores in these names.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace RdlcRptGen.Tests
{
	public class TableTests
	{
		static readonly XNamespace Ns = Rdl.Ns;
		
		[Fact]
		public void ChosenColumnsWithHeaderAndFooter()
		{
			RdlcGenClass gen = new RdlcGenClass(Rdl.Table());
			// Arguments are column, width, header text, alignment and format; a null format leaves
			// the default for the column type.
			gen.AddReportColumns("Region", "1.5in", "Area", "Left", null);
			gen.AddReportColumns("Unit Price", "1in", "Price", "Right", "#,0.000");
			gen.ReportHeader = "Sales";
			gen.ReportFooter = "Confidential";
			gen.FontFamily = "Tahoma";
			gen.FontSize = 9;
			gen.FillColor = "LightGrey";
			string path = Rdl.TempPath("table.rdlc");
			gen.GenerateRdl(path);
			
			XDocument x = XDocument.Load(path);
			Assert.Equal(new[] { "Region", "Unit_Price" }, Rdl.Names(x, "Field"));
			Assert.Equal(new[] { "Region", "Unit Price" }, Rdl.Values(x, "DataField"));
			Assert.Equal(new[] { "1.5in", "1in" }, x.Descendants(Ns + "TablixColumn").Select(c => c.Element(Ns + "Width").Value));
			Assert.Equal("Area", Rdl.Run(x, "txHeader_Region", "Value"));
			Assert.Equal("Price", Rdl.Run(x, "txHeader_Unit_Price", "Value"));
			Assert.Equal("=Fields!Unit_Price.Value", Rdl.Run(x, "txUnit_Price", "Value"));
			Assert.Equal("#,0.000", Rdl.Run(x, "txUnit_Price", "Format"));
			Assert.Equal("Right", Rdl.Box(x, "txUnit_Price").Descendants(Ns + "TextAlign").Single().Value);
			// FontSize 9 is written as 9pt on the cell's text run.
			Assert.Equal("9pt", Rdl.Run(x, "txRegion", "FontSize"));
			Assert.Equal("Tahoma", Rdl.Run(x, "txRegion", "FontFamily"));
			// FillColor becomes the header cells' background colour.
			Assert.Equal("LightGrey", Rdl.Values(Rdl.Box(x, "txHeader_Region"), "BackgroundColor").Single());
			// ReportHeader lands in txtHeaderReminder and ReportFooter in txtFooter, beside a
			// page-number box.
			Assert.Equal("Sales", Rdl.Run(x, "txtHeaderReminder", "Value"));
			Assert.Equal("Confidential", Rdl.Run(x, "txtFooter", "Value"));
			Assert.Equal("=Globals!PageNumber", Rdl.Run(x, "txtPageNumber", "Value"));
		}
		
		[Fact]
		public void GroupedWithGroupAndReportTotals()
		{
			RdlcGenClass gen = new RdlcGenClass(Rdl.Table());
			gen.AddReportColumns("Region", "1in", "Area", "Left", null, true);
			gen.AddReportColumns("Sales Rep");
			gen.AddReportColumns("Qty");
			gen.AddGroupTotalFields("Qty");
			gen.AddReportTotalFields("Qty");
			string path = Rdl.TempPath("grouped.rdlc");
			gen.GenerateRdl(path);
			
			XDocument x = XDocument.Load(path);
			// Grouping with both group and report totals yields five table rows.
			Assert.Equal(5, x.Descendants(Ns + "TablixRow").Count());
			Assert.Equal("=Fields!Region.Value", Rdl.Values(x, "GroupExpression").Single());
			XElement sort = x.Descendants(Ns + "SortExpression").Single();
			Assert.Equal("=Fields!Region.Value", sort.Element(Ns + "Value").Value);
			Assert.Equal("Ascending", sort.Element(Ns + "Direction").Value);
			// The grouping column stands in the row header, not among the detail columns.
			Assert.Equal(2, x.Descendants(Ns + "TablixColumn").Count());
			Assert.DoesNotContain("txRegion", Rdl.Names(x, "Textbox"));
			// Both footers use Sum(Qty); in RDL the row a cell sits in decides whether that sums
			// one group or all rows.
			Assert.Equal("=Sum(Fields!Qty.Value)", Rdl.Run(x, "txGrpFooter_Qty", "Value"));
			Assert.Equal("=Sum(Fields!Qty.Value)", Rdl.Run(x, "txFooter_Qty", "Value"));
			// A column without a total still gets a footer cell, with an empty value.
			Assert.Equal("", Rdl.Run(x, "txFooter_Sales_Rep", "Value"));
		}
		
		[Fact]
		public void DrillThroughLinksAndUnderlinesItsColumnOnly()
		{
			RdlcGenClass gen = new RdlcGenClass(Rdl.Table());
			gen.AddReportColumns("Region");
			gen.AddReportColumns("Id");
			// Links the Region cell to a report named Region, passing the current row's Id as a
			// parameter.
			gen.AddDrillDwnInfo("Region", "Id");
			string path = Rdl.TempPath("drill.rdlc");
			gen.GenerateRdl(path);
			
			XDocument x = XDocument.Load(path);
			XElement drill = Rdl.Box(x, "txRegion").Descendants(Ns + "Drillthrough").Single();
			Assert.Equal("Region", drill.Element(Ns + "ReportName").Value);
			XElement parameter = drill.Descendants(Ns + "Parameter").Single();
			Assert.Equal("Id", (string)parameter.Attribute("Name"));
			Assert.Equal("=Fields!Id.Value", parameter.Element(Ns + "Value").Value);
			Assert.Equal("Underline", Rdl.Run(x, "txRegion", "TextDecoration"));
			Assert.Null(Rdl.Run(x, "txId", "TextDecoration"));
			// A string cell with a drill-through gets no HTML markup.
			Assert.Empty(x.Descendants(Ns + "MarkupType"));
		}
		
		[Fact]
		public void EveryColumnWhenNoneIsChosen()
		{
			string path = Rdl.TempPath("all.rdlc");
			// Measured widths are fractional points; a comma culture must not write them with a comma.
			CultureInfo culture = CultureInfo.CurrentCulture;
			// de-DE writes decimals with a comma, so a width such as 72,5pt would fail the pattern
			// checked below.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try {
				new RdlcGenClass(Rdl.Table()).GenerateRdl(path);
			} finally {
				CultureInfo.CurrentCulture = culture;
			}
			
			XDocument x = XDocument.Load(path);
			Assert.Equal(new[] { "Id", "Region", "Sales_Rep", "Unit_Price", "Qty", "Sold" }, Rdl.Names(x, "Field"));
			Assert.Equal("Sales Rep", Rdl.Run(x, "txHeader_Sales_Rep", "Value"));
			Assert.All(x.Descendants(Ns + "TablixColumn"), c => Assert.Matches(@"^[0-9.]+pt$", c.Element(Ns + "Width").Value));
			// With no alignment given, numeric Qty is left-aligned just like string Region.
			Assert.All(Rdl.Values(Rdl.Box(x, "txQty"), "TextAlign").Concat(Rdl.Values(Rdl.Box(x, "txRegion"), "TextAlign")), a => Assert.Equal("Left", a));
			// Integer columns get a thousands-separated format with negatives in parentheses, so
			// 1234 shows as 1,234 and -1234 as (1,234).
			Assert.Equal("#,0;(#,0)", Rdl.Run(x, "txQty", "Format"));
			Assert.Equal("yyyy-MM-dd", Rdl.Run(x, "txSold", "Format"));
		}
		
		[Fact]
		public void FormatsFollowTheColumnTypeUnlessGiven()
		{
			RdlcGenClass gen = new RdlcGenClass(Rdl.Table());
			foreach (string field in new[] { "Id", "Unit Price", "Sold", "Region" })
				gen.AddReportColumns(field);
			// An explicit format overrides the integer default.
			gen.AddReportColumns("Qty", "1in", "Qty", "Right", "0000");
			string path = Rdl.TempPath("formats.rdlc");
			gen.GenerateRdl(path);
			
			XDocument x = XDocument.Load(path);
			Assert.Equal("#,0;(#,0)", Rdl.Run(x, "txId", "Format"));
			Assert.Equal("#,0.00;(#,0.00)", Rdl.Run(x, "txUnit_Price", "Format"));
			Assert.Equal("yyyy-MM-dd", Rdl.Run(x, "txSold", "Format"));
			// A string column gets an empty Format element, not a missing one.
			Assert.Equal("", Rdl.Run(x, "txRegion", "Format"));
			Assert.Equal("0000", Rdl.Run(x, "txQty", "Format"));
		}
		
		[Fact]
		public void HtmlMarkupOnStringCellsOnly()
		{
			RdlcGenClass gen = new RdlcGenClass(Rdl.Table());
			gen.AddReportColumns("Region");
			gen.AddReportColumns("Qty");
			string path = Rdl.TempPath("html.rdlc");
			gen.GenerateRdl(path);
			
			XDocument x = XDocument.Load(path);
			Assert.Equal("HTML", Rdl.Run(x, "txRegion", "MarkupType"));
			Assert.Null(Rdl.Run(x, "txQty", "MarkupType"));
		}
		
		[Fact]
		public void GeneratesOncePerInstance()
		{
			RdlcGenClass gen = new RdlcGenClass(Rdl.Table());
			gen.AddReportColumns("Region");
			gen.GenerateRdl(Rdl.TempPath("first.rdlc"));
			string second = Rdl.TempPath("second.rdlc");
			gen.GenerateRdl(second);
			
			// A generator writes its definition only on the first GenerateRdl call, so the second
			// path is never created.
			Assert.False(File.Exists(second));
		}
	}
}
