/*
 * Draws a white caption across the bar and docks a flat, 22-pixel button at its right end. A click
 * on the button drops down ButtonMenu under it when a menu is set, and otherwise raises
 * ButtonClicked. The other properties pass straight through to the button and its tooltip.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SystemEditor.Controls
{
    /// <summary>
    /// Caption bar over a panel, with one button at its right end: the button raises
    /// ButtonClicked, or drops down ButtonMenu when one is set.
    /// </summary>
    public class HeadingBar : Control
    {
        ToolTip tip = new ToolTip();
        Button button = new Button();
        ContextMenuStrip buttonMenu;

        public event EventHandler ButtonClicked;

        public HeadingBar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            ForeColor = Color.White;
            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderSize = 0;
            button.Dock = DockStyle.Right;
            button.Width = 22;
            // Not a tab stop, so keyboard focus skips the button.
            button.TabStop = false;
            button.Click += new EventHandler(OnButtonClick);
            Controls.Add(button);
        }

        [DefaultValue("")]
        public string Caption
        {
            get { return Text; }
            // Invalidate redraws the caption at once, since the caption is painted here and not by
            // a child control.
            set { Text = value; Invalidate(); }
        }

        public Image ButtonImage
        {
            get { return button.Image; }
            set { button.Image = value; }
        }

        public ContextMenuStrip ButtonMenu
        {
            get { return buttonMenu; }
            set { buttonMenu = value; }
        }

        public string ButtonTip
        {
            get { return tip.GetToolTip(button); }
            set { tip.SetToolTip(button, value); }
        }

        public bool ButtonVisible
        {
            get { return button.Visible; }
            set { button.Visible = value; }
        }

        void OnButtonClick(object sender, EventArgs e)
        {
            // With a menu set, ButtonClicked is not raised at all; the menu opens at the button's
            // lower left corner.
            if (buttonMenu != null)
                buttonMenu.Show(button, new Point(0, button.Height));
            else if (ButtonClicked != null)
                ButtonClicked(this, e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle r = ClientRectangle;
            // The caption is clipped to the space left of a visible button and ends in an ellipsis
            // when too long; with the button hidden, it uses the full width.
            if (button.Visible)
                r.Width -= button.Width;
            TextRenderer.DrawText(e.Graphics, Text, Font, r, ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }
}
