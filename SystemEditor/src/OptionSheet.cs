/*
 * Builds a tabbed options dialog from a static list of option pages that every sheet shares. The
 * static constructor registers one page. Each new sheet adds a tab for each registered page whose
 * control is non-null, and subscribes to every page's Modified and ValidityChanged events.
 * Applying saves each tab's page before the base apply runs, and disposal detaches the handlers
 * from the registered pages.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SystemEditor
{
    public class OptionSheet : Controls.PropertySheet
    {
        private static OptionPages OptionPages;

        /// <summary>
        /// Holds the senders whose latest report was invalid, and a set counts repeated reports
        /// only once. For example, if two pages are invalid and one turns valid, the count drops to
        /// 1 and the sheet stays invalid.
        /// </summary>
        private readonly HashSet<object> invalidPages = new HashSet<object>();

        static OptionSheet()
        {
            OptionPages = new OptionPages();
            RegisterOptionPage(new GenericOption());
        }

        public OptionSheet()
        {
            InitializeComponent();
            InitializeOptionPages();
        }

        public static void RegisterOptionPage(IOptionPage page)
        {
            // Duplicate registrations are ignored, so a page yields at most one tab per sheet.
            if (!OptionPages.Contains(page))
            {
                OptionPages.Add(page);
            }
        }


        public static void UnregisterOptionPage(IOptionPage page)
        {
            OptionPages.Remove(page);
        }

 
        private void InitializeOptionPages()
        {
            foreach (IOptionPage p in OptionPages)
            {
                TabPage page = new TabPage(p.PageCaption);
                page.UseVisualStyleBackColor = true;
                page.Tag = p;

                Control ctrl = p.InitOptionPage(Program.Instance);
                // Handlers are attached before the null check, so they are attached even for pages
                // that get no tab.
                p.Modified += new EventHandler(OnPageModified);
                p.ValidityChanged += new ValidityEventHandler(OnDataValidChanged);

                // A page that returns no control gets no tab, so OnApply never saves it.
                if (ctrl != null)
                {
                    ctrl.Parent = page;
                    ctrl.Dock = DockStyle.Fill;

                    Sheet.TabPages.Add(page);
                }
            }
        }


        void OnDataValidChanged(object sender, ValidityEventArgs e)
        {
            if (e.Valid)
            {
                invalidPages.Remove(sender);
            }
            else
            {
                invalidPages.Add(sender);
            }
            SetDataValid(invalidPages.Count == 0);
        }

        void OnPageModified(object sender, EventArgs e)
        {
            SetModified();
        }


        protected override void OnApply(EventArgs e)
        {
            foreach (TabPage page in Sheet.TabPages)
            {
                // Only tabs whose Tag holds an option page are saved; any other tab is skipped.
                if (page.Tag is IOptionPage)
                {
                    IOptionPage op = (IOptionPage)page.Tag;
                    op.SaveSettings(Program.Instance);
                }
            }

            base.OnApply(e);
        }


    #region IDisposable Members

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            foreach (IOptionPage p in OptionPages)
            {
                // Unsubscribing with a new delegate works because delegates compare equal when
                // their target and method match.
                p.Modified -= new EventHandler(OnPageModified);
                p.ValidityChanged -= new ValidityEventHandler(OnDataValidChanged);
            }
        }
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #endregion

    #region Windows Form Designer generated code

    private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            //// Sheet
        this.Sheet.Location = new System.Drawing.Point(6, 5);
            this.Sheet.Size = new System.Drawing.Size(437, 444);

            //// OptionSheet
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.ClientSize = new System.Drawing.Size(449, 487);
            this.Name = "OptionSheet";
            this.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.Text = "Options";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
