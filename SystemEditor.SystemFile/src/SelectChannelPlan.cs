/*
 * Modal dialog that asks which channel plan to use for a file and what name to give it. The caller
 * passes plan names, a default name, a type label for the description text and an icon. After
 * ShowDialog returns OK, the caller reads SelectedIndex and FileName. OK stays disabled until a
 * plan is selected and the name passes the checks in GetFileName.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SystemEditor.SystemFile
{
    public class SelectChannelPlan : Form
    {
        /// <summary>
        /// Stays -1 until OK is accepted. It indexes the list box items, which leave out null plan
        /// names, so it matches the caller's array only when that array holds no nulls.
        /// </summary>
        public int SelectedIndex = -1;
        private string[] ChannelListStr;
        public string FileName;

        private System.ComponentModel.IContainer components;
        private Label label1;
        private Button buttonOK;
        private Button buttonCancel;
        private ListBox channelList;
        private Label Description;
        private Label label3;
        private TextBox textName;
        private PictureBox TypeIcon;
 
 
        public SelectChannelPlan
        (	string[] _channelListStr,	string fileName,    string fileType,	Image iconType	)
        {
            // This must run first, because the controls and the {0} placeholder in Description
            // exist only after it. Setting textName here fires TextChanged while the list is still
            // empty, so OK stays disabled until Load selects a plan.
            InitializeComponent();
            Description.Text = string.Format(Description.Text, fileType);
            TypeIcon.Image = iconType;
            ChannelListStr = _channelListStr;
            FileName = fileName;
            textName.Text = fileName;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            CheckOK();
        }
 
        /// <summary>
        /// Returns the cleaned name, or null when it is unusable. For example, "  plan.." loses its
        /// leading spaces and trailing dots and becomes "plan". ".cfg" and "a:b" give null, as does
        /// a name made only of spaces and dots.
        /// </summary>
        private string GetFileName()
        {
            string name = textName.Text;
            name = name.TrimStart();
            name = name.TrimEnd(new char[] { '.' });

            if (name.StartsWith("."))
                return null;

            if (name.IndexOfAny(@"\/<>|""?*:".ToCharArray()) != -1)
                return null;

            name = name.Trim(new char[] { ' ', '.' });

            if (name == string.Empty)
                return null;

            return name;
        }

        /// <summary>
        /// Shared by the OK button and double-click. It records the list index and the text box as
        /// typed, and setting DialogResult closes the modal dialog.
        /// </summary>
        private void CheckOK()
        {
            SelectedIndex = channelList.SelectedIndex;
            FileName = textName.Text;
            DialogResult = DialogResult.OK;
        }

        private void SelectChannelForm_Load(object sender, EventArgs e)
        {
            // plan list
            foreach (string name in ChannelListStr)
            {
                if (name != null)
                    channelList.Items.Add(name);
            }

            if (channelList.Items.Count > 0)
            {
                // Selecting the first plan fires SelectedIndexChanged, which works out again
                // whether OK may be enabled.
                channelList.SelectedIndex = 0;
            }
        }

        private void channelList_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonOK.Enabled = (channelList.SelectedIndex != -1 && GetFileName() != null);
        }

        private void channelList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // IndexFromPoint returns -1 on empty space below the items, so only a double-click on
            // an item, with OK already enabled, accepts the dialog.
            if (-1 != channelList.IndexFromPoint(e.Location) && buttonOK.Enabled)
                CheckOK();
        }

        private void textName_TextChanged(object sender, EventArgs e)
        {
            buttonOK.Enabled = (channelList.SelectedIndex != -1 && GetFileName() != null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            buttonOK = new Button();
            buttonCancel = new Button();
            channelList = new ListBox();
            Description = new Label();
            label3 = new Label();
            textName = new TextBox();
            TypeIcon = new PictureBox();
            ((ISupportInitialize)TypeIcon).BeginInit();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(9, 57);
            label1.Name = "label1";
            label1.Size = new Size(146, 13);
            label1.TabIndex = 0;
            label1.Text = "Please &select a channel plan:";
            // 
            // buttonOK
            // 
            buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOK.Enabled = false;
            buttonOK.Location = new Point(146, 293);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 23);
            buttonOK.TabIndex = 2;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += new EventHandler(buttonOK_Click);
            // 
            // buttonCancel
            // 
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(227, 293);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 3;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            // 
            // channelList
            // 
            channelList.FormattingEnabled = true;
            channelList.Location = new Point(12, 73);
            channelList.Name = "channelList";
            channelList.Size = new Size(290, 160);
            channelList.TabIndex = 4;
            channelList.MouseDoubleClick += new MouseEventHandler(channelList_MouseDoubleClick);
            channelList.SelectedIndexChanged += new EventHandler(channelList_SelectedIndexChanged);
            // 
            // Description
            // 
            Description.Location = new Point(54, 12);
            Description.Name = "Description";
            Description.Size = new Size(248, 32);
            Description.TabIndex = 5;
            Description.Text = "The selected file is a legacy system file ({0} file) and should be convert to the latest format.";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(9, 243);
            label3.Name = "label3";
            label3.Size = new Size(64, 13);
            label3.TabIndex = 6;
            label3.Text = "&Enter name:";
            // 
            // textName
            // 
            textName.Location = new Point(12, 259);
            textName.Name = "textName";
            textName.Size = new Size(290, 20);
            textName.TabIndex = 7;
            textName.TextChanged += new EventHandler(textName_TextChanged);
            // 
            // TypeIcon
            // 
            TypeIcon.Image = SystemEditor.SystemFile.Properties.Resources.Image_Pcpip;
            TypeIcon.Location = new Point(12, 10);
            TypeIcon.Name = "TypeIcon";
            TypeIcon.Size = new Size(36, 32);
            TypeIcon.TabIndex = 8;
            TypeIcon.TabStop = false;
            // 
            // SelectChannelForm
            // 
            AcceptButton = buttonOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(314, 325);
            Controls.Add(TypeIcon);
            Controls.Add(textName);
            Controls.Add(label3);
            Controls.Add(Description);
            Controls.Add(channelList);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Controls.Add(label1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SelectChannelForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Open Legacy System Files";
            Load += new EventHandler(SelectChannelForm_Load);
            ((ISupportInitialize)TypeIcon).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
