/*
 * Gives a settings page that edits the device's serial port parameters in a property grid.
 * InitOptionPage binds the grid to an RS232Settings object built from the given settings and
 * returns itself as the page control. Each grid edit is recorded as a string under its row label,
 * and Modified is raised. SaveSettings later writes only the values that were edited, under the
 * "CM1000Com." keys.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SystemEditor.CM1000Communicator
{
    public class OptionPage : UserControl, IOptionPage
    {
        /* 将GUI中修改，需要被调用者获取的属性保存到该变量中。 */
        private string _serialPort = string.Empty;
        /// <summary>
        /// Empty means not edited on this page, and SaveSettings skips it.
        /// </summary>
        private string _baudRate = string.Empty;
        private string _dataBits = string.Empty;
        private string _parity = string.Empty;
        private string _stopBits = string.Empty;

        public OptionPage()
        {
            this.InitializeComponent();
        }

        public string PageCaption
        {
            get
            {
                return Properties.Resources.OptionPageCaption;
            }
        }

        public event EventHandler Modified;

        public event ValidityEventHandler ValidityChanged;

        public Control InitOptionPage(ISettings setting)
        {
            // A new settings object on each call, so the grid starts from the values currently
            // stored.
            this.propertyGrid.SelectedObject = new RS232Settings(setting);
            return this;
        }

        public bool SaveSettings(ISettings setting)
        {
            /* 只保存非空的属性。 */
            if (string.IsNullOrEmpty(this._serialPort) == false)
            {
                // Unedited keys are not written, so they keep their stored values.
                setting.SetSetting("CM1000Com.SerialPort", this._serialPort);
            }

            if (string.IsNullOrEmpty(this._baudRate) == false)
            {
                setting.SetSetting("CM1000Com.BaudRate", this._baudRate);
            }

            if (string.IsNullOrEmpty(this._dataBits) == false)
            {
                setting.SetSetting("CM1000Com.DataBits", this._dataBits);
            }

            if (string.IsNullOrEmpty(this._parity) == false)
            {
                setting.SetSetting("CM1000Com.Parity", this._parity);
            }

            if (string.IsNullOrEmpty(this._stopBits) == false)
            {
                setting.SetSetting("CM1000Com.StopBits", this._stopBits);
            }

            // Always reports success, because no value is checked here.
            return true;
        }

        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // A cleared value records nothing and does not raise Modified.
            if (e.ChangedItem.Value == null)
            {
                return;
            }

            string str = e.ChangedItem.Value.ToString();
            // Matches the grid row's displayed label, which must equal one of these strings
            // exactly. Any other row returns without raising Modified.
            switch (e.ChangedItem.Label)
            {
                case "Serial Port":
                    this._serialPort = str;
                    break;
                case "Baud Rate":
                    this._baudRate = str;
                    break;
                case "Data Bits":
                    this._dataBits = str;
                    break;
                case "Parity":
                    this._parity = str;
                    break;
                case "Stop Bits":
                    this._stopBits = str;
                    break;
                default:
                    return;
            }

            // Modified is raised only after one of the five fields is updated.
            if (this.Modified != null)
            {
                this.Modified(s, e);
            }
        }

        /// <summary>
        /// 清除托管的资源。
        /// </summary>
        /// <param name="disposing">为true则清除托管的资源.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Windows Designer generated code

        /// <summary>
        /// 窗口设计用的代码，禁止使用代码编辑器打开本区域。
        /// </summary>
        private void InitializeComponent()
        {
            this.labelCaption = new Label();
            this.propertyGrid = new PropertyGrid();
            this.SuspendLayout();
            // 
            // labelCaption
            // 
            this.labelCaption.AutoSize = true;
            this.labelCaption.Location = new System.Drawing.Point(14, 11);
            this.labelCaption.Name = "labelCaption";
            this.labelCaption.Size = new System.Drawing.Size(96, 13);
            this.labelCaption.TabIndex = 0;
            this.labelCaption.Text = "Serial Port Settings";
            // 
            // propertyGrid
            // 
            this.propertyGrid.HelpVisible = false;
            this.propertyGrid.Location = new System.Drawing.Point(17, 27);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.Size = new System.Drawing.Size(342, 307);
            this.propertyGrid.TabIndex = 1;
            this.propertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
            // 
            // OptionPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.propertyGrid);
            this.Controls.Add(this.labelCaption);
            this.Name = "OptionPage";
            this.Size = new System.Drawing.Size(388, 345);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private IContainer components;
        private Label labelCaption;
        private PropertyGrid propertyGrid;
        #endregion
    }
}
