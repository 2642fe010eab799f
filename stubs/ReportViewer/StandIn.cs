// Stand-in for Microsoft's ReportViewer, which no registry here serves. It renders nothing: it keeps
// what it is given where a caller can read it back. This file holds what both viewers share.
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing.Printing;
using System.IO;

namespace ReportViewerStandIn
{
	public class ReportDataSourceBase
	{
		public ReportDataSourceBase(string name, DataTable value)
		{
			Name = name;
			Value = value;
		}
		public string Name { get; private set; }
		public object Value { get; private set; }
	}
	
	public class LocalReportBase<TDataSource>
	{
		public string ReportPath { get; set; }
		public string DisplayName { get; set; }
		// The bytes of the definition loaded last
		public byte[] Definition { get; private set; }
		public Collection<TDataSource> DataSources { get; } = new Collection<TDataSource>();
		
		public void LoadReportDefinition(Stream report)
		{
			MemoryStream copy = new MemoryStream();
			report.CopyTo(copy);
			Definition = copy.ToArray();
		}
		
		// A stand-in renders nothing, so every format gives the loaded definition.
		public byte[] Render(string format)
		{
			return Definition;
		}
		
		// Writes one blank EMF page: a header record and an end-of-file record.
		protected static void WriteBlankPage(Stream page)
		{
			BinaryWriter writer = new BinaryWriter(page);
			// EMR_HEADER: bounds in pixels and frame in 0.01mm of a letter page, " EMF", version,
			// 108 bytes in 2 records, 1 handle, no description or palette, device in pixels and mm.
			foreach (int value in new int[] { 1, 88, 0, 0, 815, 1055, 0, 0, 21590, 27940, 0x464D4520, 0x10000, 108, 2, 1, 0, 0, 0, 816, 1056, 216, 279 })
				writer.Write(value);
			// EMR_EOF: no palette entries.
			foreach (int value in new int[] { 14, 20, 0, 16, 20 })
				writer.Write(value);
			writer.Flush();
		}
	}
	
	public class ReportViewerBase<TLocalReport, TProcessingMode> where TLocalReport : new()
	{
		public TLocalReport LocalReport { get; private set; } = new TLocalReport();
		public TProcessingMode ProcessingMode { get; set; }
		public PageSettings PageSettings { get; private set; }
		public bool ShowBackButton { get; set; }
		public bool ShowFindControls { get; set; }
		public bool ShowPageNavigationControls { get; set; }
		public bool ShowPrintButton { get; set; }
		public bool ShowRefreshButton { get; set; }
		
		// Drops the loaded definition and data sources.
		public void Reset()
		{
			LocalReport = new TLocalReport();
		}
		
		public void SetPageSettings(PageSettings pageSettings)
		{
			PageSettings = pageSettings;
		}
	}
}
