/*
 * Checks that ShowReport with printing on sends a job to the default printer, by counting PDFs in
 * the folder cups-pdf writes to before and after the call.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace RdlcRptGen.Tests
{
	public class PrintTests
	{
		// cups-pdf, the default printer, writes each job as a PDF into the folder of its Out setting.
		static string PdfFolder()
		{
			// Single throws unless the config holds exactly one line starting with Out; ${HOME}
			// and ${USER} are expanded by hand.
			string line = File.ReadLines("/etc/cups/cups-pdf.conf").Single(l => l.StartsWith("Out "));
			return line.Substring(4).Trim().Replace("${HOME}", Environment.GetFolderPath(Environment.SpecialFolder.UserProfile)).Replace("${USER}", Environment.UserName);
		}
		
		[Fact]
		public void ShowReportWithPrintSendsTheReportToThePrinter()
		{
			string folder = PdfFolder();
			Directory.CreateDirectory(folder);
			int before = Directory.GetFiles(folder, "*.pdf").Length;
			RdlcGenClass gen = new RdlcGenClass(Rdl.Table());
			gen.AddReportColumns("Region");
			gen.ShowReport(new Microsoft.Reporting.WinForms.ReportViewer(), true);
			
			// Polls up to 60 times at 500 ms, about 30 seconds, since the job may land after
			// ShowReport returns.
			for (int wait = 0; wait < 60 && Directory.GetFiles(folder, "*.pdf").Length == before; wait++)
				Thread.Sleep(500);
			Assert.True(Directory.GetFiles(folder, "*.pdf").Length > before);
		}
	}
}
