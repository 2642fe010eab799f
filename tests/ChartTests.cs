/*
 * Builds charts from the shared six-column sales table and reads each written .rdlc back as XML to
 * check grouping, series, aggregate expressions, captions and label visibility. Each test
 * configures a fresh generator, writes through Generate into its own temporary folder, then
 * queries elements in the report-definition namespace.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace RdlcRptGen.Tests
{
	public class ChartTests
	{
		static readonly XNamespace Ns = Rdl.Ns;
		
		static XDocument Generate(RdlcGenClass gen)
		{
			string path = Rdl.TempPath("chart.rdlc");
			gen.GenerateChartRdlc(path);
			return XDocument.Load(path);
		}
		
		/// <summary>
		/// Takes the first element of that name inside each ChartSeries, or null where a series has
		/// none, so the array holds one entry per series in order.
		/// </summary>
		static string[] SeriesValues(XDocument x, string name)
		{
			return x.Descendants(Ns + "ChartSeries").Select(s => (string)s.Descendants(Ns + name).FirstOrDefault()).ToArray();
		}
		
		[Fact]
		public void ColumnChartGroupedByRegion()
		{
			RdlcGenClass gen = new RdlcGenClass(Rdl.Table());
			gen.AddChartTypeAndGrouping("Column", "Region");
			// No aggregate is given, so the column type picks it: decimal Unit Price gets Sum and
			// DateTime Sold gets Count, as the Y assertion below shows.
			gen.AddChartDataPoint("Unit Price");
			gen.AddChartDataPoint("Sold");
			gen.AddChartTitle("Sales");
			gen.ChartLables(true, "Region", "Amount");
			XDocument x = Generate(gen);
			
			// Spaces in column names become underscores in field names, while DataField keeps the
			// table's own name.
			Assert.Equal("Unit Price", x.Descendants(Ns + "Field").Single(f => (string)f.Attribute("Name") == "Unit_Price").Element(Ns + "DataField").Value);
			XElement category = x.Descendants(Ns + "ChartCategoryHierarchy").Single();
			Assert.Equal("=Fields!Region.Value", Rdl.Values(category, "GroupExpression").Single());
			Assert.Equal("=Fields!Region.Value", Rdl.Values(category, "Label").Single());
			Assert.Equal(new[] { "Unit_Price", "Sold" }, Rdl.Names(x, "ChartSeries"));
			Assert.Equal(new[] { "Column", "Column" }, SeriesValues(x, "Type"));
			Assert.Equal(new[] { "=Sum(Fields!Unit_Price.Value)", "=Count(Fields!Sold.Value)" }, SeriesValues(x, "Y"));
			// Captions come in title, category axis, value axis order.
			Assert.Equal(new[] { "Sales", "Region", "Amount" }, Rdl.Values(x, "Caption"));
			Assert.Equal("CrtLeg", (string)x.Descendants(Ns + "ChartLegend").Single().Attribute("Name"));
			Assert.Equal("CrtLeg", SeriesValues(x, "LegendName")[0]);
		}
		
		[Fact]
		public void PieWithSecondGroupingAndSeries()
		{
			RdlcGenClass gen = new RdlcGenClass(Rdl.Table());
			// Two grouping fields give two category GroupExpressions, and Pie maps to series type
			// Shape.
			gen.AddChartTypeAndGrouping("Pie", "Region", "Sold");
			gen.AddChartSeries("Sales Rep");
			gen.AddChartDataPoint("Qty", "Sum");
			// Region is also the first grouping field, so this data point is dropped and only Qty
			// and Id become series.
			gen.AddChartDataPoint("Region", "CountDistinct");
			gen.AddChartDataPoint("Id", "Count");
			XDocument x = Generate(gen);
			
			Assert.Equal(new[] { "Shape", "Shape" }, SeriesValues(x, "Type"));
			Assert.Equal(new[] { "=Fields!Region.Value", "=Fields!Sold.Value" }, Rdl.Values(x.Descendants(Ns + "ChartCategoryHierarchy").Single(), "GroupExpression"));
			XElement series = x.Descendants(Ns + "ChartSeriesHierarchy").Single();
			Assert.Equal("=Fields!Sales_Rep.Value", Rdl.Values(series, "GroupExpression").Single());
			Assert.Equal(new[] { "=Fields!Sales_Rep.Value", "Qty", "Id" }, Rdl.Values(series, "Label"));
			// The grouping field is no data point.
			Assert.Equal(new[] { "=Sum(Fields!Qty.Value)", "=Count(Fields!Id.Value)" }, SeriesValues(x, "Y"));
		}
		
		[Fact]
		public void EveryColumnButTheGroupingOneIsADataPointByDefault()
		{
			RdlcGenClass gen = new RdlcGenClass(Rdl.Table());
			gen.AddChartTypeAndGrouping("Line", "Region");
			XDocument x = Generate(gen);
			
			// Each column but Region appears in table order; numeric Id, Unit Price and Qty get
			// Sum, while string Sales Rep and DateTime Sold get Count.
			Assert.Equal(new[] { "=Sum(Fields!Id.Value)", "=Count(Fields!Sales_Rep.Value)", "=Sum(Fields!Unit_Price.Value)", "=Sum(Fields!Qty.Value)", "=Count(Fields!Sold.Value)" }, SeriesValues(x, "Y"));
		}
		
		[Fact]
		public void SecondGenerationEqualsTheFirst()
		{
			RdlcGenClass gen = new RdlcGenClass(Rdl.Table());
			gen.AddChartTypeAndGrouping("Column");
			gen.AddChartDataPoint("Qty");
			string first = Generate(gen).ToString();
			
			// Unlike GenerateRdl, which writes only once per instance, a second GenerateChartRdlc
			// writes the same definition again.
			Assert.Equal(first, Generate(gen).ToString());
		}
		
		[Fact]
		public void ChartLablesSetsDataLabelsVisible()
		{
			foreach (bool visible in new[] { false, true }) {
				RdlcGenClass gen = new RdlcGenClass(Rdl.Table());
				gen.AddChartDataPoint("Qty");
				gen.ChartLables(visible);
				Assert.Equal(visible.ToString().ToLower(), Rdl.Values(Generate(gen), "Visible").Single());
			}
			RdlcGenClass noLabel = new RdlcGenClass(Rdl.Table());
			// A third argument of true turns the data label off, so ChartLables(true) then adds no
			// Visible element.
			noLabel.AddChartDataPoint("Qty", null, true);
			noLabel.ChartLables(true);
			Assert.Empty(Rdl.Values(Generate(noLabel), "Visible"));
		}
	}
}
