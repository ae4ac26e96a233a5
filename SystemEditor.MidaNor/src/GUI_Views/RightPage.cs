using System;
using System.Windows.Forms;
using SystemEditor.Controls;

namespace SystemEditor.MidaNor.GUI_Views
{
    /// <summary>
    /// A page on the right of the MidaNor view: a heading with the page caption, and a tool bar
    /// with Back, Forward and Up, to which a page merges its own tools.
    /// </summary>
    public class RightPage : UserControl
    {
        HeadingBar headingBar;
        ToolStrip ToolStrip;
        ToolStripButton BackButton;
        ToolStripButton ForwardButton;
        ToolStripButton UpButton;
        MidanorDocument _document;
        MidanorView _ownerView;

        public RightPage()
        {
            headingBar = new HeadingBar();
            headingBar.BackColor = System.Drawing.Color.DimGray;
            headingBar.ButtonVisible = false;
            headingBar.Dock = DockStyle.Top;
            headingBar.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            headingBar.Height = 20;
            BackButton = new ToolStripButton("Back", null, delegate { OwnerView.Navigate(NavigateDirection.Back); });
            ForwardButton = new ToolStripButton("Forward", null, delegate { OwnerView.Navigate(NavigateDirection.Forward); });
            UpButton = new ToolStripButton("Up", null, delegate { OwnerView.Navigate(NavigateDirection.Up); });
            ToolStrip = new ToolStrip();
            ToolStrip.Items.AddRange(new ToolStripItem[] { BackButton, ForwardButton, UpButton });
            ToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            ToolStrip.Dock = DockStyle.Top;
            Controls.Add(ToolStrip);
            Controls.Add(headingBar);
        }

        public string Caption
        {
            get { return headingBar.Caption; }
            set { headingBar.Caption = value; }
        }

        public MidanorDocument Document
        {
            get { return _document; }
            set { _document = value; }
        }

        public MidanorView OwnerView
        {
            get { return _ownerView; }
            set { _ownerView = value; }
        }

        public bool Backwardable
        {
            get { return BackButton.Enabled; }
            set { BackButton.Enabled = value; }
        }

        public bool Forwardable
        {
            get { return ForwardButton.Enabled; }
            set { ForwardButton.Enabled = value; }
        }

        public virtual void Initialize()
        {
        }

        public virtual void PreOpen()
        {
        }

        public virtual void PreClose()
        {
        }

        /// <summary>
        /// Moves the items of a page's own tool bar to the end of this one and hides that bar.
        /// </summary>
        protected void MergeToolItems(ToolStrip toolbar)
        {
            ToolStripItem[] items = new ToolStripItem[toolbar.Items.Count];
            toolbar.Items.CopyTo(items, 0);
            // Insert, as Mono does not show an item that Add moves from another strip.
            foreach (ToolStripItem item in items)
                ToolStrip.Items.Insert(ToolStrip.Items.Count, item);
            toolbar.Visible = false;
        }
    }

    /// <summary>
    /// The root page: the channel plans of the file, one row each.
    /// </summary>
    public class PlansInfomation : RightPage
    {
        ListView tables = new ListView();

        public PlansInfomation()
        {
            tables.View = View.Details;
            tables.Dock = DockStyle.Fill;
            tables.Columns.Add(Properties.Resources.Name, 120);
            tables.Columns.Add(Properties.Resources.Description, 200);
            tables.Columns.Add(Properties.Resources.Author, 100);
            tables.Columns.Add(Properties.Resources.CountryCode, 60);
            tables.Columns.Add(Properties.Resources.Channels, 70);
            Controls.Add(tables);
            tables.BringToFront();
        }

        public override void PreOpen()
        {
            tables.Items.Clear();
            foreach (Serialize.ChannelTableBlock table in Document.ChannelTables)
                tables.Items.Add(new ListViewItem(new string[] { table.TableName, table.Description, table.Author,
                    table.CountryCode, table.channels.Count.ToString() }));
        }
    }

    /// <summary>
    /// A channel shown in the grid: its block, and where its row is.
    /// </summary>
    public class ChannelInfo
    {
        public Serialize.ChannelBlock Channel;
        public int PageIndex;
        public int RowIndex;
    }

    /// <summary>
    /// The detail pane of the selected channel: every field of its block, editable.
    /// </summary>
    public class ChannelDetail : Control
    {
        ChannelPlan _plan;
        ChannelInfo _info;
        PropertyGrid grid = new PropertyGrid();

        public event EventHandler TableValueChanged;

        public ChannelDetail(ChannelPlan plan)
        {
            _plan = plan;
            grid.Dock = DockStyle.Fill;
            grid.ToolbarVisible = false;
            grid.PropertyValueChanged += delegate
            {
                if (TableValueChanged != null)
                    TableValueChanged(this, EventArgs.Empty);
            };
            Controls.Add(grid);
        }

        public ChannelInfo ChannelInfoDetail
        {
            get { return _info; }
            set { _info = value; UpdateChannelDetail(); }
        }

        public void UpdateChannelDetail()
        {
            if (_info == null)
                return;
            Serialize.ChannelBlock channel = _info.Channel;
            grid.SelectedObject = channel.IsAnalog ? (object)channel.Analog : channel.IsDigital ? (object)channel.Digital : channel.Other;
            // Mono does not redraw the grid when the same object is selected again.
            grid.Refresh();
        }
    }
}
