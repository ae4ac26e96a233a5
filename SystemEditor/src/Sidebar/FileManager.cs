/*
 * Shows a sidebar with a tree pane and a browser pane, and lets the user switch the browser
 * between registered file services. A static list of services starts with the local file system
 * and is shared by every instance. On load, the switch menu is rebuilt from that list and each
 * service is connected, except RS232, which only gets a status handler. The local file system is
 * then shown first. Status handlers for the ActiveSync and RS232 services move their work onto the
 * UI thread before re-navigating. Parent changes save floating bounds and re-run the layout for
 * the new dock position.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SystemEditor.Controls;
using DockingLibrary;

namespace SystemEditor.Sidebar
{

    public partial class FileManager : UserControl
    {
        /// <summary>
        /// Because the list is static, a registration applies to every instance. An instance only
        /// shows it in its switch menu if the registration happens before that instance's OnLoad
        /// builds the menu.
        /// </summary>
        static FileServices FileServices = new FileServices();
        IFileService ActiveService;
        IFileService ActiveSync;
        IFileService RS232;

        static FileManager()
        {
            FileServices.Add(SystemEditor.FileService.LocalFileSystem.GetInstance());
        }

        public static void RegisterService(IFileService service)
        {
            // The Contains check keeps a service from being listed twice if it is registered more
            // than once.
            if (!FileServices.Contains(service)) FileServices.Add(service);
        }

        public static void UnregisterService(IFileService service)
        {
            FileServices.Remove(service);
        }

        private void BuildSwitchMenuItems()
        {
            // This new menu replaces the designer-built SwitchMenu on BrowserHeader. Each item
            // stores its service in Tag, so the click handler can get it back.
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.ItemClicked += new ToolStripItemClickedEventHandler(OnSwitchMenuItemsClicked);
            ToolStripItem item;
            foreach (IFileService service in FileServices)
            {
                item = new ToolStripMenuItem();
                item.Text = service.DisplayName;
                item.Tag = service;
                menu.Items.Add(item);
            }
            BrowserHeader.ButtonMenu = menu;
        }

        private void OnSwitchMenuItemsClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            SwitchToFileService(e.ClickedItem.Tag as IFileService);
        }

        private void SwitchToFileService(IFileService service)
        {
            ActiveService = service;
            BrowserHeader.Caption = service.DisplayName;
            Browser.ClearHistory();
            // RS232 is navigated to null and connected every time. Its root is shown later, when
            // RS232_StatusChanged fires while RS232 is still the active service.
            if (RS232 == ActiveService)
            {
                Browser.Navigate(null);
                service.Connect();
            }
            else
            {
                // For any other service, the root is shown only if Connect has finished by the
                // next check. Otherwise the browser is left empty.
                if (service.Status != ServiceStatus.Connected) service.Connect();

                if (service.Status == ServiceStatus.Connected)
                {
                    Browser.Navigate(service.SystemRoot);
                    Browser.AboutButton.Visible = service.HasAbout;
                }
                else
                {
                    Browser.Navigate(null);
                }
            }
        }


        public FileManager()
        {
            InitializeComponent();
            // Tag starts out holding the saved floating bounds. OnParentChanged replaces it when
            // the control leaves a Form.
            Tag = Settings.FloatBounds;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            BuildSwitchMenuItems();
            LauchDefaultFileSystem();
        }

        void LauchDefaultFileSystem()
        {
            foreach (IFileService service in FileServices)
            {
                // Services are matched by their Name string. ActiveSync is connected right away,
                // and its handler can later take the display over from the local file system
                // chosen below.
                if (service.Name == "ActiveSync")
                {
                    ActiveSync = service as IFileService;
                    ActiveSync.StatusChanged += new ServiceStatusHandler(ActiveSync_StatusChanged);
                    service.Connect();
                }
                else if (service.Name == "RS232")
                {
                    RS232 = service as IFileService;
                    RS232.StatusChanged +=new ServiceStatusHandler(RS232_StatusChanged);
                }
                else
                {
                    service.Connect();
                }
            }
            SwitchToFileService(SystemEditor.FileService.LocalFileSystem.GetInstance());
        }

        private void RS232_StatusChanged(object sender, ServiceStatusArgs e)
        {
            if (ActiveService == RS232)
            {
                // StatusChanged may be raised on another thread. BeginInvoke re-raises this
                // handler on the UI thread, where the else branch runs. If BeginInvoke throws, the
                // exception is swallowed and that notification is dropped.
                if (InvokeRequired)
                {
                    try
                    {
                        BeginInvoke(new ServiceStatusHandler(RS232_StatusChanged), sender, e);
                    }
                    catch (Exception)
                    { }
                    
                }
                else Browser.Navigate(RS232.SystemRoot);
            }

        }

        private void ActiveSync_StatusChanged(object sender, ServiceStatusArgs e)
        {
            if (e.Status == ServiceStatus.Connected)
            {
                if (InvokeRequired)
                {
                    try
                    {
                        // A Connected status with no SystemRoot yet is ignored instead of
                        // switching to a service that has nothing to browse.
                        if (ActiveSync.SystemRoot == null) { return; }
                        BeginInvoke(new ServiceStatusHandler(ActiveSync_StatusChanged), sender, e);
                    }
                    catch (Exception)
                    {
                    }
                }
                else SwitchToFileService(ActiveSync);
            }
        }

        public bool Displayed
        {
            get
            {
                return Parent != null && Parent.Visible;
            }
        }

        Orientation Orientation
        {
            get { return SplitContainer.Orientation; }
            set { SplitContainer.Orientation = value; }
        }

        void AjustLayout()
        {

            if (SplitContainer.Orientation == Orientation.Vertical)
            {
                TreeHeader.ButtonVisible = false;
                // Side by side, each pane gets half the width. Stacked, the tree gets 46% of the
                // height: for example, 600 pixels gives 276.
                SplitContainer.SplitterDistance = SplitContainer.Width / 2;
            }
            else
            {
                SplitContainer.SplitterDistance = (int)(SplitContainer.Height * 0.46);
                TreeHeader.ButtonVisible = true;
            }
        }

        System.Windows.Forms.Control PrevParent = null;
        /// <summary>
        /// Leaving a Form parent saves that Form's bounds. The handler is removed from the old
        /// parent and added to the new one, then called once so the layout matches the new parent
        /// right away.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            if (PrevParent != null)
            {
                PrevParent.DockChanged -= new EventHandler(Parent_DockChanged);
                if (PrevParent is Form)
                {
                    Rectangle bounds = new Rectangle(PrevParent.Location, PrevParent.Size);
                    Settings.FloatBounds = bounds;
                    Tag = bounds; // store it in layout
                }
            }

            PrevParent = this.Parent;
            if (this.Parent != null)
            {
                this.Parent.DockChanged += new EventHandler(Parent_DockChanged);
                Parent_DockChanged(this, e);
            }

            if(this.Parent is Form) Settings.DockPosition = DockStyle.None;
            

            base.OnParentChanged(e);
        }


        private void Parent_DockChanged(object sender, EventArgs e)
        {
            // A floating window, or docking to the top or bottom, puts the panes side by side. Any
            // other dock stacks them.
            if (Parent is FloatWindow || 
                Parent.Dock == DockStyle.Top || 
                Parent.Dock == DockStyle.Bottom)
                Orientation = Orientation.Vertical;
            else Orientation = Orientation.Horizontal;
            AjustLayout();
        }

        private void TreeHeader_ButtonClicked(object sender, EventArgs e)
        {
            // Removing the control from its parent raises OnParentChanged with a null parent.
            Parent = null;
        }



        private void TreeHeader_MouseDown(object sender, MouseEventArgs e)
        {
            // Dragging starts only while the control is docked, not while it floats.
            if (Parent is FloatWindow) return;
            DragHandler draghandler = new DragHandler();
            draghandler.BeginDrag(this);
        }

        #region dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
