using System;
using System.Collections.Generic;
using SystemEditor.Controls;

namespace SystemEditor.MidaNor
{
	partial class MidanorView
	{
		/// <summary>
		/// 必需设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region 组件设计器生成的代码

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MidanorView));
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.ChannelPlans = new SystemEditor.Controls.TreeViewEx();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.HeaderBar = new SystemEditor.Controls.HeadingBar();
			this.NodeContext = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.addChannelPlanItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.deleteItem = new System.Windows.Forms.ToolStripMenuItem();
			this.renameItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.propertyItem = new System.Windows.Forms.ToolStripMenuItem();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.NodeContext.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.ChannelPlans);
			this.splitContainer1.Panel1.Controls.Add(this.HeaderBar);
			this.splitContainer1.Size = new System.Drawing.Size(672, 523);
			this.splitContainer1.SplitterDistance = 118;
			this.splitContainer1.TabIndex = 0;
			// 
			// ChannelPlans
			// 
			this.ChannelPlans.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ChannelPlans.DropTarget = null;
			this.ChannelPlans.ImageIndex = 0;
			this.ChannelPlans.ImageList = this.imageList;
			this.ChannelPlans.Location = new System.Drawing.Point(0, 18);
			this.ChannelPlans.Name = "ChannelPlans";
			this.ChannelPlans.SelectedImageIndex = 0;
			this.ChannelPlans.Size = new System.Drawing.Size(118, 505);
			this.ChannelPlans.TabIndex = 1;
			this.ChannelPlans.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.Tree_AfterCollapse);
			this.ChannelPlans.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.AfterNodeLabelEdit);
			this.ChannelPlans.ItemContext += new SystemEditor.Controls.NodeEventHandler(this.Tree_ItemContext);
			this.ChannelPlans.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.Tree_AfterSelect);
			this.ChannelPlans.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.BeforeNodeLabelEdit);
			this.ChannelPlans.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.Tree_AfterExpand);
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "report.png");
			this.imageList.Images.SetKeyName(1, "ClosedFolder.png");
			this.imageList.Images.SetKeyName(2, "OpenedFolder.png");
			// 
			// HeaderBar
			// 
			this.HeaderBar.BackColor = System.Drawing.Color.DimGray;
			this.HeaderBar.ButtonImage = ((System.Drawing.Image)(resources.GetObject("HeaderBar.ButtonImage")));
			this.HeaderBar.ButtonMenu = null;
			this.HeaderBar.ButtonTip = "Switch";
			this.HeaderBar.ButtonVisible = false;
			this.HeaderBar.Caption = "MidaNor Channel Plans";
			this.HeaderBar.Dock = System.Windows.Forms.DockStyle.Top;
			this.HeaderBar.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.HeaderBar.Location = new System.Drawing.Point(0, 0);
			this.HeaderBar.Name = "HeaderBar";
			this.HeaderBar.Padding = new System.Windows.Forms.Padding(2);
			this.HeaderBar.Size = new System.Drawing.Size(118, 18);
			this.HeaderBar.TabIndex = 0;
			// 
			// NodeContext
			// 
			this.NodeContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addChannelPlanItem,
            this.toolStripSeparator1,
            this.deleteItem,
            this.renameItem,
            this.toolStripSeparator2,
            this.propertyItem});
			this.NodeContext.Name = "NodeContext";
			this.NodeContext.Size = new System.Drawing.Size(188, 112);
			// 
			// addChannelPlanItem
			// 
			this.addChannelPlanItem.Font = new System.Drawing.Font("Segoe UI", 8.830189F);
			this.addChannelPlanItem.Name = "addChannelPlanItem";
			this.addChannelPlanItem.Size = new System.Drawing.Size(187, 24);
			this.addChannelPlanItem.Text = "&Add Channel Plan";
			this.addChannelPlanItem.Click += new System.EventHandler(this.NodeAddChannelPlan);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(184, 6);
			// 
			// deleteItem
			// 
			this.deleteItem.Name = "deleteItem";
			this.deleteItem.Size = new System.Drawing.Size(187, 24);
			this.deleteItem.Text = "&Delete";
			this.deleteItem.Click += new System.EventHandler(this.NodeDelete);
			// 
			// renameItem
			// 
			this.renameItem.Name = "renameItem";
			this.renameItem.Size = new System.Drawing.Size(187, 24);
			this.renameItem.Text = "&Rename";
			this.renameItem.Click += new System.EventHandler(this.NodeRename);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(184, 6);
			this.toolStripSeparator2.Visible = false;
			// 
			// propertyItem
			// 
			this.propertyItem.Name = "propertyItem";
			this.propertyItem.Size = new System.Drawing.Size(187, 24);
			this.propertyItem.Text = "&Property";
			this.propertyItem.Visible = false;
			this.propertyItem.Click += new System.EventHandler(this.NodeProperty);
			// 
			// MidanorView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(672, 523);
			this.Controls.Add(this.splitContainer1);
			this.Font = new System.Drawing.Font("Tahoma", 8F);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MidanorView";
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.NodeContext.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.ContextMenuStrip NodeContext;
		private System.Windows.Forms.ToolStripMenuItem addChannelPlanItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem deleteItem;
		private System.Windows.Forms.ToolStripMenuItem renameItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem propertyItem;
		HeadingBar HeaderBar;
		TreeViewEx ChannelPlans;
	}
}
