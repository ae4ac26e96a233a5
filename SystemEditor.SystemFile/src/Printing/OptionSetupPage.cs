/*
 * A property page that edits a PrintOptions object: what goes in the printed channel plan, which
 * channel filter applies, and whether a customized set of table columns is used. InitializeOptions
 * copies the options into the controls, and the columns are cloned into _SelectedColumnsCopy. The
 * column dialog and the checkbox handlers change only that copy. ApplyChanges writes the controls
 * and the copy back to Options. The two default buttons store or reload the same settings through
 * PrintOptions' static Save/Load helpers and its user-column methods.
 */
using System;  
using System.ComponentModel;  
using System.Drawing;  
using System.Windows.Forms;  
  
namespace SystemEditor.SystemFile.Printing  
{  
    public class OptionSetupPage : System.Windows.Forms.UserControl, IPropertyPage  
    {  
        /// <summary>
        /// Leaves Options null, so InitializeOptions does nothing until the Options setter assigns
        /// a value.
        /// </summary>
        public OptionSetupPage()  
        {  
            InitializeComponent();  
        }  
  
        public OptionSetupPage(PrintOptions options)  
        {  
            if (options == null)  
            {  
                throw new ArgumentNullException();  
            }  
  
            _Options = options;  
            // InitializeComponent must run before InitializeOptions, because InitializeOptions
            // writes to the controls it creates.
            InitializeComponent();  
            InitializeOptions();  
        }  
  
        public PrintOptions Options  
        {  
            get { return _Options; }  
            set  
            {  
                // Reassigning the same reference does not reload the controls, so unapplied edits
                // on the page are kept.
                if (_Options != value)  
                {  
                    _Options = value;  
                    InitializeOptions();  
                }  
            }  
        }  
  
        public ColumnCollection SelectedColumnsCopy  
        {  
            get { return _SelectedColumnsCopy; }  
        }  
  
        public void InitializeOptions()  
        {  
            if (Options == null)  
            {  
                return;  
            }  
  
            PrintChannelPlan.Checked = Options.PrintChannelPlan;  
            // Setting these checkboxes can raise their CheckedChanged handlers, and
            // UseCustomizedColumns_CheckedChanged overwrites _SelectedColumnsCopy.
            UseCustomizedColumns.Checked = Options.UserColumns > 0;  
            // Runs after the checkboxes are set, so this clone replaces whatever copy the checkbox
            // handler left behind.
            _SelectedColumnsCopy = Options.SelectedColumns.Clone();  
            int filter = Options.ChannelFilter;  
            // -1 (no selection) and valid item indexes are kept; anything else becomes 0. With the
            // six designer items, a stored 6 or -2 becomes 0, "All Channels".
            if (filter < -1 || filter >= ChannelFilter.Items.Count)  
            {  
                filter = 0;  
            }  
            ChannelFilter.SelectedIndex = filter;  
        }  
  
        private void SelectColumns_Click(object sender, System.EventArgs e)  
        {  
            SelectColumnsDialog dlg = new SelectColumnsDialog(Options.AvaiableColumns, _SelectedColumnsCopy);  
            // The copy changes only when the dialog is confirmed with OK; cancelling keeps the
            // previous selection.
            if (dlg.ShowDialog(this) == DialogResult.OK)  
            {  
                _SelectedColumnsCopy = dlg.SelectedItems;  
            }  
        }  
  
        #region IPropertyPage member  
  
        public string PageCaption  
        {  
            get { return SystemEditor.SystemFile.Properties.Resources.PrintOptionsSetupPage; }  
        }  
  
        public Control GetPropPage()  
        {  
            return this;  
        }  
  
        /// <summary>
        /// Always reports success. When customized columns are off, UserColumns becomes 0 and
        /// SelectedColumns becomes null, so the working copy is dropped.
        /// </summary>
        public bool ApplyChanges()  
        {  
            Options.PrintChannelPlan = PrintChannelPlan.Checked;  
            Options.ChannelFilter = ChannelFilter.SelectedIndex;  
  
            Options.UserColumns = (UseCustomizedColumns.Checked) ? SelectedColumnsCopy.Count : 0;  
            Options.SelectedColumns = (UseCustomizedColumns.Checked) ? SelectedColumnsCopy : null;  
            return true;  
        }  
  
