// Stand-in for Microsoft's WebForms ReportViewer, which no registry here serves. It renders nothing.
using System.IO;
using System.Text;
using ReportViewerStandIn;

namespace Microsoft.Reporting.WebForms
{
	public enum ProcessingMode { Local }
	
	public class Warning { }
	
	public delegate Stream CreateStreamCallback(string name, string extension, Encoding encoding, string mimeType, bool willSeek);
	
	public class ReportDataSource : ReportDataSourceBase
	{
		public ReportDataSource(string name, System.Data.DataTable value) : base(name, value) { }
	}
	
	public class LocalReport : LocalReportBase<ReportDataSource>
	{
		// Nothing is drawn by a stand-in.
		public void Refresh() { }
		
		// Asks for one page stream and writes a blank page into it.
		public void Render(string format, string deviceInfo, CreateStreamCallback createStream, out Warning[] warnings)
		{
			warnings = new Warning[0];
			WriteBlankPage(createStream(DisplayName, "emf", null, "image/x-emf", false));
		}
	}
	
	public class ReportViewer : ReportViewerBase<LocalReport, ProcessingMode>
	{
		public bool ShowExportControls { get; set; }
		public bool AsyncRendering { get; set; }
	}
}
