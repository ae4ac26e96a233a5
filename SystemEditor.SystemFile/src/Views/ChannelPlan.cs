/*
 * Provides the channel plan page: a channel table in the upper split panel and a details editor
 * below it, with the page's own buttons moved onto the host ToolStrip. Initialize creates the
 * table and the details editor and links their events. An edit in either one refreshes the other,
 * and the table's selection decides what the details editor shows and whether it is enabled.
 * Before a save, pending edits from both are committed. Export CSV turns every channel into a
 * VesionRow, sets it into a VesionDataTable and saves that table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace SystemEditor.SystemFile.Views
{
	public class ChannelPlan: SectionPage
	{
		/// <summary>
		/// Both views are created in Initialize, not in the constructor, so they stay null until
		/// the host calls Initialize.
		/// </summary>
		private ChannelTable ChannelTable;
		private ChannelDetails ChannelDetails;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.Panel panelInfoBase;
        private System.Windows.Forms.Panel detailsContainer;
        private SystemEditor.Controls.HeadingBar headingControl;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton InsertButton;
        private System.Windows.Forms.ToolStripButton EditButton;
        private System.Windows.Forms.ToolStripButton RemoveButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton ExportCSVButton;

        public ChannelPlan()
        {
  			InitializeComponent();			
            // Must follow InitializeComponent, because toolStrip1 and its buttons are created
            // there.
            MergeToolItems(toolStrip1);
        }

        /// <summary>
        /// After MergeToolItems the last three items are the host strip's original last item, the
        /// added separator and ExportCSVButton, so Count - 3 picks the host's original last item as
        /// the filter menu.
        /// </summary>
        public override ToolStripDropDownButton getFilterMenu() { return ToolStrip.Items [ToolStrip.Items.Count - 3] as ToolStripDropDownButton; }
		
		public override void Initialize ()
        {
			base.Initialize();

			this.ChannelTable  = new ChannelTable(this);
			this.ChannelDetails = new ChannelDetails(this);

			this.ChannelDetails.J83AnnexChanged += new ChannelDetails.FieldValueChangedHandler(ChannelDetails_J83AnnexChanged);
			this.ChannelDetails.FieldValueChanged += new ChannelDetails.FieldValueChangedHandler(ChannelDetails_FieldValueChanged);

			// The details editor is initialized and subscribed before the table's handlers are
			// attached and before the table's Initialize runs, so any table event finds the
			// details editor ready.
			this.ChannelDetails.Initialize(SectionInfo);
			
			this.ChannelTable.ChannelSelectionChanged  += new ChannelTable.ChannelSelectionChangedHandler (ChannelTable_ChannelSelectionChanged);
			this.ChannelTable.FieldValueChanged += new ChannelTable.FieldValueChangedHandler(ChannelTable_FieldValueChanged);
            this.ChannelTable.Initialize(SectionInfo, Document);

			this.ChannelTable.Parent = this.splitContainer.Panel1;			
			this.ChannelDetails.Parent = this.detailsContainer;
		}

        protected void MergeToolItems(ToolStrip toolbar)
        {
            // The loop moves items onto another ToolStrip, which changes toolbar.Items, so it
            // iterates over a snapshot array. The last item (ExportCSVButton) is skipped here and
            // appended after a new separator.
            ToolStripItem[] items = new ToolStripItem[toolbar.Items.Count];
            toolbar.Items.CopyTo(items, 0);
            for (int i = 0; i < items.Length - 1; i++)
            {
                // Each item is inserted just before the host's current last item, so the order
                // Insert, Edit, Remove, separator is kept. The host strip needs at least one item,
                // or j is -1.
                int j = ToolStrip.Items.Count - 1;
                ToolStrip.Items.Insert(j, items[i]);
            }
            ToolStrip.Items.Add(new ToolStripSeparator());
            // Insert rather than Add: under Mono, Add leaves the button with the hidden strip.
            ToolStrip.Items.Insert(ToolStrip.Items.Count, ExportCSVButton);
            toolbar.Visible = false;
        }

		/// <summary>
		/// Returns the Channel that Document.Channels yields for strid, not a bool.
		/// </summary>
		public Channel IsFreeChannelID (string strid)
		{
			return this.Document.Channels[strid];
		}

		public override void BeforeSave(ref bool cancel)
		{
			// The grid edit is committed first and the details fields are then written, so values
			// from both views reach the document before saving. cancel is never set.
			ChannelTable.EndEdit();
			ChannelDetails.UpdateDataToDocument();
		}

		public override void OnFilterChange (object sender, TypeFilter filter)
		{
			ChannelDetails.OnFilterChange (filter);
		}

		void ChannelDetails_J83AnnexChanged(object sender, ChannelInfo info)
		{			
			ChannelTable.OnJ83AnnexChanged(info.Channel);
		}

		void ChannelDetails_FieldValueChanged(object sender, ChannelInfo info)
		{
			ChannelTable.UpdateRow(info);			
		}

		/// <summary>
		/// A value changed in the table refreshes the details widgets, mirroring how a details
		/// change refreshes the table row.
		/// </summary>
		void ChannelTable_FieldValueChanged(object sender, Channel channel)
		{			
			ChannelDetails.UpdateWidgets();
		}

		/// <summary>
		/// With zero channels selected, details are cleared and Enabled is left unchanged. With
		/// one, details are enabled and show it. With several, details are disabled and keep
		/// whatever ChannelInfo they last held.
		/// </summary>
		void ChannelTable_ChannelSelectionChanged(object sender, List<ChannelInfo> channelInfos)
		{			      
			if (channelInfos.Count == 0)
			{				
                ChannelDetails.ChannelInfo = null;
				return;
			}

			if (channelInfos.Count == 1)
			{					    
				if (!ChannelDetails.Enabled)
				{
			        ChannelDetails.Enabled = true;
				}
				ChannelDetails.ChannelInfo = channelInfos[0];
				return;
			}

			if (ChannelDetails.Enabled)
			{
				ChannelDetails.Enabled = false;
			}
		}

        private void InsertButton_Click(object sender, EventArgs e)
        {
            ChannelTable.InsertChannel();
        }
        private void EditButton_Click(object sender, EventArgs e)
        {
            ChannelTable.EditChannel();
        }
        private void RemoveButton_Click(object sender, EventArgs e)
        {
            ChannelTable.DeleteChannel();
        }

        private void ExportCSVButton_Click(object sender, EventArgs e)
        {				            
            SaveFileDialog dlgSave = new SaveFileDialog();            
            // The default name is the document's file name without its extension, and AddExtension
            // appends .csv.
            dlgSave.FileName = Path.GetFileNameWithoutExtension(Document.Filename);
            dlgSave.AddExtension = true;
            dlgSave.Filter = "CSV|*.csv";
            dlgSave.RestoreDirectory = true;
            if (dlgSave.ShowDialog() == DialogResult.OK)
            {
                ChannelList list = ChannelTable.AllChannels;
                VesionDataTable dt = new VesionDataTable(dlgSave.FileName, list.Count);
                for (int i = 0; i < list.Count; i++)
                {
                    string FEC = "AnnexB";
                    Channel channel = list[i];
                    VesionRow row = new VesionRow();
                    row.isActive = channel.Active;
                    row.channelNumber = channel.Number;
                    row.channelName = channel.Name;
                    row.modulation = ChannelTable.GetModulationText((int)channel.Modulation);
                    // Frequencies are divided by videoFreq_div and symbol rates by symbolRate_div
                    // before formatting. For example, 55250000 with a divisor of 1000000 gives
                    // "55.2500".
                    double videoFreq_div = ChannelTable.GetRate(3);
                    double symbolRate_div = ChannelTable.GetRate(7);
                    string NumberFormat = "0.0000";
                    // Written verbatim as the symbol rate for analog channels and for digital
                    // channels that are not QAM.
                    string symbolFormat = "5.056941";
                    if (channel.IsAnalog)
                    {
                        double data = ((double)channel.Analog.VideoFrequency) / videoFreq_div;
                        row.videoFreq = data.ToString(NumberFormat);
                        // Each audio carrier is the video frequency plus its separation, divided
                        // afterwards. With video 55250000, VA1Separation 4500000 and a divisor of
                        // 1000000 the result is "59.7500".
                        double tmp = ((double)(channel.Analog.VideoFrequency + channel.Analog.VA1Separation)) / videoFreq_div;
                        row.auido1Freq =  tmp.ToString(NumberFormat);
                        tmp = ((double)(channel.Analog.VideoFrequency + channel.Analog.VA2Separation)) / videoFreq_div;
                        row.audio2Freq = tmp.ToString(NumberFormat);
                        // A zero second separation would repeat the video frequency, so "N/A" is
                        // written instead.
                        if (channel.Analog.VA2Separation == 0)
                        {
                            row.audio2Freq = "N/A";
                        }
                        FEC = "AnnexB";
                        row.symbolRate = symbolFormat;
                        row.isInvertedSpectrum = false;                        
                    }
                    else
                    {
                        double data = ((double)channel.GetVideoFrequency()) / videoFreq_div;
                        row.videoFreq = ((double)channel.GetVideoFrequency() / videoFreq_div).ToString(NumberFormat);
                        // The 4.5 is added after the division, so it is in the divided unit, not
                        // in the raw frequency unit.
                        row.auido1Freq = ((double)channel.GetVideoFrequency() / videoFreq_div + 4.5).ToString(NumberFormat);
                        row.audio2Freq = "N/A";
                        if (channel.IsDigital)
                        {                            
                            // J83Annex 0, 1 and 2 map to AnnexA, AnnexB and AnnexC (1 + 'A' is
                            // 'B'). Values above 2 become "None".
                            FEC = string.Format("Annex{0}", (char)(channel.Digital.J83Annex + 'A'));
                            if (channel.Digital.J83Annex > 2) {
                                FEC = "None";                            
                            }
                            row.isInvertedSpectrum = (channel.Digital.Polarity == 1) ? true : false;
                            double tmp = ((double)channel.Digital.SymbolRate) / symbolRate_div;
                            // Only QAM channels get the computed rate, with 7 digits. Other
                            // digital channels get the fixed symbolFormat text.
                            row.symbolRate = channel.IsQAMs ? ChannelTable.ToString(tmp, 7) : symbolFormat;                    
                        }
                        else
                        {
                            FEC = "AnnexB";
                            row.isInvertedSpectrum = false;
                            double tmp = ((double)channel.Other.SymbolRate) / symbolRate_div;
                            row.symbolRate = ChannelTable.ToString(tmp, 7);                    
                        }
                    }
                    row.isScramble = channel.IsAnalog ? true : false;
                    row.centerFreq = ((double)channel.GetCenterFrequency() / videoFreq_div).ToString(NumberFormat);
                    // A bandwidth of at least 8000000 gives 8, and anything less gives 6. For
                    // example, AnnexB with 6000000 gives "AnnexB-6M".
                    row.FEC_Mode = string.Format(FEC + "-{0}M", (channel.Bandwidth >= (uint)8 * 1000000) ? 8 : 6);
                    row.isTilt = false;
                    row.isInstChk = false;
                    row.isAdvancedDigital = false;
                    row.isExpert = false;
                    row.user = "";
                    // A failing row shows its message and the loop goes on, so later channels are
                    // still set.
                    try
                    {
                        dt.SetRow(row, i);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }                    
                }
                // Runs once, after every row has been set. A failure is reported in an error
                // dialog and not rethrown.
                try
                {
                    dt.SaveTable();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Lays out a horizontal split. Panel2 holds the heading bar above detailsContainer, and
        /// Panel1 stays empty until Initialize puts the table there. toolStrip1 only carries the
        /// buttons until MergeToolItems moves them and hides it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChannelPlan));
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.panelInfoBase = new System.Windows.Forms.Panel();
            this.detailsContainer = new System.Windows.Forms.Panel();
            this.headingControl = new SystemEditor.Controls.HeadingBar();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.InsertButton = new System.Windows.Forms.ToolStripButton();
            this.EditButton = new System.Windows.Forms.ToolStripButton();
            this.RemoveButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ExportCSVButton = new System.Windows.Forms.ToolStripButton();
            this.Workspace.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.panelInfoBase.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Workspace
            // 
            this.Workspace.Controls.Add(this.splitContainer);
            this.Workspace.Location = new System.Drawing.Point(0, 70);
            this.Workspace.Size = new System.Drawing.Size(745, 460);
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.panelInfoBase);
            this.splitContainer.Size = new System.Drawing.Size(745, 460);
            this.splitContainer.SplitterDistance = 209;
            this.splitContainer.TabIndex = 15;
            // 
            // panelInfoBase
            // 
            this.panelInfoBase.AutoScroll = true;
            this.panelInfoBase.Controls.Add(this.detailsContainer);
            this.panelInfoBase.Controls.Add(this.headingControl);
            this.panelInfoBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelInfoBase.Location = new System.Drawing.Point(0, 0);
            this.panelInfoBase.Name = "panelInfoBase";
            this.panelInfoBase.Size = new System.Drawing.Size(745, 247);
            this.panelInfoBase.TabIndex = 3;
            // 
            // detailsContainer
            // 
            this.detailsContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.detailsContainer.Location = new System.Drawing.Point(0, 18);
            this.detailsContainer.Name = "detailsContainer";
            this.detailsContainer.Size = new System.Drawing.Size(745, 229);
            this.detailsContainer.TabIndex = 1;
            // 
            // headingControl
            // 
            this.headingControl.BackColor = System.Drawing.Color.DimGray;
            this.headingControl.ButtonImage = ((System.Drawing.Image)(resources.GetObject("headingControl.ButtonImage")));
            this.headingControl.ButtonMenu = null;
            this.headingControl.ButtonTip = "Switch";
            this.headingControl.ButtonVisible = false;
            this.headingControl.Caption = "Property of Selected Channel";
            this.headingControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.headingControl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.headingControl.Location = new System.Drawing.Point(0, 0);
            this.headingControl.Name = "headingControl";
            this.headingControl.Padding = new System.Windows.Forms.Padding(2);
            this.headingControl.Size = new System.Drawing.Size(745, 18);
            this.headingControl.TabIndex = 0;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.InsertButton,
            this.EditButton,
            this.RemoveButton,
            this.toolStripSeparator1,
            this.ExportCSVButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 45);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(745, 25);
            this.toolStrip1.TabIndex = 10;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // InsertButton
            // 
            this.InsertButton.Image = global::SystemEditor.SystemFile.Properties.Resources.Insert_Row;
            this.InsertButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.InsertButton.Name = "InsertButton";
            this.InsertButton.Size = new System.Drawing.Size(56, 22);
            this.InsertButton.Text = "Insert";
            this.InsertButton.Click += new System.EventHandler(this.InsertButton_Click);
            // 
            // EditButton
            // 
            this.EditButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.EditButton.Image = global::SystemEditor.SystemFile.Properties.Resources.Edit_Table;
            this.EditButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.EditButton.Name = "EditButton";
            this.EditButton.Size = new System.Drawing.Size(23, 22);
            this.EditButton.Text = "Edit";
            this.EditButton.Click += new System.EventHandler(this.EditButton_Click);
            // 
            // RemoveButton
            // 
            this.RemoveButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.RemoveButton.Image = global::SystemEditor.SystemFile.Properties.Resources.Delete_Row;
            this.RemoveButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.RemoveButton.Name = "RemoveButton";
            this.RemoveButton.Size = new System.Drawing.Size(23, 22);
            this.RemoveButton.Text = "Delete";
            this.RemoveButton.Click += new System.EventHandler(this.RemoveButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // ExportCSVButton
            // 
            this.ExportCSVButton.Image = global::SystemEditor.SystemFile.Properties.Resources.csv;
            this.ExportCSVButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExportCSVButton.Name = "ExportCSVButton";
            this.ExportCSVButton.Size = new System.Drawing.Size(130, 22);
            this.ExportCSVButton.Text = "Export CSV (Vesion)";
            this.ExportCSVButton.Click += new System.EventHandler(this.ExportCSVButton_Click);
            // 
            // ChannelPlan
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.toolStrip1);
            this.Name = "ChannelPlan";
            this.Size = new System.Drawing.Size(745, 530);
            this.Controls.SetChildIndex(this.toolStrip1, 0);
            this.Controls.SetChildIndex(this.Workspace, 0);
            this.Workspace.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.panelInfoBase.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
