/*
 * Lays out a tab control above OK, Cancel and Apply buttons, and tracks whether the pages' data is
 * valid. Pages call SetModified and SetDataValid, which switch OK and Apply on or off. OK and
 * Apply both run OnApply, and OK then closes the dialog.
 */
using System;
using System.Windows.Forms;

namespace SystemEditor.Controls
{
    /// <summary>
    /// Tabbed property dialog with OK, Cancel and Apply. Pages report changes through
    /// SetModified and SetDataValid; OK and Apply call OnApply, OK then closes the sheet.
    /// </summary>
    public class PropertySheet : Dialog
    {
        protected TabControl Sheet = new TabControl();
        Button okButton = new Button();
        Button cancelButton = new Button();
        Button applyButton = new Button();
        /// <summary>
        /// Holds the last value given to SetDataValid, so SetModified cannot enable Apply while the
        /// data is invalid.
        /// </summary>
        bool dataValid = true;

        public PropertySheet()
        {
            Sheet.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Sheet.Location = new System.Drawing.Point(6, 6);
            okButton.Text = "OK";
            cancelButton.Text = "Cancel";
            applyButton.Text = "&Apply";
            cancelButton.DialogResult = DialogResult.Cancel;
            // Apply starts disabled and is turned on only by SetModified.
            applyButton.Enabled = false;
            foreach (Button b in new Button[] { okButton, cancelButton, applyButton })
            {
                b.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                b.Size = new System.Drawing.Size(75, 23);
                Controls.Add(b);
            }
            Controls.Add(Sheet);
            okButton.Click += new EventHandler(OnOk);
            applyButton.Click += new EventHandler(OnApplyClick);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public bool ShowApply
        {
            get { return applyButton.Visible; }
            // PerformLayout lets OnLayout move Cancel and OK over the space a hidden Apply button
            // leaves.
            set { applyButton.Visible = value; PerformLayout(); }
        }

        /// <summary>
        /// An invalid page keeps OK and Apply disabled until it reports valid data again.
        /// </summary>
        public void SetDataValid(bool valid)
        {
            dataValid = valid;
            okButton.Enabled = valid;
            // Apply is never switched on here, only kept on or turned off.
            applyButton.Enabled = valid && applyButton.Enabled;
        }

        public void SetModified()
        {
            applyButton.Enabled = dataValid;
        }

        /// <summary>
        /// Overrides that apply page data should call this base method so Apply turns off again.
        /// </summary>
        protected virtual void OnApply(EventArgs e)
        {
            applyButton.Enabled = false;
        }

        void OnOk(object sender, EventArgs e)
        {
            OnApply(EventArgs.Empty);
            // Setting DialogResult on a modal form closes it, and this happens after OnApply has
            // finished.
            DialogResult = DialogResult.OK;
        }

        void OnApplyClick(object sender, EventArgs e)
        {
            OnApply(EventArgs.Empty);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            // The buttons are placed right to left, 6 pixels apart. With a client width of 400 and
            // no padding, Apply goes at x 325, Cancel at 244 and OK at 163.
            int x = ClientSize.Width - Padding.Right;
            int y = ClientSize.Height - Padding.Bottom - okButton.Height;
            foreach (Button b in new Button[] { applyButton, cancelButton, okButton })
            {
                if (!b.Visible && b == applyButton) continue;
                x -= b.Width;
                b.Location = new System.Drawing.Point(x, y);
                x -= 6;
            }
            // The tab control keeps the same margin on both sides and ends 6 pixels above the
            // buttons.
            Sheet.Size = new System.Drawing.Size(ClientSize.Width - 2 * Sheet.Left, y - 6 - Sheet.Top);
            base.OnLayout(e);
        }
    }
}
