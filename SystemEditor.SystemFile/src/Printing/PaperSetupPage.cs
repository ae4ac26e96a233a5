/*
 * Shows a set of print options (paper size and source, header and footer choice, orientation,
 * margins) in controls and writes the user's edits back into the same options object. The
 * options-taking constructor builds the controls first and then fills them from the options;
 * assigning a different object to Options fills them again. ApplyChanges parses the four margin
 * boxes before storing anything, then copies margins, header and footer indices, the chosen paper
 * size and source names, and orientation back. PageCaption and GetPropPage give a host the page's
 * title and the control to show.
 */
namespace SystemEditor.SystemFile.Printing
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	
	
	public class PaperSetupPage: UserControl, IPropertyPage
	{
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox PaperSize;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox PaperSource;
		private System.Windows.Forms.ComboBox HeaderOptions; 
		private System.Windows.Forms.ComboBox FooterOptions;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.RadioButton LandscapeOrientation;
		private System.Windows.Forms.RadioButton PortraitOrientation;
		private System.Windows.Forms.TextBox MarginTop;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox MarginRight;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox MarginBottom;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox MarginLeft;
		private System.Windows.Forms.Label label10;
		private PrintOptions _Options;		
		private IContainer components;
		
		/// <summary>
		/// This constructor leaves Options null and fills nothing, so Options must be assigned
		/// before the page is used.
		/// </summary>
		public PaperSetupPage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Options must be set before InitPageSettings, which runs after InitializeComponent
		/// because it fills the controls created there.
		/// </summary>
		public PaperSetupPage(PrintOptions options)
		{
			_Options = options;
			InitializeComponent();
			InitPageSettings();		
		}
		
		public PrintOptions Options 
		{
			get
			{
				return _Options;
			}
			set
			{
				// Assigning the same object again does not reload the controls.
				if (_Options != value)
				{
					_Options = value;
					InitPageSettings();
				}
			}
		}

		private void InitPageSettings()
		{
			// Only the landscape button is set; both buttons sit in the same group box, so
			// checking it clears Portrait, which the designer checks by default.
			LandscapeOrientation.Checked	= Options.Landsacpe;
			
			// ApplyChanges reads these texts back with Int32.TryParse, so each shown value must
			// parse as a whole number for a later apply to succeed.
			MarginLeft.Text					= Options.MarginLeft.ToString();
            MarginTop.Text					= Options.MarginTop.ToString();
            MarginRight.Text				= Options.MarginRight.ToString();
            MarginBottom.Text				= Options.MarginBottom.ToString();	
			
			// Index 0 is the fallback when the stored index lies outside the list, e.g. a stored
			// header index of 5 with two entries.
			HeaderOptions.SelectedIndex     = 0; 
			// For example, a stored header index of 1 selects "Leave Blank", while -1 fails the
			// lower bound and leaves "Title" selected.
			if (Options.HeaderIndex < HeaderOptions.Items.Count && Options.HeaderIndex > -1)
				HeaderOptions.SelectedIndex = Options.HeaderIndex;
				
				
			FooterOptions.SelectedIndex		= 0;  
			if (Options.FooterIndex < FooterOptions.Items.Count && Options.FooterIndex > -1)
				FooterOptions.SelectedIndex = Options.FooterIndex;


			PaperSizeItem pidef = null;
			foreach (System.Drawing.Printing.PaperSize pi in Options.PrinterSettings.PaperSizes)
			{
				PaperSizeItem psi   = new PaperSizeItem(pi);
				PaperSize.Items.Add(psi);
				// Exact name match; if several sizes share a name, the last one wins.
				if (Options.PaperSize == pi.PaperName)
					pidef	= psi;
			}
			// The list is sorted, so the match is kept by item, not position; with no match the
			// first sorted entry is chosen, which needs at least one size.
			PaperSize.SelectedItem = pidef;
			if (PaperSize.SelectedIndex == -1) 
				PaperSize.SelectedIndex = 0;

			PaperSourceItem sidef = null;
			foreach (System.Drawing.Printing.PaperSource ps in Options.PrinterSettings.PaperSources)
			{
				PaperSourceItem psi = new PaperSourceItem (ps);
				PaperSource.Items.Add(psi);
				if (Options.PaperSource == ps.SourceName)
					sidef	= psi;
			}
			PaperSource.SelectedItem = sidef;
			// Under Mono a printer whose driver names no input slot lists no paper source.
			if (PaperSource.SelectedIndex == -1 && PaperSource.Items.Count > 0) 
				PaperSource.SelectedIndex = 0;
		}
				
		public bool ApplyChanges()
		{
			// A non-numeric or empty margin box stores nothing and returns false.
			int left, right, top, bottom;
			// Every margin is parsed before any option is written, so on failure header, footer,
			// paper and orientation are not applied either.
			if (!Int32.TryParse(MarginLeft.Text, out left) || !Int32.TryParse(MarginRight.Text, out right)
				|| !Int32.TryParse(MarginTop.Text, out top) || !Int32.TryParse(MarginBottom.Text, out bottom))
				return false;
			Options.MarginLeft = left;
			Options.MarginRight = right;
			Options.MarginTop = top;
			Options.MarginBottom = bottom;

			// Once InitPageSettings has run, both lists have an entry selected, and their
			// DropDownList style allows no typed text, so these indices fall within the item
			// lists.
			Options.HeaderIndex = HeaderOptions.SelectedIndex; 
			Options.FooterIndex = FooterOptions.SelectedIndex;

			// Null when nothing is selected; the stored paper size is then kept.
			PaperSizeItem psi = PaperSize.SelectedItem as PaperSizeItem;
			if (psi	!= null)
				Options.PaperSize = psi.Item.PaperName;

			PaperSourceItem  sourceItem = PaperSource.SelectedItem as PaperSourceItem ;
			if (sourceItem != null)
				Options.PaperSource = sourceItem.Item.SourceName;

			// Portrait is stored only as this flag being false.
			Options.Landsacpe = LandscapeOrientation.Checked;		

			return true;
		}

		
		public string PageCaption 
		{
			get
			{
				return Properties.Resources.PrintPaperSetupPage;
			}
		}
		
		/// <summary>
		/// The page is itself the control a host places on screen.
		/// </summary>
		public Control GetPropPage()
		{
			return this;
		}



		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Builds and lays out the controls; the order of the header and footer items fixes what
		/// each stored index means, so reordering them changes how saved indices are read.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.PaperSize = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.PaperSource = new System.Windows.Forms.ComboBox();
			this.HeaderOptions = new System.Windows.Forms.ComboBox();
			this.FooterOptions = new System.Windows.Forms.ComboBox();
			this.label12 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.LandscapeOrientation = new System.Windows.Forms.RadioButton();
			this.PortraitOrientation = new System.Windows.Forms.RadioButton();
			this.MarginTop = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.MarginRight = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.MarginBottom = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.MarginLeft = new System.Windows.Forms.TextBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label10 = new System.Windows.Forms.Label();
			System.Windows.Forms.GroupBox groupBox8 = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.GroupBox groupBox6 = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.GroupBox groupBox7 = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.GroupBox groupBox5 = new System.Windows.Forms.GroupBox();
			groupBox8.SuspendLayout();
			groupBox6.SuspendLayout();
			groupBox7.SuspendLayout();
			groupBox5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox8
			// 
			groupBox8.Controls.Add(this.label1);
			groupBox8.Controls.Add(this.PaperSize);
			groupBox8.Controls.Add(this.label3);
			groupBox8.Controls.Add(this.PaperSource);
			groupBox8.Location = new System.Drawing.Point(10, 10);
			groupBox8.Name = "groupBox8";
			groupBox8.Size = new System.Drawing.Size(205, 122);
			groupBox8.TabIndex = 11;
			groupBox8.TabStop = false;
			groupBox8.Text = "Pape";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(13, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(30, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Size:";			
			// 
			// PaperSize
			// 
			this.PaperSize.FormattingEnabled = true;
			this.PaperSize.Location = new System.Drawing.Point(16, 36);
			this.PaperSize.Name = "PaperSize";
			this.PaperSize.Size = new System.Drawing.Size(175, 21);
			this.PaperSize.Sorted = true;
			this.PaperSize.TabIndex = 0;
			this.PaperSize.Text = "A4";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(15, 66);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(44, 13);
			this.label3.TabIndex = 1;
			this.label3.Text = "Source:";
			// 
			// PaperSource
			// 
			this.PaperSource.FormattingEnabled = true;
			this.PaperSource.Location = new System.Drawing.Point(16, 82);
			this.PaperSource.Name = "PaperSource";
			this.PaperSource.Size = new System.Drawing.Size(175, 21);
			this.PaperSource.TabIndex = 0;
			this.PaperSource.Text = "Automatically Select";
			// 
			// groupBox6
			// 
			groupBox6.Controls.Add(this.HeaderOptions);
			groupBox6.Controls.Add(this.FooterOptions);
			groupBox6.Controls.Add(this.label12);
			groupBox6.Controls.Add(this.label11);
			groupBox6.Location = new System.Drawing.Point(10, 148);
			groupBox6.Name = "groupBox6";
			groupBox6.Size = new System.Drawing.Size(362, 90);
			groupBox6.TabIndex = 10;
			groupBox6.TabStop = false;
			groupBox6.Text = "Headers and Footers";
			// 
			// HeaderOptions
			// 
			this.HeaderOptions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.HeaderOptions.FormattingEnabled = true;
			this.HeaderOptions.Items.AddRange(new object[] {
            "Title",
            "Leave Blank"});
			this.HeaderOptions.Location = new System.Drawing.Point(65, 26);
			this.HeaderOptions.Name = "HeaderOptions";
			this.HeaderOptions.Size = new System.Drawing.Size(286, 21);
			this.HeaderOptions.TabIndex = 4;
			// 
			// FooterOptions
			// 
			this.FooterOptions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FooterOptions.FormattingEnabled = true;
			this.FooterOptions.Items.AddRange(new object[] {
            "Page Numbers",
            "Filename, Page Numbers",
            "Leave Blank"});
			this.FooterOptions.Location = new System.Drawing.Point(65, 53);
			this.FooterOptions.Name = "FooterOptions";
			this.FooterOptions.Size = new System.Drawing.Size(286, 21);
			this.FooterOptions.TabIndex = 4;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(13, 56);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(40, 13);
			this.label12.TabIndex = 3;
			this.label12.Text = "&Footer:";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(13, 29);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(45, 13);
			this.label11.TabIndex = 3;
			this.label11.Text = "&Header:";
			// 
			// groupBox7
			// 
			groupBox7.Controls.Add(this.LandscapeOrientation);
			groupBox7.Controls.Add(this.PortraitOrientation);
			groupBox7.Location = new System.Drawing.Point(10, 256);
			groupBox7.Name = "groupBox7";
			groupBox7.Size = new System.Drawing.Size(112, 81);
			groupBox7.TabIndex = 8;
			groupBox7.TabStop = false;
			groupBox7.Text = "Orientation";
			// 
			// LandscapeOrientation
			// 
			this.LandscapeOrientation.AutoSize = true;
			this.LandscapeOrientation.Location = new System.Drawing.Point(16, 48);
			this.LandscapeOrientation.Name = "LandscapeOrientation";
			this.LandscapeOrientation.Size = new System.Drawing.Size(78, 17);
			this.LandscapeOrientation.TabIndex = 6;			
			this.LandscapeOrientation.Text = "Landscape";
			this.LandscapeOrientation.UseVisualStyleBackColor = true;
			// 
			// PortraitOrientation
			// 
			this.PortraitOrientation.AutoSize = true;
			this.PortraitOrientation.Checked = true;
			this.PortraitOrientation.Location = new System.Drawing.Point(16, 22);
			this.PortraitOrientation.Name = "PortraitOrientation";
			this.PortraitOrientation.Size = new System.Drawing.Size(58, 17);
			this.PortraitOrientation.TabIndex = 6;
			this.PortraitOrientation.TabStop = true;
			this.PortraitOrientation.Text = "Portrait";
			this.PortraitOrientation.UseVisualStyleBackColor = true;
			// 
			// groupBox5
			// 
			groupBox5.Controls.Add(this.MarginTop);
			groupBox5.Controls.Add(this.label6);
			groupBox5.Controls.Add(this.MarginRight);
			groupBox5.Controls.Add(this.label8);
			groupBox5.Controls.Add(this.label9);
			groupBox5.Controls.Add(this.MarginBottom);
			groupBox5.Controls.Add(this.label7);
			groupBox5.Controls.Add(this.MarginLeft);
			groupBox5.Location = new System.Drawing.Point(131, 256);
			groupBox5.Name = "groupBox5";
			groupBox5.Size = new System.Drawing.Size(241, 81);
			groupBox5.TabIndex = 9;
			groupBox5.TabStop = false;
			groupBox5.Text = "Margins (millimeters)";
			// 
			// MarginTop
			// 
			this.MarginTop.Location = new System.Drawing.Point(51, 21);
			this.MarginTop.Name = "MarginTop";
			this.MarginTop.Size = new System.Drawing.Size(60, 20);
			this.MarginTop.TabIndex = 5;
			this.MarginTop.Text = "10";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(13, 24);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(29, 13);
			this.label6.TabIndex = 3;
			this.label6.Text = "&Top:";
			// 
			// MarginRight
			// 
			this.MarginRight.Location = new System.Drawing.Point(170, 47);
			this.MarginRight.Name = "MarginRight";
			this.MarginRight.Size = new System.Drawing.Size(60, 20);
			this.MarginRight.TabIndex = 5;
			this.MarginRight.Text = "10";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(119, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(43, 13);
			this.label8.TabIndex = 3;
			this.label8.Text = "&Bottom:";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(128, 50);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(35, 13);
			this.label9.TabIndex = 3;
			this.label9.Text = "&Right:";
			// 
			// MarginBottom
			// 
			this.MarginBottom.Location = new System.Drawing.Point(170, 21);
			this.MarginBottom.Name = "MarginBottom";
			this.MarginBottom.Size = new System.Drawing.Size(60, 20);
			this.MarginBottom.TabIndex = 5;
			this.MarginBottom.Text = "10";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(15, 50);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(28, 13);
			this.label7.TabIndex = 3;
			this.label7.Text = "&Left:";
			// 
			// MarginLeft
			// 
			this.MarginLeft.Location = new System.Drawing.Point(51, 47);
			this.MarginLeft.Name = "MarginLeft";
			this.MarginLeft.Size = new System.Drawing.Size(60, 20);
			this.MarginLeft.TabIndex = 5;	
			this.MarginLeft.Text = "10";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(281, 15);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(80, 113);
			this.pictureBox1.TabIndex = 12;
			this.pictureBox1.TabStop = false;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(7, 211);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(0, 13);
			this.label10.TabIndex = 7;
			// 
			// PaperSetupPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(groupBox8);
			this.Controls.Add(groupBox6);
			this.Controls.Add(groupBox7);
			this.Controls.Add(groupBox5);
			this.Controls.Add(this.label10);
			this.Name = "PaperSetupPage";
			this.Size = new System.Drawing.Size(382, 353);
			groupBox8.ResumeLayout(false);
			groupBox8.PerformLayout();
			groupBox6.ResumeLayout(false);
			groupBox6.PerformLayout();
			groupBox7.ResumeLayout(false);
			groupBox7.PerformLayout();
			groupBox5.ResumeLayout(false);
			groupBox5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
