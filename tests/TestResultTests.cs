using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SystemEditor;
using SystemEditor.TestResult.AT;
using SystemEditor.TestResult.CM;
using Xunit;

namespace SystemEditor.Tests
{
	// Opened test results (SystemEditor.TestResult.AT, SystemEditor.TestResult.CM): the document type that hands a file to the AT or the CM
	// viewer.
	public class TestResultTests : IDisposable
	{
		readonly string folder = Path.Combine(Path.GetTempPath(), "results-" + Guid.NewGuid());

		static TestResultTests()
		{
			TestHost.Start();
			new SystemEditor.TestResult.CM.Extension().Init(Program.Instance);
		}

		public TestResultTests()
		{
			Directory.CreateDirectory(folder);
		}

		public void Dispose()
		{
			Directory.Delete(folder, true);
		}

		string Write(string name, string text)
		{
			string path = Path.Combine(folder, name);
			File.WriteAllText(path, text);
			return path;
		}

		[Fact]
		public void EachResultGoesToTheViewerThatHandlesIt()
		{
			string at = Write("run1.VID.xml", "<AT2000Trace/>");
			string cm = Write("scan.xml", "<CM2000TestResult Type=\"T59\"><Level>12.5</Level></CM2000TestResult>");
			string legacy = Write("R0001.T41", "level 12.5");
			string plain = Write("plain.xml", "<Other/>");

			IDocumentFactory factory = DocumentManager.GetDocumentHandler(legacy);
			Assert.IsType<TestResultFactory>(factory);
			Assert.Same(factory, DocumentManager.GetDocumentHandler(cm));
			Assert.Equal(new[] { true, false, false }, new[] { at, cm, plain }.Select(f => new ATTesultViewer(f).IsHandled()));
			Assert.Equal(new[] { false, true, true, false }, new[] { at, cm, legacy, plain }.Select(CmResultHandler.IsHandled));
			Assert.Equal("T59.html", CmResultHandler.GetCM2000TestResultType(cm));

			// Neither viewer takes it: the CM view refuses it, and the editor reports the failure.
			TestResultDocument doc = (TestResultDocument)factory.CreateDocument();
			Assert.ThrowsAny<Exception>(() => doc.Load(plain, OpenDocFlags.Normal));
		}

		// TraceViewer is started beside the AT viewer's assembly with the file as its one
		// argument; a script stands in for it here.
		[Fact]
		public void AnAtResultStartsTraceViewerOnIt()
		{
			string dir = Path.Combine(Path.GetDirectoryName(typeof(ATTesultViewer).Assembly.Location), "ATTraceView");
			string exe = Path.Combine(dir, "TraceViewer.exe");
			if (File.Exists(exe)) return;
			Directory.CreateDirectory(dir);
			string record = Path.Combine(folder, "args");
			File.WriteAllText(exe, "#!/bin/sh\nprintf '%s|%s' \"$#\" \"$1\" > '" + record + "'\n");
			Process.Start("chmod", "+x \"" + exe + "\"").WaitForExit();
			try
			{
				string at = Write("run 1.VID.xml", "<AT2000Trace/>");
				TestResultDocument doc = (TestResultDocument)DocumentManager.GetDocumentHandler(at).CreateDocument();
				Assert.False(doc.Load(at, OpenDocFlags.Normal));
				for (int i = 0; i < 50 && !File.Exists(record); i++)
					Thread.Sleep(100);
				Thread.Sleep(200);
				Assert.Equal("1|" + at, File.ReadAllText(record));
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}

		// A legacy result is converted for its reporter, and the copy goes when the view does; a
		// type without a reporter is not shown.
		[Fact]
		public void ALegacyResultIsShownFromAConvertedCopy()
		{
			string legacy = Write("R0001.T41", "level 12.5");
			CmTesultView view = new CmTesultView(legacy, new Form(), DockStyle.Fill);
			Assert.True(view.IsHandled());
			Assert.True(view.ShowResult("dBmV"));

			string copy = view.RemoveOnDispose;
			Assert.NotEqual(legacy, copy);
			Assert.Equal("T41.html", CmResultHandler.GetCM2000TestResultType(copy));
			Assert.Contains("level 12.5", File.ReadAllText(copy));
			// As the window's disposal reaches it (the view's own Dispose() only hides the Control's).
			((IDisposable)view).Dispose();
			Assert.False(File.Exists(copy));
			Assert.True(File.Exists(legacy));
			Assert.Null(CmResultHandler.GetCM2000TestResultType(Write("plain.xml", "<Other/>")));
		}
	}
}
