/*
 * A focusable header control that toggles an expanded state when clicked or when Return is
 * pressed, raises StatusChanged, and paints its text in bold with an optional state image at the
 * right. Changes to text, font, image list, padding, size or AutoHeight all lead to AdjustHeight
 * and a repaint. When AutoHeight is on, AdjustHeight fits the height to the taller of the wrapped
 * bold text and the image. OnStatusChanged raises the event and then recalculates the height and
 * repaints.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SystemEditor.Dalbevik
{
    public class GroupButton : Control
    {
        private bool _AutoHeight = false;
        private bool _Expanded = true;

        private ImageList _ImageList = null;
        public event EventHandler StatusChanged;

        public GroupButton()
            : base()
        {
            // ResizeRedraw repaints on every resize because the text wraps to the current width.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.Selectable, true);
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            UpdateControl();
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                UpdateControl();
            }
        }

        public override Font Font
        {
            get 
            { 
                return base.Font; 
            }
            set
            {
                base.Font = value;
                UpdateControl();
            }
        }

        public bool AutoHeight
        {
            get { return _AutoHeight; }
            set
            {
                _AutoHeight = value;
                UpdateControl();
            }
        }

        public ImageList ImageList
        {
            get { return _ImageList; }
            set
            {
                _ImageList = value;
                UpdateControl();
            }
        }

        public bool Expanded
        {
            get { return _Expanded; }
            set 
            {
                // Assigning the current value again raises no event and causes no repaint.
                if (_Expanded != value)
                {
                    _Expanded = value;
                    OnStatusChanged(EventArgs.Empty);
                }
            }
        }

        private void UpdateControl()
        {
            AdjustHeight();
            Invalidate();
        }

        private void AdjustHeight()
        {
            if (_AutoHeight == false)
                return;

            Graphics g = CreateGraphics();

            int iWidth = Width - this.Padding.Horizontal;
            int iImageHeight = 0;
            if (_ImageList != null)
            {
                // The image sits on the same row, right of the text, so its width is taken from
                // the wrapping width.
                iWidth -= _ImageList.ImageSize.Width;
                iImageHeight = _ImageList.ImageSize.Height;
            }
            // Measures with the same bold font that OnPaint draws with; a regular font would give
            // a height that does not match the painted text.
            Font font = new Font(this.Font, FontStyle.Bold);
            SizeF size = g.MeasureString(Text, font, iWidth);
            font.Dispose();
            g.Dispose();
            //reset the height
            int iHeight = Math.Max(iImageHeight, (int)size.Height) + Padding.Vertical;
            // Setting Height raises OnResize, which calls this method again; the second pass finds
            // the same height and stops here.
            if (Height != iHeight)
                Height = iHeight;
        }

        #region Events

        protected override void OnPaddingChanged(EventArgs e)
        {
            base.OnPaddingChanged(e);
            AdjustHeight();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            AdjustHeight();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Taking focus on press lets OnPaint draw the focus rectangle and lets the Return key
            // toggle the state.
            if (CanSelect && CanFocus)
                Focus();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Every mouse-up toggles, whichever button was released.
            Expanded = !Expanded;//toggle the status
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.KeyCode == Keys.Return)
                Expanded = !Expanded;
        }
        #endregion //Events

        #region Drawing Operation

        /// <summary>
        /// Text area is the padded content area minus the image width on the right, so wrapped text
        /// stays clear of the image.
        /// </summary>
        private Rectangle TextRectangle
        {
            get 
            {
                Rectangle rect = ContentRectangle;

                if (_ImageList != null)
                    rect.Width = rect.Width - _ImageList.ImageSize.Width;

                return rect;
            }
        }

        private Rectangle ContentRectangle
        {
            get
            {
                Padding pad = this.Padding;
                return new Rectangle(pad.Left, this.Padding.Top,
                    Width - this.Padding.Horizontal, Height - this.Padding.Vertical);
            }
        }

        private Point ImagePosition
        {
            get 
            {
                // Right-aligns the image against the right padding; only read when _ImageList is
                // not null.
                int iLeft = Width - this.Padding.Right - _ImageList.ImageSize.Width;

                return new Point(iLeft, this.Padding.Top);
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Brush brush = new SolidBrush(this.ForeColor);
            Font font = new Font(this.Font, FontStyle.Bold);
            e.Graphics.DrawString(Text, font, brush, TextRectangle);
            font.Dispose();
            brush.Dispose();

            // At least two images are needed: index 1 is drawn when expanded and index 0 when
            // collapsed.
            if (_ImageList != null && _ImageList.Images.Count > 1)
            {
                int index = _Expanded ? 1 : 0;
                _ImageList.Draw(e.Graphics, ImagePosition, index);
            }

            // Focus rectangle surrounds the whole padded content area, image included.
            if (CanSelect && Focused)
                ControlPaint.DrawFocusRectangle(e.Graphics, ContentRectangle);

        }
        #endregion

        protected virtual void OnStatusChanged(EventArgs e)
        {
            // Handlers run before the height is recalculated and the repaint is requested, and
            // they already see the new Expanded value.
            if (StatusChanged != null)
                StatusChanged(this, e);

            UpdateControl();
        }
    }
}
