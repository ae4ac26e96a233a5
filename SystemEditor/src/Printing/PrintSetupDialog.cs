/*
 * Shows a caller-supplied set of property pages as tabs of a modal setup dialog. OnLoad wraps each
 * page's control in a filled tab tagged with its page, and reselects the tab whose caption was
 * chosen last. Every tab selection updates that static caption, so it carries over to the next
 * dialog. OK asks the tagged pages, in tab order, to apply their changes, and closes only when all
 * of them accept.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

#endregion

namespace SystemEditor.Printing {
	/// <summary>
	/// Shows each IPropertyPage as a tab. OptionPages must be set before the form loads.
	/// </summary>
	public class PrintSetupDialog : Form {
		#region Locale Variables
		/// <summary>
		/// Static, so the last chosen tab is remembered across dialog instances. It is matched by
		/// caption.
		/// </summary>
		private static string			_LastActivePage = String.Empty;
		private PropertyPages			_OptionPages;

		private IContainer components;
		private Button OkButton;
		private Button CloseButton;
		private TabControl tabControl;
		#endregion

		#region Constructor
		public PrintSetupDialog() {
			InitializeComponent();
		}
		#endregion

		#region Public Properties
		public PropertyPages OptionPages {
			get { return _OptionPages; }
			set { _OptionPages = value; }
		}
		#endregion

		#region Overrides
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);

			// With no pages there is nothing to show, so OptionPages must be assigned between
			// construction and Show or ShowDialog.
			if (_OptionPages == null) {
				throw new InvalidOperationException();
			}
			
			foreach (IPropertyPage page in _OptionPages) {
				TabPage tp = new TabPage(page.PageCaption);

				Control ctrl = page.GetPropPage();
				ctrl.Dock = DockStyle.Fill;
				ctrl.Parent = tp;

				tp.Tag = page;
				tabControl.TabPages.Add(tp);

				// Where several tabs share the remembered caption, the last one ends selected;
				// with no match, the first tab stays selected.
				if (_LastActivePage == tp.Text) {
					tabControl.SelectTab(tp);
				}
			}
		}
		#endregion

		#region Controls
		private void OkButton_Click(object sender, EventArgs e) {
			// Every page applies its changes, including pages never opened, before OK closes the
			// dialog; a page that refuses its input is shown and the dialog stays open.
			foreach (TabPage page in tabControl.TabPages) {
				if (page.Tag is IPropertyPage && !((IPropertyPage)page.Tag).ApplyChanges()) {
					tabControl.SelectTab(page);
					return;
				}
			}
			this.DialogResult = DialogResult.OK;
		}

		private void CloseButton_Click(object sender, EventArgs e) {
		}

		private void tabControl_Selected(object sender, TabControlEventArgs e) {
			_LastActivePage = e.TabPage.Text;
		}
		#endregion

		#region Disposing
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.OkButton = new Button();
			this.CloseButton = new Button();
			this.tabControl = new TabControl();
			this.SuspendLayout();
			// 
			// OkButton
			// 
			this.OkButton.Location = new Point(240, 412);
			this.OkButton.Name = "OkButton";
			this.OkButton.Size = new Size(75, 23);
			this.OkButton.TabIndex = 1;
			this.OkButton.Text = "OK";
			this.OkButton.UseVisualStyleBackColor = true;
			this.OkButton.Click += new EventHandler(this.OkButton_Click);
			// 
			// CloseButton
			// 
			this.CloseButton.DialogResult = DialogResult.Cancel;
			this.CloseButton.Location = new Point(321, 412);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.Size = new Size(75, 23);
			this.CloseButton.TabIndex = 1;
			this.CloseButton.Text = "Cancel";
			this.CloseButton.UseVisualStyleBackColor = true;
			this.CloseButton.Click += new EventHandler(this.CloseButton_Click);
			// 
			// tabControl
			// 
			this.tabControl.Location = new Point(6, 8);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new Size(390, 398);
			this.tabControl.TabIndex = 0;
			this.tabControl.Selected += new TabControlEventHandler(this.tabControl_Selected);
			// 
			// PrintSetupDialog
			// 
			this.AcceptButton = this.OkButton;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.CloseButton;
			this.ClientSize = new Size(404, 443);
			this.Controls.Add(this.CloseButton);
			this.Controls.Add(this.OkButton);
			this.Controls.Add(this.tabControl);
			this.Font = new Font("Tahoma", 8F);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrintSetupDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Print Setup";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
