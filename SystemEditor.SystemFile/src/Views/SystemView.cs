/*
 * Document view that shows a SystemDocument as a tree of sections on the left and one editing page
 * per section on the right. Update fills the tree. Selecting a node calls ShowSection, which
 * creates the section's page through SectionsFactory on first use, caches it on the node and swaps
 * it in for the current page. Visited sections go into a back/forward history, and _RecordHistory
 * keeps Navigate's own jumps from being pushed again. Before the document saves, the active page
 * gets the chance to cancel the save.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace SystemEditor.SystemFile.Views
{
    public class SystemView : DocumentView
    {
        public override IDocument Document { get{return _document;} }

        /// <summary>
        /// Designer constructor: no document is attached, so Document returns null.
        /// </summary>
        public SystemView() 
        {
            InitializeComponent();
        }
        
        ExportMenuItem _export;

        private SystemDocument _document;

        private System.ComponentModel.IContainer components;
        private SplitContainer viewContainer;
        private Panel leftPanel;
        private SystemEditor.Controls.TreeViewEx SectionTree;
        private SystemEditor.Controls.HeadingBar Header;
        private ImageList ImageList;

        /// <summary>
        /// Keeps the document for Update and ShowSection and subscribes to its BeforeSave event
        /// before the controls are built.
        /// </summary>
        public SystemView(SystemDocument doc)
        {
            _document = doc;

            _document.BeforeSave += new BeforeSaveHandler(Document_BeforeSave);

            _export = new ExportMenuItem(doc);

            InitializeComponent();
        }

        private void Document_BeforeSave(BeforeSaveCancelArgs e)
        {
            // Cancel is passed by reference so the page can set it and stop the save.
            ActivePage.BeforeSave(ref e.Cancel);
        }

        

        public override IMenuItem GetMenuItem()
        {
            // This view contributes no menu item.
            return null;
        }

        private SectionPage _activePage;

        public SectionPage ActivePage
        {
            get { return _activePage; }
            set { _activePage = value; }
        } 

        /// <summary>
        /// Linear browse history with a cursor: _Current is -1 when the history is empty, otherwise
        /// the index of the section now shown.
        /// </summary>
        private class HistoryRecorder
        {
            private ArrayList _List = new ArrayList();
            private int _Current = -1;

            /// <summary>
            /// True only when an entry exists before the cursor; at index 0 there is nothing to go
            /// back to.
            /// </summary>
            public bool CanBackword { get{return _Current>0; } }

            public bool CanForward { get{return _Current+1<_List.Count; } }

            public object Current { get{return _Current==-1?null:_List[_Current];} }

            public object Backward() { return CanBackword?_List[--_Current]:null; }

            public object Forward() { return CanForward?_List[++_Current]:null; }

            /// <summary>
            /// Pushing after going back throws away the forward entries. For example, with [A,B,C]
            /// and _Current at 0 after two Backs, Push(D) removes the 2 entries from index 1. That
            /// leaves [A,D] with _Current at 1, so CanForward is false.
            /// </summary>
            public void Push(object value)
            {
                // clear after current
                int index = _Current+1;
                int count = _List.Count - index;
                if(index<_List.Count)
                {
                    _List.RemoveRange(index, count);
                }

                // add item
                _List.Add(value);
                _Current++;
            }
        }


        /// <summary>
        /// Back and Forward move the cursor first and clear _RecordHistory, so a ShowSection
        /// reached through SwitchTo does not push the same node again; SectionTree_AfterSelect sets
        /// the flag back. Up switches to the parent with recording on, so the parent becomes a new
        /// history entry.
        /// </summary>
        public void Navigate(NavigateDirection direction)
        {
            if(direction==NavigateDirection.Back && _History.CanBackword)
            {
                SectionNode node = _History.Backward() as SectionNode;
                _RecordHistory = false;
                node.SwitchTo();
            }
            else if(direction==NavigateDirection.Forward && _History.CanForward)
            {
                SectionNode node = _History.Forward() as SectionNode;
                _RecordHistory = false;
                node.SwitchTo();
            }
            else if (direction == NavigateDirection.Up)
            {
                SectionNode currentNode = _History.Current as SectionNode;
                if (currentNode.Parent != null)
                {
                    _RecordHistory = true;
                    currentNode.Parent.SwitchTo();
                }
            }
        }


        /// <summary>
        /// Read by ShowSection to decide whether to push; it is true except during a Back or
        /// Forward jump.
        /// </summary>
        private bool _RecordHistory = true;
        private HistoryRecorder _History = new HistoryRecorder();

        public override void Update()
        {
            // Each configured section becomes a top-level tree node that starts with the
            // closed-folder image at index 1.
            foreach(Section sec in _document.Configuration.Sections)
            {
                TreeNode child = new TreeNode();
                SectionNode node = SectionsFactory.CreateNode(sec.Id, _document, sec);

                child.ImageIndex = 1;
                child.SelectedImageIndex = 1;
				
				node.BindTreeNode(child);
				SectionTree.Nodes.Add(child);
            }
  
            // Prefers the first child of the first section. Setting SelectedNode raises
            // AfterSelect, which shows that section's page and starts the history.
            if (SectionTree.Nodes.Count > 0)
            {
                if (SectionTree.Nodes[0].Nodes.Count > 0)
                    SectionTree.SelectedNode = SectionTree.Nodes[0].Nodes[0];
                else
                    SectionTree.SelectedNode = SectionTree.Nodes[0];
            }

            // Expanding fires AfterExpand, which gives each top-level node the open-folder image.
            foreach (TreeNode tn in SectionTree.Nodes)
            {
                tn.Expand();
            }

        }

        public void ShowSection(SectionNode section)
        {
            // Selecting the section already shown again does nothing, so it is neither pushed nor
            // reloaded.
            if (ActivePage != null && object.ReferenceEquals(ActivePage.SectionNode, section))
                return;

            if(_RecordHistory) 
            {
                _History.Push(section);
            }

            SectionPage page = null;
            
            // Pages are built once per node and cached in section.Page, so later visits reuse the
            // same page and its state.
            if(section.Page!=null)
            {
                page = section.Page;
            }
            else
            {
                // create new page of the node bound and bind this
                page = SectionsFactory.CreatePage(section.Section.Id);
                page.Caption = section.Section.Label;
                page.SectionNode = section;
                page.Document = _document;
                page.Initialize();

                page.Parent = viewContainer.Panel2;
                page.OwnerView = this;

                section.Page = page;
            }

            // The old page is undocked, and the new one is sized to the panel and sent behind it.
            // That way the new page can be prepared and made visible before the old page is
            // hidden, and only then is it docked to fill.
            if (ActivePage != null)
            {
                ActivePage.Dock = DockStyle.None;
            }
            page.Size = page.Parent.ClientSize;
            page.SendToBack();

            page.PreOpen();

            page.Visible = true;
            page.Select();

            // Set after the push so the flags reflect this page's place in the history.
            page.Backwardable = _History.CanBackword;
            page.Forwardable = _History.CanForward;

            if (ActivePage != null)
            {
                ActivePage.PreClose();
                ActivePage.Visible = false;
            }

            ActivePage = page;
            ActivePage.Dock = DockStyle.Fill;
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void SectionTree_ItemContext(TreeNode node, MouseEventArgs e)
        {
			SectionNode sec = node.Tag as SectionNode;
			// Nodes without a bound SectionNode get no context menu.
			if(sec==null) return;
			sec.PopupMenu(e.Location);
        }

        private void SectionTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            ShowSection(e.Node.Tag as SectionNode);
            // Turns recording back on after a Back or Forward jump has been shown.
            _RecordHistory = true;
        }

        /// <summary>
        /// Image indexes follow the ImageList keys set in InitializeComponent: 1 is the closed
        /// folder and 2 the opened folder.
        /// </summary>
        private void SectionTree_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            e.Node.ImageIndex = 1;
            e.Node.SelectedImageIndex = 1;
        }

        private void SectionTree_AfterExpand(object sender, TreeViewEventArgs e)
        {
            e.Node.ImageIndex = 2;
            e.Node.SelectedImageIndex = 2;       
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SystemView));
            viewContainer = new SplitContainer();
            leftPanel = new Panel();
            SectionTree = new SystemEditor.Controls.TreeViewEx();
            ImageList = new ImageList(components);
            Header = new SystemEditor.Controls.HeadingBar();
            viewContainer.Panel1.SuspendLayout();
            viewContainer.SuspendLayout();
            leftPanel.SuspendLayout();
            SuspendLayout();
            // 
            // viewContainer
            // 
            viewContainer.Dock = DockStyle.Fill;
            viewContainer.FixedPanel = FixedPanel.Panel1;
            viewContainer.Location = new Point(0, 0);
            viewContainer.Name = "viewContainer";
            viewContainer.Panel1.Controls.Add(leftPanel);
            viewContainer.Panel1MinSize = 50;
            viewContainer.Panel2MinSize = 50;
            viewContainer.Size = new Size(672, 523);
            viewContainer.SplitterDistance = 180;
            viewContainer.SplitterWidth = 5;
            viewContainer.TabIndex = 11;
            // 
            // leftPanel
            // 
            leftPanel.Controls.Add(SectionTree);
            leftPanel.Controls.Add(Header);
            leftPanel.Dock = DockStyle.Fill;
            leftPanel.Location = new Point(0, 0);
            leftPanel.Name = "leftPanel";
            leftPanel.Size = new Size(180, 523);
            leftPanel.TabIndex = 0;
            // 
            // SectionTree
            // 
            SectionTree.Dock = DockStyle.Fill;
            SectionTree.DropTarget = null;
            SectionTree.FullRowSelect = true;
            SectionTree.HideSelection = false;
            SectionTree.ImageIndex = 0;
            SectionTree.ImageList = ImageList;
            SectionTree.Location = new Point(0, 18);
            SectionTree.Name = "SectionTree";
            SectionTree.SelectedImageIndex = 0;
            SectionTree.Size = new Size(180, 505);
            SectionTree.TabIndex = 5;
            SectionTree.AfterCollapse += new TreeViewEventHandler(SectionTree_AfterCollapse);
            SectionTree.ItemContext += new SystemEditor.Controls.NodeEventHandler(SectionTree_ItemContext);
            SectionTree.AfterSelect += new TreeViewEventHandler(SectionTree_AfterSelect);
            SectionTree.AfterExpand += new TreeViewEventHandler(SectionTree_AfterExpand);
            // 
            // ImageList
            // 
            ImageList.Images.AddStrip((Image)resources.GetObject("ImageList.Images"));
            ImageList.TransparentColor = Color.Transparent;
            ImageList.Images.SetKeyName(0, "report.png");
            ImageList.Images.SetKeyName(1, "ClosedFolder.png");
            ImageList.Images.SetKeyName(2, "OpenedFolder.png");
            // 
            // Header
            // 
            Header.BackColor = Color.DimGray;
            Header.ButtonImage = (Image)resources.GetObject("Header.ButtonImage");
            Header.ButtonMenu = null;
            Header.ButtonTip = "Switch";
            Header.ButtonVisible = false;
            Header.Caption = "System File Sections";
            Header.Dock = DockStyle.Top;
            Header.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            Header.Location = new Point(0, 0);
            Header.Name = "Header";
            Header.Padding = new Padding(2);
            Header.Size = new Size(180, 18);
            Header.TabIndex = 4;
            // 
            // SystemView
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(672, 523);
            Controls.Add(viewContainer);
            Font = new Font("Tahoma", 8F);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "SystemView";
            viewContainer.Panel1.ResumeLayout(false);
            viewContainer.ResumeLayout(false);
            leftPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
