using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

// libgdiplus, under TextRenderer and the printer, is not safe across threads: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RdlcRptGen.Tests
{
	// Makes the tests' table and reads back the report definitions
	static class Rdl
	{
		public static readonly XNamespace Ns = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition";
		
		public static DataTable Table()
		{
			DataTable table = new DataTable("Sales");
			table.Columns.Add("Id", typeof(long));
			table.Columns.Add("Region", typeof(string));
			table.Columns.Add("Sales Rep", typeof(string));
			table.Columns.Add("Unit Price", typeof(decimal));
			table.Columns.Add("Qty", typeof(int));
			table.Columns.Add("Sold", typeof(DateTime));
			table.Rows.Add(1L, "North", "Ann Lee", 12.5m, 3, new DateTime(2026, 1, 5));
			table.Rows.Add(2L, "South", "Bo Chan", -1234.75m, 10, new DateTime(2026, 2, 7));
			table.Rows.Add(3L, "North", "Ann Lee", 7m, 1, new DateTime(2026, 3, 9));
			return table;
		}
		
		// A path in a new folder of its own
		public static string TempPath(string name)
		{
			string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return Path.Combine(folder, name);
		}
		
		public static XDocument Load(byte[] definition)
		{
			return XDocument.Load(new MemoryStream(definition));
		}
		
		public static string[] Values(XContainer parent, string name)
		{
			return parent.Descendants(Ns + name).Select(e => e.Value).ToArray();
		}
		
		public static string[] Names(XContainer parent, string name)
		{
			return parent.Descendants(Ns + name).Select(e => (string)e.Attribute("Name")).ToArray();
		}
		
		// The textbox of that name
		public static XElement Box(XContainer parent, string name)
		{
			return parent.Descendants(Ns + "Textbox").Single(e => (string)e.Attribute("Name") == name);
		}
		
		// A value of the first text run of a textbox, such as its Value, or its Style's Format
		public static string Run(XContainer parent, string box, string name)
		{
			XElement run = Box(parent, box).Descendants(Ns + "TextRun").First();
			return (string)run.Descendants(Ns + name).FirstOrDefault();
		}
	}
}
