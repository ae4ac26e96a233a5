/*
 * Stacks three labelled inputs (filename text, author combo box and comment text) in a top-docked
 * column, and exposes their current text read-only through FileName, UserName and Comment.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace SystemEditor.Dalbevik {
    public class SystemFileOptions : AutoSizedOptionCtrl {
        private IContainer components;

        public SystemFileOptions() {
            InitializeComponent();
        }
        
        public string FileName {
            get {
                return FilenameValue.Text; 
            }
        }
        public string UserName {
            // Returns the combo box's text, so a typed name counts as well as a picked one.
            get {
                return AuthorBox.Text;
            }
        }
        public string Comment {
            get {
                return CommentValue.Text;
            }
        }

        protected override void Dispose( bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls are added bottom-up, since the top-docked control added last lands at the top.
        /// </summary>
        private void InitializeComponent() {
            this.CommentValue = new System.Windows.Forms.TextBox();
            this.CommentLabel = new SystemEditor.Dalbevik.WrappedLabel();
            this.AuthorBox = new System.Windows.Forms.ComboBox();
            this.AutoLabel = new SystemEditor.Dalbevik.WrappedLabel();
            this.FilenameValue = new System.Windows.Forms.TextBox();
            this.FileLabel = new SystemEditor.Dalbevik.WrappedLabel();
            this.SuspendLayout();
            // 
            // CommentValue
            // 
            this.CommentValue.Dock = System.Windows.Forms.DockStyle.Top;
            this.CommentValue.Location = new System.Drawing.Point(0, 94);
            this.CommentValue.Name = "CommentValue";
            this.CommentValue.Size = new System.Drawing.Size(150, 20);
            this.CommentValue.TabIndex = 18;
            // 
            // CommentLabel
            // 
            this.CommentLabel.AutoHeight = true;
            this.CommentLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.CommentLabel.Location = new System.Drawing.Point(0, 77);
            this.CommentLabel.Name = "CommentLabel";
            this.CommentLabel.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.CommentLabel.Size = new System.Drawing.Size(150, 17);
            this.CommentLabel.TabIndex = 17;
            this.CommentLabel.Text = "Comments contains:";
            // 
            // AuthorBox
            // 
            this.AuthorBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.AuthorBox.FormattingEnabled = true;
            this.AuthorBox.Location = new System.Drawing.Point(0, 56);
            this.AuthorBox.Name = "AuthorBox";
            this.AuthorBox.Size = new System.Drawing.Size(150, 21);
            this.AuthorBox.TabIndex = 16;
            // 
            // AutoLabel
            // 
            this.AutoLabel.AutoHeight = true;
            this.AutoLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.AutoLabel.Location = new System.Drawing.Point(0, 39);
            this.AutoLabel.Name = "AutoLabel";
            this.AutoLabel.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.AutoLabel.Size = new System.Drawing.Size(150, 17);
            this.AutoLabel.TabIndex = 15;
            this.AutoLabel.Text = "Author of the system file";
            // 
            // FilenameValue
            // 
            this.FilenameValue.Dock = System.Windows.Forms.DockStyle.Top;
            this.FilenameValue.Location = new System.Drawing.Point(0, 19);
            this.FilenameValue.Name = "FilenameValue";
            this.FilenameValue.Size = new System.Drawing.Size(150, 20);
            this.FilenameValue.TabIndex = 14;
            // 
            // FileLabel
            // 
            this.FileLabel.AutoHeight = true;
            this.FileLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.FileLabel.Location = new System.Drawing.Point(0, 0);
            this.FileLabel.Name = "FileLabel";
            this.FileLabel.Padding = new System.Windows.Forms.Padding(0, 4, 0, 2);
            this.FileLabel.Size = new System.Drawing.Size(150, 19);
            this.FileLabel.TabIndex = 13;
            this.FileLabel.Text = "All or part of the filename";
            // 
            // SystemFileOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CommentValue);
            this.Controls.Add(this.CommentLabel);
            this.Controls.Add(this.AuthorBox);
            this.Controls.Add(this.AutoLabel);
            this.Controls.Add(this.FilenameValue);
            this.Controls.Add(this.FileLabel);
            this.Name = "SystemFileOptions";
            this.Size = new System.Drawing.Size(150, 130);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private TextBox CommentValue;
        private WrappedLabel CommentLabel;
        private ComboBox AuthorBox;
        private WrappedLabel AutoLabel;
        private TextBox FilenameValue;
        private WrappedLabel FileLabel;

    }
}