        #endregion  
  
        private void SaveDefaultButton_Click(object sender, System.EventArgs e)  
        {  
            PrintOptions.SaveBool("PrintChannelPlan", PrintChannelPlan.Checked);  
            PrintOptions.SaveInteger("ChannelFilter", ChannelFilter.SelectedIndex);  
            // The column list is saved even when customization is unchecked; the stored
            // UserColumns count of 0 is what marks it as unused.
            Options.SaveUserColumns(this.SelectedColumnsCopy);  
            PrintOptions.SaveInteger("UserColumns", (UseCustomizedColumns.Checked) ? SelectedColumnsCopy.Count : 0);  
        }  
  
        private void RestoreDefaultButton_Click(object sender, System.EventArgs e)  
        {  
            PrintChannelPlan.Checked = PrintOptions.LoadBool("PrintChannelPlan");  
            ChannelFilter.SelectedIndex = PrintOptions.LoadInteger("ChannelFilter");  
            int columns = PrintOptions.LoadInteger("UserColumns");  
            // Checking the box fires UseCustomizedColumns_CheckedChanged, which replaces the copy;
            // the next lines then set it again from the saved user columns.
            UseCustomizedColumns.Checked = columns > 0;  
            _SelectedColumnsCopy = Options.LoadUserColumns();  
            // When no user columns are stored, Options.DefaultColumns is used.
            if (_SelectedColumnsCopy == null)  
            {  
                _SelectedColumnsCopy = Options.DefaultColumns;  
            }  
        }  
        private void IncludeChannelTable_CheckedChanged(object sender, System.EventArgs e)  
        {  
            // The designer creates these four controls disabled, so they become usable only while
            // the channel plan table is included.
            UseCustomizedColumns.Enabled = PrintChannelPlan.Checked;  
            ChannelFilter.Enabled = PrintChannelPlan.Checked;  
            ChannelSelectionOptionLabel.Enabled = PrintChannelPlan.Checked;  
            SelectColumnsButton.Enabled = PrintChannelPlan.Checked;  
        }  
  
        private void UseCustomizedColumns_CheckedChanged(object sender, System.EventArgs e)  
        {  
            // Unchecking reloads the saved user columns, and checking starts again from a clone of
            // the current Options.SelectedColumns, so dialog edits made before the toggle are
            // lost.
            if (!UseCustomizedColumns.Checked)  
            {  
                _SelectedColumnsCopy = Options.LoadUserColumns();  
                return;  
            }  
  
            _SelectedColumnsCopy = Options.SelectedColumns.Clone();  
        }  
        #region Component Designer generated code  
        /// <summary>  
        /// Required designer variable.  
        /// </summary>  
        private System.ComponentModel.IContainer components = null;  
  
  
  
        /// <summary>  
        /// Clean up any resources being used.  
        /// </summary>  
        protected override void Dispose(bool disposing)  
        {  
            // Components are released only on an explicit Dispose call, not when the finalizer
            // runs.
            if (disposing)  
            {  
                if (components != null)  
                {  
                    components.Dispose();  
                }  
            }  
            base.Dispose(disposing);  
        }  
  
