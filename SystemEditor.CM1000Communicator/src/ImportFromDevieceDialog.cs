/*
 * Shows the test results read from the device in a list so the user can pick which ones to import,
 * optionally into a named folder. The constructor loads the saved import-to-folder choice and
 * fills the list from the results it is given. The caller may set DefaultFolderName after
 * construction, and OnShown copies it into the folder box. The text-change, key-press and
 * validation handlers keep the folder box free of forbidden characters. They also remember the
 * last good name in _lastFolderName, and CheckImport decides whether Import is enabled. After an
 * OK result, the caller reads DownloadFileList and FolderName.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System;
using SystemEditor.Controls;
using SystemEditor.FileService;
using SystemEditor.CM1000Communicator.Properties;

namespace SystemEditor.CM1000Communicator
{
    /// <summary>
    /// 导入下载的文件的Dialog。
    /// </summary>
    public class ImportFromDevieceDialog : Form
    {
        /// <summary>
        /// Maps a three-digit result type code to the description shown in the Type column. It is
        /// filled once, in the constructor.
        /// </summary>
        private readonly Dictionary<string, string> _typeInfoDic;
        /// <summary>
        /// Stays null until OnImport runs, so DownloadFileList is null after a cancel.
        /// </summary>
        private List<string> _downloadFileList;
        /// <summary>
        /// Last folder name typed while the folder box was enabled. It is restored when the box is
        /// re-enabled or when an edit adds a forbidden character.
        /// </summary>
        private string _lastFolderName;

        /// <summary>
        /// Initializes a new instance of the ImportFromDevieceDialog class.
        /// </summary>
        /// <param name="testResultList">文件信息列表.</param>
        public ImportFromDevieceDialog(List<TestResultInfo> testResultList)
        {
            // 为Designer加载用户控件
            this.InitializeComponent();

            // 将ImportToFolder属性从Settings里取出，并初始化对应的checkBoxImportToFolder
            string importToFolder = Extension.Framework.GetSetting("CM1000Com.ImportToFolder");
            // Any stored value other than "1", including a missing setting, leaves the box
            // unchecked. The CheckedChanged handler is already attached by InitializeComponent.
            // Setting true here therefore runs CheckImportToFolder, which enables the folder box
            // and writes "1" back.
            this.checkBoxImportToFolder.Checked = importToFolder == "1";

            // 初始化文件类型字典
            this._typeInfoDic = new Dictionary<string, string>();
            // Must run before UpdateListView, which looks up each result's type in this
            // dictionary.
            this.InitTypeInfoDic();

            // 更新ListView
            this.UpdateListView(testResultList);
        }

        /// <summary>
        /// Raises the Shown event.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // DefaultFolderName is usually set after the constructor has run, so it is copied into
            // the box here rather than there.
            if (this.checkBoxImportToFolder.Checked == true)
            {
                this.textBoxFileFolder.Text = this.DefaultFolderName;
            }
        }

        /// <summary>
        /// 初始化文件类型字典。
        /// key：文件类型，用于定位其描述内容。
        /// value：文件类型的描述内容。
        /// </summary>
        private void InitTypeInfoDic()
        {
            // Keys keep the leading zero because UpdateListView looks them up with the raw Type
            // string, such as "041".
            this._typeInfoDic.Add("041", Resources.T41Info);
            this._typeInfoDic.Add("042", Resources.T42Info);
            this._typeInfoDic.Add("043", Resources.T43Info);
            this._typeInfoDic.Add("044", Resources.T44Info);
            this._typeInfoDic.Add("045", Resources.T45Info);
            this._typeInfoDic.Add("046", Resources.T46Info);
            this._typeInfoDic.Add("047", Resources.T47Info);
            this._typeInfoDic.Add("048", Resources.T48Info);
            this._typeInfoDic.Add("049", Resources.T49Info);
            this._typeInfoDic.Add("050", Resources.T50Info);
            this._typeInfoDic.Add("051", Resources.T51Info);
            this._typeInfoDic.Add("052", Resources.T52Info);
            this._typeInfoDic.Add("053", Resources.T53Info);
            this._typeInfoDic.Add("054", Resources.T54Info);
            this._typeInfoDic.Add("055", Resources.T55Info);
            this._typeInfoDic.Add("059", Resources.T59Info);
            this._typeInfoDic.Add("060", Resources.T60Info);
            this._typeInfoDic.Add("061", Resources.T61Info);
            this._typeInfoDic.Add("062", Resources.T62Info);
            this._typeInfoDic.Add("063", Resources.T63Info);
            this._typeInfoDic.Add("064", Resources.T64Info);
            this._typeInfoDic.Add("065", Resources.T65Info);
            this._typeInfoDic.Add("066", Resources.T66Info);
        }

        /// <summary>
        /// 更新ListView的内容。
        /// </summary>
        /// <param name="testResultList">文件信息列表.</param>
        private void UpdateListView(List<TestResultInfo> testResultList)
        {
            // Clears old items so that calling this again does not duplicate rows.
            this.ListView.Items.Clear();

            // Windows Explorer风格的ListView，需要设置相应的ImageList
            this.ListView.AttachImageList(FileService.SystemImages.SmallImageList.Handle);
            // Every row gets the same generic file icon from the system image list.
            int iconIndex = FileService.SystemImages.GetDefaultFileImageIndex(false);
            
            // 创建Item，并设置显示内容。
            foreach (TestResultInfo testResultInfo in testResultList)
            {
                ListViewItem item = new ListViewItem(string.Empty, iconIndex);
                // Tag keeps the raw name that OnImport returns, while Text is only for display.
                // For FileName "ABC" and Type "041", Tag is "ABC.041" and Text is "ABC.T41".
                // Substring(1) drops the first character, so Type must have at least one
                // character.
                item.Tag = testResultInfo.FileName + "." + testResultInfo.Type;
                item.Text = testResultInfo.FileName + ".T" + testResultInfo.Type.Substring(1);
                item.SubItems.Add(testResultInfo.TestDateTime.ToString());
                // A type with no entry gets no third sub-item, so its Type cell stays blank.
                if (this._typeInfoDic.ContainsKey(testResultInfo.Type))
                {
                    item.SubItems.Add(this._typeInfoDic[testResultInfo.Type]);
                }

                this.ListView.Items.Add(item);
            }
        }

        /// <summary>
        /// Check if it is allowed to click the import button.
        /// </summary>
        private void CheckImport()
        {
            // The folder box is enabled only while "Import to folder" is checked. Only then must
            // its text pass NormalizeFileName, where a null result means invalid.
            if (this.textBoxFileFolder.Enabled == true)
            {
                bool valid = true;
                if (LocalFileSystem.NormalizeFileName(this.textBoxFileFolder.Text) == null)
                {
                    valid = false;
                }

                this.ImportButton.Enabled = this.ListView.SelectedItems.Count > 0 && valid;
            }
            else
            {
                this.ImportButton.Enabled = this.ListView.SelectedItems.Count > 0;
            }
        }

        /// <summary>
        /// ListView中选中的Item改变时触发。
        /// </summary>
        private void ListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.CheckImport();
        }

        /// <summary>
        /// 选择所有项。
        /// </summary>
        private void SelectAllButton_Click(object sender, EventArgs e)
        {
            // Selecting each item fires SelectedIndexChanged, so CheckImport re-evaluates the
            // Import button without a direct call.
            foreach (ListViewItem item in this.ListView.Items)
            {
                item.Selected = true;
            }

            // Focuses the list so that the selection highlight is visible.
            this.ListView.Focus();
        }

        /// <summary>
        /// 点击ImportButton时触发。
        /// </summary>
        private void OnImport(object sender, EventArgs e)
        {
            // A new list on each import, holding the Tag strings in "FileName.Type" form.
            this._downloadFileList = new List<string>();
            foreach (ListViewItem item in this.ListView.SelectedItems)
            {
                this._downloadFileList.Add(item.Tag as string);
            }

            // Setting DialogResult on a modal form closes it and returns OK to ShowDialog.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 点击EscapeButton时触发。
        /// </summary>
        private void EscapeButton_Click(object sender, EventArgs e)
        {
        }

        private void textBoxFileFolder_TextChanged(object sender, EventArgs e)
        {
            // KeyPress blocks typed characters, but pasted text can still contain them. Such an
            // edit is undone by restoring the last good name and selecting it. For example,
            // pasting "a:b" reverts to the previous text.
            if (this.ContainInvalidChar(this.textBoxFileFolder.Text) == true)
            {
                this.textBoxFileFolder.Text = this._lastFolderName;
                this.textBoxFileFolder.SelectAll();
            }
            else
            {
                // Skips recording while the box is disabled, so clearing it on uncheck keeps the
                // remembered name.
                if (this.textBoxFileFolder.Enabled == true)
                {
                    this._lastFolderName = this.textBoxFileFolder.Text;
                }
            }

            this.CheckImport();
        }

        /// <summary>
        /// 文件名是否是合法(true代表不合法)。
        /// 合法的文件名必须是非null，而且不能包含非法字符。
        /// </summary>
        /// <param name="fileName">需要判断的文件名.</param>
        /// <returns>合法的文件名返回false；否则返回true.</returns>
        private bool ContainInvalidChar(string fileName)
        {
            foreach (char ch in fileName)
            {
                if (this.IsInvalidChar(ch))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 是否是非法字符（WindowsXP、Vista和Windows7下非法的字符）。
        /// </summary>
        /// <param name="ch">需要判断的字符.</param>
        /// <returns>需要判断的字符是非法字符则返回true.</returns>
        private bool IsInvalidChar(char ch)
        {
            // These four separators are rejected explicitly on top of the framework's invalid path
            // characters.
            switch (ch)
            {
                case '/':
                case ':':
                case '?':
                case '\\':
                    return true;
                default:
                    // 跟Path.GetInvalidFileNameChars稍有不同，允许输入Back-Space。
                    char[] invalidChars = Path.GetInvalidPathChars();
                    foreach (char c in invalidChars)
                    {
                        // KeyPress delivers Back-Space as character code 8. Skipping it here keeps
                        // the key-press filter from blocking deletion.
                        if (c != 8) // ignore Back-Space
                        {
                            if (c == ch)
                            {
                                return true;
                            }
                        }
                    }

                    return false;
            }
        }

        private void textBoxFileFolder_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Marking the key handled drops the character before it reaches the text box.
            if (this.IsInvalidChar(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Set the Import-to-folder behavior of the dialog.
        /// </summary>
        private void CheckImportToFolder()
        {
            if (this.checkBoxImportToFolder.Checked == true)
            {
                this.textBoxFileFolder.Enabled = true;
                // Restores the name remembered before the box was last disabled.
                this.textBoxFileFolder.Text = this._lastFolderName;

                // Save the setting to local file.
                Extension.Framework.SetSetting("CM1000Com.ImportToFolder", "1");
            }
            else
            {
                // The box is disabled before its text is cleared, so the TextChanged handler does
                // not overwrite _lastFolderName with an empty string.
                this.textBoxFileFolder.Enabled = false;
                this.textBoxFileFolder.Text = string.Empty;

                // Save the setting to local file.
                Extension.Framework.SetSetting("CM1000Com.ImportToFolder", "0");
            }

            this.CheckImport();
        }

        private void checkBoxImportToFolder_CheckedChanged(object sender, EventArgs e)
        {
            this.CheckImportToFolder();
        }

        private void ListView_ItemMouseDoubleClick(ListViewItem item, MouseEventArgs e)
        {
            // Double-click imports only when the Import button is enabled, so it follows the same
            // selection and folder checks.
            if (this.ImportButton.Enabled == true)
            {
                this.OnImport(this, e);
            }
        }

        private void textBoxFileFolder_Validating(object sender, CancelEventArgs e)
        {
            string filteredFolderName = LocalFileSystem.NormalizeFileName(this.textBoxFileFolder.Text);
            if (filteredFolderName != null)
            {
                // Replaces the text with its normalized form. When normalization yields null, the
                // text is left as typed and Import stays disabled.
                this.textBoxFileFolder.Text = filteredFolderName;
            }
        }

        /// <summary>
        /// 选中的需要导入的文件列表。
        /// </summary>
        public List<string> DownloadFileList
        {
            get
            {
                return this._downloadFileList;
            }
        }

        /// <summary>
        /// 导入目标目录名。
        /// </summary>
        public string FolderName
        {
            // Normalized on each read. It is null whenever NormalizeFileName rejects the current
            // text.
            get
            {
                return LocalFileSystem.NormalizeFileName(this.textBoxFileFolder.Text);
            }
        }

        /// <summary>
        /// 对话框启动时的默认目录名。
        /// </summary>
        public string DefaultFolderName
        {
            get
            {
                return this._lastFolderName;
            }

            set
            {
                this._lastFolderName = value;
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
            this.ListView = new SystemEditor.Controls.ListViewEx();
            this.NameColumn = new System.Windows.Forms.ColumnHeader();
            this.TimeColumn = new System.Windows.Forms.ColumnHeader();
            this.TypeColumn = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.EscapeButton = new System.Windows.Forms.Button();
            this.ImportButton = new System.Windows.Forms.Button();
            this.SelectAllButton = new System.Windows.Forms.Button();
            this.textBoxFileFolder = new System.Windows.Forms.TextBox();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.checkBoxImportToFolder = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // ListView
            // 
            this.ListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.NameColumn,
            this.TimeColumn,
            this.TypeColumn});
            this.ListView.DropTarget = null;
            this.ListView.FullRowSelect = true;
            this.ListView.HideSelection = false;
            this.ListView.Location = new System.Drawing.Point(9, 35);
            this.ListView.Name = "ListView";
            this.ListView.Size = new System.Drawing.Size(440, 196);
            this.ListView.SubItemEditing = false;
            this.ListView.TabIndex = 2;
            this.ListView.UseCompatibleStateImageBehavior = false;
            this.ListView.View = System.Windows.Forms.View.Details;
            this.ListView.ItemMouseDoubleClick 
                += new SystemEditor.Controls.ItemEventHandler(this.ListView_ItemMouseDoubleClick);
            this.ListView.SelectedIndexChanged += new System.EventHandler(this.ListView_SelectedIndexChanged);
            // 
            // NameColumn
            // 
            this.NameColumn.Text = "Name";
            this.NameColumn.Width = 150;
            // 
            // TimeColumn
            // 
            this.TimeColumn.Text = "Test Time";
            this.TimeColumn.Width = 120;
            // 
            // TypeColumn
            // 
            this.TypeColumn.Text = "Type";
            this.TypeColumn.Width = 150;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(212, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Select &Test Results on the device to import";
            // 
            // EscapeButton
            // 
            this.EscapeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.EscapeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.EscapeButton.Location = new System.Drawing.Point(375, 269);
            this.EscapeButton.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.EscapeButton.Name = "EscapeButton";
            this.EscapeButton.Size = new System.Drawing.Size(74, 25);
            this.EscapeButton.TabIndex = 7;
            this.EscapeButton.Text = "&Cancel";
            this.EscapeButton.UseVisualStyleBackColor = true;
            this.EscapeButton.Click += new System.EventHandler(this.EscapeButton_Click);
            // 
            // ImportButton
            // 
            this.ImportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ImportButton.Enabled = false;
            this.ImportButton.Location = new System.Drawing.Point(297, 269);
            this.ImportButton.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.ImportButton.Name = "ImportButton";
            this.ImportButton.Size = new System.Drawing.Size(74, 25);
            this.ImportButton.TabIndex = 6;
            this.ImportButton.Text = "&Import";
            this.ImportButton.UseVisualStyleBackColor = true;
            this.ImportButton.Click += new System.EventHandler(this.OnImport);
            // 
            // SelectAllButton
            // 
            this.SelectAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SelectAllButton.Location = new System.Drawing.Point(375, 5);
            this.SelectAllButton.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.SelectAllButton.Name = "SelectAllButton";
            this.SelectAllButton.Size = new System.Drawing.Size(74, 23);
            this.SelectAllButton.TabIndex = 3;
            this.SelectAllButton.Text = "Select &All";
            this.SelectAllButton.UseVisualStyleBackColor = true;
            this.SelectAllButton.Click += new System.EventHandler(this.SelectAllButton_Click);
            // 
            // textBoxFileFolder
            // 
            this.textBoxFileFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFileFolder.Enabled = false;
            this.textBoxFileFolder.Location = new System.Drawing.Point(117, 241);
            this.textBoxFileFolder.MaxLength = 100;
            this.textBoxFileFolder.Name = "textBoxFileFolder";
            this.textBoxFileFolder.Size = new System.Drawing.Size(332, 20);
            this.textBoxFileFolder.TabIndex = 5;
            this.textBoxFileFolder.TextChanged += new System.EventHandler(this.textBoxFileFolder_TextChanged);
            this.textBoxFileFolder.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxFileFolder_KeyPress);
            this.textBoxFileFolder.Validating += new CancelEventHandler(this.textBoxFileFolder_Validating);
            // 
            // checkBoxImportToFolder
            // 
            this.checkBoxImportToFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxImportToFolder.AutoSize = true;
            this.checkBoxImportToFolder.Location = new System.Drawing.Point(9, 243);
            this.checkBoxImportToFolder.Name = "checkBoxImportToFolder";
            this.checkBoxImportToFolder.Size = new System.Drawing.Size(102, 17);
            this.checkBoxImportToFolder.TabIndex = 4;
            this.checkBoxImportToFolder.Text = "Import to &folder";
            this.checkBoxImportToFolder.UseVisualStyleBackColor = true;
            this.checkBoxImportToFolder.CheckedChanged += new System.EventHandler(this.checkBoxImportToFolder_CheckedChanged);
            // 
            // ImportFromDevieceDialog
            // 
            this.AcceptButton = this.ImportButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.EscapeButton;
            this.ClientSize = new System.Drawing.Size(454, 300);
            this.Controls.Add(this.ListView);
            this.Controls.Add(this.checkBoxImportToFolder);
            this.Controls.Add(this.textBoxFileFolder);
            this.Controls.Add(this.SelectAllButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.EscapeButton);
            this.Controls.Add(this.ImportButton);
            this.Font = new System.Drawing.Font("Tahoma", 8F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(460, 325);
            this.Name = "ImportFromDevieceDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Import Test Results from Serial Port";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private IContainer components;
        private ListViewEx ListView;
        private ColumnHeader NameColumn;
        private ColumnHeader TimeColumn;
        private Label label1;
        private Button EscapeButton;
        private Button ImportButton;
        private ColumnHeader TypeColumn;
        private Button SelectAllButton;
        private TextBox textBoxFileFolder;
        private FolderBrowserDialog folderBrowserDialog;
        private CheckBox checkBoxImportToFolder;
        #endregion
    }
}
