using System;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SystemEditor;
using SystemEditor.SystemFile;
using SystemEditor.SystemFile.Printing;
using Xunit;

namespace SystemEditor.Tests
{
	// Print, preview and print setup of a system file as SystemDocument hands its PrintSupport to
	// 016. They need a printer: .ci/run adds the CUPS PDF queue.
	public class PrintTests
	{
		static SystemConfiguration Configuration;

		static PrintTests()
		{
			TestHost.Start();
			new SystemEditor.SystemFile.Extension().Init(Program.Instance);
			Configuration = DocumentManager.Factories.OfType<SystemConfiguration>().First();
		}

		// A blank document whose channel plan is the first channel repeated up to the count.
		static SystemDocument Plan(int channels)
		{
			SystemDocument doc = (SystemDocument)Configuration.CreateDocument();
			Assert.True(doc.Load(string.Empty, OpenDocFlags.Template));
			doc.View.Update();
			for (int i = doc.Channels.Count; i < channels; i++)
			{
				Channel c = (Channel)doc.Channels[0].Clone();
				c.SetField("CH01", (i + 1).ToString());
				doc.Channels.Add(c);
			}
			return doc;
		}

		static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
		}

		[Fact]
		public void ThePreviewSpreadsALongPlanOverPagesAndGivesTheDocumentBackForPrinting()
		{
			PrintDocument printable = Plan(120).PrintSupport.PrintHanlder;
			PrintController own = printable.PrintController;
			SystemEditor.Printing.PrintPreviewDialog dlg = new SystemEditor.Printing.PrintPreviewDialog();
			dlg.Document = printable;
			dlg.Show();
			Application.DoEvents();

			Assert.Equal("Page 1 of 5", Field<ToolStripStatusLabel>(dlg, "PageStatus").Text);
			Assert.NotEqual("0 %", Field<ToolStripComboBox>(dlg, "ZoomSelectBox").Text);
			dlg.Close();
			Assert.Same(own, printable.PrintController);

			printable = Plan(6).PrintSupport.PrintHanlder;
			PreviewPrintController preview = new PreviewPrintController();
			printable.PrintController = preview;
			printable.Print();
			Assert.Single(preview.GetPreviewPageInfo());
		}

		// Paper choices are stored as they are applied and read by the next document's print;
		// Cancel applies nothing.
		[Fact]
		public void PrintSetupChoicesAreKeptForTheNextPrint()
		{
			PrintOptions options = ((PrintSupport)Plan(6).PrintSupport).Options;
			try
			{
				options.Landsacpe = true;
				options.MarginTop = 10;

				PrintSupport next = (PrintSupport)Plan(120).PrintSupport;
				Assert.True(next.Options.Landsacpe);
				Assert.Equal(10, next.Options.MarginTop);
				PreviewPrintController preview = new PreviewPrintController();
				next.PrintController = preview;
				next.Print();
				Assert.True(next.DefaultPageSettings.Landscape);
				Assert.Equal(7, preview.GetPreviewPageInfo().Length);
				// The preview shows the page turned, and the page spans the turned paper.
				System.Drawing.Image image = preview.GetPreviewPageInfo()[0].Image;
				Assert.True(image.Width > image.Height);
				Ralroro.NetFxLib.Drawing.Printing.PrintingPage page = new DocumentBuilder(next.Options).BuildDocument(next.Document)[0];
				Assert.Equal(page.PageSettings.PaperSize.Height, page.PageBounds.Width);

				// A margin box that holds no number stores nothing.
				PaperSetupPage setup = new PaperSetupPage(options);
				Field<TextBox>(setup, "MarginLeft").Text = "5";
				Field<TextBox>(setup, "MarginTop").Text = "";
				Assert.False(((IPropertyPage)setup).ApplyChanges());
				Assert.Equal(10, options.MarginTop);
				Assert.NotEqual(5, options.MarginLeft);
			}
			finally
			{
				options.Landsacpe = false;
				options.MarginTop = 20;
			}
		}

		// A print to the CUPS PDF queue, read back with pdftotext: every channel of the plan is
		// on one of the pages, with the chosen columns.
		[Fact]
		public void PrintingWritesTheChannelTableToThePdfPrinter()
		{
			if (!PrinterSettings.InstalledPrinters.Cast<string>().Contains("PDF"))
				return;
			string folder = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
			Directory.CreateDirectory(folder);
			string[] before = Directory.GetFiles(folder);

			PrintSupport support = (PrintSupport)Plan(120).PrintSupport;
			ColumnCollection columns = new ColumnCollection();
			columns.AddRange(support.Options.AvaiableColumns.Where(c => c.PropId == "CH01" || c.PropId == "CH07"));
			support.Options.SelectedColumns = columns;
			support.PrinterSettings.PrinterName = "PDF";
			support.Print();

			string pdf = null;
			for (int i = 0; i < 60 && pdf == null; i++)
			{
				Thread.Sleep(500);
				pdf = Directory.GetFiles(folder).Except(before).FirstOrDefault(f => f.EndsWith(".pdf"));
			}
			Assert.NotNull(pdf);
			Thread.Sleep(1000);
			Process text = Process.Start(new ProcessStartInfo("pdftotext", "-layout \"" + pdf + "\" -") { RedirectStandardOutput = true, UseShellExecute = false });
			string[] lines = text.StandardOutput.ReadToEnd().Split('\n');
			text.WaitForExit();
			File.Delete(pdf);

			Assert.Equal(Enumerable.Range(1, 120).Select(n => n.ToString()),
				lines.Select(l => l.Trim().Split(' ')[0]).Where(w => w.All(char.IsDigit) && w.Length > 0));
			Assert.Equal(3, lines.Count(l => l.Contains("Channel Plan") && !l.Contains("1.")));
			Assert.DoesNotContain(lines, l => l.Contains("Frequency"));
		}
	}
}
