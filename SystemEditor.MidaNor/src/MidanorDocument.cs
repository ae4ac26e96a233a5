/*
 * Loads and saves a binary channel plan file made of a header, a table count's worth of channel
 * tables and a footer, and tracks unsaved changes in the view's title. Load reads the file fully
 * before accepting it and reports failures in a message box. Save serializes into memory first,
 * lets BeforeSave cancel, and writes the file in one call. The factory, file handler and extension
 * classes tie this document type into the editor by its .midanor extension.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using SystemEditor.MidaNor.Serialize;

namespace SystemEditor.MidaNor
{
    /// <summary>
    /// A MidaNor channel plan file: the file header, each channel table followed by its channels,
    /// and the footer, read and written in that order.
    /// </summary>
    public class MidanorDocument : IDocument
    {
        MidanorFactory _Factory;
        MidanorView _View;
        string _Filename = string.Empty;
        bool _Modified;
        /// <summary>
        /// Until tracking is switched on, setting Modified has no effect at all.
        /// </summary>
        bool _TrackChanges;

        public event BeforeSaveHandler BeforeSave;
        public event AfterSavedHandler AfterSave;

        public FileHeader Header = new FileHeader();
        public List<ChannelTableBlock> ChannelTables = new List<ChannelTableBlock>();

        public MidanorDocument(MidanorFactory factory)
        {
            _Factory = factory;
            _View = new MidanorView(this);
        }

        public IDocumentFactory Factory
        {
            get { return _Factory; }
        }

        public string Filename
        {
            get { return _Filename; }
        }

        public bool TrackChanges
        {
            get { return _TrackChanges; }
            set { _TrackChanges = value; }
        }

        /// <summary>
        /// Changes count only once they are tracked; the window title carries a "*" while the
        /// document is modified.
        /// </summary>
        public bool Modified
        {
            get { return _Modified; }
            set
            {
                // A repeated value or untracked changes leave both the flag and the title
                // unchanged.
                if (_Modified == value || !_TrackChanges) return;
                _Modified = value;
                // Any trailing stars are trimmed before one is appended, so plan.midanor* becomes
                // plan.midanor when cleared and never gains a second star.
                _View.Text = _View.Text.TrimEnd('*') + (value ? "*" : string.Empty);
            }
        }

        public DocumentView View
        {
            get { return _View; }
        }

        public IPrintSupport PrintSupport
        {
            get { return null; }
        }

        /// <summary>
        /// A file that is no MidaNor file is refused with the reader's message; one cut short is
        /// refused as no MidaNor file.
        /// </summary>
        public bool Load(string file, OpenDocFlags flags)
        {
            try
            {
                // The whole file is parsed inside the try, so any read error rejects the load
                // instead of leaving a half-read document.
                using (Stream stream = File.OpenRead(file))
                    Read(new Reader(stream));
            }
            catch (Exception ex)
            {
                // A stream that ends early gets the generic invalid-file text, while other errors
                // show their own message.
                MessageBox.Show(ex is EndOfStreamException ? Properties.Resources.InvalidMidaNor : ex.Message, Properties.Resources.MidaNor, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // A template opens untitled, so a later save must be given a new path.
            _Filename = (flags == OpenDocFlags.Template) ? string.Empty : file;
            // Set on the field directly, so loading neither touches the title nor depends on
            // TrackChanges.
            _Modified = false;
            return true;
        }

        public bool Save(string file)
        {
            BeforeSaveCancelArgs args = new BeforeSaveCancelArgs();
            args.Path = file;
            if (BeforeSave != null)
                BeforeSave(args);
            // A handler that sets Cancel stops the save before anything is written.
            if (args.Cancel)
                return false;

            // The document is serialized into memory first, so an exception from Write leaves the
            // existing file untouched.
            using (MemoryStream buffer = new MemoryStream())
            {
                Write(new Writer(buffer));
                File.WriteAllBytes(file, buffer.ToArray());
            }
            _Filename = file;
            // Clearing Modified strips the star, and the next line replaces the title with the
            // bare file name anyway.
            Modified = false;
            _View.Text = Path.GetFileName(file);
            if (AfterSave != null)
                AfterSave();
            return true;
        }

        void Read(Reader r)
        {
            // Read returns the header, and its TablesCount decides how many tables follow.
            Header = Header.Read(r);
            ChannelTables.Clear();
            for (int i = 0; i < Header.TablesCount; i++)
            {
                ChannelTableBlock table = new ChannelTableBlock(this);
                table.Read(r);
                ChannelTables.Add(table);
            }
            // The footer is read only to reach the end of the format; a file cut short throws here
            // and Load catches it.
            new FileFooterBlock().Read(r);
        }

        void Write(Writer w)
        {
            // The count is refreshed from the list so the header always matches the tables written
            // after it; it is cast to ushort.
            Header.TablesCount = (ushort)ChannelTables.Count;
            Header.Write(w);
            foreach (ChannelTableBlock table in ChannelTables)
                table.Write(w);
            new FileFooterBlock().Write(w);
        }
    }

    /// <summary>
    /// The MidaNor document type: opens and saves *.midanor channel plan files.
    /// </summary>
    public class MidanorFactory : IDocumentFactory
    {
        public string Name
        {
            get { return Properties.Resources.MidaNorChannelPlans; }
        }

        public string Description
        {
            get { return Properties.Resources.MidaNorChannelPlans; }
        }

        public bool CanCreate
        {
            // No new documents or templates; the type only opens existing files and saves them.
            get { return false; }
        }

        public bool CanSave
        {
            get { return true; }
        }

        public TemplateInfo[] Templates
        {
            get { return new TemplateInfo[0]; }
        }

        public string OpenFilters
        {
            get { return Properties.Resources.OpenDocFilters; }
        }

        public string SaveFilters
        {
            get { return Properties.Resources.OpenDocFilters; }
        }

        public bool IsSupported(string extension)
        {
            // The comparison ignores case, so .MIDANOR matches as well.
            return string.Compare(extension, ".midanor", true) == 0;
        }

        public IDocument CreateDocument()
        {
            return new MidanorDocument(this);
        }

        public bool SaveAsTemplate(string name, IDocument doc)
        {
            return false;
        }
    }

    /// <summary>
    /// Shows a MidaNor file's property page in the sidebar.
    /// </summary>
    public class MidanorFileHandler : IFileHandler
    {
        public bool Handled(IFileItem item)
        {
            // Folders are never handled, even if their name ends in .midanor.
            return !item.IsFolder && string.Compare(Path.GetExtension(item.Name), ".midanor", true) == 0;
        }

        public IMenuItem GetContexMenu(IFileItem item)
        {
            return null;
        }

        public PropertyPages GetPropPages(IFileItem item)
        {
            PropertyPages pages = new PropertyPages();
            // Every handled file gets a single property page.
            pages.Add(new PropertyPage());
            return pages;
        }
    }

    /// <summary>
    /// The MidaNor plug-in: registers the document type and the file handler.
    /// </summary>
    public class Extension : IExtension
    {
        public string Name
        {
            get { return Properties.Resources.MidaNor; }
        }

        public string Description
        {
            get { return Properties.Resources.MidaNorChannelPlans; }
        }

        public string Company
        {
            get { return Properties.Resources.MidaNor; }
        }

        public string Version
        {
            get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        public bool Init(ISystemEditor framework)
        {
            // Registering both pieces is what makes the editor open .midanor files and show their
            // property page.
            framework.RegisterDocumentFactory(new MidanorFactory());
            framework.RegisterFileHandler(new MidanorFileHandler());
            return true;
        }

        public bool Term()
        {
            return true;
        }
    }
}
