using System.Drawing.Printing;

using Ralroro.NetFxLib.Drawing.Printing;

namespace SystemEditor.SystemFile.Printing
{
	/// <summary>
	/// Builds all pages when printing begins and then hands them out one per PrintPage event.
	/// </summary>
	public class PrintSupport : PrintDocument, IPrintSupport
	{
		private SystemDocument _Document;
		private PrintingPageCollection _DocumentPages;
		private int _CurrentPage;
        private PrintOptions _Options;
		public PrintSupport(SystemDocument doc)
		{
			this._Document = doc;
			this._Options = new PrintOptions(this._Document);
		}

		public PrintOptions Options
		{
			get
			{
				return _Options;
			}
		}

		public PropertyPages OptionPages
		{
			get
			{
				PropertyPages Pages = new PropertyPages();
				Pages.Add(new PaperSetupPage(Options));
				Pages.Add(new OptionSetupPage(Options));
				return Pages;
			}
		}

		public SystemDocument Document
		{
			get
			{
				return _Document;
			}
			set
			{
				_Document = value;
			}
		}

		protected override void OnBeginPrint(PrintEventArgs e)
		{
			// A new builder per print run, so changed options and the preview flag take effect
			// each time. Mono does not set PrintAction; the print controller tells a preview on
			// both.
			DocumentBuilder builder = new DocumentBuilder(Options);
			builder.IsPreview = PrintController.IsPreview;
			_DocumentPages = builder.BuildDocument(Document);
			// Mono sets the paper up once, from DefaultPageSettings, before the first page.
			if (_DocumentPages.Count > 0)
				DefaultPageSettings = _DocumentPages[0].PageSettings;
			_CurrentPage = 0;
			base.OnBeginPrint(e);
		}

		protected override void OnEndPrint(PrintEventArgs e)
		{
			_DocumentPages.Clear();
			base.OnEndPrint(e);
		}


		/// <summary>
		/// Each page can carry its own settings; the index is the page about to be printed.
		/// </summary>
		protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
		{
			base.OnQueryPageSettings(e);
			if (_DocumentPages.Count > _CurrentPage)
			{
				e.PageSettings = _DocumentPages[_CurrentPage].PageSettings;
				// Mono's preview draws each page on a bitmap of the paper as it stands: a
				// landscape page is previewed on the paper turned.
				if (PrintController.IsPreview && e.PageSettings.Landscape)
				{
					PaperSize paper = e.PageSettings.PaperSize;
					e.PageSettings = (PageSettings)e.PageSettings.Clone();
					e.PageSettings.PaperSize = new PaperSize(paper.PaperName, paper.Height, paper.Width);
					e.PageSettings.Landscape = false;
				}
			}
		}

		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			base.OnPrintPage(e);
			if (_DocumentPages.Count > _CurrentPage)
			{
				_DocumentPages[_CurrentPage].Draw(e.Graphics);
			}
			// The counter is advanced before the comparison, so printing stops after the last
			// built page.
			e.HasMorePages = _DocumentPages.Count > ++_CurrentPage;
		}

		public PrintDocument PrintHanlder
		{
			get { return this; }
		}
	}
}
