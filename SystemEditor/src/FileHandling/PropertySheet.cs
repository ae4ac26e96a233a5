/*
 * Shows a properties dialog for one file item, with tabs built from a static list of file handlers
 * that all sheets share. The static constructor creates that list and registers a generic handler
 * first. The public constructor stores the item and asks each handler that accepts it for property
 * pages. Each page's control fills a new tab, and the tab's Tag keeps the page so that OnApply can
 * ask every page to commit its changes.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;

using SystemEditor.Controls;
using SystemEditor.FileService;

namespace SystemEditor.FileHandling
{
    public class PropertySheet :
        SystemEditor.Controls.PropertySheet
    {
        /// <summary>
        /// Shared by every sheet; pages are gathered only in the constructor, so registering or
        /// removing a handler affects only sheets built afterwards.
        /// </summary>
        private static FileHandlers    _FileHandlers;
        private IFileItem       FileItem;
        private System.ComponentModel.IContainer components;

        static PropertySheet()
        {
            _FileHandlers = new FileHandlers();
            RegisterHandler(new GenericFileHandler());
        }

        /// <summary>
        /// Leaves FileItem unset and adds no pages.
        /// </summary>
        private PropertySheet()
        {
            this.InitializeComponent();
        }

        public PropertySheet(IFileItem item)
        {
            // Set before InitPropertyPages, which passes it to every handler.
            this.FileItem = item;
            this.InitializeComponent();
            this.InitPropertyPages();
        }

        public static FileHandlers FileHandlers
        {
            get { return _FileHandlers; }
        }

        private void InitPropertyPages()
        {
            PropertyPages   pages;
            Control         ctrl;
            TabPage         page;

            // Tabs follow the list's order, and several handlers may add pages for the same item.
            foreach (IFileHandler handler in FileHandlers)
            {
                if (handler.Handled(this.FileItem) == true)
                {
                    pages   = handler.GetPropPages(this.FileItem);
                    // A handler that accepts the item but returns null adds no tabs.
                    if (pages != null)
                    {
                        foreach (IPropertyPage ppage in pages)
                        {
                            ctrl    = ppage.GetPropPage();
                            page    = new TabPage(ppage.PageCaption);
                            ctrl.Parent = page;
                            ctrl.Dock   = DockStyle.Fill;
                            // OnApply finds the page again through this Tag.
                            page.Tag    = ppage;
                            page.UseVisualStyleBackColor    = true;
                            this.Sheet.TabPages.Add(page);
                        }
                    }
                }
            }

            return;
        }

        public static void RegisterHandler(IFileHandler handler)
        {
            // A handler already in the list is not added twice.
            if (FileHandlers.Contains(handler) == false)
            {
                FileHandlers.Add(handler);
            }

            return;
        }

        public static void UnregisterHandler(IFileHandler handler)
        {
            FileHandlers.Remove(handler);

            return;
        }

        protected override void OnApply(EventArgs e)
        {
            IPropertyPage   ppage;

            foreach (TabPage page in this.Sheet.TabPages)
            {
                // Tabs whose Tag is not a property page are skipped.
                if (page.Tag is IPropertyPage)
                {
                    ppage   = page.Tag as IPropertyPage;
                    ppage.ApplyChanges();
                }
            }

            base.OnApply(e);

            return;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PropertySheet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(374, 455);
            this.Name = "PropertySheet";
            this.ShowApply = false;
            this.Text = "Properties";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
