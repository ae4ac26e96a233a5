/*
 * Shows a modeless progress window and lets callers drive it through the nested ProgressInfo
 * wrapper, which maps text, percent, title, owner, cancel availability and visibility onto the
 * form's controls. ShowCopying reveals the window and starts the animation, and ShowCompleted
 * swaps the animation for a result icon and message and relabels Cancel as Close. An auto-close
 * flag is kept in the framework settings, and a successful completion with it on closes the form
 * at once. Closing before completion raises DialogClosing so a listener can react or cancel.
 */
using System;
using System.Windows.Forms;
using SystemEditor.Controls;
using SystemEditor.CM1000Communicator.Properties;

namespace SystemEditor.CM1000Communicator
{
    public partial class ProgressDialog : Dialog
    {
        public class ProgressInfo
        {
            private readonly ProgressDialog _dialog;

            public ProgressInfo(ProgressDialog dialog)
            {
                _dialog = dialog;
            }

            public string Text
            {
                get { return _dialog.FileName.Text; }
                set { _dialog.FileName.Text = value; }
            }

            public double Percent
            {
                get { return _dialog.ProgressBar.Value/100.0; }
                set
                {
                    // Takes a fraction, not a percentage: 0.456 becomes 45.6, which rounds to 46,
                    // and 1.5 becomes 150, which is capped to 100.
                    var percent = (int) Math.Round(value*100);
                    _dialog.ProgressBar.Value = (int) Math.Min((uint) percent, 100u);
                }
            }

            public string Title
            {
                get { return _dialog.Text; }
                set
                {
                    // A null or empty title is ignored, so the existing caption stays.
                    if (!string.IsNullOrEmpty(value))
                    {
                        _dialog.Text = value;
                    }
                }
            }

            public Form Owner
            {
                get { return _dialog.Owner; }
                set { _dialog.Owner = value; }
            }

            public bool Cancelable
            {
                get { return _dialog.Cancel.Enabled; }
                // Turns the Cancel button and the window's close box on or off together.
                set { _dialog.Cancel.Enabled = _dialog.CloseBox = value; }
            }

            public bool Visible
            {
                get { return _dialog.Visible; }
                set { SetVisible(value); }
            }

            private delegate void BoolPropertyHandler(bool value);

            private void SetVisible(bool visible)
            {
                // Calls from a worker thread are posted back to the UI thread through BeginInvoke
                // and return before the change applies, so Visible may still read the old value
                // just after the call.
                if (_dialog.InvokeRequired)
                {
                    var boolProperty = new BoolPropertyHandler(SetVisible);
                    _dialog.BeginInvoke(boolProperty, visible);
                }
                else
                    _dialog.Visible = visible;
            }
        }

        public event FormClosingEventHandler DialogClosing;

        private ProgressInfo _progressInfo;
        private bool _immediateClose;
        /// <summary>
        /// Stays true while the constructor sets AutoClose, so its CheckedChanged handler does not
        /// write the loaded value back.
        /// </summary>
        private bool _isInitializing = true;

        public ProgressDialog()
        {
            _progressInfo = new ProgressInfo(this);
            InitializeComponent();
            if (((ISettings) Extension.Framework).GetSetting("CM1000Com.AutoClose") == "1")
            {
                AutoClose.Checked = true;
            }
            _isInitializing = false;
        }

        public ProgressInfo Progress
        {
            get { return _progressInfo; }
        }

        public void ShowCopying()
        {
            if (!Visible)
                Show(Owner);
            Animation.Open("CommonRes.dll", 202);
            Animation.Play(0, -1, -1);
        }

        public void ShowCompleted(bool success, string message)
        {
            // With auto-close on, a successful run closes the form without showing the result
            // pane, and _immediateClose makes FormClosing keep that close from being cancelled.
            if (((ISettings) Extension.Framework).GetSetting("CM1000Com.AutoClose") == "1")
            {
                if(success)
                {
                    _immediateClose = true;
                    Close();
                    return;
                }
            }
            if (success)
                ProgressBar.Value = ProgressBar.Maximum;
            if (!Visible)
                Show(Owner);
            Animation.Hide();
            pictureBox.Image = success ? Resources.TaskSuccess : Resources.TaskError;
            FileName.Visible = false;
            CompletedStatus.Text = message;
            CompletePane.Visible = true;
            Cancel.Enabled = CloseBox = true;
            Cancel.Text = Resources.Close;
        }

        #region Event Handle

        private void AutoClose_CheckedChanged(object sender, EventArgs e)
        {
            if (_isInitializing) return;
            string value = AutoClose.Checked ? "1" : "0";
            ((ISettings) Extension.Framework).SetSetting("CM1000Com.AutoClose", value);
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            // After ShowCompleted the button reads Close and always closes the form.
            if (Cancel.Text == Resources.Close || Cancel.Enabled)
                Close();
        }

        private void ProgressDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Listeners are told only while the operation is still running, not once the button
            // has become Close.
            if (Cancel.Text != Resources.Close && DialogClosing != null)
            {
                DialogClosing(sender, e);
                if (_immediateClose)
                {
                    e.Cancel = false;
                }
            }
        }

        #endregion
    }
}