        #region Component Designer generated code  
        /// <summary>  
        /// Required method for Designer support - do not modify  
        /// the contents of this method with the code editor.  
        /// </summary>  
        private void InitializeComponent()  
        {  
            this.groupBox2 = new System.Windows.Forms.GroupBox();  
            this.groupBox1 = new System.Windows.Forms.GroupBox();  
            this.ChannelSelectionOptionLabel = new System.Windows.Forms.Label();  
            this.ChannelFilter = new System.Windows.Forms.ComboBox();  
            this.checkBox8 = new System.Windows.Forms.CheckBox();  
            this.UseCustomizedColumns = new System.Windows.Forms.CheckBox();  
            this.button4 = new System.Windows.Forms.Button();  
            this.SelectColumnsButton = new System.Windows.Forms.Button();  
            this.checkBox10 = new System.Windows.Forms.CheckBox();  
            this.checkBox9 = new System.Windows.Forms.CheckBox();  
            this.checkBox7 = new System.Windows.Forms.CheckBox();  
            this.checkBox6 = new System.Windows.Forms.CheckBox();  
            this.PrintChannelPlan = new System.Windows.Forms.CheckBox();  
            this.RestoreDefaultButton = new System.Windows.Forms.Button();  
            this.SaveDefaultButton = new System.Windows.Forms.Button();  
            this.groupBox1.SuspendLayout();  
            this.SuspendLayout();  
            //   
            // groupBox2  
            //   
            this.groupBox2.Location = new System.Drawing.Point(10, 11);  
            this.groupBox2.Name = "groupBox2";  
            this.groupBox2.Size = new System.Drawing.Size(362, 73);  
            this.groupBox2.TabIndex = 19;  
            this.groupBox2.TabStop = false;  
            this.groupBox2.Text = "General";  
            //   
            // groupBox1  
            //   
            this.groupBox1.Controls.Add(this.ChannelSelectionOptionLabel);  
            this.groupBox1.Controls.Add(this.ChannelFilter);  
            this.groupBox1.Controls.Add(this.checkBox8);  
            this.groupBox1.Controls.Add(this.UseCustomizedColumns);  
            this.groupBox1.Controls.Add(this.button4);  
            this.groupBox1.Controls.Add(this.SelectColumnsButton);  
            this.groupBox1.Controls.Add(this.checkBox10);  
            this.groupBox1.Controls.Add(this.checkBox9);  
            this.groupBox1.Controls.Add(this.checkBox7);  
            this.groupBox1.Controls.Add(this.checkBox6);  
            this.groupBox1.Controls.Add(this.PrintChannelPlan);  
            this.groupBox1.Location = new System.Drawing.Point(10, 100);  
            this.groupBox1.Name = "groupBox1";  
            this.groupBox1.Size = new System.Drawing.Size(362, 231);  
            this.groupBox1.TabIndex = 18;  
            this.groupBox1.TabStop = false;  
            this.groupBox1.Text = "Content Selection";  
            //   
            // ChannelSelectionOptionLabel  
            //   
            this.ChannelSelectionOptionLabel.AutoSize = true;  
            this.ChannelSelectionOptionLabel.Enabled = false;  
            this.ChannelSelectionOptionLabel.Location = new System.Drawing.Point(172, 71);  
            this.ChannelSelectionOptionLabel.Name = "ChannelSelectionOptionLabel";  
            this.ChannelSelectionOptionLabel.Size = new System.Drawing.Size(71, 13);  
            this.ChannelSelectionOptionLabel.TabIndex = 19;  
            this.ChannelSelectionOptionLabel.Text = "will be printed";  
            //   
            // ChannelFilter  
            //   
            this.ChannelFilter.Enabled = false;  
            this.ChannelFilter.FormattingEnabled = true;  
            this.ChannelFilter.Items.AddRange(new object[] {  
            "All Channels",  
            "Only Analog Channels",  
            "Only Digital Channels",  
            "Only Full Scan",  
            "Only Mini Scan",  
            "Only Active"});  
            this.ChannelFilter.Location = new System.Drawing.Point(30, 68);  
            this.ChannelFilter.Name = "ChannelFilter";  
            this.ChannelFilter.Size = new System.Drawing.Size(136, 21);  
            this.ChannelFilter.TabIndex = 18;  
            this.ChannelFilter.Text = "Only Analog Channels";  
            //   
            // checkBox8  
            //   
            this.checkBox8.AutoSize = true;  
            this.checkBox8.Enabled = false;  
            this.checkBox8.Location = new System.Drawing.Point(30, 121);  
            this.checkBox8.Name = "checkBox8";  
            this.checkBox8.Size = new System.Drawing.Size(158, 17);  
            this.checkBox8.TabIndex = 17;  
            this.checkBox8.Text = "Only the specified test plans";  
            this.checkBox8.UseVisualStyleBackColor = true;  
            //   
            // UseCustomizedColumns  
            //   
            this.UseCustomizedColumns.AutoSize = true;  
            this.UseCustomizedColumns.Enabled = false;  
            this.UseCustomizedColumns.Location = new System.Drawing.Point(30, 46);  
            this.UseCustomizedColumns.Name = "UseCustomizedColumns";  
            this.UseCustomizedColumns.Size = new System.Drawing.Size(169, 17);  
            this.UseCustomizedColumns.TabIndex = 17;  
            this.UseCustomizedColumns.Text = "Use customized table columns";  
            this.UseCustomizedColumns.UseVisualStyleBackColor = true;  
            this.UseCustomizedColumns.CheckedChanged += new System.EventHandler(this.UseCustomizedColumns_CheckedChanged);  
            //   
            // button4  
            //   
            this.button4.Enabled = false;  
            this.button4.Location = new System.Drawing.Point(225, 117);  
            this.button4.Name = "button4";  
            this.button4.Size = new System.Drawing.Size(106, 21);  
            this.button4.TabIndex = 13;  
            this.button4.Text = "Select Plans";  
            this.button4.UseVisualStyleBackColor = true;  
            //   
            // SelectColumnsButton  
            //   
            this.SelectColumnsButton.Enabled = false;  
            this.SelectColumnsButton.Location = new System.Drawing.Point(225, 42);  
            this.SelectColumnsButton.Name = "SelectColumnsButton";  
            this.SelectColumnsButton.Size = new System.Drawing.Size(106, 21);  
            this.SelectColumnsButton.TabIndex = 12;  
            this.SelectColumnsButton.Text = "Select Columns";  
            this.SelectColumnsButton.UseVisualStyleBackColor = true;  
            this.SelectColumnsButton.Click += new System.EventHandler(this.SelectColumns_Click);  
            //   
            // checkBox10  
            //   
            this.checkBox10.AutoSize = true;  
            this.checkBox10.Enabled = false;  
            this.checkBox10.Location = new System.Drawing.Point(30, 167);  
            this.checkBox10.Name = "checkBox10";  
            this.checkBox10.Size = new System.Drawing.Size(141, 17);  
            this.checkBox10.TabIndex = 16;  
            this.checkBox10.Text = "Include system test limits";  
            this.checkBox10.UseVisualStyleBackColor = true;  
            //   
            // checkBox9  
            //   
            this.checkBox9.AutoSize = true;  
            this.checkBox9.Enabled = false;  
            this.checkBox9.Location = new System.Drawing.Point(30, 144);  
            this.checkBox9.Name = "checkBox9";  
            this.checkBox9.Size = new System.Drawing.Size(173, 17);  
            this.checkBox9.TabIndex = 16;  
            this.checkBox9.Text = "Include channel selection table";  
            this.checkBox9.UseVisualStyleBackColor = true;  
            //   
            // checkBox7  
            //   
            this.checkBox7.AutoSize = true;  
            this.checkBox7.Enabled = false;  
            this.checkBox7.Location = new System.Drawing.Point(15, 196);  
            this.checkBox7.Name = "checkBox7";  
            this.checkBox7.Size = new System.Drawing.Size(117, 17);  
            this.checkBox7.TabIndex = 16;  
            this.checkBox7.Text = "Include setup fields";  
            this.checkBox7.UseVisualStyleBackColor = true;  
            //   
            // checkBox6  
            //   
            this.checkBox6.AutoSize = true;  
            this.checkBox6.Enabled = false;  
            this.checkBox6.Location = new System.Drawing.Point(15, 98);  
            this.checkBox6.Name = "checkBox6";  
            this.checkBox6.Size = new System.Drawing.Size(133, 17);  
            this.checkBox6.TabIndex = 15;  
            this.checkBox6.Text = "Include auto test plans";  
            this.checkBox6.UseVisualStyleBackColor = true;  
            //   
            // PrintChannelPlan  
            //   
            this.PrintChannelPlan.AutoSize = true;  
            this.PrintChannelPlan.Location = new System.Drawing.Point(15, 23);  
            this.PrintChannelPlan.Name = "PrintChannelPlan";  
            this.PrintChannelPlan.Size = new System.Drawing.Size(151, 17);  
            this.PrintChannelPlan.TabIndex = 14;  
            this.PrintChannelPlan.Text = "Include channel plan table";  
            this.PrintChannelPlan.UseVisualStyleBackColor = true;  
            this.PrintChannelPlan.CheckedChanged += new System.EventHandler(this.IncludeChannelTable_CheckedChanged);  
            //   
            // RestoreDefaultButton  
            //   
            this.RestoreDefaultButton.Location = new System.Drawing.Point(137, 340);  
            this.RestoreDefaultButton.Name = "RestoreDefaultButton";  
            this.RestoreDefaultButton.Size = new System.Drawing.Size(121, 23);  
            this.RestoreDefaultButton.TabIndex = 16;  
            this.RestoreDefaultButton.Text = "Restore to Default";  
            this.RestoreDefaultButton.UseVisualStyleBackColor = true;  
            this.RestoreDefaultButton.Click += new System.EventHandler(this.RestoreDefaultButton_Click);  
            //   
            // SaveDefaultButton  
            //   
            this.SaveDefaultButton.Location = new System.Drawing.Point(10, 340);  
            this.SaveDefaultButton.Name = "SaveDefaultButton";  
            this.SaveDefaultButton.Size = new System.Drawing.Size(121, 23);  
            this.SaveDefaultButton.TabIndex = 17;  
            this.SaveDefaultButton.Text = "Save as Default";  
            this.SaveDefaultButton.UseVisualStyleBackColor = true;  
            this.SaveDefaultButton.Click += new System.EventHandler(this.SaveDefaultButton_Click);  
            //   
            // OptionSetupPage  
            //   
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);  
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;  
            this.Controls.Add(this.groupBox2);  
            this.Controls.Add(this.groupBox1);  
            this.Controls.Add(this.RestoreDefaultButton);  
            this.Controls.Add(this.SaveDefaultButton);  
            this.Name = "OptionSetupPage";  
            this.Size = new System.Drawing.Size(382, 376);  
            this.groupBox1.ResumeLayout(false);  
            this.groupBox1.PerformLayout();  
            this.ResumeLayout(false);  
  
        }  
        #endregion  
  
