/*
 * Builds report definition XML in the 2008 RDL schema from a DataTable. It produces either a
 * bordered table with optional grouping, totals and drill-through, or a chart. Public methods and
 * properties only fill fields and lists. GenerateRdl or GenerateChartRdlc then reads that state in
 * one pass, writes it into the shared doc, and can save it to a file. BindShowRpt streams doc into
 * a WinForms or WebForms ReportViewer, with the table bound as the data set DummyDataSet, and can
 * render PDF or Excel files. For printing, the report is rendered to EMF page streams that a
 * PrintDocument draws page by page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace RdlcRptGen
{
	/// <summary>
	/// One instance holds one report's settings and its generated XML. Settings are copied into the
	/// XML only when generation runs, so properties and Add methods must be called before
	/// GenerateRdl, GenerateChartRdlc or a generating constructor.
	/// </summary>
	public class RdlcGenClass
	{
		/// <summary>
		/// The generated definition. GenerateRdl and GenerateChartRdlc each replace it with a new
		/// document. BindShowRpt and ShowChart read null as "nothing generated yet".
		/// </summary>
		public XmlDocument doc;
		/// <summary>
		/// TablixMembers of the column hierarchy. AddDetailCells adds one empty member per visible
		/// column, so the member count stays equal to the TablixColumn count.
		/// </summary>
		protected XmlElement TblColMs;
		/// <summary>
		/// TablixColumns of the table body; AddDetailCells appends one width entry per visible
		/// column, in FieldNameList order.
		/// </summary>
		protected XmlElement tablecolumns;
		/// <summary>
		/// Fields element of DummyDataSet. Every listed field gets a Field here, the group field
		/// included, because grouping and sorting expressions refer to it.
		/// </summary>
		protected XmlElement DsFields;
		/// <summary>
		/// Cell lists of the report header and footer rows. AddDetailCells adds one cell to each
		/// per visible column, keeping every row as wide as the column list.
		/// </summary>
		protected XmlElement Headertablecells;
		protected XmlElement Footertablecells;
		/// <summary>
		/// Cell lists of the group header and group footer rows. They are created only when a group
		/// field is set, and only AddGroupDetail fills them.
		/// </summary>
		protected XmlElement GrpHeadertablecells;
		protected XmlElement GrpFootertablecells;
		
		#region "Class Fields"
		/// <summary>
		/// Held as object so either ReportViewer type fits. BindShowRpt and ShowReport pick the
		/// type by comparing its full type name. Once this is non-null, ShowReport returns without
		/// doing anything.
		/// </summary>
		protected object _ReportViewerObj;
		/// <summary>
		/// When non-null, the generated XML is saved to this path. ShowReport also derives the PDF
		/// and Excel file names from it.
		/// </summary>
		protected string _ServerMapPathFile;
		
		/// <summary>
		/// Viewer toolbar switches, all on by default. BindShowRpt copies them onto the viewer
		/// every time it binds.
		/// </summary>
		protected bool _ShowBackButton = true;
		
		protected bool _ShowExportControls = true;
		protected bool _ShowFindControls = true;
		protected bool _ShowPageNavigationControls = true;
		protected bool _ShowPrintButton = true;
		protected bool _ShowRefreshButton = true;
		protected bool _LandScape = true;
		
		protected System.Drawing.Printing.PaperKind _PaperSize = System.Drawing.Printing.PaperKind.A3;
		protected bool _AsyncRendering = true;
		
		/// <summary>
		/// Set by LoadAllFieldNameLists. After that, AddReportColumns ignores every call, so
		/// automatic and hand-picked column lists never mix.
		/// </summary>
		protected bool FieldListAdded;
		/// <summary>
		/// Makes GenerateRdl run at most once per instance. It is never reset, so a later
		/// GenerateRdl(path) after a generating constructor neither rebuilds nor saves.
		/// </summary>
		protected bool RdlcCreated;
		
		// ------------------------------------------
		protected List<string> FieldNameList;
		
		protected List<string> ColumnHeaderTextList;
		/// <summary>
		/// Parallel by index to FieldNameList. Widths given to AddReportColumns, such as "1in", are
		/// kept as written. SetColumnWidth replaces the whole list with measured point values.
		/// </summary>
		protected List<string> ColumnWidthList;
		protected List<string> ColumnAlignList;        // text align left, right or center
		protected List<string> ColumnFmtList;          // numerical format such as #,0.00 or MM-dd-yyyy or yyyy-
		/// <summary>
		/// Field names that get a Sum in the group footer and the report footer rows. They are
		/// matched to FieldNameList entries by exact, case-sensitive string comparison.
		/// </summary>
		protected List<string> GrpTotalFldList;
		protected List<string> RptTotalFLdList;
		/// <summary>
		/// SetColumnWidth refills these with one zero per entry in the matching total-field list.
		/// </summary>
		protected List<decimal> RptTotalAmt;
		protected List<decimal> GrpTotalAmt;
		/// <summary>
		/// Together with ChartDataPtTypeList this forms a pair of parallel lists. A null type entry
		/// lets GetPntValueType choose the aggregate from the column's data type.
		/// </summary>
		protected List<string> ChartDataPointsList;  // Data point fields
		protected List<string> ChartDataPtTypeList;  // Data point types: Count, CountDistinct, Sum, Average etc.
		
		/// <summary>
		/// Supplies column names, data types and captions for the definition, the row values that
		/// SetColumnWidth measures, and the data bound to the viewer. AddReportColumns and
		/// LoadAllFieldNameLists write captions back into its columns.
		/// </summary>
		protected DataTable _ReportDataTable;
		protected string _ReportHeader;
		/// <summary>
		/// When set, the table gets a row-header column plus group header and group footer rows,
		/// and the matching field is left out of the detail columns.
		/// </summary>
		protected string _GroupField;
		protected string _ChartSeries;
		protected string _ChartType;
		protected string _ChartSubType;
		protected string _ChartGrpField;
		protected string _ChartGrpField2;
		protected bool _ShowDataPntLbl;
		protected string _xAxisLbl;
		protected string _yAxisLbl;
		/// <summary>
		/// When a drill field is set, that column's cells get a drill-through action. The action
		/// passes the filter field's value as a parameter of the same name, with spaces turned into
		/// underscores.
		/// </summary>
		protected string _DrillDwnField;
		protected string _DrillDwnFilterByField;
		/// <summary>
		/// Scratch values for the column being processed. AddDetailCells sets them and
		/// AddGroupDetail, called right after for the same column, reuses _NumFormat for group
		/// totals.
		/// </summary>
		protected string _FldDataType;
		protected string _NumFormat;
		protected string _FontFamily;
		
		/// <summary>
		/// Set to true in the constructor. Together with a String column type and no drill field,
		/// it makes detail cells render HTML.
		/// </summary>
		protected bool _HtmlMarkup;
		/// <summary>
		/// A single flag shared by every series. Each AddChartDataPoint call overwrites it.
		/// </summary>
		protected bool _NoLabel;
		protected bool _PrintOnFirstPage;
		protected bool _PrintOnLastPage;
		protected string _ReportFooter;
		
		protected int _HeaderFontSize;
		protected string _HeaderAlignment;
		protected int _FontSize;
		protected string _GroupByFieldCaption;
		protected string _GroupByFieldAlign;
		protected string _GroupByFieldWidth;
		protected string _GroupByFieldFormat;
		
		/// <summary>
		/// Print state: the EMF page streams filled by Export and the index of the next page that
		/// PrintPage draws.
		/// </summary>
		private int m_currentPageIndex;
		private IList<Stream> m_streams;
		
		// Default variables ------------------------------------------
		protected string _FillColor;
		protected string _pdfName;
		protected bool _PrintToPDF;
		protected bool _PrintToExcel;
		protected string _excelName;
		/// <summary>
		/// Assigned only through the PageSettings property. PaperSize and LandScape read and write
		/// through this object.
		/// </summary>
		protected System.Drawing.Printing.PageSettings _PageSettings;
		// Default variables ------------------------------------------
		#endregion
		
		#region "Class Properties"
		// ========= Properties =========
		public bool AsyncRendering {
			get { return _AsyncRendering; }
			set { _AsyncRendering = value; }
		}
		
		//This function will take a PaperKind as input and set the appropriate size. {A3, A4, Legal, Letter, A5 etc.}
		public System.Drawing.Printing.PaperKind PaperSize {
			get { return _PageSettings.PaperSize.Kind; }
			set {_PageSettings.PaperSize.RawKind = (int) value;}
		}
		public bool LandScape {
			get { return _PageSettings.Landscape; }
			set {_PageSettings.Landscape = value;}
		}
		
		public System.Drawing.Printing.PageSettings PageSettings {
			get { return _PageSettings; }
			set { _PageSettings = value; }
		}
		
		public bool ShowRefreshButton {
			get { return _ShowRefreshButton; }
			set { _ShowRefreshButton = value; }
		}
		public bool ShowPrintButton {
			get { return _ShowPrintButton; }
			set { _ShowPrintButton = value; }
		}
		public bool ShowPageNavigationControls {
			get { return _ShowPageNavigationControls; }
			set { _ShowPageNavigationControls = value; }
		}
		public bool ShowFindControls {
			get { return _ShowFindControls; }
			set { _ShowFindControls = value; }
		}
		public bool ShowExportControls {
			get { return _ShowExportControls; }
			set { _ShowExportControls = value; }
		}
		public bool ShowBackButton {
			get {return _ShowBackButton; }
			set { _ShowBackButton = value; }
		}
		/// <summary>
		/// Written into the XML as the number followed by "pt". The default is 0, so these should
		/// be set before generation.
		/// </summary>
		public int HeaderFontSize {
			get {return _HeaderFontSize; }
			set { _HeaderFontSize = value; }
		}
		public int FontSize {
			get {return _FontSize; }
			set { _FontSize = value; }
		}
		/// <summary>
		/// ShowReport overwrites this with its bPDF argument. BindShowRpt then renders a PDF file
		/// when it is true.
		/// </summary>
		public bool PrintToPDF {
			get {return _PrintToPDF; }
			set { _PrintToPDF = value; }
		}
		public bool PrintToExcel {
			get {return _PrintToExcel; }
			set { _PrintToExcel = value; }
		}
		/// <summary>
		/// Used for both the page header and the page footer, written as lowercase "true" or
		/// "false".
		/// </summary>
		public bool PrintOnFirstPage {
			get { return _PrintOnFirstPage; }
			set { _PrintOnFirstPage = value; }
		}
		
		public bool PrintOnLastPage {
			get {return _PrintOnLastPage; }
			set { _PrintOnLastPage = value; }
		}
		/// <summary>
		/// A null value gives the table report no page header. The same field holds the chart title
		/// and the viewer's DisplayName.
		/// </summary>
		public string ReportHeader {
			get { return _ReportHeader; }
			set { _ReportHeader = value; }
		}
		public string FillColor {
			get { return _FillColor; }
			set { _FillColor = value; }
		}
		/// <summary>
		/// ShowReport replaces this with the saved definition path, swapping ".rdlc" for ".pdf",
		/// whenever a path is set.
		/// </summary>
		public string PdfName {
			get { return _pdfName; }
			set { _pdfName = value; }
		}
		public string ExcelName {
			get { return _excelName; }
			set {_excelName = value;}
		}
		public string GroupByFieldAlign {
			get { return _GroupByFieldAlign; }
			set { _GroupByFieldAlign = value; }
		}
		public string GroupByFieldFormat {
			get { return _GroupByFieldFormat; }
			set { _GroupByFieldFormat = value; }
		}
		/// <summary>
		/// A size string such as "1in", used for every row-header cell of a grouped table.
		/// </summary>
		public string GroupByFieldWidth {
			get { return _GroupByFieldWidth; }
			set { _GroupByFieldWidth = value; }
		}
		public string GroupByFieldCaption {
			get { return _GroupByFieldCaption; }
			set { _GroupByFieldCaption = value; }
		}
		public string HeaderAlignment {
			get { return _HeaderAlignment; }
			set { _HeaderAlignment = value; }
		}
		/// <summary>
		/// When non-null, the table report gets a page footer showing this text and the page
		/// number.
		/// </summary>
		public string ReportFooter {
			get { return _ReportFooter; }
			set { _ReportFooter = value; }
		}
		public string ServerMapPathFile {
			get { return _ServerMapPathFile; }
			set { _ServerMapPathFile = value; }
		}
		public string FontFamily {
			get { return _FontFamily; }
			set { _FontFamily = value; }
		}
		/// <summary>
		/// Sets only the field name. SetGroupByField also sets the caption, alignment, width and
		/// format that the row-header cells use.
		/// </summary>
		public string GroupByField {
			get { return _GroupField; }
			set { _GroupField = value; }
		}
		
		// =========== end of properties =============
		#endregion
		
		#region "Contructors"
		public RdlcGenClass(DataTable ReportDataTable)
		{
			// RunReport false builds nothing, so columns, grouping, totals or chart settings can
			// still be added before GenerateRdl or GenerateChartRdlc.
			RdlcGenClassCon(null, null, ReportDataTable, false);
		}
		
		/// <summary>
		/// Generates at once from every column and binds to the viewer. Afterwards AddReportColumns
		/// is ignored and GenerateRdl returns immediately, so per-column settings cannot be applied
		/// after using this overload.
		/// </summary>
		public RdlcGenClass(DataTable ReportDataTable, object ReportViewerObj)
		{
			RdlcGenClassCon(ReportViewerObj, null, ReportDataTable);
		}
		public RdlcGenClass(DataTable ReportDataTable, object ReportViewerObj, string ReportHeader)
		{
			RdlcGenClassCon(ReportViewerObj, null, ReportDataTable, true, ReportHeader);
		}
		
		// <summary>
		// Creates a report object and generates the RDLC file in memory
		// </summary>
		// <param name="ReportDataTable">What the data in a datatable</param>
		// <param name="ReportViewerObj">The reportViewer object. You can add a ReportViewer control to your form or programmatically.</param>
		// <param name="ServerMapPathFile">On a web server you should have write access to a folder under the webiste, 
		//        you could then save the RDLC file </param>
		// <param name="RunReport">If True the report will run when the function runs - this would be false if we are adding chart data etc.</param>
		// <param name="ReportHeader">Report Header Text</param>
		private void RdlcGenClassCon(object ReportViewerObj, string ServerMapPathFile, DataTable ReportDataTable, bool RunReport = true, string ReportHeader = null)
		{
			// The align and format lists stay null here. AddReportColumns or LoadAllFieldNameLists
			// creates them before GenerateRdl reads them.
			_ReportHeader = ReportHeader;
			_ServerMapPathFile = ServerMapPathFile;
			FieldNameList = new List<string>();
			ColumnHeaderTextList = new List<string>();
			ColumnWidthList = new List<string>();
			GrpTotalFldList = new List<string>();
			RptTotalFLdList = new List<string>();
			RptTotalAmt = new List<decimal>();
			GrpTotalAmt = new List<decimal>();
			
			_ReportDataTable = ReportDataTable;
			_ReportViewerObj = ReportViewerObj;
			FieldListAdded = false;
			RdlcCreated = false;
			
			_FontFamily = FontFamily;
			_FillColor = FillColor;
			_HtmlMarkup = true;   // This lets string fields open up a hyperlick if in html format i.e. <a href="http://stackoverflow.com">Stackoverflow</a>
			
			// If RunReport = true then we are not adding chart data etc.
			if (RunReport) {
				// LoadAllFieldNameLists sets FieldListAdded before generation. GenerateRdl binds
				// to the viewer only because _ReportViewerObj was assigned above.
				LoadAllFieldNameLists();
				GenerateRdl();
			}
		}
		#endregion
		
		/// <summary>
		/// A null type makes GetPntValueType choose Count or Sum from the column's data type.
		/// </summary>
		public void AddChartDataPoint(string ChartDataPtnField)
		{
			AddChartDataPoint(ChartDataPtnField, null);
		}
		
		/// <summary>
		/// FieldName must equal a FieldNameList entry; that column is then dropped from the detail
		/// columns and shown in the row-header column. Example: SetGroupByField("Region", "Region",
		/// "Left", "1in") groups and sorts by =Fields!Region.Value.
		/// </summary>
		public void SetGroupByField(string FieldName, string ColumnName, string Alignment, string Width, string Format = "g")
		{
			_GroupField = FieldName;
			_GroupByFieldCaption = ColumnName;
			_GroupByFieldAlign = Alignment;  //"Left"
			_GroupByFieldWidth = Width;      //1in
			_GroupByFieldFormat = Format;
		}
		public void AddChartDataPoint(string ChartDataPtnField, string ChartDataPtnType)
		{
			AddChartDataPoint(ChartDataPtnField, ChartDataPtnType, false);
		}
		/// <summary>
		/// Each call adds one series. The field and type lists grow together, which keeps their
		/// indexes aligned. Only the last call's NoLabel value takes effect, for every series.
		/// </summary>
		public void AddChartDataPoint(string ChartDataPtnField, string ChartDataPtnType, bool NoLabel)
		{
			// Types can be: Count, CountDistinct, Average, StDev, Sum, Var
			// Called for each data point, 3 series
			_NoLabel = NoLabel;  //No data label for the specified pie slice...
			
			if (ChartDataPointsList == null) {
				ChartDataPointsList = new List<string>();
				ChartDataPtTypeList = new List<string>();
			}
			
			ChartDataPointsList.Add(ChartDataPtnField);
			ChartDataPtTypeList.Add(ChartDataPtnType);
		}
		
		public void AddChartTypeAndGrouping(string ChartType)
		{
			AddChartTypeAndGrouping(ChartType, null, null);
		}
		public void AddChartTypeAndGrouping(string ChartType, string ChartGrpField)
		{
			AddChartTypeAndGrouping(ChartType, ChartGrpField, null);
		}
		/// <summary>
		/// ChartGrpField2 is used only when ChartGrpField is set. Spaces in both names become
		/// underscores in the generated expressions.
		/// </summary>
		public void AddChartTypeAndGrouping(string ChartType, string ChartGrpField, string ChartGrpField2)
		{
			//  Bubble, Line, Column, ScatterLine, Range, Pie (shape), SmoothLine, StepLine, Funnel, Polar, PointAndFigure
			// A chart must have a string field if you add numerica data
			// if no charttype then set agrument to null
			_ChartType = ChartType;
			_ChartGrpField = ChartGrpField;
			_ChartGrpField2 = ChartGrpField2;
		}
		public void AddChartSubType(string ChartSubType)
		{
			// if no charttype then set agrument to null
			_ChartSubType = ChartSubType;
		}
		/// <summary>
		/// Names the field whose distinct values split the chart into a series group. Null means no
		/// series group.
		/// </summary>
		public void AddChartSeries(string ChartSeries)
		{
			// if no charttype then set agrument to null
			//http://msdn.microsoft.com/en-us/library/dd255002.aspx
			_ChartSeries = ChartSeries;
		}
		/// <summary>
		/// Shares _ReportHeader with the table report, so the title also becomes the viewer's
		/// DisplayName.
		/// </summary>
		public void AddChartTitle(string ChartTitle)
		{
			// if no charttype then set agrument to null
			_ReportHeader = ChartTitle;
		}
		public void ChartLables(bool DataPntLables)
		{
			ChartLables(DataPntLables, null, null);
		}
		/// <summary>
		/// A null axis label keeps whatever was set before, so labels can be set once and
		/// data-label visibility changed later.
		/// </summary>
		public void ChartLables(bool DataPntLables, string xAxisLable, string yAxisLable)
		{
			// xAxisLable - xAxisLabelName
			// if no charttype then set agrument to null
			_ShowDataPntLbl = DataPntLables;
			//
			if (xAxisLable != null)
				_xAxisLbl = xAxisLable;
			if (yAxisLable != null)
				_yAxisLbl = yAxisLable;
		}
		
		/// <summary>
		/// Unlike GenerateRdl, this has no once-only guard and does not bind to a viewer. ShowChart
		/// or ShowReport does the binding.
		/// </summary>
		public void GenerateChartRdlc(string RdlcFileFullPath)
		{
			// assigne a local to global var then call GenerateRdl();
			_ServerMapPathFile = RdlcFileFullPath;
			GenerateChartRdlc();
		}
		
		private void GenerateChartRdlc()
		{
			// With no data points chosen, every column's Caption goes into both lists. A caption
			// counts as an aggregate type only if it equals Count, CountDistinct or Sum. Otherwise
			// the aggregate comes from the column's data type.
			if (ChartDataPointsList == null) {
				// no data points assigned so use the entire DataTable
				ChartDataPointsList = new List<string>();
				ChartDataPtTypeList = new List<string>();
				foreach (DataColumn sdataCol in _ReportDataTable.Columns) {
					ChartDataPointsList.Add(sdataCol.Caption);
					ChartDataPtTypeList.Add(sdataCol.Caption);
				}
			}
			
			doc = new XmlDocument();
			// The root declares the report-definition namespace as default, so elements that
			// AddElement creates in it serialize without a prefix.
			doc.Load(new StringReader("<?xml version=\"1.0\" encoding=\"utf-8\"?> <Report xmlns=\"http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition\" xmlns:rd=\"http://schemas.microsoft.com/SQLServer/reporting/reportdesigner\">  </Report>"));
			
			// FirstChild is the XML declaration, so its next sibling is the Report root element.
			XmlElement Root = (XmlElement)doc.FirstChild.NextSibling;
			AddElement(Root, "Width", "8.00in");

			// The connection string is empty because the data is supplied by the viewer as
			// DummyDataSet rather than queried.
			XmlElement DataSource = AddElement(AddElement(Root, "DataSources", null), "DataSource", null);
			DataSource.Attributes.Append(doc.CreateAttribute("Name")).Value = "DummyDataSource";
			XmlElement ConnectionProperties = AddElement(DataSource, "ConnectionProperties", null);
			AddElement(ConnectionProperties, "ConnectString", null);
			AddElement(ConnectionProperties, "DataProvider", "SQL");

			XmlElement DataSet = AddElement(AddElement(Root, "DataSets", null), "DataSet", null);
			DataSet.Attributes.Append(doc.CreateAttribute("Name")).Value = "DummyDataSet";
			XmlElement Query = AddElement(DataSet, "Query", null);
			AddElement(Query, "DataSourceName", "DummyDataSource");
			AddElement(Query, "CommandText", "DummyCommand");
			DsFields = AddElement(DataSet, "Fields", null);

			XmlElement Body = AddElement(Root, "Body", null);

			XmlElement chart = AddElement(AddElement(Body, "ReportItems", null), "Chart", null);
			chart.Attributes.Append(doc.CreateAttribute("Name")).Value = "chart1";

			// ----- grouping ---------
			// Add "ChartCategoryHierarchy" section with a group for each level
			XmlElement ChartMember1 = AddElement(AddElement(AddElement(chart, "ChartCategoryHierarchy", null), "ChartMembers", null), "ChartMember", null);
			if (_ChartGrpField != null) {
				XmlElement CategoryGroup = AddElement(ChartMember1, "Group", null);
				AddElement(AddElement(CategoryGroup, "GroupExpressions", null), "GroupExpression", "=Fields!" + _ChartGrpField.Replace(" ", "_") + ".Value");
				CategoryGroup.Attributes.Append(doc.CreateAttribute("Name")).Value = "chart1_CategoryGroup1";
				if (_ChartGrpField2 != null) {
					XmlElement ChartMember2 = AddElement(AddElement(ChartMember1, "ChartMembers", null), "ChartMember", null);
					XmlElement CategoryGroup2 = AddElement(ChartMember2, "Group", null);
					AddElement(AddElement(CategoryGroup2, "GroupExpressions", null), "GroupExpression", "=Fields!" + _ChartGrpField2.Replace(" ", "_") + ".Value");
					CategoryGroup2.Attributes.Append(doc.CreateAttribute("Name")).Value = "chart1_CategoryGroup2";
					AddElement(ChartMember2, "Label", "=Fields!" + _ChartGrpField2.Replace(" ", "_") + ".Value");
				}
				AddElement(ChartMember1, "Label", "=Fields!" + _ChartGrpField.Replace(" ", "_") + ".Value");
			} else {
				// With no grouping field, a single ungrouped member with an empty label puts all
				// rows in one category.
				AddElement(ChartMember1, "Label", null);
			}

			//---------------------------------------
			// ChartSeriesHierarchy
			//---------------------------------------
			XmlElement ChartMembers2 = AddElement(AddElement(chart, "ChartSeriesHierarchy", null), "ChartMembers", null);
			
			XmlElement ChartSeriesMember = null;
			XmlElement ChartMemberSeries = null;
			
			// The series group splits the rows by the series field. Each data point added below
			// becomes a ChartSeries inside that group.
			if (_ChartSeries != null) {
				ChartSeriesMember = AddElement(ChartMembers2, "ChartMember", null);
				XmlElement ChartGroup = AddElement(ChartSeriesMember, "Group", null);
				ChartGroup.Attributes.Append(doc.CreateAttribute("Name")).Value = "Chart1_SeriesGroup1";
				AddElement(AddElement(ChartGroup, "GroupExpressions", null), "GroupExpression", "=Fields!" + _ChartSeries.Replace(" ", "_") + ".Value");
				AddElement(ChartSeriesMember, "Label", "=Fields!" + _ChartSeries.Replace(" ", "_") + ".Value");
			} 
			
			// -----------------------------------------------------------------------
			// ---------- Data ------------
			// -----------------------------------------------------------------------
			XmlElement ChartData = AddElement(AddElement(chart, "ChartData", null), "ChartSeriesCollection", null);
			
			// Report Header
			XmlElement PageHeader = AddElement(AddElement(Root, "Page", null), "PageHeader", null);
			AddElement(PageHeader, "PrintOnFirstPage", "true");
			AddElement(PageHeader, "Height", ".6in");
			
			// Report Caption 
			XmlElement ChartTitle = AddElement(AddElement(chart, "ChartTitles", null), "ChartTitle", null);
			ChartTitle.Attributes.Append(doc.CreateAttribute("Name")).Value = "Default";
			AddElement(ChartTitle, "Caption", _ReportHeader);
			
			
			for (int i = 0; i < _ReportDataTable.Columns.Count; i++) {
				// Field names in the definition use underscores instead of spaces. The DataField and
				// the type come from the table column under its real name.
				string sLabel = _ReportDataTable.Columns[i].ColumnName.Replace(" ", "_");    // has to have to _ instead of a space in the dataset
				XmlElement Field = AddElement(DsFields, "Field", null);
				Field.Attributes.Append(doc.CreateAttribute("Name")).Value = sLabel.Replace(" ", "_");
				AddElement(Field, "DataField", _ReportDataTable.Columns[i].ColumnName);
				AddElement(Field, "rd:TypeName", _ReportDataTable.Columns[i].DataType.ToString());
			}
			
			
			//---------------------------------------
			// Chart series and data points
			//---------------------------------------
			for (int i = 0; i < ChartDataPointsList.Count; i++) {
				string sLabel = ChartDataPointsList[i].Replace(" ", "_");
				// The category grouping field is never also plotted as a series. With no grouping
				// field, "NONE" stands in for it in the comparison only.
				if (sLabel != (_ChartGrpField ?? "NONE").Replace(" ", "_")) {
					// Chart points and series should not be the grouping fields in RDL files
					if (_ChartSeries != null) {
						// Multiple Points and Series 
						if (ChartDataPointsList.Count > 1) {
							if (ChartMemberSeries == null) ChartMemberSeries = AddElement(ChartSeriesMember, "ChartMembers", null);
							XmlElement ChartMembSeriesLbl = AddElement(ChartMemberSeries, "ChartMember", null);
							AddElement(ChartMembSeriesLbl, "Label", sLabel);
						}
					} else {
						// Without a series field, each plotted point gets its own member in the
						// series hierarchy, pairing one-to-one with the ChartSeries elements.
						XmlElement ChartSeriesNoLbl = AddElement(AddElement(ChartMembers2, "ChartMember", null), "Label", sLabel);
					}
					
					XmlElement ChartSeries = AddElement(ChartData, "ChartSeries", null);
					
					ChartSeries.Attributes.Append(doc.CreateAttribute("Name")).Value = sLabel;
					XmlElement ChartDataPoints = AddElement(ChartSeries, "ChartDataPoints", null);
					XmlElement ChartDataPoint0 = AddElement(ChartDataPoints, "ChartDataPoint", null);
					XmlElement ChartDataPointValues = AddElement(ChartDataPoint0, "ChartDataPointValues", null);
					
					string ChrtType = "=";
					// Example: a decimal column "Sales Amt" with a null type gives
					// "=Sum(Fields!Sales_Amt.Value)", and type "CountDistinct" gives
					// "=CountDistinct(Fields!Sales_Amt.Value)". Other type strings such as
					// "Average" are not matched and fall back to the data-type rule. The list
					// entry must name an existing column.
					string ChrtFld = (ChartDataPtTypeList[i] != null
                            ? ChartDataPtTypeList[i] == "Count"
                            ? "=Count"
                            : ChartDataPtTypeList[i] == "CountDistinct"
                            ? "=CountDistinct"
                            : ChartDataPtTypeList[i] == "Sum" ? "=Sum" : GetPntValueType(ChrtType, i)
                            : GetPntValueType(ChrtType, i)) + "(Fields!" + _ReportDataTable.Columns[ChartDataPointsList[i]].ColumnName.Replace(" ", "_") + ".Value)";

					AddElement(ChartDataPointValues, "Y", ChrtFld);

					// The data label repeats the Y expression. With _NoLabel set, Label and
					// Visible are left out and only an empty Style remains.
					XmlElement ChartDataLabel = AddElement(ChartDataPoint0, "ChartDataLabel", null);
					AddElement(ChartDataLabel, "Style", null);
					if (!(_NoLabel)) {
						AddElement(ChartDataLabel, "Label", ChrtFld);
						AddElement(ChartDataLabel, "Visible", _ShowDataPntLbl.ToString().ToLower());
					}
					AddElement(ChartDataPoint0, "Style", null);
					AddElement(AddElement(ChartDataPoint0, "ChartMarker", null), "Style", null);
					AddElement(ChartDataPoint0, "DataElementOutput", "Output");
					
					
					// The type is written on every series. "Pie" is written as the Shape type, and
					// the field itself is changed, so later series and later calls see "Shape".
					if (_ChartType != null) {
						if (_ChartType == "Pie")
							_ChartType = "Shape";
						AddElement(ChartSeries, "Type", _ChartType);
					}
					
					if (_ChartSubType != null)
						AddElement(ChartSeries, "Subtype", _ChartSubType);
					AddElement(ChartSeries, "Style", null);
					
					XmlElement ChartEmptyPoints = AddElement(ChartSeries, "ChartEmptyPoints", null);
					AddElement(ChartEmptyPoints, "Style", null);
					AddElement(AddElement(ChartEmptyPoints, "ChartMarker", null), "Style", null);
					AddElement(AddElement(ChartEmptyPoints, "ChartDataLabel", null), "Style", null);
					
					// "CrtLeg" matches the Name of the ChartLegend added after the loop, which
					// ties the first list entry's series to the legend.
					if (i == 0)
						AddElement(ChartSeries, "LegendName", "CrtLeg");
					
					AddElement(ChartSeries, "ValueAxisName", "Primary");
					AddElement(ChartSeries, "CategoryAxisName", "Primary");
					XmlElement ChartSmartLabel = AddElement(ChartSeries, "ChartSmartLabel", null);
					AddElement(ChartSmartLabel, "CalloutLineColor", "Black");
					AddElement(ChartSmartLabel, "MinMovingDistance", "0pt");
					
				}
			}
			
			
			AddElement(chart, "Height", "8.25in");
			AddElement(Body, "Height", "3.875in");
			
			// The remaining chart parts are built with LINQ to XML. The namespace is taken from
			// the root so the new elements land in the report-definition namespace.
			XDocument xDoc = DocumentToXDocumentReader(doc);
			XElement xChart = GetXElement(xDoc, "Chart");
			XNamespace ns = xDoc.Root.Name.Namespace;
			AddAxisTitles(xChart, ns, _xAxisLbl, _yAxisLbl);
			xChart.Add(new XElement(ns + "ChartLegends", new XElement(ns + "ChartLegend", new XAttribute("Name", "CrtLeg"), new XElement(ns + "Style", new XElement(ns + "FontFamily", "Tahoma"), new XElement(ns + "FontSize", "9pt")))));
			
			// Converted back so doc is again an XmlDocument for Save and BindShowRpt. This
			// replaces the doc object built above.
			doc = DocumentToXmlDoc(xDoc);
			if (_ServerMapPathFile != null)
				// save the file
				doc.Save(_ServerMapPathFile);
		}

		/// <summary>
		/// The incoming value is replaced. DateTime, String and Boolean columns give "=Count" and
		/// every other type gives "=Sum". For example, an Int32 column gives "=Sum".
		/// </summary>
		private string GetPntValueType(string PntValue, int LoopIndex)
		{
            // if Name equals DateTime, String, then Series should be a count
            // if a numeric data type like "Decimal", "Int32", "Int64" then series should be a Sum
			PntValue = _ReportDataTable.Columns[ChartDataPointsList[LoopIndex]].DataType.Name == "DateTime" | _ReportDataTable.Columns[ChartDataPointsList[LoopIndex]].DataType.Name == "String" | _ReportDataTable.Columns[ChartDataPointsList[LoopIndex]].DataType.Name == "Boolean" ? "=Count" : "=Sum";
			
			return PntValue;
		}
		
		// Add Axis Titles to chart code - has to be generated outside of normal code
		// <ChartArea Name="Default">
		private void AddAxisTitles(XElement xChart, XNamespace ns, string CatTitle, string ValTitle)
		{
			XElement xChartArea = new XElement(ns + "ChartArea", new XAttribute("Name", "Default"));
			xChart.Add(new XElement(ns + "ChartAreas", xChartArea));
			
			XElement xChartCategoryAxes = new XElement(ns + "ChartCategoryAxes");
			XElement xChartCatAx = new XElement(ns + "ChartAxis", new XAttribute("Name", "Primary"), new XElement(ns + "Style", new XElement(ns + "FontFamily", "Tahoma"), new XElement(ns + "FontSize", "9pt")), new XElement(ns + "ChartAxisTitle", new XElement(ns + "Caption", CatTitle), new XElement(ns + "Style", new XElement(ns + "FontFamily", "Tahoma"), new XElement(ns + "FontSize", "9pt"))));
			xChartArea.Add(xChartCategoryAxes);
			xChartCategoryAxes.Add(xChartCatAx);
			
			XElement xChartValAx = new XElement(ns + "ChartAxis", new XAttribute("Name", "Primary"), new XElement(ns + "Style", new XElement(ns + "FontFamily", "Tahoma"), new XElement(ns + "FontSize", "9pt")), new XElement(ns + "ChartAxisTitle", new XElement(ns + "Caption", ValTitle), new XElement(ns + "Style", new XElement(ns + "FontFamily", "Tahoma"), new XElement(ns + "FontSize", "9pt"))));
			XElement xChartValueAxes = new XElement(ns + "ChartValueAxes");
			xChartArea.Add(xChartValueAxes);
			xChartValueAxes.Add(xChartValAx);
			
			XElement xChartMajorGridLines = new XElement(ns + "ChartMajorGridLines", new XElement(ns + "Style", new XElement(ns + "Border", new XElement(ns + "Color", "Gainsboro"))));
			XElement xChartMinorGridLines = new XElement(ns + "ChartMinorGridLines", new XElement(ns + "Style", new XElement(ns + "Border", new XElement(ns + "Color", "Gainsboro"))));
			XElement xChartMinorTickMarks = new XElement(ns + "ChartMinorTickMarks", new XElement(ns + "Enabled", "True"), new XElement(ns + "Length", "0.5"));
			
			// LINQ to XML copies an element that already has a parent when it is added again, so
			// the value axis gets its own copies of these gridline and tick elements.
			xChartCatAx.Add(xChartMajorGridLines, xChartMinorGridLines, xChartMinorTickMarks, new XElement(ns + "CrossAt", "NaN"), new XElement(ns + "Minimum", "NaN"), new XElement(ns + "Maximum", "NaN"));
			xChartValAx.Add(xChartMajorGridLines, xChartMinorGridLines, xChartMinorTickMarks, new XElement(ns + "CrossAt", "NaN"), new XElement(ns + "Minimum", "NaN"), new XElement(ns + "Maximum", "NaN"));
		}

		/// <summary>
		/// Returns the last descendant whose local name matches, or null when none does; the
		/// namespace is ignored.
		/// </summary>
		private XElement GetXElement(XDocument xDoc, string ElName)
		{
			XElement tmpEl = null;
			foreach (XElement el in xDoc.Descendants()) {
				if (el.Name.LocalName == ElName)
					tmpEl = el;
			}
			return tmpEl;
		}
		
		
		/// <summary>
		/// Generates the chart only when doc is null. If GenerateRdl already ran, the table
		/// definition is shown instead. ShowReport returns at once if a viewer is already held.
		/// </summary>
		public void ShowChart(object ReportViewerObj)
		{
			var doc = this.doc;
			if (doc == null) {
				GenerateChartRdlc();
			}
			ShowReport(ReportViewerObj, false, false);
		}
		
		/// <summary>
		/// Names must equal FieldNameList entries exactly. When widths are measured, a total column
		/// is widened to at least 72pt.
		/// </summary>
		public void AddReportTotalFields(string FieldName)
		{
			RptTotalFLdList.Add(FieldName);
		}
		public void AddGroupTotalFields(string FieldName)
		{
			GrpTotalFldList.Add(FieldName);
		}
		
		/// <summary>
		/// Defaults: width "1in", caption equal to the field name, left alignment and no explicit
		/// format.
		/// </summary>
		public void AddReportColumns(string FieldName)
		{
			AddReportColumns(FieldName, "1in", FieldName, "Left", null, false);
		}
		public void AddReportColumns(string FieldName, string ColumnWidth)
		{
			AddReportColumns(FieldName, ColumnWidth, FieldName, "Left", null, false);
		}
		public void AddReportColumns(string FieldName, string ColumnWidth, string ColumnCaption)
		{
			AddReportColumns(FieldName, ColumnWidth, ColumnCaption, "Left", null, false);
		}
		
		/// <summary>
		/// Ignored once FieldListAdded is set. FieldName must exist in the table, because the
		/// caption is written into that DataColumn. Each call appends to the parallel lists, so
		/// list order becomes column order.
		/// </summary>
		public void AddReportColumns(string FieldName, string ColumnWidth, string ColumnCaption, string ColumnAlign, string ColumnFormat, bool IsGroup = false)
		{
			if (FieldListAdded) {
				return;
			}
			FieldNameList.Add(FieldName);
			ColumnWidthList.Add(ColumnWidth);
			_ReportDataTable.Columns[FieldName].Caption = ColumnCaption;
			if (ColumnAlignList == null)
				ColumnAlignList = new List<string>();
			ColumnAlignList.Add(ColumnAlign);
			if (ColumnFmtList == null)
				ColumnFmtList = new List<string>();
			ColumnFmtList.Add(ColumnFormat);
			if (IsGroup) {
				SetGroupByField(FieldName, ColumnCaption, ColumnAlign, ColumnWidth, ColumnFormat);
			}
		}
		
		public void AddReportHeader(string ReportHeaderText)
		{
			_ReportHeader = ReportHeaderText;
		}
		
		public void AddDrillDwnInfo(string DrillDwnField, string DrillDwnFilterByField)
		{
			_DrillDwnField = DrillDwnField;
			_DrillDwnFilterByField = DrillDwnFilterByField;
		}
		
		/// <summary>
		/// Only sets the save path when generation already happened, for example in a generating
		/// constructor. The file is then not written.
		/// </summary>
		public void GenerateRdl(string RdlcFileFullPath)
		{
			_ServerMapPathFile = RdlcFileFullPath;
			GenerateRdl();
		}
		
		/// <summary>
		/// Builds the table report in this order: data source, page header and footer, data set,
		/// tablix hierarchies, rows, then one column per field. It then saves and binds.
		/// </summary>
		private void GenerateRdl()
		{
			if (RdlcCreated) {
				return;
			}
			RdlcCreated = true;
			
			// With no columns chosen, every table column is used.
			if (FieldNameList.Count == 0) {
				LoadAllFieldNameLists();
			}
			

			doc = new XmlDocument();
			doc.Load(new StringReader("<?xml version=\"1.0\" encoding=\"utf-8\"?> <Report xmlns=\"http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition\" xmlns:rd=\"http://schemas.microsoft.com/SQLServer/reporting/reportdesigner\">  </Report>"));
			
			XmlElement Root = (XmlElement) doc.FirstChild.NextSibling;
			AddElement(Root, "Width", "8.00in");

			XmlElement DataSources = AddElement(Root, "DataSources", null);
			XmlElement DataSource = AddElement(DataSources, "DataSource", null);
			DataSource.Attributes.Append(doc.CreateAttribute("Name")).Value = "DummyDataSource";
			XmlElement ConnectionProperties = AddElement(DataSource, "ConnectionProperties", null);
			AddElement(ConnectionProperties, "ConnectString", null);
			AddElement(ConnectionProperties, "DataProvider", "SQL");

			
			XmlElement Page = AddElement(Root, "Page", null);
			// Title at top of report
			if (_ReportHeader != null) {
				XmlElement PageHeader = AddElement(Page, "PageHeader", null);

				AddElement(PageHeader, "PrintOnFirstPage", _PrintOnFirstPage.ToString().ToLower());
				AddElement(PageHeader, "PrintOnLastPage", _PrintOnLastPage.ToString().ToLower());
				AddElement(PageHeader, "Height", "0.36806in");
				XmlElement PageHeaderReportItems = AddElement(PageHeader, "ReportItems", null);

				XmlElement PageHeaderTextbox = AddElement(PageHeaderReportItems, "Textbox", null);
				PageHeaderTextbox.Attributes.Append(doc.CreateAttribute("Name")).Value = "txtHeaderReminder";
				AddElement(PageHeaderTextbox, "Style", null);
				AddElement(PageHeaderTextbox, "CanGrow", "true");

				XmlElement PageHeaderPar = AddElement(AddElement(PageHeaderTextbox, "Paragraphs", null), "Paragraph", null);
				AddElement(AddElement(PageHeaderPar, "Style", null), "TextAlign", _HeaderAlignment);
				
				XmlElement PageHeaderTextRun = AddElement(AddElement(PageHeaderPar, "TextRuns", null), "TextRun", null);
				AddElement(PageHeaderTextRun, "Value", _ReportHeader);

				XmlElement StylePageHeaderTextRun = AddElement(PageHeaderTextRun, "Style", null);
				AddElement(StylePageHeaderTextRun, "FontSize", _HeaderFontSize + "pt");
				AddElement(StylePageHeaderTextRun, "FontFamily", _FontFamily);
				AddElement(StylePageHeaderTextRun, "FontWeight", "Bold");
			}
			
			// Footer Data
			if (_ReportFooter != null) {
				
				// Two footer text boxes: the footer text on the left and =Globals!PageNumber next
				// to it.
				XmlElement PageFooter = AddElement(Page, "PageFooter", null);
				AddElement(PageFooter, "Height", "0.3125in");
				AddElement(PageFooter, "PrintOnFirstPage", PrintOnFirstPage.ToString().ToLower());
				AddElement(PageFooter, "PrintOnLastPage", PrintOnLastPage.ToString().ToLower());
				
				XmlElement PageFooterReportItems = AddElement(PageFooter, "ReportItems", null);
				// footer - ========== FIRST COLUMN TO LEFT ============ Where Footer data can be added....
				XmlElement PageFooterTextbox = AddElement(PageFooterReportItems, "Textbox", null);
				PageFooterTextbox.Attributes.Append(doc.CreateAttribute("Name")).Value = "txtFooter";

				AddElement(PageFooterTextbox, "CanGrow", "true");
				AddElement(PageFooterTextbox, "KeepTogether", "true");
				AddElement(PageFooterTextbox, "Top", "0.14111cm");
				XmlElement PgFtrPar = AddElement(AddElement(PageFooterTextbox, "Paragraphs", null), "Paragraph", null);
				XmlElement PgFtrTextRun = AddElement(AddElement(PgFtrPar, "TextRuns", null), "TextRun", null);
				AddElement(PgFtrTextRun, "Value", _ReportFooter);
				XmlElement PgFtrStyle1 = AddElement(PgFtrTextRun, "Style", null);
				AddElement(PgFtrStyle1, "FontFamily", FontFamily);
				AddElement(PgFtrStyle1, "FontSize", "8pt");
				AddElement(PageFooterTextbox, "Height", "0.60854cm");
				AddElement(PageFooterTextbox, "Width", "3.91584cm");
				// ---- SECOND COLUMN IN FOOTER DATA....
				XmlElement PageFooterTextbox2 = AddElement(PageFooterReportItems, "Textbox", null);
				PageFooterTextbox2.Attributes.Append(doc.CreateAttribute("Name")).Value = "txtPageNumber";

				AddElement(PageFooterTextbox2, "CanGrow", "true");
				AddElement(PageFooterTextbox2, "KeepTogether", "true");
				AddElement(PageFooterTextbox2, "Top", "0.14965cm");
				XmlElement PgFtrPar2 = AddElement(AddElement(PageFooterTextbox2, "Paragraphs", null), "Paragraph", null);
				XmlElement PgFtrTextRun2 = AddElement(AddElement(PgFtrPar2, "TextRuns", null), "TextRun", null);
				AddElement(PgFtrTextRun2, "Value", "=Globals!PageNumber");
				XmlElement PgFtrStyle1EX = AddElement(PgFtrTextRun2, "Style", null);
				AddElement(PgFtrStyle1EX, "FontFamily", FontFamily);
				AddElement(PgFtrStyle1EX, "FontSize", "8pt");
				AddElement(PageFooterTextbox2, "Left", "3.95111cm");
				AddElement(PageFooterTextbox2, "Width", "2.10315cm");
				AddElement(PageFooterTextbox2, "Height", "0.6cm");
				AddElement(PageFooterTextbox2, "ZIndex", "1");
				XmlElement PgFtrStyle2 = AddElement(PgFtrPar2, "Style", null);
				AddElement(PgFtrStyle2, "TextAlign", "Left");
			}  
			
			//---------------------------------------
			// DataSets
			//---------------------------------------
			XmlElement DataSets = AddElement(Root, "DataSets", null);
			XmlElement DataSet1 = AddElement(DataSets, "DataSet", null);
						DataSet1.Attributes.Append(doc.CreateAttribute("Name")).Value = "DummyDataSet";
						XmlElement Query = AddElement(DataSet1, "Query", null);
						AddElement(Query, "DataSourceName", "DummyDataSource");
						AddElement(Query, "CommandText", "DummyCommand");
						DsFields = AddElement(DataSet1, "Fields", null);			
			
			//---------------------------------------
			// Body
			//---------------------------------------
			XmlElement Body = AddElement(Root, "Body", null);
			AddElement(Body, "Height", "2in");
			// Table  "Tablix1"	
			XmlElement ReportItems = AddElement(Body, "ReportItems", null);
			XmlElement Tablix1 = AddElement(ReportItems, "Tablix", null);
			Tablix1.Attributes.Append(doc.CreateAttribute("Name")).Value = "Tablix1";
			
			
			
			// <TablixColumnHierarchy>            
			TblColMs = AddElement(AddElement(Tablix1, "TablixColumnHierarchy", null), "TablixMembers", null);
			
			// <TablixRowHierarchy>
			
			XmlElement TblRowMs = AddElement(AddElement(Tablix1, "TablixRowHierarchy", null), "TablixMembers", null);
			
			// The leaf members of the row hierarchy pair one-to-one with the TablixRows below.
			// Without a group there are three: header, details and footer. With a group,
			// AddGrpData builds five.
			if (_GroupField != null) {
				
				AddGrpData(TblRowMs);
				
			} else {
				AddElement(AddElement(TblRowMs, "TablixMember", null), "KeepWithGroup", "After");

				XmlElement GroupDet = AddElement(AddElement(TblRowMs, "TablixMember", null), "Group", null);
				GroupDet.Attributes.Append(doc.CreateAttribute("Name")).Value = "Details";

				AddElement(TblRowMs, "TablixMember", null);

			}
			
			// ------------------------------------
			// <TablixBody>
			XmlElement TblBody = AddElement(Tablix1, "TablixBody", null);
			
			// ------------------------------------
			// <TablixColumns>
			tablecolumns = AddElement(TblBody, "TablixColumns", null);
			
			// ------------------------------------
			//<TablixRows>			
			XmlElement TblRows = AddElement(TblBody, "TablixRows", null);
			


			// Row order: report header, group header, detail, group footer, report footer. This
			// matches the order of the row hierarchy leaves.
			XmlElement Headertablerow = AddElement(TblRows, "TablixRow", null);
			AddElement(Headertablerow, "Height", "0.20in");
			Headertablecells = AddElement(Headertablerow, "TablixCells", null);
			
			if (_GroupField != null) {
				// ----- Group Header ------------ Header and footer -----
				XmlElement GrpHeadertablerow = AddElement(TblRows, "TablixRow", null);
				AddElement(GrpHeadertablerow, "Height", "0.20in");
				GrpHeadertablecells = AddElement(GrpHeadertablerow, "TablixCells", null);
			}
			XmlElement DetailTableRow = AddElement(TblRows, "TablixRow", null);
			AddElement(DetailTableRow, "Height", "0.20in");
			XmlElement tablecells = AddElement(DetailTableRow, "TablixCells", null);
			
			if (_GroupField != null) {
				// ----- Group Footer -------------------------------------
				XmlElement GrpFtertablerow = AddElement(TblRows, "TablixRow", null);
				AddElement(GrpFtertablerow, "Height", "0.20in");
				GrpFootertablecells = AddElement(GrpFtertablerow, "TablixCells", null);
				
			}
			XmlElement Footertablerow = AddElement(TblRows, "TablixRow", null);
			AddElement(Footertablerow, "Height", "0.20in");
			Footertablecells = AddElement(Footertablerow, "TablixCells", null);
			
			//---------------------------------------
			// Fields
			//---------------------------------------
			if (FieldNameList.Count != ColumnWidthList.Count) {
				SetColumnWidth();
			}
			
			// Called for every field, the group field included, so its data set Field exists even
			// though it gets no column.
			for (int i = 0; i < FieldNameList.Count; i++) {
				AddDetailCells(tablecells, i);
			}
			
			// Saved before binding, so the file exists even if binding throws.
			if (_ServerMapPathFile != null)
				// save the file
				doc.Save(_ServerMapPathFile);
			if (_ReportViewerObj != null)
				// Bind and show the report in the ReportViewer.
				BindShowRpt();
		}
		
		private XmlElement AddElement(XmlElement parent, string name)
		{
			return AddElement(parent, name, null);
		}
		/// <summary>
		/// A name containing "rd:" is created in the report-designer namespace, as with
		/// "rd:TypeName". All other names go in the report-definition namespace. A null value
		/// leaves the element empty.
		/// </summary>
		private XmlElement AddElement(XmlElement parent, string name, string value)
		{
			XmlElement element = name.IndexOf("rd:") == -1
                    ? parent.OwnerDocument.CreateElement(name, "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition")
                    : parent.OwnerDocument.CreateElement(name, "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
			parent.AppendChild(element);

			if (value!=null)
			element.InnerText = value;
			return element;
		}

		/// <summary>
		/// Puts 2pt padding on all four sides of the given Style element.
		/// </summary>
		private void AddPadding(XmlElement StyleParent)
		{
			string Sz = "2pt";
			AddElement(StyleParent, "PaddingLeft", Sz);
			AddElement(StyleParent, "PaddingRight", Sz);
			AddElement(StyleParent, "PaddingTop", Sz);
			AddElement(StyleParent, "PaddingBottom", Sz);
		}
		
		/// <summary>
		/// Builds the grouped row hierarchy. It has a caption header member kept with the group and
		/// repeated on new pages, then a group member sorted ascending by the group field, then a
		/// report-footer member. The group member holds three leaves for group header, details and
		/// group footer. Every row-header cell takes _GroupByFieldWidth.
		/// </summary>
		private void AddGrpData(XmlElement TblMs)
		{
			XmlElement TblGrp1Ms = AddElement(TblMs, "TablixMember", null);

			XmlElement Grp1Header = AddElement(TblGrp1Ms, "TablixHeader", null);

			AddElement(Grp1Header, "Size", _GroupByFieldWidth);
			XmlElement Grp1HeaderCCnts = AddElement(AddElement(Grp1Header, "CellContents", null), "Textbox", null);
			Grp1HeaderCCnts.Attributes.Append(doc.CreateAttribute("Name")).Value = "GrpColRptHeader";
			AddElement(Grp1HeaderCCnts, "CanGrow", "true");
			AddElement(Grp1HeaderCCnts, "KeepTogether", "true");
			AddElement(Grp1HeaderCCnts, "Width", _GroupByFieldWidth);

			AddElement(TblGrp1Ms, "KeepWithGroup", "After");
			// ADDED BY DEFAULT: ========================
			AddElement(TblGrp1Ms, "RepeatOnNewPage", "true");

			XmlElement HdrStyle1 = AddElement(Grp1HeaderCCnts, "Style", null);
			AddElement(HdrStyle1, "TextAlign", _GroupByFieldAlign);
			AddElement(HdrStyle1, "BackgroundColor", _FillColor);
			AddPadding(HdrStyle1);
			XmlElement Grp1HeaderGrpStyleBorder = AddElement(HdrStyle1, "Border", null);
			AddElement(Grp1HeaderGrpStyleBorder, "Style", "Solid");

			XmlElement Grp1HeaderGrpStyleBorderT = AddElement(HdrStyle1, "TopBorder", null);
			AddElement(Grp1HeaderGrpStyleBorderT, "Color", "Black");
			AddElement(Grp1HeaderGrpStyleBorderT, "Style", "Solid");
			AddElement(Grp1HeaderGrpStyleBorderT, "Width", "1pt");

			XmlElement Grp1HeaderGrpStyleBorderB = AddElement(HdrStyle1, "BottomBorder", null);
			AddElement(Grp1HeaderGrpStyleBorderB, "Color", "Black");
			AddElement(Grp1HeaderGrpStyleBorderB, "Style", "Solid");
			AddElement(Grp1HeaderGrpStyleBorderB, "Width", "1pt");

			XmlElement Grp1HeaderGrpStyleBorderL = AddElement(HdrStyle1, "LeftBorder", null);
			AddElement(Grp1HeaderGrpStyleBorderL, "Color", "Black");
			AddElement(Grp1HeaderGrpStyleBorderL, "Style", "Solid");
			AddElement(Grp1HeaderGrpStyleBorderL, "Width", "1pt");

			XmlElement Grp1HeaderGrpStyleBorderR = AddElement(HdrStyle1, "RightBorder", null);
			AddElement(Grp1HeaderGrpStyleBorderR, "Color", "Black");
			AddElement(Grp1HeaderGrpStyleBorderR, "Style", "Solid");
			AddElement(Grp1HeaderGrpStyleBorderR, "Width", "1pt");

			XmlElement Grp1HeaderCCntsGrpPar = AddElement(AddElement(Grp1HeaderCCnts, "Paragraphs", null), "Paragraph", null);
			XmlElement Grp1HeaderCCntsGrpTR = AddElement(AddElement(Grp1HeaderCCntsGrpPar, "TextRuns", null), "TextRun", null);

			AddElement(Grp1HeaderCCntsGrpTR, "Value", _GroupByFieldCaption);

			XmlElement Grp1HeaderCCntsGrpStyle1 = AddElement(Grp1HeaderCCntsGrpTR, "Style", null);
			AddElement(Grp1HeaderCCntsGrpStyle1, "FontWeight", "Bold");
			AddElement(Grp1HeaderCCntsGrpStyle1, "FontSize", _FontSize + "pt");
			AddElement(Grp1HeaderCCntsGrpStyle1, "FontFamily", _FontFamily);

			XmlElement Grp1HeaderCCntsGrpStyle2 = AddElement(Grp1HeaderCCntsGrpPar, "Style", null);
			AddElement(Grp1HeaderCCntsGrpStyle2, "TextAlign", _GroupByFieldAlign);
			
			XmlElement GroupExpressions, TblGrp1DetMs;

			// The group member. Its GroupExpression and SortExpression both use the group field,
			// so rows with equal values are gathered and the groups are ordered ascending.
			TblGrp1Ms = AddElement(TblMs, "TablixMember", null);
			XmlElement Grp1Def = AddElement(TblGrp1Ms, "Group", null);
			Grp1Def.Attributes.Append(doc.CreateAttribute("Name")).Value = "Tablix1_Group1";

			GroupExpressions = AddElement(Grp1Def, "GroupExpressions", null);
			AddElement(GroupExpressions, "GroupExpression", "=Fields!" + _GroupField.Replace(" ", "_") + ".Value");

			XmlElement Sort = AddElement(AddElement(TblGrp1Ms, "SortExpressions", null), "SortExpression", null);
			AddElement(Sort, "Value", "=Fields!" + _GroupField.Replace(" ", "_") + ".Value");
			AddElement(Sort, "Direction", "Ascending");
			
			XmlElement TblGrp1Ms1 = AddElement(TblGrp1Ms, "TablixMembers", null);

			XmlElement TblGrp1M = AddElement(TblGrp1Ms1, "TablixMember", null);

			// The group header's row-header cell shows the group value, formatted with
			// _GroupByFieldFormat.
			XmlElement Group1Header = AddElement(TblGrp1M, "TablixHeader", null);
			AddElement(Group1Header, "Size", _GroupByFieldWidth);
			XmlElement Grp1TextBox = AddElement(AddElement(Group1Header, "CellContents", null), "Textbox", null);
			Grp1TextBox.Attributes.Append(doc.CreateAttribute("Name")).Value = "GroupHeaderTb";
			AddElement(Grp1TextBox, "CanGrow", "true");
			AddElement(Grp1TextBox, "KeepTogether", "true");
			XmlElement Grp1TextBoxGrpStyle = AddElement(Grp1TextBox, "Style", null);
			AddElement(Grp1TextBoxGrpStyle, "TextAlign", _GroupByFieldAlign);
			AddElement(Grp1TextBoxGrpStyle, "BackgroundColor", _FillColor);
			AddElement(Grp1TextBoxGrpStyle, "Format", _GroupByFieldFormat);
			AddPadding(Grp1TextBoxGrpStyle);

			XmlElement Grp1TextBoxGrpStyleBorder = AddElement(Grp1TextBoxGrpStyle, "Border", null);
			AddElement(Grp1TextBoxGrpStyleBorder, "Style", "Solid");

			XmlElement Grp1TextBoxGrpStyleBorderT = AddElement(Grp1TextBoxGrpStyle, "TopBorder", null);
			AddElement(Grp1TextBoxGrpStyleBorderT, "Color", "Black");
			AddElement(Grp1TextBoxGrpStyleBorderT, "Style", "Solid");
			AddElement(Grp1TextBoxGrpStyleBorderT, "Width", "1pt");

			XmlElement Grp1TextBoxGrpStyleBorderB = AddElement(Grp1TextBoxGrpStyle, "BottomBorder", null);
			AddElement(Grp1TextBoxGrpStyleBorderB, "Color", "Black");
			AddElement(Grp1TextBoxGrpStyleBorderB, "Style", "Solid");
			AddElement(Grp1TextBoxGrpStyleBorderB, "Width", "1pt");

			XmlElement Grp1TextBoxGrpStyleBorderL = AddElement(Grp1TextBoxGrpStyle, "LeftBorder", null);
			AddElement(Grp1TextBoxGrpStyleBorderL, "Color", "Black");
			AddElement(Grp1TextBoxGrpStyleBorderL, "Style", "Solid");
			AddElement(Grp1TextBoxGrpStyleBorderL, "Width", "1pt");

			XmlElement Grp1TextBoxGrpStyleBorderR = AddElement(Grp1TextBoxGrpStyle, "RightBorder", null);
			AddElement(Grp1TextBoxGrpStyleBorderR, "Color", "Black");
			AddElement(Grp1TextBoxGrpStyleBorderR, "Style", "Solid");
			AddElement(Grp1TextBoxGrpStyleBorderR, "Width", "1pt");

			XmlElement Grp1TextBoxGrpPar = AddElement(AddElement(Grp1TextBox, "Paragraphs", null), "Paragraph", null);
			XmlElement Grp1TextBoxGrpStyle2 = AddElement(Grp1TextBoxGrpPar, "Style", null);
			AddElement(Grp1TextBoxGrpStyle2, "TextAlign", _GroupByFieldAlign);
			
			XmlElement Gp1TB = AddElement(AddElement(Grp1TextBoxGrpPar, "TextRuns", null), "TextRun", null);
			AddElement(Gp1TB, "Value", "=Fields!" + _GroupField.Replace(" ", "_") + ".Value");

			XmlElement Gp1Style1 = AddElement(Gp1TB, "Style", null);
			AddElement(Gp1Style1, "FontSize", _FontSize + "pt");
			AddElement(Gp1Style1, "FontFamily", _FontFamily);
			AddElement(Gp1Style1, "Format", _GroupByFieldFormat);

			// The leaf under the group header member keeps its row with the group's detail rows.
			XmlElement TblGrp2M = AddElement(AddElement(AddElement(TblGrp1M, "TablixMembers", null), "TablixMember", null), "KeepWithGroup", "After");

			// The details member gets an empty row-header box. Its inner member is the "Details"
			// group, so one row is repeated per data row.
			XmlElement TblGrp1DetMs3 = AddElement(TblGrp1Ms1, "TablixMember", null);

			XmlElement Details = AddElement(TblGrp1DetMs3, "TablixHeader", null);
			AddElement(Details, "Size", _GroupByFieldWidth);
			AddTextBox(Details, "GroupDetailLineRow", null);

			AddElement(AddElement(AddElement(TblGrp1DetMs3, "TablixMembers", null), "TablixMember", null), "Group", null).Attributes.Append(doc.CreateAttribute("Name")).Value = "Details";

			// The group-footer member gets an empty row-header box. Its leaf is kept with the rows
			// before it.
			TblGrp1DetMs = AddElement(TblGrp1Ms1, "TablixMember", null);

			XmlElement TblGrp1MsFooter = AddElement(TblGrp1DetMs, "TablixHeader", null);
			AddElement(TblGrp1MsFooter, "Size", _GroupByFieldWidth);
			AddTextBox(TblGrp1MsFooter, "GroupFooter", null);

			XmlElement GroupFootCCnts = AddElement(AddElement(TblGrp1DetMs, "TablixMembers", null), "TablixMember", null);
			AddElement(GroupFootCCnts, "KeepWithGroup", "Before");

			// The report-footer member's row-header cell is an empty text box.
			XmlElement TblGrp1GrpFooter = AddElement(AddElement(TblMs, "TablixMember", null), "TablixHeader", null);
			AddElement(TblGrp1GrpFooter, "Size", _GroupByFieldWidth);
			XmlElement GrpFooterHdr = AddElement(AddElement(TblGrp1GrpFooter, "CellContents", null), "Textbox", null);
			GrpFooterHdr.Attributes.Append(doc.CreateAttribute("Name")).Value = "GrpRptFdrTb";

			XmlElement GrpFooterHdrStyle = AddElement(GrpFooterHdr, "Style", null);
			AddElement(GrpFooterHdrStyle, "TextAlign", _GroupByFieldAlign);
			AddElement(GrpFooterHdr, "CanGrow", "true");
			AddElement(GrpFooterHdr, "KeepTogether", "true");

			XmlElement GrpFooterHdrStylePar = AddElement(AddElement(AddElement(AddElement(GrpFooterHdr, "Paragraphs", null), "Paragraph", null), "TextRuns", null), "TextRun", null);
			AddElement(GrpFooterHdrStylePar, "Value", null);

			XmlElement GrpFooterHdrStyleStyle = AddElement(GrpFooterHdrStylePar, "Style", null);
			AddElement(GrpFooterHdrStyleStyle, "FontSize", _FontSize + "pt");
			AddElement(GrpFooterHdrStyleStyle, "FontFamily", _FontFamily);
		}

		/// <summary>
		/// Returns the new Textbox's empty Style element so the caller can add styling. A null
		/// value gives an empty Value element.
		/// </summary>
		private XmlElement AddTextBox(XmlElement Parent, string TextBoxName, string TextBoxValue)
		{
			XmlElement TextBox = AddElement(AddElement(Parent, "CellContents", null), "Textbox", null);
			TextBox.Attributes.Append(doc.CreateAttribute("Name")).Value = TextBoxName;
			AddElement(TextBox, "CanGrow", "true");
			AddElement(TextBox, "KeepTogether", "true");
			AddElement(AddElement(AddElement(AddElement(AddElement(TextBox, "Paragraphs", null), "Paragraph", null), "TextRuns", null), "TextRun", null), "Value", TextBoxValue);

			return AddElement(TextBox, "Style", null);
		}

		/// <summary>
		/// For field index i it adds the data set Field, works out the number format, and then,
		/// unless i is the group field, adds a column with header, detail and footer cells. Group
		/// cells come next through AddGroupDetail.
		/// </summary>
		private void AddDetailCells(XmlElement parent, int i)
		{
			//---------- DataSet - Fields -------- {UnBound Report}
			XmlElement Field = AddElement(DsFields, "Field", null);
			Field.Attributes.Append(doc.CreateAttribute("Name")).Value = FieldNameList[i].Replace(" ", "_");
			AddElement(Field, "DataField", FieldNameList[i]);
			
			_FldDataType = _ReportDataTable.Columns[FieldNameList[i]].DataType.ToString();
			// Since data type is passed in this method - use it to set the format
			AddElement(Field, "rd:TypeName", _FldDataType);
			_NumFormat = null;
			// Example: "System.Int32" begins with "System.Int", giving "#,0;(#,0)".
			// "System.Decimal" gets "#,0.00;(#,0.00)", and DateTime gets "yyyy-MM-dd". Strings get
			// no format.
			if (_FldDataType != "System.String" & _FldDataType != "System.DateTime") {
				_NumFormat = _FldDataType.Substring(0, 10) == "System.Int" ? "#,0;(#,0)" : "#,0.00;(#,0.00)";
			} else if (_FldDataType == "System.DateTime")
				_NumFormat = "yyyy-MM-dd";

			// A format given to AddReportColumns overrides the one derived from the type.
			if (ColumnFmtList[i] != null)
				_NumFormat = ColumnFmtList[i];
			// Don't add a detail column for the grouping field
			if (_GroupField == FieldNameList[i]) {
				return;
			}
			
			AddElement(AddElement(tablecolumns, "TablixColumn", null), "Width", ColumnWidthList[i]);
			AddElement(TblColMs, "TablixMember", null);
			
			//--------- Header and Footer text ---------
			//Column Cells
			XmlElement HdrStyleCell = AddElement(AddElement(AddElement(Headertablecells, "TablixCell", null), "CellContents", null), "Textbox", null);
			AddElement(HdrStyleCell, "CanGrow", "true");
			AddElement(HdrStyleCell, "KeepTogether", "true");
			HdrStyleCell.Attributes.Append(doc.CreateAttribute("Name")).Value = "txHeader_" + FieldNameList[i].Replace(" ", "_");
			// The header text is the DataColumn's Caption, which AddReportColumns or
			// LoadAllFieldNameLists set.
			string sFieldName = _ReportDataTable.Columns[FieldNameList[i]].Caption;

			XmlElement HeadercellStylePar = AddElement(AddElement(HdrStyleCell, "Paragraphs", null), "Paragraph", null);
			XmlElement HeadercellStyleParRun = AddElement(AddElement(HeadercellStylePar, "TextRuns", null), "TextRun", null);
			AddElement(HeadercellStyleParRun, "Value", sFieldName);
			XmlElement FieldHeaderStyle1 = AddElement(HeadercellStyleParRun, "Style", null);
			AddElement(FieldHeaderStyle1, "FontWeight", "Bold");
			AddElement(FieldHeaderStyle1, "FontSize", _FontSize + "pt");
			AddElement(FieldHeaderStyle1, "FontFamily", _FontFamily);
			XmlElement FieldHeaderStyle2 = AddElement(HeadercellStylePar, "Style", null);
			AddElement(FieldHeaderStyle2, "TextAlign", ColumnAlignList[i]);
			
			XmlElement HdrStyle = AddElement(HdrStyleCell, "Style", null);
			AddElement(HdrStyle, "BackgroundColor", _FillColor);
			AddPadding(HdrStyle);
			XmlElement HdrStyleBorder = AddElement(HdrStyle, "Border", null);
			AddElement(HdrStyleBorder, "Style", "Solid");

			XmlElement HdrStyleBorderT = AddElement(HdrStyle, "TopBorder", null);
			AddElement(HdrStyleBorderT, "Color", "Black");
			AddElement(HdrStyleBorderT, "Style", "Solid");
			AddElement(HdrStyleBorderT, "Width", "1pt");

			XmlElement HdrStyleBorderB = AddElement(HdrStyle, "BottomBorder", null);
			AddElement(HdrStyleBorderB, "Color", "Black");
			AddElement(HdrStyleBorderB, "Style", "Solid");
			AddElement(HdrStyleBorderB, "Width", "1pt");

			XmlElement HdrStyleBorderL = AddElement(HdrStyle, "LeftBorder", null);
			AddElement(HdrStyleBorderL, "Color", "Black");
			AddElement(HdrStyleBorderL, "Style", "Solid");
			AddElement(HdrStyleBorderL, "Width", "1pt");

			XmlElement HdrStyleBorderR = AddElement(HdrStyle, "RightBorder", null);
			AddElement(HdrStyleBorderR, "Color", "Black");
			AddElement(HdrStyleBorderR, "Style", "Solid");
			AddElement(HdrStyleBorderR, "Width", "1pt");
			
			
			// ---------------- Row Content data ---------------
			XmlElement TextBox = AddElement(AddElement(AddElement(parent, "TablixCell", null), "CellContents", null), "Textbox", null);
			AddElement(TextBox, "CanGrow", "true");
			AddElement(TextBox, "KeepTogether", "true");

			TextBox.Attributes.Append(doc.CreateAttribute("Name")).Value = "tx" + FieldNameList[i].Replace(" ", "_");
			XmlElement cellStylePar = AddElement(AddElement(TextBox, "Paragraphs", null), "Paragraph", null);
			XmlElement cellStyleParRun = AddElement(AddElement(cellStylePar, "TextRuns", null), "TextRun", null);

			// The expression uses the underscored name, which matches the Field Name written for
			// the data set above.
			AddElement(cellStyleParRun, "Value", "=Fields!" + FieldNameList[i].Replace(" ", "_") + ".Value");
			XmlElement cellStyle1 = AddElement(cellStyleParRun, "Style", null);

			AddElement(cellStyle1, "FontSize", _FontSize + "pt");
			AddElement(cellStyle1, "FontFamily", _FontFamily);
			AddElement(cellStyle1, "Format", _NumFormat);
			XmlElement cellStyle2 = AddElement(cellStylePar, "Style", null);
			AddElement(cellStyle2, "TextAlign", ColumnAlignList[i]);
			
			// Padding, borders, etc.....
			XmlElement Style = AddElement(TextBox, "Style", null);
			AddPadding(Style);
			XmlElement StyleBorder = AddElement(Style, "Border", null);
			AddElement(StyleBorder, "Style", "Solid");

			XmlElement StyleBorderT = AddElement(Style, "TopBorder", null);
			AddElement(StyleBorderT, "Color", "Black");
			AddElement(StyleBorderT, "Style", "Solid");
			AddElement(StyleBorderT, "Width", "1pt");

			XmlElement StyleBorderB = AddElement(Style, "BottomBorder", null);
			AddElement(StyleBorderB, "Color", "Black");
			AddElement(StyleBorderB, "Style", "Solid");
			AddElement(StyleBorderB, "Width", "1pt");

			XmlElement StyleBorderL = AddElement(Style, "LeftBorder", null);
			AddElement(StyleBorderL, "Color", "Black");
			AddElement(StyleBorderL, "Style", "Solid");
			AddElement(StyleBorderL, "Width", "1pt");

			XmlElement StyleBorderR = AddElement(Style, "RightBorder", null);
			AddElement(StyleBorderR, "Color", "Black");
			AddElement(StyleBorderR, "Style", "Solid");
			AddElement(StyleBorderR, "Width", "1pt");
			
			// Drill Down?
			if (_DrillDwnField != null) {
				if (_DrillDwnField == FieldNameList[i]) {
					XmlElement ActInfo = AddElement(AddElement(AddElement(AddElement(cellStyleParRun, "ActionInfo", null), "Actions", null), "Action", null), "Drillthrough", null);

					AddElement(ActInfo, "ReportName", _DrillDwnField);

					XmlElement ActParam = AddElement(AddElement(ActInfo, "Parameters", null), "Parameter", null);
					ActParam.Attributes.Append(doc.CreateAttribute("Name")).Value = _DrillDwnFilterByField.Replace(" ", "_");
					AddElement(ActParam, "Value", "=Fields!" + _DrillDwnFilterByField.Replace(" ", "_") + ".Value");
					// Only the linked column is underlined.
					AddElement(cellStyle1, "TextDecoration", "Underline");
				}
			}

			// HTML markup is added only when no drill field is configured anywhere in the report,
			// not just in this column.
			if (_FldDataType == "System.String" & _HtmlMarkup & _DrillDwnField == null) {
				// This prevents strings that are actually drill down list so you can se mulitple table rows with the same data.
				AddElement(cellStyleParRun, "MarkupType", "HTML");
			}
			 
			//---------- Footer ---------
			// Footer name is dyanamic since it is the name of the column and totals

            XmlElement tableFtrcell = AddElement(AddElement(AddElement(Footertablecells, "TablixCell", null), "CellContents", null), "Textbox", null);
			// One report-footer cell per visible column. It holds a total or stays empty.
			tableFtrcell.Attributes.Append(doc.CreateAttribute("Name")).Value = "txFooter_" + FieldNameList[i].Replace(" ", "_");
			AddElement(tableFtrcell, "CanGrow", "true");

			XmlElement FooterStyleCellPar = AddElement(AddElement(AddElement(AddElement(tableFtrcell, "Paragraphs", null), "Paragraph", null), "TextRuns", null), "TextRun", null);
			XmlElement FooterStyleCell = AddElement(FooterStyleCellPar, "Style", null);
			AddElement(FooterStyleCell, "FontFamily", _FontFamily);
			AddElement(FooterStyleCell, "FontSize", _FontSize + "pt");

            XmlElement FooterStyle = AddElement(tableFtrcell, "Style", null);
			AddPadding(FooterStyle);

            XmlElement FooterStyleBorder = AddElement(FooterStyle, "Border", null);
			AddElement(FooterStyleBorder, "Style", "Solid");

            XmlElement FooterStyleBorderT = AddElement(FooterStyle, "TopBorder", null);
			AddElement(FooterStyleBorderT, "Color", "Black");
			AddElement(FooterStyleBorderT, "Style", "Solid");
			AddElement(FooterStyleBorderT, "Width", "1pt");

            XmlElement FooterStyleBorderB = AddElement(FooterStyle, "BottomBorder", null);
			AddElement(FooterStyleBorderB, "Color", "Black");
			AddElement(FooterStyleBorderB, "Style", "Solid");
			AddElement(FooterStyleBorderB, "Width", "1pt");

            XmlElement FooterStyleBorderL = AddElement(FooterStyle, "LeftBorder", null);
			AddElement(FooterStyleBorderL, "Color", "Black");
			AddElement(FooterStyleBorderL, "Style", "Solid");
			AddElement(FooterStyleBorderL, "Width", "1pt");

            XmlElement FooterStyleBorderR = AddElement(FooterStyle, "RightBorder", null);
			AddElement(FooterStyleBorderR, "Color", "Black");
			AddElement(FooterStyleBorderR, "Style", "Solid");
			AddElement(FooterStyleBorderR, "Width", "1pt");
			
			bool TotalFound = false;
			// Add totals at bottom of report for field
			if (RptTotalFLdList.Count != 0) {
				for (int r = 0; r < RptTotalFLdList.Count; r++) {
					if (RptTotalFLdList[r] == FieldNameList[i]) {
						TotalFound = true;
						// Total Amount for report
						AddElement(FooterStyleCellPar, "Value", "=Sum(Fields!" + FieldNameList[i].Replace(" ", "_") + ".Value)");
						
                        // Add Value
						AddElement(FooterStyleCell, "Format", _NumFormat);
						AddElement(FooterStyleCell, "FontWeight", "Bold");
					}
				}
			}
			// Columns without a total still need an empty Value element so the text run is
			// complete.
			if (!TotalFound) {
				AddElement(FooterStyleCellPar, "Value", null);
			}

			//  -------------- Group Data -----------------
			if (_GroupField == null)
				// No Group Fields to add
				return;
			// Must follow the column's own cells, since AddGroupDetail reuses _NumFormat computed
			// for this same index.
			AddGroupDetail(i);
		}
		
		/// <summary>
		/// Adds this column's cell to the group header row, which is bold and empty, and to the
		/// group footer row, which holds a Sum when the field is in GrpTotalFldList. The group
		/// field gets neither, keeping these rows as wide as the others.
		/// </summary>
		private void AddGroupDetail(int i)
		{
			// Don't add a detail column for the grouping field
			if (_GroupField == FieldNameList[i])
				return;

			//---------- Header of group witth lable detail --------- 
			//The FIRST row of Group DATA.....
			//Column Cells
			XmlElement GrpHdrStyleCell = AddElement(AddElement(AddElement(GrpHeadertablecells, "TablixCell", null), "CellContents", null), "Textbox", null);
			GrpHdrStyleCell.Attributes.Append(doc.CreateAttribute("Name")).Value = "txGrpHeader_" + FieldNameList[i].Replace(" ", "_");
			AddElement(GrpHdrStyleCell, "CanGrow", "true");
			AddElement(AddElement(AddElement(AddElement(AddElement(GrpHdrStyleCell, "Paragraphs", null), "Paragraph", null), "TextRuns", null), "TextRun", null), "Value", null);

			XmlElement GrpHdrStyle = AddElement(GrpHdrStyleCell, "Style", null);
			AddElement(GrpHdrStyle, "FontWeight", "Bold");
			AddElement(GrpHdrStyle, "FontSize", _HeaderFontSize + "pt");
			AddElement(GrpHdrStyle, "BackgroundColor", _FillColor);
			AddElement(GrpHdrStyle, "FontFamily", _FontFamily);
			AddElement(GrpHdrStyle, "Format", _GroupByFieldFormat);
			AddPadding(GrpHdrStyle);
			XmlElement GrpHdrStyleBorder = AddElement(GrpHdrStyle, "Border", null);
			AddElement(GrpHdrStyleBorder, "Style", "Solid");

			XmlElement GrpHdrStyleBorderT = AddElement(GrpHdrStyle, "TopBorder", null);
			AddElement(GrpHdrStyleBorderT, "Color", "Black");
			AddElement(GrpHdrStyleBorderT, "Style", "Solid");
			AddElement(GrpHdrStyleBorderT, "Width", "1pt");

			XmlElement GrpHdrStyleBorderB = AddElement(GrpHdrStyle, "BottomBorder", null);
			AddElement(GrpHdrStyleBorderB, "Color", "Black");
			AddElement(GrpHdrStyleBorderB, "Style", "Solid");
			AddElement(GrpHdrStyleBorderB, "Width", "1pt");

			//The second area of data with Total .....
			XmlElement GrpTextBox = AddElement(AddElement(AddElement(GrpFootertablecells, "TablixCell", null), "CellContents", null), "Textbox", null);
			// Footer cells 
			GrpTextBox.Attributes.Append(doc.CreateAttribute("Name")).Value = "txGrpFooter_" + FieldNameList[i].Replace(" ", "_");
			XmlElement GrpStyleCell = AddElement(GrpTextBox, "Style", null);
			AddElement(GrpTextBox, "CanGrow", "true");
			
			AddElement(GrpStyleCell, "FontSize", _FontSize + "pt");
			AddElement(GrpStyleCell, "FontFamily", _FontFamily);
			AddElement(GrpStyleCell, "BackgroundColor", _FillColor);
            XmlElement GrpStyleCellBorder = AddElement(GrpStyleCell, "Border", null);
			AddElement(GrpStyleCellBorder, "Style", "Solid");
            XmlElement GrpStyleCellBorderT = AddElement(GrpStyleCell, "TopBorder", null);
			AddElement(GrpStyleCellBorderT, "Color", "Black");
			AddElement(GrpStyleCellBorderT, "Style", "Solid");
			AddElement(GrpStyleCellBorderT, "Width", "1pt");

			XmlElement GrpStyleCellBorderB = AddElement(GrpStyleCell, "BottomBorder", null);
			AddElement(GrpStyleCellBorderB, "Color", "Black");
			AddElement(GrpStyleCellBorderB, "Style", "Solid");
			AddElement(GrpStyleCellBorderB, "Width", "1pt");

			XmlElement GrpStyleCellBorderL = AddElement(GrpStyleCell, "LeftBorder", null);
			AddElement(GrpStyleCellBorderL, "Color", "Black");
			AddElement(GrpStyleCellBorderL, "Style", "Solid");
			AddElement(GrpStyleCellBorderL, "Width", "1pt");

			XmlElement GrpStyleCellBorderR = AddElement(GrpStyleCell, "RightBorder", null);
			AddElement(GrpStyleCellBorderR, "Color", "Black");
			AddElement(GrpStyleCellBorderR, "Style", "Solid");
			AddElement(GrpStyleCellBorderR, "Width", "1pt");
			AddPadding(GrpStyleCell);
			
			// Group totals use the same Sum expression as the report footer. Evaluated inside the
			// group, the total covers only that group's rows.
			bool GrpTotalFound = false;
			if (GrpTotalFldList.Count != 0) {
				for (int r = 0; r < GrpTotalFldList.Count; r++) {
					if (GrpTotalFldList[r] == FieldNameList[i]) {
						GrpTotalFound = true;
						XmlElement GrpText = AddElement(AddElement(AddElement(AddElement(GrpTextBox, "Paragraphs", null), "Paragraph", null), "TextRuns", null), "TextRun", null);
						AddElement(GrpText, "Value", "=Sum(Fields!" + FieldNameList[i].Replace(" ", "_") + ".Value)");
						XmlElement GrpTextStyle = AddElement(GrpText, "Style", null);
						AddElement(GrpTextStyle, "Format", _NumFormat);
						AddElement(GrpTextStyle, "FontFamily", _FontFamily);
						AddElement(GrpTextStyle, "FontSize", _FontSize + "pt");
					}
				}
			}
			
			if (GrpTotalFound)
				return;
			AddElement(AddElement(AddElement(AddElement(AddElement(GrpTextBox, "Paragraphs", null), "Paragraph", null), "TextRuns", null), "TextRun", null), "Value", null);
		}
		
		/// <summary>
		/// Uses every column in table order, with left alignment, no explicit format and the column
		/// name as caption. FieldListAdded is set first so AddReportColumns stops accepting
		/// columns. ColumnWidthList is left for SetColumnWidth to fill.
		/// </summary>
		private void LoadAllFieldNameLists()
		{
			FieldListAdded = true;
			// Clear Lists in case user calls AddReportFields again....
			FieldNameList.Clear();
			ColumnAlignList = new List<string>();
			ColumnFmtList = new List<string>();

			// Each column gets what AddReportColumns(FieldName) gives it: left alignment, the
			// type-derived format and its name as caption. SetColumnWidth measures the widths.
			for (int i = 0; i < _ReportDataTable.Columns.Count; i++) {
				FieldNameList.Add(_ReportDataTable.Columns[i].ColumnName);
				ColumnAlignList.Add("Left");
				ColumnFmtList.Add(null);
				_ReportDataTable.Columns[i].Caption = _ReportDataTable.Columns[i].ColumnName;
			}
		}
		
		/// <summary>
		/// Measures the text width of each column in pixels, taking the widest of the caption and
		/// every row value, then converts pixels to points. Every row of the table is measured, so
		/// the cost grows with the row count.
		/// </summary>
		private void SetColumnWidth()
		{
			// Start with column header
			RptTotalAmt.Clear();
			for (int i = 0; i < RptTotalFLdList.Count; i++) {
				RptTotalAmt.Add((decimal)0);
			}

            GrpTotalAmt.Clear();
			for (int i = 0; i < GrpTotalFldList.Count; i++) {
				GrpTotalAmt.Add((decimal) 0);
			}

            ColumnWidthList.Clear();
			// The caption is measured in Arial 14 bold. The pixel width is stored as a string and
			// later compared with row widths.
			for (int i = 0; i < FieldNameList.Count; i++) {
				var HeaderFont = new System.Drawing.Font("Arial", 14, System.Drawing.FontStyle.Bold);
				ColumnWidthList.Add(System.Windows.Forms.TextRenderer.MeasureText(_ReportDataTable.Columns[FieldNameList[i]].Caption, HeaderFont).Width.ToString());
			}
			
			foreach (DataRow row in _ReportDataTable.Rows) {
				for (int i = 0; i < FieldNameList.Count; i++) {
					
					// The runtime value type picks the text to measure. DateTime uses the short
					// date string, and DBNull and other non-string types use ToString.
					Type FldType = row[FieldNameList[i]].GetType();
					
					var RowFont = new System.Drawing.Font("Arial", 10);
					string StrWidth;

					if (FldType.Name == "String") {
						StrWidth = System.Windows.Forms.TextRenderer.MeasureText((string) row[FieldNameList[i]], RowFont).Width.ToString();
					} else if (FldType.Name == "DateTime") {
					StrWidth = System.Windows.Forms.TextRenderer.MeasureText(((DateTime) row[FieldNameList[i]]).ToShortDateString(), RowFont).Width.ToString();
					} else {
						StrWidth = System.Windows.Forms.TextRenderer.MeasureText(row[FieldNameList[i]].ToString(), RowFont).Width.ToString();
					}

					if (int.Parse(ColumnWidthList[i]) < int.Parse(StrWidth))
						ColumnWidthList[i] = StrWidth;

				}
			}
			// Now convert WindowsFormsCell size to RDL Cell Size - convert from Pixels to points
			// PointWidth = (PixelWidth / 80) * 72

            // Sometimes derived points can be super small - so they are overriden with greater value
			for (int i = 0; i < ColumnWidthList.Count; i++) {
				int colAdder = 0;
				// Example: a widest text of 120 pixels gives 120 / 80 * 72 = 108pt.
				double PointWidth = (double.Parse(ColumnWidthList[i]) / 80) * 72;
				// A width that measures zero becomes "1pt" so the tablix column still gets a
				// positive width. RDL sizes take a dot, whatever the culture.
				ColumnWidthList[i] = PointWidth != 0 ? (PointWidth + colAdder).ToString(System.Globalization.CultureInfo.InvariantCulture) + "pt" : "1pt";
				// A total column narrower than 72pt is set to "72pt". For example, a 60-pixel
				// total column (54pt) becomes 72pt.
				for (int j = 0; j < RptTotalFLdList.Count; j++) {
					if (FieldNameList[i] == RptTotalFLdList[j]) {
						// Total Field needs to be larger than 72
						if (PointWidth < 72)
							ColumnWidthList[i] = "72pt";
					}
				}
				for (int j = 0; j < GrpTotalFldList.Count; j++) {
					if (FieldNameList[i] == GrpTotalFldList[j]) {
						// Total Field needs to be larger than 72
						if (PointWidth < 72)
							ColumnWidthList[i] = "72pt";
					}
				}
			}
		}
		
		/// <summary>
		/// Returns at once if a viewer is already held, so the print and PDF flags only act on
		/// instances built without one. bPDF replaces the PrintToPDF setting.
		/// </summary>
		public void ShowReport(object ReportViewerObj, bool bPrint = false, bool bPDF = false)
		{
			if (_ReportViewerObj != null)
				// ReportViewerObj aleady created and assigned...
				return;
			if (_ServerMapPathFile != null) {
				// Example: "reports\sales.rdlc" gives "reports\sales.pdf" and "reports\sales.xls".
				_pdfName = _ServerMapPathFile.Replace(".rdlc", ".pdf");
				_excelName = _ServerMapPathFile.Replace(".rdlc", ".xls");
			}
			
			_PrintToPDF = bPDF;
			_ReportViewerObj = ReportViewerObj;
			BindShowRpt();
			// With bPrint, the bound report is rendered as EMF pages and sent to the default
			// printer.
			if (bPrint) {
				// Printing needs the viewer's LocalReport, so the viewer type is chosen by its
				// full type name. Any other type is cast to the WebForms viewer.
				if (_ReportViewerObj.GetType().ToString() == "Microsoft.Reporting.WinForms.ReportViewer")
					Export(((Microsoft.Reporting.WinForms.ReportViewer)_ReportViewerObj).LocalReport);
				else
					Export(((Microsoft.Reporting.WebForms.ReportViewer)_ReportViewerObj).LocalReport);
				Print();
			}
		}
		
		
		#region "Print Report"
		// Report Viewer is needed to Print
		
		private Stream CreateStream(string name, string fileNameExtension, System.Text.Encoding encoding, string mimeType, bool willSeek)
		{
			// Render calls this once per page, so m_streams ends up holding one MemoryStream per
			// page in page order.
			Stream stream = new MemoryStream();
			m_streams.Add(stream);
			return stream;
		}
		
		/// <summary>
		/// Draws one EMF page per call and advances m_currentPageIndex. It sets HasMorePages until
		/// every stream has been printed.
		/// </summary>
		private void PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs ev)
		{
			System.Drawing.Imaging.Metafile pageImage = new System.Drawing.Imaging.Metafile(m_streams[m_currentPageIndex]);
			//Adjust rectangular area with printer margins.
			System.Drawing.Rectangle adjustedRect = new System.Drawing.Rectangle(ev.PageBounds.Left - (int)ev.PageSettings.HardMarginX, ev.PageBounds.Top - (int)ev.PageSettings.HardMarginY, ev.PageBounds.Width, ev.PageBounds.Height);
			
			//Draw a white background for the report
			ev.Graphics.FillRectangle(System.Drawing.Brushes.White, adjustedRect);
			ev.Graphics.DrawImage(pageImage, adjustedRect);
			
			m_currentPageIndex += 1;
			ev.HasMorePages = m_currentPageIndex < m_streams.Count;
		}
		/// <summary>
		/// Throws when Export produced no pages or no valid default printer exists. It resets the
		/// page index before printing, so the pages are printed starting from the first.
		/// </summary>
		private void Print()
		{
			if (m_streams == null || m_streams.Count == 0)
				throw new Exception("Error: no stream to print.");
			
			System.Drawing.Printing.PrintDocument printDoc = new System.Drawing.Printing.PrintDocument();
			
			if (!printDoc.PrinterSettings.IsValid) {
				throw new Exception("Error: cannot find the default printer.");
			} else {
				printDoc.PrintPage += PrintPage;
				m_currentPageIndex = 0;
				printDoc.Print();
			}
		}
		
		/// <summary>
		/// Renders as "Image" with EMF output on an 8.5in by 11in page with 0.25in margins, into
		/// fresh streams. The streams are rewound afterwards so PrintPage can read each page from
		/// its start.
		/// </summary>
		private void Export(Microsoft.Reporting.WinForms.LocalReport report)
		{
			string deviceInfo = @"<DeviceInfo>
                <OutputFormat>EMF</OutputFormat>
                <PageWidth>8.5in</PageWidth>
                <PageHeight>11in</PageHeight>
                <MarginTop>0.25in</MarginTop>
                <MarginLeft>0.25in</MarginLeft>
                <MarginRight>0.25in</MarginRight>
                <MarginBottom>0.25in</MarginBottom>
            </DeviceInfo>";
			m_streams = new List<Stream>();

			//Render the report
			Microsoft.Reporting.WinForms.Warning[] warnings;
			report.Render("Image", deviceInfo, CreateStream, out warnings);
			foreach (Stream stream in m_streams)
				stream.Position = 0;
		}
		/// <summary>
		/// The WebForms version of the Export above: the same device settings, the same stream
		/// collection and the same rewinding.
		/// </summary>
		private void Export(Microsoft.Reporting.WebForms.LocalReport report)
		{
			string deviceInfo = @"<DeviceInfo>
                <OutputFormat>EMF</OutputFormat>
                <PageWidth>8.5in</PageWidth>
                <PageHeight>11in</PageHeight>
                <MarginTop>0.25in</MarginTop>
                <MarginLeft>0.25in</MarginLeft>
                <MarginRight>0.25in</MarginRight>
                <MarginBottom>0.25in</MarginBottom>
            </DeviceInfo>";
			m_streams = new List<Stream>();
			//Render the report
			Microsoft.Reporting.WebForms.Warning[] warnings;
			report.Render("Image", deviceInfo, CreateStream, out warnings);
			foreach (Stream stream in m_streams)
				stream.Position = 0;
		}
		
		/// <summary>
		/// Closes the print streams and clears the list. A second call finds m_streams null and
		/// does nothing.
		/// </summary>
		public void Dispose()
		{
			if (m_streams != null) {
				foreach (Stream stream in m_streams)
					stream.Close();
				m_streams = null;
			}
		}
		#endregion

		#region "IExtender Stuff"
		/// <summary>
		/// Passes _PageSettings to the viewer as it stands, so PageSettings must be assigned first.
		/// </summary>
		public void SetPageSettings(Microsoft.Reporting.WinForms.ReportViewer report)
		{
			report.SetPageSettings(_PageSettings);
		}
		public void SetPageSettings(Microsoft.Reporting.WebForms.ReportViewer report)
		{
			report.SetPageSettings(_PageSettings);
		}
		#endregion
		#region "Bind Show Report"
		/// <summary>
		/// Generates the table report if nothing exists yet. It saves doc to memory and loads it
		/// into the viewer with the DataTable as DummyDataSet. Then it applies the toolbar
		/// switches, refreshes, and writes PDF or Excel files when requested.
		/// </summary>
		private void BindShowRpt()
		{
			if (doc == null)
				GenerateRdl();

			MemoryStream memRDL = new MemoryStream();
			doc.Save(memRDL);

			// Rewound because LoadReportDefinition reads from the stream's current position, which
			// Save left at the end.
			memRDL.Position = 0;

			if (_ReportViewerObj.GetType().ToString() == "Microsoft.Reporting.WinForms.ReportViewer") {
				Microsoft.Reporting.WinForms.ReportViewer RDLViewer = (Microsoft.Reporting.WinForms.ReportViewer)_ReportViewerObj;

				RDLViewer.Reset();
				RDLViewer.ProcessingMode = Microsoft.Reporting.WinForms.ProcessingMode.Local;

				// ReportPath is cleared so the viewer uses the definition loaded from the stream.
				RDLViewer.LocalReport.ReportPath = "";
				RDLViewer.LocalReport.LoadReportDefinition(memRDL);
				RDLViewer.LocalReport.DataSources.Clear();

				// The data source name must equal the DataSet Name written into the definition.
				Microsoft.Reporting.WinForms.ReportDataSource RDLDataSource = new Microsoft.Reporting.WinForms.ReportDataSource("DummyDataSet", _ReportDataTable);
				RDLViewer.LocalReport.DataSources.Add(RDLDataSource);

				RDLViewer.ShowBackButton = _ShowBackButton;
				RDLViewer.ShowExportButton = _ShowExportControls;
				RDLViewer.ShowFindControls = _ShowFindControls;
				RDLViewer.ShowPageNavigationControls = _ShowPageNavigationControls;
				RDLViewer.ShowPrintButton = _ShowPrintButton;
				RDLViewer.ShowRefreshButton = _ShowRefreshButton;
				RDLViewer.LocalReport.DisplayName = _ReportHeader;
				RDLViewer.RefreshReport();

				// The PDF and Excel renders write to _pdfName and _excelName, replacing any
				// existing files.
				if (_PrintToPDF) {
					Byte[] bytes = RDLViewer.LocalReport.Render("PDF");
					FileStream fs = new FileStream(_pdfName, FileMode.Create);

					fs.Write(bytes, 0, bytes.Length);
					fs.Close();
				}

				if (_PrintToExcel) {
					Byte[] bytes = RDLViewer.LocalReport.Render("Excel");
					FileStream fs = new FileStream(_excelName, FileMode.Create);

					fs.Write(bytes, 0, bytes.Length);
					fs.Close();
				}

			} else {
				Microsoft.Reporting.WebForms.ReportViewer RDLViewer = (Microsoft.Reporting.WebForms.ReportViewer)_ReportViewerObj;
				RDLViewer.Reset();
				RDLViewer.ProcessingMode = Microsoft.Reporting.WebForms.ProcessingMode.Local;
				RDLViewer.LocalReport.ReportPath = "";
				RDLViewer.LocalReport.LoadReportDefinition(memRDL);
				RDLViewer.LocalReport.DataSources.Clear();

				Microsoft.Reporting.WebForms.ReportDataSource newDS = new Microsoft.Reporting.WebForms.ReportDataSource("DummyDataSet", _ReportDataTable);

				RDLViewer.LocalReport.DataSources.Add(newDS);
				
				RDLViewer.ShowBackButton = _ShowBackButton;
				RDLViewer.ShowExportControls = _ShowExportControls;
				RDLViewer.ShowFindControls = _ShowFindControls;
				RDLViewer.ShowPageNavigationControls = _ShowPageNavigationControls;
				RDLViewer.ShowPrintButton = _ShowPrintButton;
				RDLViewer.ShowRefreshButton = _ShowRefreshButton;
				RDLViewer.LocalReport.DisplayName = _ReportHeader;
				// Only the WebForms viewer gets the AsyncRendering setting.
				RDLViewer.AsyncRendering = AsyncRendering;
				RDLViewer.LocalReport.Refresh();

				if (_PrintToPDF) {
					Byte[] bytes = RDLViewer.LocalReport.Render("PDF");
					FileStream fs = new FileStream(_pdfName, FileMode.Create);

					fs.Write(bytes, 0, bytes.Length);
					fs.Close();
				}

				if (_PrintToExcel) {
					Byte[] bytes = RDLViewer.LocalReport.Render("Excel");
					FileStream fs = new FileStream(_excelName, FileMode.Create);
					fs.Write(bytes, 0, bytes.Length);
					fs.Close();
				}

			}
		}
		#endregion
		
		#region "Xml Conversion"
		/// <summary>
		/// Reads the XmlDocument through an XmlNodeReader into a new XDocument; the original
		/// document is left unchanged.
		/// </summary>
		private System.Xml.Linq.XDocument DocumentToXDocumentReader(XmlDocument doc)
		{
			var xdoc = System.Xml.Linq.XDocument.Load(new System.Xml.XmlNodeReader(doc));
            return xdoc;
		}
		
		/// <summary>
		/// Builds a new XmlDocument from the XDocument's reader; GenerateChartRdlc assigns the
		/// result back to doc.
		/// </summary>
		private XmlDocument DocumentToXmlDoc(System.Xml.Linq.XDocument xDoc)
		{
			var xmlRead = xDoc.CreateReader();
			var doc = new XmlDocument();

			doc.Load(xmlRead);
			
			return doc;
		}
		#endregion
		
	}
}
