/*
 * Non-selectable label that draws its text wrapped inside the padded client area. When AutoHeight
 * is on, it sets its own height to fit the measured text whenever the text, the size or the
 * padding changes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SystemEditor.Dalbevik
{
    public class WrappedLabel : Control
    {
        private bool _AutoHeight;

        public WrappedLabel() : base()
        {
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        public bool AutoHeight
        {
            get { return _AutoHeight; }
            set
            {
                _AutoHeight = value;
                AdjustHeight();
            }
        }
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                AdjustHeight();
            }
        }

        #region Events....

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            AdjustHeight();
        }

        private void AdjustHeight()
        {
            if (_AutoHeight)
            {
                Graphics g = this.CreateGraphics();
                int iWidth = Width - Padding.Horizontal;
                SizeF size = g.MeasureString(Text, Font, iWidth);
                g.Dispose();

                // Example: measured height 31.7 is cast to 31, plus Padding.Vertical 6, gives 37.
                // The resize this causes calls AdjustHeight again, which computes the same height,
                // so no further resize follows.
                this.Height = (int)size.Height + Padding.Vertical;
            }
        }
        protected override void OnPaddingChanged(EventArgs e)
        {
            base.OnPaddingChanged(e);
            AdjustHeight();
        }
        #endregion

        /// <summary>
        /// Draws with the same Font and padded width that AdjustHeight measured, so the wrapped
        /// text fits the computed height.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Brush brush = new SolidBrush(this.ForeColor);
            RectangleF contentRect = new RectangleF(Padding.Left, Padding.Top,
                    Width - Padding.Horizontal, Height - Padding.Vertical);

            e.Graphics.DrawString(Text, Font, brush, contentRect);
            brush.Dispose();
        }

    }
}