        #endregion  
  
        #region variables  
        /// <summary>
        /// The PrintOptions object that ApplyChanges writes to. The parameterless constructor
        /// leaves it null.
        /// </summary>
        private PrintOptions _Options = null;  
          
        private System.Windows.Forms.GroupBox groupBox2;  
        private System.Windows.Forms.GroupBox groupBox1;  
        private System.Windows.Forms.Label ChannelSelectionOptionLabel;  
        private System.Windows.Forms.ComboBox ChannelFilter;  
        private System.Windows.Forms.CheckBox checkBox8;  
        private System.Windows.Forms.CheckBox UseCustomizedColumns;  
        private System.Windows.Forms.Button button4;  
        private System.Windows.Forms.Button SelectColumnsButton;  
        private System.Windows.Forms.CheckBox checkBox10;  
        private System.Windows.Forms.CheckBox checkBox9;  
        private System.Windows.Forms.CheckBox checkBox7;  
        private System.Windows.Forms.CheckBox checkBox6;  
        private System.Windows.Forms.CheckBox PrintChannelPlan;  
        private System.Windows.Forms.Button RestoreDefaultButton;  
        private System.Windows.Forms.Button SaveDefaultButton;  
        /// <summary>
        /// The column selection being edited, kept apart from Options.SelectedColumns until
        /// ApplyChanges runs.
        /// </summary>
        private ColumnCollection _SelectedColumnsCopy;  
        #endregion  
    }  
} 
