/*
 * Builds one printed page from three containers, header, body and footer, placed inside the page
 * margins, and draws their children onto the page graphics. Callers set PageBounds, PageMargins
 * and the hard margins and fill the header and footer. They then call InitContainerElements, which
 * gives the header and footer their preferred heights and lets the body fill the space between.
 * Draw comes after that. PrintingPageCollection holds the pages in order.
 */
using System.Drawing;
using System.Drawing.Printing;

namespace Ralroro.NetFxLib.Drawing.Printing
{
	public class PrintingPage
	{
		private PageSettings _PageSettings;
		private bool _IsPreview;

		private Margins _Margins;
		private float _HardMarginX;
		private float _HardMarginY;

		private ContainerElement _Body = new ContainerElement();
		private ContainerElement _Header = new ContainerElement();
		private ContainerElement _Footer = new ContainerElement();

		private Rectangle _Bounds = Rectangle.Empty;

		public PrintingPage(PageSettings pageSettings, bool isPreview)
		{
			this._PageSettings = pageSettings;
			this._IsPreview = isPreview;
		}

		public PageSettings PageSettings
		{
			get { return this._PageSettings; }
			set { this._PageSettings = value; }
		}

		public Rectangle PageBounds
		{
			get { return this._Bounds; }
			set { this._Bounds = value; }
		}

		public Margins PageMargins
		{
			get { return this._Margins; }
			set { this._Margins = value; }
		}

		public float PageHardMarginX
		{
			get { return this._HardMarginX; }
			set { this._HardMarginX = value; }
		}

		public float PageHardMarginY
		{
			get { return this._HardMarginY; }
			set { this._HardMarginY = value; }
		}

		public bool IsPreview
		{
			get { return this._IsPreview; }
			set { this._IsPreview = value; }
		}

		public ContainerElement Header
		{
			get { return this._Header; }
		}

		public ContainerElement Footer
		{
			get { return this._Footer; }
		}

		public ContainerElement Body
		{
			get { return this._Body; }
		}

		public void InitContainerElements()
		{
			// Printer graphics start at the hard margin, so it is subtracted here; a preview
			// surface starts at the paper edge, so it is added back. Example: a left margin of 100
			// and a hard margin of 25 put the header at 75 when printing and at 100 in preview.
			_Header.Location = new PointF(PageMargins.Left - PageHardMarginX, PageMargins.Top - PageHardMarginY);
			if (IsPreview)
			{
				_Header.Left += PageHardMarginX;
				_Header.Top += PageHardMarginY;
			}
			// The page width less both margins, e.g. 850 - 100 - 100 = 650; the footer and body
			// reuse this width.
			_Header.Width = this.PageBounds.Width - this.PageMargins.Left - this.PageMargins.Right;
			_Header.Height = _Header.PreferredSize.Height;

			_Footer.Width = _Header.Width;
			_Footer.Height = _Footer.PreferredSize.Height;
			// The footer's bottom edge sits on the bottom margin line.
			_Footer.Location = new PointF(_Header.Left, PageBounds.Bottom - _Footer.Height - PageMargins.Bottom);

			_Body.Location = new PointF(_Header.Left, _Header.Bottom);
			// The body takes the height between the header's bottom and the footer's top.
			_Body.Size = new SizeF(_Header.Width, _Footer.Top - _Header.Bottom);
		}

		public void Draw(Graphics g)
		{
			// Pages are laid out in hundredths of an inch, the printer's Display unit. Mono's
			// printer graphics draw text in points under that unit, so the same unit is set as
			// points scaled by 0.72, which both draw alike. Mono hands every page the same
			// graphics, so the scale is set, not added.
			if (!IsPreview)
			{
				g.PageUnit = GraphicsUnit.Point;
				g.ResetTransform();
				g.ScaleTransform(0.72f, 0.72f);
			}
			// Header, footer, then body children, each drawing at its own canvas position.
			foreach (Element elem in _Header.Elements)
				elem.Draw(g);
			foreach (Element elem in _Footer.Elements)
				elem.Draw(g);
			foreach (Element elem in _Body.Elements)
				elem.Draw(g);
		}
	}

	public class PrintingPageCollection : System.Collections.Generic.List<PrintingPage>
	{
		public PrintingPage LastPage
		{
			// Null when the collection is empty.
			get
			{
				if (Count > 0)
					return this[Count - 1];
				else
					return null;
			}
		}
	}
}
