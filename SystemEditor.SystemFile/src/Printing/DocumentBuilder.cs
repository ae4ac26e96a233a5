/*
 * Turns a SystemDocument into laid-out printing pages. The constructor fixes one PageSettings from
 * PrintOptions: paper size, paper source, orientation and margins. BuildDocument resets the target
 * document and the page list, then, when the channel plan is wanted, builds a numbered title and a
 * channel table. AddElementToPages places each element on the last page's body. It creates pages
 * on demand, each with its header and footer, and splits tall elements across pages. HeaderElement
 * lays out one or two text items side by side, with a rule line above or below them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

using Ralroro.NetFxLib.Drawing;
using Ralroro.NetFxLib.Drawing.Printing;

namespace SystemEditor.SystemFile.Printing
{
	public class DocumentBuilder
	{
		PrintOptions Options;

		private bool _IsPreview;
		private PageSettings DefPageSetting;
		private Margins _Margins;
		private float _HardMarginX;
		private float _HardMarginY;
		private Rectangle _Bounds = Rectangle.Empty;
		private Graphics _MeasureGraphics;
		private Graphics MeasureGraphics
		{
			get
			{
				if (_MeasureGraphics == null)
				{
					// Created on first use from the chosen printer so that text is measured with
					// that printer's resolution. Mono has no printer measurement graphics; its
					// pages are drawn on bitmaps, so a bitmap's graphics measures the same there.
					try
					{
						_MeasureGraphics = this.Options.PrinterSettings.CreateMeasurementGraphics();
					}
					catch (NotImplementedException)
					{
						_MeasureGraphics = Graphics.FromImage(new Bitmap(1, 1));
					}
				}

				return _MeasureGraphics;
			}
		}

		private SystemDocument _Document;
		private int _Section = 1;
		private PrintingPageCollection _Pages;

		public DocumentBuilder(PrintOptions options)
		{
			this.Options = options;

			DefPageSetting = new PageSettings(options.PrinterSettings);
			DefPageSetting.Landscape = options.Landsacpe;
			// If no paper name matches, the printer's default paper size stays in effect; the
			// paper source loop below works the same way.
			foreach (PaperSize s in this.Options.PrinterSettings.PaperSizes)
			{
				if (s.PaperName == options.PaperSize)
				{
					DefPageSetting.PaperSize = s;
					break;
				}
			}

			foreach (PaperSource s in this.Options.PrinterSettings.PaperSources)
			{
				if (s.SourceName == options.PaperSource)
				{
					DefPageSetting.PaperSource = s;
					break;
				}
			}
			// Margins takes hundredths of an inch, so dividing by 0.254 treats the option values
			// as millimetres. For example, 10 becomes (int)39.37, which is 39.
			_Margins = new Margins(
				(int)(Options.MarginLeft / 0.254),
				(int)(Options.MarginRight / 0.254), (int)(Options.MarginTop / 0.254),
				(int)(Options.MarginBottom / 0.254));

			DefPageSetting.Margins = _Margins;
			// Bounds and hard margins are read after margins and paper size are set, since they
			// depend on both. The bounds are the paper, turned for landscape, as .NET gives them:
			// Mono's Bounds leaves the margins out, and the page layout takes them off itself.
			PaperSize paper = DefPageSetting.PaperSize;
			_Bounds = DefPageSetting.Landscape ? new Rectangle(0, 0, paper.Height, paper.Width) : new Rectangle(0, 0, paper.Width, paper.Height);
			_HardMarginX = DefPageSetting.HardMarginX;
			_HardMarginY = DefPageSetting.HardMarginY;

			// DefaultFont is static, so it applies to every TextElement created afterwards,
			// including the header, footer and table text.
			TextElement.DefaultFont = new Font("Times New Roma", 8);
		}

		public bool IsPreview
		{
			get { return _IsPreview; }
			set { _IsPreview = value; }
		}
        
		/// <summary>
		/// The header and footer are added before the page joins _Pages. That order makes {PAGENUM}
		/// expand to the new page's own one-based number.
		/// </summary>
		private void CreateNewPage()
		{

			PrintingPage page = new PrintingPage(DefPageSetting, IsPreview);
            page.Header.Layout = page.Body.Layout = page.Footer.Layout = ElementLayout.Queue;
			page.PageBounds = _Bounds;
			page.PageMargins = _Margins;
			page.PageHardMarginX = _HardMarginX;
			page.PageHardMarginY = _HardMarginY;

			AddHeaderElements(page, Options.HeaderText);
			AddFooterELements(page, Options.FooterText);

			page.InitContainerElements();
			_Pages.Add(page);
		}

		private void AddHeaderElements(PrintingPage page, string text)
		{
			if (String.IsNullOrEmpty(text))
				return;

			// Text before the first '|' becomes the left-aligned item and text after it becomes
			// the right-aligned item; any further parts are ignored. Split always returns at least
			// one part, so a string without '|' gives only a left item.
			string[] ary = text.Split('|');
			TextElement leftElement = null;
			TextElement rightElement = null;
			if (ary.Length > 0)
			{
				leftElement = new TextElement(
					ExpandHeaderConstant(ary[0]), MeasureGraphics);
				leftElement.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
			}
			if (ary.Length > 1)
			{
				rightElement = new TextElement(
					ExpandHeaderConstant(ary[1]), MeasureGraphics);
				rightElement.Alignment = System.Drawing.ContentAlignment.MiddleRight;
			}

			HeaderElement header = new HeaderElement(leftElement, rightElement);
			header.BottomLine = true;
			page.Header.AddElement(header);
		}

		/// <summary>
		/// Works like AddHeaderElements, but the rule is drawn above the text and the element goes
		/// to the footer.
		/// </summary>
		private void AddFooterELements(PrintingPage page, string text)
		{
			if (String.IsNullOrEmpty(text))
				return;

			string[] ary = text.Split('|');
			TextElement leftElement = null;
			TextElement rightElement = null;
			if (ary.Length > 0)
			{
				leftElement = new TextElement(
					ExpandHeaderConstant(ary[0]), MeasureGraphics);
				leftElement.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
			}
			if (ary.Length > 1)
			{
				rightElement = new TextElement(
					ExpandHeaderConstant(ary[1]), MeasureGraphics);
				rightElement.Alignment = System.Drawing.ContentAlignment.MiddleRight;
			}

			HeaderElement header = new HeaderElement(leftElement, rightElement);
			header.UpperLine = true;
			page.Footer.AddElement(header);
		}

		/// <summary>
		/// _Document and _Pages are set in BuildDocument, so this works only during a build.
		/// {PAGENUM} on the first page gives 0 + 1, which is "1".
		/// </summary>
		private string ExpandHeaderConstant(string text)
		{
			text = text.Replace("{FILENAME}", _Document.Filename);
			text = text.Replace("{PAGENUM}", (_Pages.Count + 1).ToString());
			return text;
		}

		/// <summary>
		/// A table wider than the body is scaled down as a whole: a 500-wide body and an 800-wide
		/// table give a scale of 0.625. Other elements are stretched to the body width.
		/// </summary>
		private void AddElementToPages(Element element)
		{
			if (_Pages.LastPage == null)
				CreateNewPage();

			ContainerElement column = _Pages.LastPage.Body;
			if (element is TableElement)
			{
				TableElement table = element as TableElement;
				if (column.Width < element.PreferredSize.Width)
				{
					float scale = column.Width / element.PreferredSize.Width;
					table.Scale(scale);
				}
			}
			else
			{
				element.Width = column.Width;
			}

			// An element that fits, or that cannot be split, goes onto the current page as it is.
			// Because the comparison is strict, an exact fit takes the split path.
			if (column.FreeLength > element.PreferredSize.Height || !element.Splitable)
			{
				column.AddElement(element);
			}
			else
			{
                
				// On a successful split, the first part fills this page. On failure, the whole
				// first item is retried on the fresh page. The remainder then recurses, so a long
				// table flows page by page.
				SplitResult result = element.Split(column.FreeLength, SplitMode.AtMargin);
				if (result.ErrorCode == 0)
				{
					result.Item1.Size = result.Item1.PreferredSize;
					column.AddElement(result.Item1);
				}
				CreateNewPage();
				if (result.ErrorCode != 0)
				{
					AddElementToPages(result.Item1);
				}
				AddElementToPages(result.Item2);
			}
		}

		/// <summary>
		/// Each call starts a new page list. With PrintChannelPlan off, the collection comes back
		/// empty.
		/// </summary>
		public PrintingPageCollection BuildDocument(SystemDocument document)
		{
			this._Document = document;
			this._Pages = new PrintingPageCollection();
			if (Options.PrintChannelPlan)
				BuildChannelTable();
			return _Pages;
		}

		public void BuildChannelTable()
		{
			Graphics g = MeasureGraphics;
			// _Section is never changed here, so the title reads "1. Channel Plan".
			string num = _Section.ToString() + ".";
			TextElement title = new TextElement(num + " Channel Plan", g);
			title.Font = new Font(
				title.Font.FontFamily, 16, FontStyle.Bold);
			title.Padding = new PaddingF(-5,0,0,10);
			title.AutoSize = true;

			AddElementToPages(title);
			TableElement table = new TableElement();
            table.Header.MinHeight = 40;
			// The table columns follow Options.SelectedColumns in order, and each row below walks
			// the same list, so the cells line up with their headers.
			foreach (ColumnInfo info in Options.SelectedColumns)
			{
				TableTextColumn cln = new TableTextColumn(
					info.Text, info.Width, g);
				table.AddColumn(cln);
			}

			foreach (Channel c in Options.SelectedChannels)
			{
				TableRow row = new TableRow();
				foreach (ColumnInfo info in Options.SelectedColumns)
				{
					string val = String.Empty;
					// A channel without the field gets an empty cell, and the column's formatter
					// is not applied to it.
					if (c.HasField(info.PropId))
					{
						val = c.GetField(info.PropId);
						val = info.Format(val);
					}
					TableTextCell cell = new TableTextCell(g, val);
					row.AddCell(cell);
				}

				table.AddRow(row);
			}

			AddElementToPages(table);
		}

	}

	class HeaderElement : Element
	{
		Element LeftItem;
		Element RightItem;
		public bool UpperLine = false;
		public bool BottomLine = false;

		public float Padding = 20;

		/// <summary>
		/// With both items null no layout is done, and Height keeps its default.
		/// </summary>
		public HeaderElement(Element item1, Element item2)
		{
			this.LeftItem = item1;
			this.RightItem = item2;
			if (this.LeftItem == null && this.RightItem == null)
				return;

			InitElements();
		}

		/// <summary>
		/// For a header, the items start at the top and the rule sits in the bottom Padding.
		/// Otherwise the items are pushed down by Padding, which leaves room for the upper rule.
		/// </summary>
		PointF LeftCorner() {
			if (BottomLine)
				return PointToCanvas(this.Location);
			return PointToCanvas(new PointF(Left, Top + Padding));
		}

		/// <summary>
		/// A single item takes the full width. Two items share the width in proportion to their
		/// preferred areas, clamped to between 20% and 80%. For example, areas 2000 and 500 give k
		/// = 0.8, so the left item gets 80%. A zero area on either side splits the width in half.
		/// </summary>
		void InitElements() {

			if (LeftItem == null && RightItem == null)
				return;

			if (LeftItem != null && RightItem == null)
			{
				LeftItem.Location = LeftCorner();
				LeftItem.Width = Width;
				LeftItem.Height = LeftItem.PreferredSize.Height;
				this.Height = Padding + LeftItem.Height;
				return;
			}

			if (LeftItem == null && RightItem != null)
			{
				RightItem.Location = LeftCorner();
				RightItem.Width = Width;
				RightItem.Height = RightItem.PreferredSize.Height;
				this.Height = Padding + RightItem.Height;
				return;
			}

			float S1, S2;
			S1 = S2 = 0;
			S1 = LeftItem.PreferredSize.Width * LeftItem.PreferredSize.Height;
			S2 = RightItem.PreferredSize.Width * RightItem.PreferredSize.Height;
			
			if (S1 > 0 && S2 > 0)
			{
				float k = S1 / (S1 + S2);
				if (k < 0.2)
					k = 0.2f;
				if (k > 0.8)
					k = 0.8f;
				LeftItem.Width = this.Width * k;
				RightItem.Width = this.Width - LeftItem.Width;
			}
			else
			{
				RightItem.Width = LeftItem.Width = this.Width / 2;
			}

			LeftItem.Location = LeftCorner();
			RightItem.Location = new PointF(LeftItem.Right, LeftItem.Top);

			// Both items take the taller preferred height so their text lines up, and the element
			// grows by Padding for the rule.
			LeftItem.Height = RightItem.Height = Math.Max(LeftItem.PreferredSize.Height,
				RightItem.PreferredSize.Height);
			this.Height = Padding + LeftItem.Height;

		}

		/// <summary>
		/// The rules are drawn Padding/2 inside the top or bottom edge. Layout is rerun before
		/// drawing so the items follow the element's current location and size.
		/// </summary>
		public override void Draw(Graphics g)
		{
			if (UpperLine)
			{
				PointF l1 = PointToCanvas(this.Location);
				l1.Y+= Padding/2;
				PointF l2 = new PointF(l1.X + this.Width, l1.Y);
				g.DrawLine(Pens.Black, l1, l2);
			}

			if (BottomLine)
			{
				PointF l1 = PointToCanvas(new PointF(Left, Bottom));
				l1.Y-= Padding / 2;
				PointF l2 = new PointF(l1.X + this.Width, l1.Y);
				g.DrawLine(Pens.Black, l1, l2);
			}

			InitElements();
			if (LeftItem != null)
				LeftItem.Draw(g);
			if (RightItem != null)
				RightItem.Draw(g);
		}

		/// <summary>
		/// Returns the current size, so the preferred height is whatever InitElements last set.
		/// </summary>
		public override SizeF GetPreferredSize()
		{
			return new SizeF(Width, Height);
		}

		/// <summary>
		/// Resizing, for example when the body sets the width, lays the items out again.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			InitElements();
		}

		
	}
}
