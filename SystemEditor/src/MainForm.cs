/*
 * Main MDI window of the editor: menus and toolbar buttons pass commands to DocumentManager,
 * mostly for the document of the active DocumentView child, and a dockable file explorer panel
 * sits beside the documents. The enabled state of the save, print and export controls is
 * recomputed from the active view on every Application.Idle, not after each command. Drop-downs
 * that host add-in entries are rebuilt each time they open: entries tagged as custom are removed,
 * then the view's own command and matching items from the static MenuItems list are inserted above
 * a hidden placeholder. A file path can arrive from another process through WM_COPYDATA or from
 * the command line at load, and both paths end in DocumentManager.OpenDocument.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;

using SystemEditor.Properties;
using SystemEditor.FileService;
using DockingLibrary;
using SystemEditor.Sidebar;
using System.Collections.Generic;


namespace SystemEditor
{
    /// <summary>
    /// WM_COPYDATA payload; lpData is the path of the file to open.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct COPYDATASTRUCT
    {
        public IntPtr dwData;
        public int cbData;
        /// <summary>
        /// LPStr marshals lpData from a null-terminated ANSI string, so the sender must write the
        /// path in that encoding. The field order dwData, cbData, lpData must stay as it is,
        /// because Sequential layout maps the fields onto the native structure by position.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public string lpData;
    }

    /// <summary>
    /// FrameWindow supplies _DockStation, _Splitter, Dock and FloatAt, which this form uses to size
    /// the dock area and to place the file explorer.
    /// </summary>
    public class MainForm : FrameWindow
    {
        #region private members
        private System.Windows.Forms.MenuStrip   menuStrip;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ToolStripSeparator separator01;
        private System.Windows.Forms.ToolStripSeparator recentSeparator;
        private System.Windows.Forms.ToolStripSeparator Separator6;
        private System.Windows.Forms.ToolStripMenuItem printSetupMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel status;
        private System.Windows.Forms.ToolStripMenuItem tileHorizontalMenuItem;
        /// <summary>
        /// One explorer instance lives as long as the form. Hiding it only clears its Parent, and
        /// ShowSideBar docks this same object again.
        /// </summary>
        private FileManager FileExplorer = new FileManager();

        private System.Windows.Forms.ToolStripMenuItem fileMenu;
        private System.Windows.Forms.ToolStripMenuItem newMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printPreviewMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editMenu;
        private System.Windows.Forms.ToolStripMenuItem undoMenuItem;
        private System.Windows.Forms.ToolStripMenuItem redoMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cutMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewMenu;
        private System.Windows.Forms.ToolStripMenuItem toolBarMenuItem;
        private System.Windows.Forms.ToolStripMenuItem statusBarMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsMenu;
        private System.Windows.Forms.ToolStripMenuItem menuToolsOptions;
        private System.Windows.Forms.ToolStripMenuItem windowsMenu;
        private System.Windows.Forms.ToolStripMenuItem newWindowMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cascadeMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tileVerticalMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeAllMenuItem;
        private System.Windows.Forms.ToolStripMenuItem arrangeIconsMenuItem;
        private System.Windows.Forms.ToolTip ToolTip;
        private System.Windows.Forms.ToolStripSeparator separator40;
        private System.Windows.Forms.ToolStripMenuItem MenuItem4;
        private System.Windows.Forms.ToolStrip toolbar;
        private System.Windows.Forms.ToolStripButton openButton;
        private System.Windows.Forms.ToolStripButton saveButton;
        private System.Windows.Forms.ToolStripSeparator Separator1;
        private System.Windows.Forms.ToolStripButton printButton;
        private System.Windows.Forms.ToolStripButton printPreviewButton;
        private System.Windows.Forms.ToolStripSeparator Separator2;
        private System.Windows.Forms.ToolStripButton helpButton;
        private System.Windows.Forms.ToolStripSeparator Separator11;
        private System.Windows.Forms.ToolStripButton cutButton;
        private System.Windows.Forms.ToolStripButton copyButton;
        private System.Windows.Forms.ToolStripButton pasteButton;
        private System.Windows.Forms.ToolStripSeparator Separator8;
        private System.Windows.Forms.ToolStripSeparator Separator10;
        private System.Windows.Forms.ToolStripMenuItem optionsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem UserGuideMenuItem;
        private System.Windows.Forms.ToolStripSeparator separator61;
        private System.Windows.Forms.ToolStripMenuItem aboutMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAllMdenuItem;
        private System.Windows.Forms.ToolStripButton saveAllButton;
        private System.Windows.Forms.ToolStripMenuItem FileExplorerMenuGroup;
        private ToolStripButton newButton;
        private ToolStripMenuItem cOUSTOMEToolStripMenuItem;
        /// <summary>
        /// Despite its name this is a hidden ToolStripMenuItem, not a separator. The File menu's
        /// insertion point is found through its Tag.
        /// </summary>
        private ToolStripMenuItem FileCustomMenuSeparator;
        private ToolStripMenuItem RecentMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        /// <summary>
        /// Disabled "(Empty)" entry that stays in Recent Files until OnEnumRecentFiles first clears
        /// and rebuilds the list.
        /// </summary>
        private ToolStripMenuItem fakeToolStripMenuItem;
        private ToolStripMenuItem SaveTemplateMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem importSubMenuItem;
        private ToolStripMenuItem exportSubMenuItem;
        private ToolStripSeparator printMenuSeparator;
        private ToolStripMenuItem customItemsToolStripMenuItem;
        private ToolStripMenuItem customItemsToolStripMenuItem1;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem ExportToUsbMenuItem;
        private ToolStripSeparator printToolBarSeparator;
        private ToolStripDropDownButton ImportToolButton;
        private ToolStripDropDownButton ExportToolButton;
        private ToolStripMenuItem ExportToUsbButton;
        private ToolStripButton SaveTornevanButton;
        private ToolStripSeparator toolStripSeparator2;

        /// <summary>
        /// Filled only through RegisterMenuItem and read every time the Tools, File, Import or
        /// Export drop-downs open. An item registered at any point therefore shows up at the next
        /// opening.
        /// </summary>
        private static List<IMenuItem> MenuItems = new List<IMenuItem>();
        #endregion

        #region P/Invoke
        [DllImport("user32.dll")]
        private static extern bool FlashWindow(IntPtr handle, bool invert);
        #endregion

        /// <summary>
        /// components holds the ToolTip created with it in InitializeComponent. The menu strip,
        /// status strip and toolbar are child controls, and base.Dispose disposes those.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Hidden items tagged "CUSTOM_INSERT" mark where runtime entries are inserted. The
        /// menu-opening handlers search by that tag, so renaming or retagging them moves the
        /// entries to the top of the menu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ToolStripMenuItem openMenuItem;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.newMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator01 = new System.Windows.Forms.ToolStripSeparator();
            this.saveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAllMdenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.SaveTemplateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FileCustomMenuSeparator = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.importSubMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.customItemsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportSubMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.customItemsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ExportToUsbMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printMenuSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.printMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printPreviewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printSetupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recentSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.RecentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fakeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.undoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.redoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Separator6 = new System.Windows.Forms.ToolStripSeparator();
            this.cutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBarMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusBarMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FileExplorerMenuGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.cOUSTOMEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.windowsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.newWindowMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cascadeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tileVerticalMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tileHorizontalMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.arrangeIconsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UserGuideMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator61 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.separator40 = new System.Windows.Forms.ToolStripSeparator();
            this.menuToolsOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.status = new System.Windows.Forms.ToolStripStatusLabel();
            this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.toolbar = new System.Windows.Forms.ToolStrip();
            this.newButton = new System.Windows.Forms.ToolStripButton();
            this.openButton = new System.Windows.Forms.ToolStripButton();
            this.saveButton = new System.Windows.Forms.ToolStripButton();
            this.saveAllButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.SaveTornevanButton = new System.Windows.Forms.ToolStripButton();
            this.printToolBarSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.printButton = new System.Windows.Forms.ToolStripButton();
            this.printPreviewButton = new System.Windows.Forms.ToolStripButton();
            this.Separator11 = new System.Windows.Forms.ToolStripSeparator();
            this.ImportToolButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.ExportToolButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.ExportToUsbButton = new System.Windows.Forms.ToolStripMenuItem();
            this.Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cutButton = new System.Windows.Forms.ToolStripButton();
            this.copyButton = new System.Windows.Forms.ToolStripButton();
            this.pasteButton = new System.Windows.Forms.ToolStripButton();
            this.Separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.helpButton = new System.Windows.Forms.ToolStripButton();
            this.Separator8 = new System.Windows.Forms.ToolStripSeparator();
            this.Separator10 = new System.Windows.Forms.ToolStripSeparator();
            openMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.toolbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // _Splitter
            // 
            this._Splitter.Location = new System.Drawing.Point(200, 0);
            this._Splitter.Size = new System.Drawing.Size(3, 673);
            // 
            // _DockStation
            // 
            this._DockStation.Size = new System.Drawing.Size(200, 673);
            // 
            // openMenuItem
            // 
            openMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("openMenuItem.Image")));
            openMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
            openMenuItem.Name = "openMenuItem";
            openMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O;
            openMenuItem.Size = new System.Drawing.Size(210, 24);
            openMenuItem.Text = "&Open";
            openMenuItem.Click += new System.EventHandler(this.OnFileOpen);
            // 
            // menuStrip
            // 
            this.menuStrip.GripMargin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.menuStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenu,
            this.editMenu,
            this.viewMenu,
            this.toolsMenu,
            this.windowsMenu,
            this.helpToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(203, 0);
            this.menuStrip.MdiWindowListItem = this.windowsMenu;
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(731, 27);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "menubar";
            // 
            // fileMenu
            // 
            this.fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newMenuItem,
            openMenuItem,
            this.separator01,
            this.saveMenuItem,
            this.saveAsMenuItem,
            this.saveAllMdenuItem,
            this.toolStripSeparator1,
            this.SaveTemplateMenuItem,
            this.FileCustomMenuSeparator,
            this.toolStripMenuItem3,
            this.importSubMenuItem,
            this.exportSubMenuItem,
            this.printMenuSeparator,
            this.printMenuItem,
            this.printPreviewMenuItem,
            this.printSetupMenuItem,
            this.recentSeparator,
            this.RecentMenuItem,
            this.toolStripMenuItem1,
            this.exitMenuItem});
            this.fileMenu.ImageTransparentColor = System.Drawing.SystemColors.ActiveBorder;
            this.fileMenu.Name = "fileMenu";
            this.fileMenu.Size = new System.Drawing.Size(41, 23);
            this.fileMenu.Text = "&File";
            this.fileMenu.DropDownOpening += new System.EventHandler(this.OnFileMenuOpening);
            // 
            // newMenuItem
            // 
            this.newMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("newMenuItem.Image")));
            this.newMenuItem.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.newMenuItem.Name = "newMenuItem";
            this.newMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N;
            this.newMenuItem.Size = new System.Drawing.Size(210, 24);
            this.newMenuItem.Text = "&New...";
            this.newMenuItem.Click += new System.EventHandler(this.OnFileNew);
            // 
            // separator01
            // 
            this.separator01.Name = "separator01";
            this.separator01.Size = new System.Drawing.Size(207, 6);
            // 
            // saveMenuItem
            // 
            this.saveMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("saveMenuItem.Image")));
            this.saveMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
            this.saveMenuItem.Name = "saveMenuItem";
            this.saveMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
            this.saveMenuItem.Size = new System.Drawing.Size(210, 24);
            this.saveMenuItem.Text = "&Save";
            this.saveMenuItem.Click += new System.EventHandler(this.OnFileSave);
            // 
            // saveAsMenuItem
            // 
            this.saveAsMenuItem.Name = "saveAsMenuItem";
            this.saveAsMenuItem.Size = new System.Drawing.Size(210, 24);
            this.saveAsMenuItem.Text = "Save &As...";
            this.saveAsMenuItem.Click += new System.EventHandler(this.OnFileSaveAs);
            // 
            // saveAllMdenuItem
            // 
            this.saveAllMdenuItem.Image = ((System.Drawing.Image)(resources.GetObject("saveAllMdenuItem.Image")));
            this.saveAllMdenuItem.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.saveAllMdenuItem.Name = "saveAllMdenuItem";
            this.saveAllMdenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.S;
            this.saveAllMdenuItem.Size = new System.Drawing.Size(210, 24);
            this.saveAllMdenuItem.Text = "Save A&ll";
            this.saveAllMdenuItem.Click += new System.EventHandler(this.OnFileSaveAll);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(207, 6);
            // 
            // SaveTemplateMenuItem
            // 
            this.SaveTemplateMenuItem.Enabled = false;
            this.SaveTemplateMenuItem.Name = "SaveTemplateMenuItem";
            this.SaveTemplateMenuItem.Size = new System.Drawing.Size(210, 24);
            this.SaveTemplateMenuItem.Text = "Save As &Template...";
            this.SaveTemplateMenuItem.Click += new System.EventHandler(this.OnFileSaveTemplate);
            // 
            // FileCustomMenuSeparator
            // 
            this.FileCustomMenuSeparator.Name = "FileCustomMenuSeparator";
            this.FileCustomMenuSeparator.Size = new System.Drawing.Size(210, 24);
            this.FileCustomMenuSeparator.Tag = "CUSTOM_INSERT";
            this.FileCustomMenuSeparator.Text = "<CustomItems>";
            this.FileCustomMenuSeparator.Visible = false;
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(207, 6);
            // 
            // importSubMenuItem
            // 
            this.importSubMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.customItemsToolStripMenuItem});
            this.importSubMenuItem.Name = "importSubMenuItem";
            this.importSubMenuItem.Size = new System.Drawing.Size(210, 24);
            this.importSubMenuItem.Text = "&Import";
            this.importSubMenuItem.DropDownOpening += new System.EventHandler(this.OnImportMenuOpening);
            // 
            // customItemsToolStripMenuItem
            // 
            this.customItemsToolStripMenuItem.Name = "customItemsToolStripMenuItem";
            this.customItemsToolStripMenuItem.Size = new System.Drawing.Size(180, 24);
            this.customItemsToolStripMenuItem.Tag = "CUSTOM_SEPARATOR";
            this.customItemsToolStripMenuItem.Text = "<CustomItems>";
            // 
            // exportSubMenuItem
            // 
            this.exportSubMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.customItemsToolStripMenuItem1,
            this.ExportToUsbMenuItem});
            this.exportSubMenuItem.Name = "exportSubMenuItem";
            this.exportSubMenuItem.Size = new System.Drawing.Size(210, 24);
            this.exportSubMenuItem.Text = "&Export";
            this.exportSubMenuItem.DropDownOpening += new System.EventHandler(this.OnExportMenuOpening);
            // 
            // customItemsToolStripMenuItem1
            // 
            this.customItemsToolStripMenuItem1.Name = "customItemsToolStripMenuItem1";
            this.customItemsToolStripMenuItem1.Size = new System.Drawing.Size(180, 24);
            this.customItemsToolStripMenuItem1.Tag = "CUSTOM_SEPARATOR";
            this.customItemsToolStripMenuItem1.Text = "<CustomItems>";
            // 
            // ExportToUsbMenuItem
            // 
            this.ExportToUsbMenuItem.Name = "ExportToUsbMenuItem";
            this.ExportToUsbMenuItem.Size = new System.Drawing.Size(180, 24);
            this.ExportToUsbMenuItem.Text = "&USB";
            this.ExportToUsbMenuItem.Click += new System.EventHandler(this.ExportToUSB_Click);
            // 
            // printMenuSeparator
            // 
            this.printMenuSeparator.Name = "printMenuSeparator";
            this.printMenuSeparator.Size = new System.Drawing.Size(207, 6);
            // 
            // printMenuItem
            // 
            this.printMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("printMenuItem.Image")));
            this.printMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
            this.printMenuItem.Name = "printMenuItem";
            this.printMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P;
            this.printMenuItem.Size = new System.Drawing.Size(210, 24);
            this.printMenuItem.Tag = "";
            this.printMenuItem.Text = "&Print...";
            this.printMenuItem.Click += new System.EventHandler(this.OnPrint);
            // 
            // printPreviewMenuItem
            // 
            this.printPreviewMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("printPreviewMenuItem.Image")));
            this.printPreviewMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
            this.printPreviewMenuItem.Name = "printPreviewMenuItem";
            this.printPreviewMenuItem.Size = new System.Drawing.Size(210, 24);
            this.printPreviewMenuItem.Text = "Print Pre&view";
            this.printPreviewMenuItem.Click += new System.EventHandler(this.OnPrintPreview);
            // 
            // printSetupMenuItem
            // 
            this.printSetupMenuItem.Name = "printSetupMenuItem";
            this.printSetupMenuItem.Size = new System.Drawing.Size(210, 24);
            this.printSetupMenuItem.Text = "Print Set&up...";
            this.printSetupMenuItem.Click += new System.EventHandler(this.OnPrintSetup);
            // 
            // recentSeparator
            // 
            this.recentSeparator.Name = "recentSeparator";
            this.recentSeparator.Size = new System.Drawing.Size(207, 6);
            // 
            // RecentMenuItem
            // 
            this.RecentMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fakeToolStripMenuItem});
            this.RecentMenuItem.Name = "RecentMenuItem";
            this.RecentMenuItem.Size = new System.Drawing.Size(210, 24);
            this.RecentMenuItem.Text = "Recent &Files";
            this.RecentMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnOpenRencentFile);
            this.RecentMenuItem.DropDownOpening += new System.EventHandler(this.OnEnumRecentFiles);
            // 
            // fakeToolStripMenuItem
            // 
            this.fakeToolStripMenuItem.Enabled = false;
            this.fakeToolStripMenuItem.Name = "fakeToolStripMenuItem";
            this.fakeToolStripMenuItem.Size = new System.Drawing.Size(125, 24);
            this.fakeToolStripMenuItem.Text = "(Empty)";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(207, 6);
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Name = "exitMenuItem";
            this.exitMenuItem.Size = new System.Drawing.Size(210, 24);
            this.exitMenuItem.Text = "E&xit";
            this.exitMenuItem.Click += new System.EventHandler(this.OnAppExit);
            // 
            // editMenu
            // 
            this.editMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.undoMenuItem,
            this.redoMenuItem,
            this.Separator6,
            this.cutMenuItem,
            this.copyMenuItem,
            this.pasteMenuItem});
            this.editMenu.Name = "editMenu";
            this.editMenu.Size = new System.Drawing.Size(44, 23);
            this.editMenu.Text = "&Edit";
            this.editMenu.Visible = false;
            // 
            // undoMenuItem
            // 
            this.undoMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("undoMenuItem.Image")));
            this.undoMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
            this.undoMenuItem.Name = "undoMenuItem";
            this.undoMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z;
            this.undoMenuItem.Size = new System.Drawing.Size(161, 24);
            this.undoMenuItem.Text = "&Undo";
            // 
            // redoMenuItem
            // 
            this.redoMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("redoMenuItem.Image")));
            this.redoMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
            this.redoMenuItem.Name = "redoMenuItem";
            this.redoMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y;
            this.redoMenuItem.Size = new System.Drawing.Size(161, 24);
            this.redoMenuItem.Text = "&Redo";
            // 
            // Separator6
            // 
            this.Separator6.Name = "Separator6";
            this.Separator6.Size = new System.Drawing.Size(158, 6);
            // 
            // cutMenuItem
            // 
            this.cutMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("cutMenuItem.Image")));
            this.cutMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
            this.cutMenuItem.Name = "cutMenuItem";
            this.cutMenuItem.Size = new System.Drawing.Size(161, 24);
            this.cutMenuItem.Text = "Cu&t";
            this.cutMenuItem.Click += new System.EventHandler(this.OnEditCut);
            // 
            // copyMenuItem
            // 
            this.copyMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("copyMenuItem.Image")));
            this.copyMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
            this.copyMenuItem.Name = "copyMenuItem";
            this.copyMenuItem.Size = new System.Drawing.Size(161, 24);
            this.copyMenuItem.Text = "&Copy";
            this.copyMenuItem.Click += new System.EventHandler(this.OnEditCopy);
            // 
            // pasteMenuItem
            // 
            this.pasteMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("pasteMenuItem.Image")));
            this.pasteMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
            this.pasteMenuItem.Name = "pasteMenuItem";
            this.pasteMenuItem.Size = new System.Drawing.Size(161, 24);
            this.pasteMenuItem.Text = "&Paste";
            this.pasteMenuItem.Click += new System.EventHandler(this.OnEditPaste);
            // 
            // viewMenu
            // 
            this.viewMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolBarMenuItem,
            this.statusBarMenuItem,
            this.FileExplorerMenuGroup});
            this.viewMenu.Name = "viewMenu";
            this.viewMenu.Size = new System.Drawing.Size(50, 23);
            this.viewMenu.Text = "&View";
            // 
            // toolBarMenuItem
            // 
            this.toolBarMenuItem.Checked = true;
            this.toolBarMenuItem.CheckOnClick = true;
            this.toolBarMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolBarMenuItem.Name = "toolBarMenuItem";
            this.toolBarMenuItem.Size = new System.Drawing.Size(151, 24);
            this.toolBarMenuItem.Text = "&Toolbar";
            this.toolBarMenuItem.Click += new System.EventHandler(this.OnViewToolbar);
            // 
            // statusBarMenuItem
            // 
            this.statusBarMenuItem.Checked = true;
            this.statusBarMenuItem.CheckOnClick = true;
            this.statusBarMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.statusBarMenuItem.Name = "statusBarMenuItem";
            this.statusBarMenuItem.Size = new System.Drawing.Size(151, 24);
            this.statusBarMenuItem.Text = "&Status Bar";
            this.statusBarMenuItem.Click += new System.EventHandler(this.OnViewStatusBar);
            // 
            // FileExplorerMenuGroup
            // 
            this.FileExplorerMenuGroup.Checked = true;
            this.FileExplorerMenuGroup.CheckOnClick = true;
            this.FileExplorerMenuGroup.CheckState = System.Windows.Forms.CheckState.Checked;
            this.FileExplorerMenuGroup.Name = "FileExplorerMenuGroup";
            this.FileExplorerMenuGroup.Size = new System.Drawing.Size(151, 24);
            this.FileExplorerMenuGroup.Text = "File &Explorer";
            this.FileExplorerMenuGroup.Click += new System.EventHandler(this.OnViewFileExplorer);
            // 
            // toolsMenu
            // 
            this.toolsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cOUSTOMEToolStripMenuItem,
            this.optionsMenuItem});
            this.toolsMenu.Name = "toolsMenu";
            this.toolsMenu.Size = new System.Drawing.Size(53, 23);
            this.toolsMenu.Text = "&Tools";
            this.toolsMenu.DropDownOpening += new System.EventHandler(this.OnToolMenuOpening);
            // 
            // cOUSTOMEToolStripMenuItem
            // 
            this.cOUSTOMEToolStripMenuItem.Name = "cOUSTOMEToolStripMenuItem";
            this.cOUSTOMEToolStripMenuItem.Size = new System.Drawing.Size(180, 24);
            this.cOUSTOMEToolStripMenuItem.Tag = "CUSTOM_INSERT";
            this.cOUSTOMEToolStripMenuItem.Text = "<CustomItems>";
            this.cOUSTOMEToolStripMenuItem.Visible = false;
            // 
            // optionsMenuItem
            // 
            this.optionsMenuItem.Name = "optionsMenuItem";
            this.optionsMenuItem.Size = new System.Drawing.Size(180, 24);
            this.optionsMenuItem.Tag = "";
            this.optionsMenuItem.Text = "&Options";
            this.optionsMenuItem.Click += new System.EventHandler(this.OnToolsOptions);
            // 
            // windowsMenu
            // 
            this.windowsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newWindowMenuItem,
            this.cascadeMenuItem,
            this.tileVerticalMenuItem,
            this.tileHorizontalMenuItem,
            this.closeAllMenuItem,
            this.arrangeIconsMenuItem});
            this.windowsMenu.Name = "windowsMenu";
            this.windowsMenu.Size = new System.Drawing.Size(77, 23);
            this.windowsMenu.Text = "&Windows";
            this.windowsMenu.DropDownOpening += new System.EventHandler(this.OnWindowMenuOpening);
            // 
            // newWindowMenuItem
            // 
            this.newWindowMenuItem.Name = "newWindowMenuItem";
            this.newWindowMenuItem.Size = new System.Drawing.Size(165, 24);
            this.newWindowMenuItem.Text = "&New Window";
            this.newWindowMenuItem.Visible = false;
            // 
            // cascadeMenuItem
            // 
            this.cascadeMenuItem.Name = "cascadeMenuItem";
            this.cascadeMenuItem.Size = new System.Drawing.Size(165, 24);
            this.cascadeMenuItem.Text = "&Cascade";
            this.cascadeMenuItem.Click += new System.EventHandler(this.OnWindowCascade);
            // 
            // tileVerticalMenuItem
            // 
            this.tileVerticalMenuItem.Name = "tileVerticalMenuItem";
            this.tileVerticalMenuItem.Size = new System.Drawing.Size(165, 24);
            this.tileVerticalMenuItem.Text = "Tile &Vertical";
            this.tileVerticalMenuItem.Click += new System.EventHandler(this.OnTileWindowVertically);
            // 
            // tileHorizontalMenuItem
            // 
            this.tileHorizontalMenuItem.Name = "tileHorizontalMenuItem";
            this.tileHorizontalMenuItem.Size = new System.Drawing.Size(165, 24);
            this.tileHorizontalMenuItem.Text = "Tile &Horizontal";
            this.tileHorizontalMenuItem.Click += new System.EventHandler(this.OnTileWindowHorizontally);
            // 
            // closeAllMenuItem
            // 
            this.closeAllMenuItem.Name = "closeAllMenuItem";
            this.closeAllMenuItem.Size = new System.Drawing.Size(165, 24);
            this.closeAllMenuItem.Text = "C&lose All";
            this.closeAllMenuItem.Click += new System.EventHandler(this.OnCloseAllWindows);
            // 
            // arrangeIconsMenuItem
            // 
            this.arrangeIconsMenuItem.Name = "arrangeIconsMenuItem";
            this.arrangeIconsMenuItem.Size = new System.Drawing.Size(165, 24);
            this.arrangeIconsMenuItem.Text = "&Arrange Icons";
            this.arrangeIconsMenuItem.Click += new System.EventHandler(this.OnArrangeWindowIcons);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.UserGuideMenuItem,
            this.separator61,
            this.aboutMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(49, 23);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // UserGuideMenuItem
            // 
            this.UserGuideMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("UserGuideMenuItem.Image")));
            this.UserGuideMenuItem.Name = "UserGuideMenuItem";
            this.UserGuideMenuItem.Size = new System.Drawing.Size(146, 24);
            this.UserGuideMenuItem.Text = "User &Guide";
            this.UserGuideMenuItem.Click += new System.EventHandler(this.OnHelpUserGuide);
            // 
            // separator61
            // 
            this.separator61.Name = "separator61";
            this.separator61.Size = new System.Drawing.Size(143, 6);
            // 
            // aboutMenuItem
            // 
            this.aboutMenuItem.Name = "aboutMenuItem";
            this.aboutMenuItem.Size = new System.Drawing.Size(146, 24);
            this.aboutMenuItem.Text = "&About...";
            this.aboutMenuItem.Click += new System.EventHandler(this.OnAbout);
            // 
            // MenuItem4
            // 
            this.MenuItem4.Name = "MenuItem4";
            this.MenuItem4.Size = new System.Drawing.Size(158, 22);
            this.MenuItem4.Text = "Transfer &Explorer";
            // 
            // separator40
            // 
            this.separator40.Name = "separator40";
            this.separator40.Size = new System.Drawing.Size(155, 6);
            // 
            // menuToolsOptions
            // 
            this.menuToolsOptions.Name = "menuToolsOptions";
            this.menuToolsOptions.Size = new System.Drawing.Size(158, 22);
            this.menuToolsOptions.Text = "&Options";
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.status});
            this.statusStrip.Location = new System.Drawing.Point(203, 649);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(731, 24);
            this.statusStrip.TabIndex = 2;
            this.statusStrip.Text = "StatusStrip";
            // 
            // status
            // 
            this.status.Name = "status";
            this.status.Size = new System.Drawing.Size(46, 19);
            this.status.Text = "Ready";
            // 
            // toolbar
            // 
            this.toolbar.GripMargin = new System.Windows.Forms.Padding(4, 4, 2, 2);
            this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newButton,
            this.openButton,
            this.saveButton,
            this.saveAllButton,
            this.toolStripSeparator2,
            this.SaveTornevanButton,
            this.printToolBarSeparator,
            this.printButton,
            this.printPreviewButton,
            this.Separator11,
            this.ImportToolButton,
            this.ExportToolButton,
            this.Separator1,
            this.cutButton,
            this.copyButton,
            this.pasteButton,
            this.Separator2,
            this.helpButton});
            this.toolbar.Location = new System.Drawing.Point(203, 27);
            this.toolbar.Name = "toolbar";
            this.toolbar.Size = new System.Drawing.Size(731, 26);
            this.toolbar.TabIndex = 0;
            // 
            // newButton
            // 
            this.newButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newButton.Image = ((System.Drawing.Image)(resources.GetObject("newButton.Image")));
            this.newButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.newButton.Name = "newButton";
            this.newButton.Size = new System.Drawing.Size(23, 23);
            this.newButton.Text = "New";
            this.newButton.Click += new System.EventHandler(this.OnButtonNew);
            // 
            // openButton
            // 
            this.openButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.openButton.Image = ((System.Drawing.Image)(resources.GetObject("openButton.Image")));
            this.openButton.ImageTransparentColor = System.Drawing.Color.Black;
            this.openButton.Name = "openButton";
            this.openButton.Size = new System.Drawing.Size(23, 23);
            this.openButton.Text = "Open";
            this.openButton.Click += new System.EventHandler(this.OnFileOpen);
            // 
            // saveButton
            // 
            this.saveButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveButton.Image = ((System.Drawing.Image)(resources.GetObject("saveButton.Image")));
            this.saveButton.ImageTransparentColor = System.Drawing.Color.Black;
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(23, 23);
            this.saveButton.Text = "Save";
            this.saveButton.Click += new System.EventHandler(this.OnFileSave);
            // 
            // saveAllButton
            // 
            this.saveAllButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveAllButton.Image = ((System.Drawing.Image)(resources.GetObject("saveAllButton.Image")));
            this.saveAllButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.saveAllButton.Name = "saveAllButton";
            this.saveAllButton.Size = new System.Drawing.Size(23, 23);
            this.saveAllButton.Text = "Save All";
            this.saveAllButton.Click += new System.EventHandler(this.OnFileSaveAll);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 26);
            // 
            // SaveTornevanButton
            // 
            this.SaveTornevanButton.Image = ((System.Drawing.Image)(resources.GetObject("SaveTornevanButton.Image")));
            this.SaveTornevanButton.ImageTransparentColor = System.Drawing.Color.Black;
            this.SaveTornevanButton.Name = "SaveTornevanButton";
            this.SaveTornevanButton.Size = new System.Drawing.Size(104, 23);
            this.SaveTornevanButton.Text = "AT2500 Tornevan";
            this.SaveTornevanButton.Click += new System.EventHandler(this.OnFileSaveAsTornevan);
            // 
            // printToolBarSeparator
            // 
            this.printToolBarSeparator.Name = "printToolBarSeparator";
            this.printToolBarSeparator.Size = new System.Drawing.Size(6, 26);
            // 
            // printButton
            // 
            this.printButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.printButton.Image = ((System.Drawing.Image)(resources.GetObject("printButton.Image")));
            this.printButton.ImageTransparentColor = System.Drawing.Color.Black;
            this.printButton.Name = "printButton";
            this.printButton.Size = new System.Drawing.Size(23, 23);
            this.printButton.Text = "Print";
            this.printButton.Click += new System.EventHandler(this.OnPrint);
            // 
            // printPreviewButton
            // 
            this.printPreviewButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.printPreviewButton.Image = ((System.Drawing.Image)(resources.GetObject("printPreviewButton.Image")));
            this.printPreviewButton.ImageTransparentColor = System.Drawing.Color.Black;
            this.printPreviewButton.Name = "printPreviewButton";
            this.printPreviewButton.Size = new System.Drawing.Size(23, 23);
            this.printPreviewButton.Text = "Print Preview";
            this.printPreviewButton.Click += new System.EventHandler(this.OnPrintPreview);
            // 
            // Separator11
            // 
            this.Separator11.Name = "Separator11";
            this.Separator11.Size = new System.Drawing.Size(6, 26);
            // 
            // ImportToolButton
            // 
            this.ImportToolButton.Image = global::SystemEditor.Properties.Resources.ImageDownload;
            this.ImportToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ImportToolButton.Name = "ImportToolButton";
            this.ImportToolButton.Size = new System.Drawing.Size(80, 23);
            this.ImportToolButton.Text = "Import";
            this.ImportToolButton.ToolTipText = "Import Test Results";
            this.ImportToolButton.DropDownOpening += new System.EventHandler(this.OnImportToolButtonOpening);
            // 
            // ExportToolButton
            // 
            this.ExportToolButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ExportToUsbButton});
            this.ExportToolButton.Image = global::SystemEditor.Properties.Resources.ImageUpload;
            this.ExportToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExportToolButton.Name = "ExportToolButton";
            this.ExportToolButton.Size = new System.Drawing.Size(77, 23);
            this.ExportToolButton.Text = "Export";
            this.ExportToolButton.ToolTipText = "Export System Files";
            this.ExportToolButton.DropDownOpening += new System.EventHandler(this.OnExportToolButtonOpening);
            // 
            // ExportToUsbButton
            // 
            this.ExportToUsbButton.Name = "ExportToUsbButton";
            this.ExportToUsbButton.Size = new System.Drawing.Size(103, 24);
            this.ExportToUsbButton.Text = "&USB";
            this.ExportToUsbButton.Click += new System.EventHandler(this.ExportToUSB_Click);
            // 
            // Separator1
            // 
            this.Separator1.Name = "Separator1";
            this.Separator1.Size = new System.Drawing.Size(6, 26);
            // 
            // cutButton
            // 
            this.cutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cutButton.Image = ((System.Drawing.Image)(resources.GetObject("cutButton.Image")));
            this.cutButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cutButton.Name = "cutButton";
            this.cutButton.Size = new System.Drawing.Size(23, 23);
            this.cutButton.Text = "C&ut";
            this.cutButton.Visible = false;
            this.cutButton.Click += new System.EventHandler(this.OnEditCut);
            // 
            // copyButton
            // 
            this.copyButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.copyButton.Image = ((System.Drawing.Image)(resources.GetObject("copyButton.Image")));
            this.copyButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.copyButton.Name = "copyButton";
            this.copyButton.Size = new System.Drawing.Size(23, 23);
            this.copyButton.Text = "&Copy";
            this.copyButton.Visible = false;
            this.copyButton.Click += new System.EventHandler(this.OnEditCopy);
            // 
            // pasteButton
            // 
            this.pasteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.pasteButton.Image = ((System.Drawing.Image)(resources.GetObject("pasteButton.Image")));
            this.pasteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.pasteButton.Name = "pasteButton";
            this.pasteButton.Size = new System.Drawing.Size(23, 23);
            this.pasteButton.Text = "&Paste";
            this.pasteButton.Visible = false;
            this.pasteButton.Click += new System.EventHandler(this.OnEditPaste);
            // 
            // Separator2
            // 
            this.Separator2.Name = "Separator2";
            this.Separator2.Size = new System.Drawing.Size(6, 26);
            this.Separator2.Visible = false;
            // 
            // helpButton
            // 
            this.helpButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.helpButton.Enabled = false;
            this.helpButton.Image = ((System.Drawing.Image)(resources.GetObject("helpButton.Image")));
            this.helpButton.ImageTransparentColor = System.Drawing.Color.Black;
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(23, 23);
            this.helpButton.Text = "Help";
            this.helpButton.Click += new System.EventHandler(this.OnHelpUserGuide);
            // 
            // Separator8
            // 
            this.Separator8.Name = "Separator8";
            this.Separator8.Size = new System.Drawing.Size(159, 6);
            // 
            // Separator10
            // 
            this.Separator10.Name = "Separator10";
            this.Separator10.Size = new System.Drawing.Size(155, 6);
            // 
            // MainForm
            // 
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(934, 673);
            this.Controls.Add(this.toolbar);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuStrip);
            this.Font = new System.Drawing.Font("Tahoma", 8F);
            this.Icon = global::SystemEditor.Properties.Resources.brasator;
            this.IsMdiContainer = true;
            this.Location = new System.Drawing.Point(0, 24);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.Text = "System Editor";
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainForm_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainForm_DragEnter);
            this.Controls.SetChildIndex(this._DockStation, 0);
            this.Controls.SetChildIndex(this._Splitter, 0);
            this.Controls.SetChildIndex(this.menuStrip, 0);
            this.Controls.SetChildIndex(this.statusStrip, 0);
            this.Controls.SetChildIndex(this.toolbar, 0);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.toolbar.ResumeLayout(false);
            this.toolbar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region constructor/destructor
        /// <summary>
        /// InitializeComponent must run first, because ShowSideBar docks into the _DockStation that
        /// the designer code sizes, and UpdateMenuItemState reads the menu fields it creates.
        /// </summary>
        public MainForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // The explorer is restored according to the setting saved on close. Menu state is
            // refreshed on idle rather than after each command.
            if (Settings.ShowFileExplorer)
                ShowSideBar();
            Application.Idle += new EventHandler(UpdateMenuItemState);
            // Program.AppTitle replaces the "System Editor" caption set in InitializeComponent.
            Text = Program.AppTitle;
        }
        #endregion

        #region Singelton Support
        /// <summary>
        /// Only GetInstance sets this. The constructor is public, so a form created with new is not
        /// recorded here.
        /// </summary>
        static MainForm theInstance = null;
        /// <summary>
        /// Creates the form on the first call and returns that same instance afterwards.
        /// </summary>
        public static MainForm GetInstance()
        {
            if (theInstance == null)
            {
                theInstance = new MainForm();
            }
            return theInstance;
        }
        #endregion

        #region public methods
        /// <summary>
        /// DockStyle.None in the settings means the explorer floats at the saved bounds instead of
        /// docking.
        /// </summary>
        public void ShowSideBar()
        {
            // The position is read from Settings on each call, so a changed docking position takes
            // effect the next time the explorer is shown.
            DockStyle screenPosition = Settings.DockPosition;
            if (screenPosition == DockStyle.None)
                FloatAt(FileExplorer, Settings.FloatBounds);
            else
                Dock(FileExplorer, screenPosition);
        }

        #endregion
        #region public properties

        /// <summary>
        /// A minimum able read-only property that makes visible to other application components 
        /// the currently active document.
        /// </summary>
        /// <remarks>The property returns null if there are no active or visible child 
        /// windows.</remarks>
        public IDocument ActiveDocument
        {
            // Null when no child is active or the active child is not a DocumentView.
            get 
            {
                DocumentView view = ActiveMdiChild as DocumentView;
                if (view == null)
                    return null;
                return view.Document;
            }
        }

        #endregion
        #region Event Handle Methods

        #region File Menu
        /// <summary>
        /// Removing first keeps repeated openings from stacking duplicates. Both inserts target the
        /// placeholder's current position, so the result reads: document command, its separator,
        /// add-in commands, their separator, placeholder.
        /// </summary>
        private void OnFileMenuOpening(object sender, EventArgs e)
        {
            RemoveCustomMenuItems(fileMenu);
            AddDocumentMeuuItems(fileMenu);
            AddCustomMenuItems(fileMenu, MenuItemType.FileSubMenuItem);

            if (ActiveDocument != null)
            {
                IPrintSupport printSupport = ActiveDocument.PrintSupport;
            }
        }

        private void OnFileNew(object sender, EventArgs e)
        {
            // Unlike OnButtonNew, the menu command ignores modifier keys and always opens the full
            // New dialog path.
            DocumentManager.NewDocument();
        }

        public  void OnFileOpen(object sender, EventArgs e)
        {
            // Shared by the Open menu item and the Open toolbar button. No path is given, so
            // choosing the file is left to the parameterless DocumentManager.OpenDocument.
            DocumentManager.OpenDocument();
        }

        private void OnFileSave(object sender, EventArgs e)
        {
            // Save acts only on the active child. With no child, or a child that is not a
            // DocumentView, nothing happens, which matches the disabled state UpdateMenuItemState
            // sets.
            DocumentView view = ActiveMdiChild as DocumentView;
            if (view == null)
                return;
            DocumentManager.SaveDocument(view.Document);
        }

        private void OnFileSaveAs( object sender, EventArgs e )
        {
            DocumentView view = ActiveMdiChild as DocumentView;
            if (view == null)
                return;
            // The one-argument overload leaves the dialog filter to DocumentManager.
            // OnFileSaveAsTornevan passes an explicit filter instead.
            DocumentManager.SaveDocumentAs(view.Document);
        }

        /// <summary>
        /// The filter limits the Save As dialog to .tornevan channel plans. Any other steps belong to
        /// DocumentManager.
        /// </summary>
        private void OnFileSaveAsTornevan(object sender, EventArgs e)
        {
            DocumentView view = ActiveMdiChild as DocumentView;
            if (view == null)
                return;
            DocumentManager.SaveDocumentAs(
                view.Document, "AT2500 Channel Plans (*.tornevan)|*.tornevan");
        }

        private void OnFileSaveAll( object sender, EventArgs e )
        {
            // Saves through DocumentManager whichever child is active. It does not depend on the
            // view checks the other save handlers make.
            DocumentManager.SaveAll();
        }

        private void OnFileSaveTemplate( object sender, EventArgs e )
        {
            DocumentView view = ActiveMdiChild as DocumentView;
            if (view == null)
                return;
            // SaveTemplateMenuItem starts disabled in InitializeComponent and becomes usable only
            // once UpdateMenuItemState sees a savable active document.
            DocumentManager.SaveTemplate(view.Document);
        }

        private void OnPrint(object sender, EventArgs e)
        {
            // The print commands pass ActiveDocument as it is, without the null test the save
            // handlers make. UpdateMenuItemState disables them whenever no document view is
            // active.
            DocumentManager.PrintDocument(ActiveDocument);
        }

        private void OnPrintPreview(object sender, EventArgs e)
        {
            DocumentManager.PrintPreview(ActiveDocument);
        }

        private void OnPrintSetup(object sender, EventArgs e)
        {
            DocumentManager.PrintSetup(ActiveDocument);
        }

        private void OnAppExit(object sender, EventArgs e)
        {
            // The documents are closed first, so Cancel at one keeps the editor running (Mono's
            // Application.Exit closes the main window whatever its documents answer).
            foreach (Form mdichildForm in MdiChildren)
            {
                mdichildForm.Close();
                // Close leaves a child undisposed when its closing handler cancels. A live form
                // here therefore means the user refused, and the loop stops before
                // Application.Exit.
                if (!mdichildForm.IsDisposed)
                    return;
            }
            Application.Exit();
        }
        #endregion

        #region Edit Menu
        private void OnEditCut(object sender, EventArgs e)
        {

        }

        private void OnEditCopy(object sender, EventArgs e)
        {

        }

        private void OnEditPaste(object sender, EventArgs e)
        {

        }
        #endregion

        #region View Menu
        private void OnViewToolbar(object sender, EventArgs e)
        {
            // CheckOnClick has already flipped Checked by the time Click fires, so the toolbar
            // follows the new check state.
            toolbar.Visible = toolBarMenuItem.Checked;
        }

        private void OnViewStatusBar(object sender, EventArgs e)
        {
            // The same CheckOnClick ordering applies here: the status strip follows the new check
            // state.
            statusStrip.Visible = statusBarMenuItem.Checked;
        }
        #endregion

        #region Extra Menu
        private void OnToolsOptions(object sender, EventArgs e)
        {
            // The dialog is modal, and its DialogResult is not used here. Applying any options is
            // left to OptionSheet.
            OptionSheet option = new OptionSheet();
            option.ShowDialog();
        }
        #endregion

        #region Window Menu
        /// <summary>
        /// windowsMenu is the MdiWindowListItem, so WinForms appends a separator and the
        /// child-window list to it. With no documents, a trailing separator is dropped and every
        /// entry is disabled. The test uses DocumentManager.Documents, not MdiChildren.
        /// </summary>
        private void OnWindowMenuOpening(object sender, EventArgs e)
        {
            if (DocumentManager.Documents.Count == 0)
            {
                // Only the last entry is tested, once per opening. Example: the six designer
                // entries plus a leftover separator give a Count of 7, so index 6 is tested and
                // removed. The six designer entries never leave, so the index cannot go below 5.
                int index = windowsMenu.DropDownItems.Count - 1;
                if (windowsMenu.DropDownItems[index] is ToolStripSeparator)
                     windowsMenu.DropDownItems.RemoveAt(index);
                foreach( ToolStripItem item in windowsMenu.DropDownItems)
                    item.Enabled = false;
            }
            else
            {
                // Every entry is re-enabled, including the hidden New Window item. Visible is not
                // touched, so hidden items stay hidden.
                foreach (ToolStripItem item in windowsMenu.DropDownItems)
                    item.Enabled = true;
            }
        }

        private void OnWindowCascade(object sender, EventArgs e)
        {
            // LayoutMdi arranges all MDI children, including any that are not DocumentViews.
            LayoutMdi(MdiLayout.Cascade);
        }

        private void OnTileWindowVertically(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.TileVertical);
        }

        private void OnTileWindowHorizontally(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.TileHorizontal);
        }

        private void OnArrangeWindowIcons(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.ArrangeIcons);
        }

        private void OnCloseAllWindows(object sender, EventArgs e)
        {
            // MdiChildren returns a fresh array, so closing children inside the loop does not
            // disturb it. A child that cancels stays open, and the loop goes on to the next one.
            foreach (Form mdichildForm in MdiChildren)
                mdichildForm.Close();
        }
        #endregion

        #region Help Menu
        private void OnAbout(object sender, EventArgs e)
        {
            AboutForm aboutForm = new AboutForm();
            // Shown modally with this form as owner, so the editor waits until the dialog is
            // closed.
            aboutForm.ShowDialog(this);
        }

        /// <summary>
        /// The help file path is resolved against the executable's folder, not the working
        /// directory. Process.Start opens it through its shell association. A missing file or a
        /// missing association raises Win32Exception, which is shown to the user; any other
        /// exception propagates.
        /// </summary>
        private void OnHelpUserGuide( object sender, EventArgs e )
        {
            string progdir = Path.GetDirectoryName( Application.ExecutablePath );
            string filename = Path.Combine(progdir, Resources.HelpFilePath);

            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo(filename);
                startInfo.WindowStyle = ProcessWindowStyle.Maximized;
                Process.Start( startInfo );
            }
            catch (System.ComponentModel.Win32Exception Win32error)
            {
                MessageBox.Show(Win32error.Message, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Button
        /// <summary>
        /// Only Ctrl on its own picks the full New dialog. A plain click, or Ctrl combined with
        /// other modifiers, creates the default document.
        /// </summary>
        private void OnButtonNew(object sender, EventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control)
            {
                DocumentManager.NewDocument();
            }
            else
            {
                DocumentManager.NewDefaultDocument();
            }
        }
        #endregion

        #region Drag and Drop files
        private void MainForm_DragDrop(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.All;
        }

        private void MainForm_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
        }

        #endregion
        #endregion

        #region private functions
        /// <summary>
        /// Runs on every Application.Idle, so it must stay cheap. Any exception from Factory or
        /// PrintSupport is swallowed, which leaves saving and printing disabled. Save All follows
        /// only the active document's CanSave. USB export is enabled whenever a document view is
        /// active.
        /// </summary>
        private void UpdateMenuItemState(object sender, EventArgs e)
        {
            DocumentView view = ActiveMdiChild as DocumentView;

            string caption = string.Empty;
            bool canSave = false;
            bool canPrint = false;

            if (view != null)
            {
                try
                {
                    // Both reads share one try block. Example: if CanSave returns true and then
                    // reading PrintSupport throws, canSave keeps true and canPrint stays false,
                    // because canSave was assigned before the throw.
                    canSave = view.Document.Factory.CanSave;
                    canPrint = (view.Document.PrintSupport != null);
                }
                catch { }

                caption = ((Control)view).Text;
                
                //File Menu
                saveAllMdenuItem.Enabled = saveMenuItem.Enabled = canSave;
                // Save As and Save As Template also follow CanSave. A document whose factory
                // cannot save gets none of the write commands from these menus.
                saveAsMenuItem.Enabled = SaveTemplateMenuItem.Enabled = canSave;
                //File ToolBar
                saveButton.Enabled = saveAllButton.Enabled = SaveTornevanButton.Enabled = canSave;

                ExportToUsbButton.Enabled = ExportToUsbMenuItem.Enabled = true;

                // canPrint only tests that PrintSupport is non-null. What printing can actually do
                // is decided by DocumentManager.
                printSetupMenuItem.Enabled = printMenuItem.Enabled = printPreviewMenuItem.Enabled = canPrint;
                printButton.Enabled = printPreviewButton.Enabled = canPrint;
            }
            else
            {
                //File Menu
                saveAllMdenuItem.Enabled = saveMenuItem.Enabled = false;
                // This branch sets every control the branch above sets, so no control keeps the
                // state it had for a view that is no longer active.
                saveAsMenuItem.Enabled = SaveTemplateMenuItem.Enabled = false;
                //File ToolBar
                saveButton.Enabled = saveAllButton.Enabled = SaveTornevanButton.Enabled = false;

                ExportToUsbButton.Enabled = ExportToUsbMenuItem.Enabled = false;

                printSetupMenuItem.Enabled = printMenuItem.Enabled = printPreviewMenuItem.Enabled = false;
                printButton.Enabled = printPreviewButton.Enabled = false;
                
            }

            FileExplorerMenuGroup.Checked = FileExplorer.Displayed;
        }

        private void OnToolMenuOpening(object sender, EventArgs e)
        {
            // Tools gets no document command, only registered ToolSubMenuItem entries, with a
            // separator allowed. Example: with two registered tool items, they go to 0 and 1, the
            // separator to 2, and the placeholder and Options shift to 3 and 4.
            RemoveCustomMenuItems(toolsMenu);
            AddCustomMenuItems(toolsMenu, MenuItemType.ToolSubMenuItem);
        }
        #endregion

        #region Register Menu Item functions
        /// <summary>
        /// The list is static and shared by all forms. Duplicates are kept, so registering the same
        /// item twice shows it twice, and the result is always true.
        /// </summary>
        public static bool RegisterMenuItem(IMenuItem item)
        {
            MenuItems.Add(item);
            return true;
        }

        public static bool UnregisterMenuItem(IMenuItem item)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Custom entries are recognised only by their Tag: an IMenuItem, or the string
        /// "CUSTOM_SEPARATOR". The "CUSTOM_INSERT" placeholders and the other designer items
        /// survive. The designer items in Import and Export that are tagged "CUSTOM_SEPARATOR" are
        /// removed the first time those menus open.
        /// </summary>
        private void RemoveCustomMenuItems(ToolStripDropDownItem owner)
        {
            // RemoveAt shifts the later items down by one, so i steps back to test the item that
            // moved into slot i. Without this, the second of two adjacent custom entries would be
            // skipped.
            for (int i = 0; i < owner.DropDownItems.Count; i++)
            {
                object tag = owner.DropDownItems[i].Tag;
                if (tag != null)
                {
                    // Document commands from AddDocumentMeuuItems carry their IMenuItem as Tag and
                    // match the first test. The separators this class inserts carry
                    // "CUSTOM_SEPARATOR" and match the second.
                    if (tag is IMenuItem || tag.ToString() == "CUSTOM_SEPARATOR")
                        owner.DropDownItems.RemoveAt(i--);
                }
            }
        }

        /// <summary>
        /// Inserts the active view's own command just above the "CUSTOM_INSERT" placeholder, or at
        /// the top if no placeholder exists. Example: placeholder at 8, the new item goes to 8, the
        /// placeholder moves to 9, and the item at 10 is tested. If that item is not a separator, a
        /// tagged separator is put at 9, between the new item and the placeholder.
        /// </summary>
        private void AddDocumentMeuuItems(ToolStripMenuItem owner)
        {
            if (ActiveMdiChild != null && ActiveMdiChild is DocumentView )
            {
                DocumentView view = (DocumentView)ActiveMdiChild;
                // Each view can offer one command of its own. A null means the view has none, and
                // nothing is added, not even a separator.
                IMenuItem item = view.GetMenuItem();
                if (item == null)
                    return;
                
                ToolStripMenuItem menuItem = new ToolStripMenuItem();
                menuItem.Text = item.Command;
                // A click goes straight to the item's OnInvoke. The Tag set below is what lets
                // RemoveCustomMenuItems find and discard this entry at the next opening.
                menuItem.Click += new System.EventHandler(item.OnInvoke);
                menuItem.Tag = item;

                int index = 0;
                foreach (ToolStripItem i in owner.DropDownItems)
                {
                    if (i.Tag != null && i.Tag.ToString() == "CUSTOM_INSERT")
                    {
                        index = owner.DropDownItems.IndexOf(i);
                        break;
                    }
                }
                owner.DropDownItems.Insert(index++, menuItem);
                
                // In the File menu, index + 1 lands on the designer separator below the hidden
                // placeholder, so no tagged separator is added there.
                if (owner.DropDownItems[index + 1] is ToolStripSeparator)
                    return;

                ToolStripSeparator separator = new ToolStripSeparator();
                separator.Tag = "CUSTOM_SEPARATOR";
                // The separator takes the placeholder's slot, which leaves it between the new
                // command and the placeholder.
                owner.DropDownItems.Insert(index, separator);
            }

        }

        private void AddCustomMenuItems(ToolStripDropDownItem owner, MenuItemType type)
        {
            // This overload allows a separator and is used by File and Tools. Import and Export
            // call the three-argument form with true to suppress it.
            AddCustomMenuItems(owner, type, false);
        }

        /// <summary>
        /// Registered items of the given type are inserted above the placeholder, at index 0 if
        /// there is none, in registration order. A separator is added only when at least one item
        /// was added, separators are allowed, and the menu holds more than just the new items.
        /// </summary>
        private void AddCustomMenuItems(ToolStripDropDownItem owner, MenuItemType type, bool withoutSeparator)
        {
            // InsertIndex of menu which is above #<CustomItem> line.
            int insertindex = 0;

            // The search stops at the first "CUSTOM_INSERT" item, so any later one is ignored.
            foreach (ToolStripItem i in owner.DropDownItems)
            {
                if (i.Tag != null && i.Tag.ToString() == "CUSTOM_INSERT")
                {
                    insertindex = owner.DropDownItems.IndexOf(i); 
                    break;
                }
            }

            int count = 0;
            foreach (IMenuItem item in MenuItems)
            {
                // The item's Type selects its menu. An item appears only in the drop-downs opened
                // with that MenuItemType.
                if (item.Type == type)
                {
                    // A new CustomMenuItem wrapper is built for each matching item on every
                    // opening.
                    System.Windows.Forms.ToolStripMenuItem subMenuTest = new CustomMenuItem(item);
                    // The post-increment keeps registration order. Each item lands just below the
                    // previous one, and the placeholder keeps sliding down.
                    owner.DropDownItems.Insert(insertindex++, subMenuTest);
                    count++;
                }
            }

            // Example: an empty drop-down with two matching items gives Count 2, equal to count 2,
            // so no separator is added. In Tools, the placeholder and Options raise Count to 4, so
            // one separator is added.
            if (!withoutSeparator && count > 0 && owner.DropDownItems.Count != count)
            {
                ToolStripSeparator sep = new ToolStripSeparator();
                sep.Tag = "CUSTOM_SEPARATOR";
                // After the loop, insertindex is the placeholder's slot, or the slot just after
                // the new items, so the separator sits below the added entries.
                owner.DropDownItems.Insert(insertindex, sep);
            }
        }
        #endregion

        #region Recent Files
        /// <summary>
        /// 重新开启最新的档案
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnOpenRencentFile( object sender, ToolStripItemClickedEventArgs e )
        {
            // Entries without a non-empty string Tag, such as the "empty" entry, are ignored.
            ToolStripItem menuItem = e.ClickedItem;
            string filename = menuItem.Tag as string;
            if(filename != null && filename != string.Empty)
                DocumentManager.OpenDocument(filename);
        }

        /// <summary>
        /// The list is rebuilt on every opening, and Clear also drops the designer's "(Empty)"
        /// entry. Each entry shows "&amp;n. path" with a 1-based mnemonic, for example "&amp;3. "
        /// and the path for the third file. The path is kept in Tag for OnOpenRencentFile. An empty
        /// list shows one disabled entry with no Tag.
        /// </summary>
        private void OnEnumRecentFiles(object sender, EventArgs e)
        {
            RecentMenuItem.DropDownItems.Clear();
                        
            // Settings.GetRecentFiles is called on every opening, so the list reflects files
            // opened since the menu was last shown.
            StringCollection recentFiles = Settings.GetRecentFiles();
            if (recentFiles.Count == 0)
            {
                ToolStripMenuItem subMenu = new ToolStripMenuItem();
                subMenu.Text = Resources.Empty;
                subMenu.Enabled = false;
                RecentMenuItem.DropDownItems.Add(subMenu);
            }
            else
            {
                for (int i = 0; i < recentFiles.Count; ++i)
                {
                    ToolStripMenuItem subMenu = new ToolStripMenuItem();
                    // From the tenth file on, the number has two digits, for example "&10.", and
                    // only its first digit acts as the access key.
                    subMenu.Text = string.Format("&{0}. {1}", i+1, recentFiles[i]);
                    subMenu.Tag = recentFiles[i];
                    RecentMenuItem.DropDownItems.Add(subMenu);
                }                
            }
            
        }
        #endregion

        /// <summary>
        /// Unchecking detaches the explorer panel by clearing its Parent. The check mark is
        /// re-synced from FileExplorer.Displayed on idle, so closing the panel another way updates
        /// it too.
        /// </summary>
        private void OnViewFileExplorer(object sender, EventArgs e)
        {
            // Checked already holds the new state, because CheckOnClick toggles it before Click
            // fires.
            if (FileExplorerMenuGroup.Checked)
            {
                ShowSideBar();
            }
            else
            {
                FileExplorer.Parent = null;
            }
        }

        /// <summary>
        /// The document is saved before export, and the export dialog opens only if the save
        /// succeeds. That way the file handed over by name matches what is in the editor.
        /// </summary>
        private void ExportToUSB_Click(object sender, EventArgs e)
        {
            DocumentView view = ActiveMdiChild as DocumentView;
            if (view == null)
                return;

            // The boolean from SaveDocument is taken as success. A false result skips the export
            // dialog entirely.
            if (DocumentManager.SaveDocument(view.Document))
            {
                ExportToUsb exportToUsb = new ExportToUsb(view.Document.Filename);
                // Modal with this form as owner, so the editor waits until the export dialog is
                // closed.
                exportToUsb.ShowDialog(this);
            }
        }

        #region Singleton Instance Support

        /// <summary>
        /// This stores the explorer visibility that the constructor reads on the next launch.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Only the explorer visibility is stored here. The dock position and float bounds that
            // ShowSideBar reads are not written by this handler.
            Settings.ShowFileExplorer = FileExplorer.Displayed;
        }

        /// <summary>
        /// The window is restored from minimized before it is brought forward, so the opened
        /// document is visible.
        /// </summary>
        private void OnOpenDocumentCommand(object data, EventArgs e)
        {
            //如果视窗最小化
            if (this.WindowState == FormWindowState.Minimized)
                this.WindowState = FormWindowState.Normal;

            //把视窗推到最前面来
            this.BringToFront();
            // Activate also gives the window focus, while BringToFront alone only changes the
            // z-order.
            this.Activate();
            DocumentManager.OpenDocument(data as string);
        }

        /// <summary>
        /// The sending process passes the file path in a WM_COPYDATA message. BeginInvoke queues
        /// the open so that this handler returns first and the document is opened afterwards.
        /// lpData arrives as the sender argument, and OnOpenDocumentCommand casts it to string, so
        /// a non-string payload becomes null. base.WndProc still runs for every message, including
        /// this one.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            //接收运行实体传送来的讯息
            if (m.Msg == 0x004A) // WM_COPYDATA
            {
                COPYDATASTRUCT cpd = new COPYDATASTRUCT();
                // GetLParam needs the target type to marshal the structure that lParam points to.
                // That pointer is valid only while this message is handled, so lpData is copied
                // into a managed string here rather than in the queued call.
                Type t = cpd.GetType();
                cpd = (COPYDATASTRUCT)m.GetLParam(t);
                EventHandler Command = new EventHandler(OnOpenDocumentCommand);
                this.BeginInvoke( Command , new object[] { cpd.lpData, null } );
            }
            base.WndProc( ref m );
        }

        /// <summary>
        /// args[0] is the executable path, so args[1] is the first user argument. Only that one
        /// file is opened, and the form is made visible before it opens.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // base.OnLoad runs first, so Load subscribers finish before any command-line file is
            // opened.
            base.OnLoad(e);
            Visible = true;
            string[] args = System.Environment.GetCommandLineArgs();
            if (args.Length > 1)
            {
                DocumentManager.OpenDocument(args[1]);
            }
        }

        #endregion

        private void OnImportMenuOpening( object sender, EventArgs e )
        {
            // The Import and Export submenus and the toolbar drop-downs each rebuild their own
            // list from the same MenuItems. A registered import item therefore appears both in
            // File > Import and under the Import button.
            RemoveCustomMenuItems(importSubMenuItem);
            AddCustomMenuItems(importSubMenuItem, MenuItemType.ImportSubMenuItem, true);
        }

        private void OnExportMenuOpening(object sender, EventArgs e)
        {
            RemoveCustomMenuItems(exportSubMenuItem);
            // Export has no "CUSTOM_INSERT" placeholder, so registered items go in at index 0,
            // above the fixed USB entry.
            AddCustomMenuItems(exportSubMenuItem, MenuItemType.ExportSubMenuItem, true);
        }

        private void OnImportToolButtonOpening(object sender, EventArgs e)
        {
            // ImportToolButton starts with no items, so its drop-down stays empty until an
            // ImportSubMenuItem is registered.
            RemoveCustomMenuItems(ImportToolButton);
            AddCustomMenuItems(ImportToolButton, MenuItemType.ImportSubMenuItem, true);
        }

        private void OnExportToolButtonOpening(object sender, EventArgs e)
        {
            RemoveCustomMenuItems(ExportToolButton);
            // This rebuilds the Export toolbar drop-down the same way as the File menu's Export
            // submenu. Registered items go above the fixed USB button entry, with no separator.
            AddCustomMenuItems(ExportToolButton, MenuItemType.ExportSubMenuItem, true);
        }

    }
}
