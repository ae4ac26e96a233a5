/*
 * Coordinates creating, opening, saving, closing and printing documents inside the main MDI
 * window, keeping all state in static fields. Each document comes from a registered
 * IDocumentFactory, chosen by configured name and template, by file extension, or by the user in a
 * dialog. LoadDocumentHelper then creates the document, loads it, titles its view, parents the
 * view to MainForm and adds the document to the shared Documents list. FormClosing on each view
 * goes through CloseDocument, which may save or cancel the close, and FormClosed removes the
 * document from the list. Static fields also remember the last open directory and filter and count
 * untitled documents.
 */
using SystemEditor.Printing;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Printing;
using SystemEditor.Properties;

namespace SystemEditor
{
    public delegate void DocumentEventHandler(IDocument doc);

    public class DocumentManager
    {
        /// <summary>
        /// Runs once before the class is first used, so Documents and Factories are never null.
        /// </summary>
        static DocumentManager()
        {
            _factories = new DocumentFactories();
            _documents = new Documents();
        }

        /// <summary>
        /// Raised after any successful save, from SaveDocument as well as SaveDocumentAs, and
        /// skipped when nothing subscribes.
        /// </summary>
        public static event DocumentEventHandler DocumentSavedAs;

        public static Documents Documents
        {
            get { return _documents; }
        }

        public static DocumentFactories Factories
        {
            get { return _factories; }
        }

        /// <summary>
        /// An empty stored value falls back to InitialDirectory, so assigning an empty string
        /// resets the remembered folder.
        /// </summary>
        public static string LastOpenDirectory
        {
            get { return _lastOpenDirectory != "" ? _lastOpenDirectory : InitialDirectory; }
            set { _lastOpenDirectory = value; }
        }

        /// <summary>
        /// Uses the same empty-string fallback to InitialDirectory as LastOpenDirectory.
        /// </summary>
        public static string LastSaveDirectory
        {
            get { return _lastSaveDirectory != "" ? _lastSaveDirectory : InitialDirectory; }
            set { _lastSaveDirectory = value; }
        }

        /// <summary>
        /// Holds the FilterIndex last chosen in the open dialog; the index counts entries across
        /// factories, so it depends on registration order.
        /// </summary>
        public static int LastOpenFilter
        {
            get { return _lastOpenFilter; }
            set { _lastOpenFilter = value; }
        }

        /// <summary>
        /// With no workspace path this is the user's Documents folder. With an existing workspace
        /// it prefers a "System Files" subfolder and creates it on demand. A failed create is
        /// swallowed and the workspace root is kept, and a workspace path that doesn't exist is
        /// returned unchanged.
        /// </summary>
        public static string InitialDirectory
        {
            get
            {
                string dir = Settings.WorkspacePath;
                if (String.IsNullOrEmpty(dir))
                {
                    dir = Environment.GetFolderPath(Environment.SpecialFolder.Personal); // Catch the "Documents" directory

                }
                else if (Directory.Exists(dir))
                {
                    string folder = Path.Combine(dir, "System Files");
                    if (!Directory.Exists(folder))
                    {
                        try
                        {
                            Directory.CreateDirectory(folder);
                            dir = folder;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        dir = folder;
                    }
                }
                return dir;
            }
        }

        /// <summary>
        /// Factories are searched in the order they were added, so when several match, the earliest
        /// registered one wins.
        /// </summary>
        public static void RegisterFactory(IDocumentFactory factory)
        {
            _factories.Add(factory);
        }

        public static void UnregisterFactory(IDocumentFactory factory)
        {
            _factories.Remove(factory);
        }

        /// <summary>
        /// Opens the configured default template without asking. If either setting is empty, no
        /// factory has that Name, or that factory has no template with that Name, it falls back to
        /// the NewDocument dialog. For example, a matching factory that lacks the template leaves
        /// path null, so the dialog is shown.
        /// </summary>
        public static void NewDefaultDocument()
        {
            string documentService = Settings.DefaultDocumentFactory;
            string template = Settings.DefaultDocumentTemplate;
            if ((documentService == null) || (documentService == String.Empty) ||
                (template == null) || (template == String.Empty))
            {
                NewDocument();
            }
            else
            {
                IDocumentFactory factory = null;
                string path = null;
                foreach (IDocumentFactory it in _factories)
                {
                    if (it.Name == documentService)
                    {
                        factory = it;
                        break;
                    }
                }
                if (factory != null)
                {
                    foreach (TemplateInfo info in factory.Templates)
                    {
                        if (info.Name == template)
                        {
                            path = info.Path;
                            break;
                        }
                    }
                }

                if ((factory != null) && (path != null))
                {
                    LoadDocumentHelper(factory, path, OpenDocFlags.Template);
                }
                else
                {
                    NewDocument();
                }
            }
        }

        /// <summary>
        /// Cancelling the dialog does nothing; a template with a null Path is loaded with an empty
        /// path, still flagged as Template.
        /// </summary>
        public static void NewDocument()
        {
            // Get the document service and template
            NewDocDialog dlg = new NewDocDialog();
            if (dlg.ShowDialog(MainForm.GetInstance()) == DialogResult.OK)
            {
                IDocumentFactory documentService = dlg.DocumentService;
                TemplateInfo templateInfo = dlg.Template;
                string path = String.Empty;
                if ((templateInfo != null) && (templateInfo.Path != null))
                {
                    path = templateInfo.Path;
                }
                LoadDocumentHelper(documentService, path, OpenDocFlags.Template);
            }
        }

        public static void OpenDocument()
        {
            MainForm main = MainForm.GetInstance();

            OpenFileDialog dlg = new OpenFileDialog();
            dlg.InitialDirectory = LastOpenDirectory;
            string filter = string.Empty;
            // Each factory's filter is appended with a trailing "|" before the all-files entry,
            // and factories whose OpenFilters is null are skipped.
            foreach (IDocumentFactory factory in Factories)
            {
                String openFilter = factory.OpenFilters;
                if (openFilter != null)
                {
                    filter += openFilter + "|";
                }
            }
            dlg.Filter = filter + Properties.Resources.AllFilesFilter;
            dlg.FilterIndex = LastOpenFilter;
            dlg.RestoreDirectory = true;
            if (dlg.ShowDialog(main) == DialogResult.OK)
            {
                // Only a confirmed dialog updates the remembered directory and filter index.
                LastOpenDirectory = Path.GetDirectoryName(dlg.FileName);
                LastOpenFilter = dlg.FilterIndex;
                OpenDocument(dlg.FileName);
            }
        }

        /// <summary>
        /// Matching Filename exactly only activates the existing view. It returns false only when
        /// the user cancels the factory chooser; otherwise it returns true even if loading failed,
        /// because LoadDocumentHelper reports its own errors.
        /// </summary>
        public static bool OpenDocument(string file)
        {
            // Check if the file already opened
            foreach (IDocument doc in Documents)
            {
                if (doc.Filename == file)
                {
                    ((Form)doc.View).Activate();
                    return true;
                }
            }

            // Show the wait cursor
            MainForm.GetInstance().Cursor = Cursors.WaitCursor;

            try
            {
                // Call the popup for choosing a DocumentService for opening the
                // document
                IDocumentFactory factory = GetDocumentHandler(file);
                // When no factory claims the extension, the user picks one; the finally block
                // still restores the cursor on the early return.
                if (factory == null)
                {
                    OpenDocDialog dlg = new OpenDocDialog();
                    if (dlg.ShowDialog(MainForm.GetInstance()) != DialogResult.OK)
                    {
                        return false;
                    }
                    factory = dlg.DocumentService;
                }
                LoadDocumentHelper(factory, file, OpenDocFlags.Normal);

                // Reached after every load attempt, so the file enters the recent list whatever
                // the load's outcome.
                Settings.SetRecentFile(file);
            }
            finally
            {
                MainForm.GetInstance().Cursor = Cursors.Default;
            }

            return true;
        }

        /// <summary>
        /// The extension includes its dot, for example ".bin" for "a\b.bin", or is empty when there
        /// is none. The first factory in registration order whose IsSupported accepts it is
        /// returned, else null.
        /// </summary>
        public static IDocumentFactory GetDocumentHandler(string file)
        {
            // Find a DocumentService that supports the file.
            string extension = Path.GetExtension(file);
            foreach (IDocumentFactory factory in Factories)
            {
                if (factory.IsSupported(extension))
                {
                    return factory;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns quietly when the factory yields no document or Load returns false. An exception
        /// from creating, loading or showing is reported in a message box naming the file. Only a
        /// successful load gets the close handlers and joins Documents, and the handlers are
        /// attached before Show.
        /// </summary>
        static void LoadDocumentHelper(IDocumentFactory factory, string path, OpenDocFlags flags)
        {
            IDocument doc = null;

            MainForm.GetInstance().Cursor = Cursors.WaitCursor;

            try
            {
                doc = factory.CreateDocument();
                if (doc == null)
                    return;

                if (doc.Load(path, flags))
                {
                    // Assign a number for every new document
                    if (flags == OpenDocFlags.Template)
                    {
                        // New documents are numbered in sequence, for example "Untitled 1" and
                        // then "Untitled 2"; the counter never resets, so numbers aren't reused
                        // after a close.
                        doc.View.Text = String.Format("{0} {1}", Properties.Resources.Untitled, _docNumber++);
                    }
                    else
                    {
                        doc.View.Text = Path.GetFileName(doc.Filename);
                    }

                    // Show the document modified
                    if (doc.Modified)
                    {
                        // The trailing asterisk marks unsaved changes; SaveDocumentAs and
                        // CloseDocument trim it off when they reuse the title.
                        doc.View.Text += "*";
                    }

                    // Assign the event handlers for the FormOpen, FormClosed and FormClosing
                    // so DocumentManager can track when a document is closed..
                    doc.View.MdiParent = MainForm.GetInstance();
                    doc.View.FormClosed += DocumentViewClosed;
                    doc.View.FormClosing += DocumentViewClosing;
                    doc.View.WindowState = FormWindowState.Maximized;
                    doc.View.Update();
                    doc.View.Show();
                    doc.TrackChanges = true;
                    _documents.Add(doc);
                }
            }
            catch (Exception)
            {
                // An error ocurred when trying to load the document.
                String message = String.Format(Properties.Resources.FailedOpenDocument, Path.GetFileName(path));
                MessageBox.Show(MainForm.GetInstance(), message, Properties.Resources.SystemEditorText,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                MainForm.GetInstance().Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Cancels the close when CloseDocument returns false, that is when the user chose Cancel
        /// or the save failed; senders other than DocumentView are ignored.
        /// </summary>
        static void DocumentViewClosing(object sender, FormClosingEventArgs e)
        {
            if (sender is DocumentView)
            {
                IDocument doc = ((DocumentView)sender).Document;
                // Under Mono Application.Exit closes the view again once the main window is gone;
                // the user was asked when it closed.
                if (MainForm.GetInstance().IsDisposed)
                    return;
                e.Cancel = !CloseDocument(doc);
            }
        }

        /// <summary>
        /// Removal waits for the actual close, so a cancelled close leaves the document in the
        /// list.
        /// </summary>
        static void DocumentViewClosed(object sender, FormClosedEventArgs e)
        {
            if (sender is DocumentView)
            {
                IDocument doc = ((DocumentView)sender).Document;
                _documents.Remove(doc);
            }
        }

        public static bool SaveDocumentAs(IDocument doc)
        {
            return SaveDocumentAs(doc, null);
        }

        /// <summary>
        /// Proposes the title without its asterisks and extension, so "report.bin*" becomes
        /// "report". It returns false when the factory's SaveFilters is empty, the dialog is
        /// cancelled, read-only clearing is declined, Save fails or anything throws. A non-null
        /// filters argument replaces the factory filters and the all-files entry entirely.
        /// </summary>
        public static bool SaveDocumentAs(IDocument doc, string filters)
        {
            // Remove the last asterisk from the title view document
            String name = doc.View.Text.TrimEnd('*');
            try
            {
                // Remove the file extension, to avoid duplicate extension ".t25.t25"
                name = Path.GetFileNameWithoutExtension(name);
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.InitialDirectory = InitialDirectory;
                dlg.FileName = name;
                dlg.AddExtension = true;
                // The document factory has the responsability for implementing save filters.
                if (doc.Factory.SaveFilters == String.Empty)
                {
                    return false;
                }

                if (filters == null)
                {
                    dlg.Filter = doc.Factory.SaveFilters + "|" + Properties.Resources.AllFilesFilter;
                }
                else
                {
                    dlg.Filter = filters;
                }
                dlg.RestoreDirectory = true;

                MainForm main = MainForm.GetInstance();
                if (dlg.ShowDialog(main) == DialogResult.OK)
                {
                    // A read-only target is written only after the user agrees to clear its
                    // attribute.
                    if (SaveIfReadOnly(dlg.FileName))
                    {
                        bool success = doc.Save(dlg.FileName);
                        if (success && (DocumentSavedAs != null))
                        {
                            DocumentSavedAs(doc);
                        }

                        if (success)
                        {
                            Settings.SetRecentFile(dlg.FileName);
                        }
                        return success;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// The extension is lowercased, so "C:\data\x.BIN" saves in place. "x.bin" has no directory
        /// and "C:\data\x.txt" has another type, so both go to SaveDocumentAs.
        /// </summary>
        public static bool SaveDocument(IDocument doc)
        {
            string extensionLow = Path.GetExtension(doc.Filename).ToLower();
            // Only existing .bin and .tornevan paths with a directory are saved in place; new or
            // differently typed documents go through Save As.
            if ((doc.Filename != String.Empty) && (Path.GetDirectoryName(doc.Filename) != String.Empty) &&
                (extensionLow == ".bin" || extensionLow == ".tornevan"))
            {
                if (SaveIfReadOnly(doc.Filename))
                {
                    bool success = doc.Save(doc.Filename);
                    if (success && (DocumentSavedAs != null))
                    {
                        DocumentSavedAs(doc);
                    }

                    if (success)
                    {
                        Settings.SetRecentFile(doc.Filename);
                    }
                    return success;
                }
                // Declining to clear the read-only flag returns false without falling back to Save
                // As.
                return false;
            }
            return SaveDocumentAs(doc);
        }

        /// <summary>
        /// Returns true for a missing or writable file. For a read-only file it asks: Yes resets
        /// all attributes to Normal and returns true, while No or Cancel returns false.
        /// </summary>
        static bool SaveIfReadOnly(string file)
        {
            if (File.Exists(file) && ((File.GetAttributes(file) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly))
            {
                String name = Path.GetFileName(file);
                String caption = Properties.Resources.SystemEditorText;
                String message = String.Format(Properties.Resources.SaveReadOnlyFile, name);
                DialogResult result = MessageBox.Show(MainForm.GetInstance(), message, caption, MessageBoxButtons.YesNoCancel,
                                                      MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    File.SetAttributes(file, FileAttributes.Normal);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Asks about each modified document but closes no views and removes nothing from
        /// Documents; Cancel only skips that document.
        /// </summary>
        public static void CloseAll()
        {
            foreach (IDocument doc in Documents)
            {
                CloseDocument(doc);
            }
        }

        /// <summary>
        /// Unmodified documents may close at once. Otherwise Yes saves, possibly through Save As,
        /// and returns the save result; No returns true and Cancel false. A document never saved is
        /// named by its title without asterisks.
        /// </summary>
        public static bool CloseDocument(IDocument doc)
        {
            if (!doc.Modified)
            {
                return true;
            }

            string name = Path.GetFileName(doc.Filename);
            if (name == String.Empty)
            {
                name = doc.View.Text.TrimEnd("*".ToCharArray());
            }

            string caption = Properties.Resources.SystemEditorText;
            String message = String.Format(Properties.Resources.SaveChangedDocument, name);
            DialogResult result = MessageBox.Show(MainForm.GetInstance(), message, caption,
                                                  MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

            if (result == DialogResult.Yes)
            {
                return SaveDocument(doc);
            }

            return (result == DialogResult.No);
        }

        /// <summary>
        /// Saves every open document whether modified or not, so each document without a directory
        /// and a .bin or .tornevan path opens a Save As dialog; results are ignored.
        /// </summary>
        public static void SaveAll()
        {
            foreach (IDocument doc in Documents)
            {
                SaveDocument(doc);
            }
        }

        /// <summary>
        /// A null document is ignored; otherwise the template dialog is shown modally over the main
        /// form.
        /// </summary>
        internal static void SaveTemplate(IDocument doc)
        {
            if (doc == null)
                return;

            MainForm main = MainForm.GetInstance();
            SaveTemplate dlg = new SaveTemplate(doc);
            dlg.ShowDialog(main);
        }

        /// <summary>
        /// Null when no main form instance exists, otherwise whatever MainForm reports as active.
        /// </summary>
        public static IDocument ActiveDocument
        {
            get
            {
                MainForm main = MainForm.GetInstance();
                if (main == null)
                {
                    return null;
                }
                return main.ActiveDocument;
            }
        }

        // Check if exist a printer installed, return true if exist, false otherwise
        public static bool PrinterInstalled()
        {
            // Any exception while reading the installed printer list is treated as no printer.
            try
            {
                int printer = PrinterSettings.InstalledPrinters.Count;
                if (printer > 0)
                {
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        // Print the document with the printer dialog, and printer use the document handler.
        public static void PrintDocument(Form owner, PrintDocument prndoc)
        {
            // Because the dialog's Document is prndoc, the chosen printer, page range and
            // selection settings are stored in prndoc's PrinterSettings that Print then uses.
            PrintDialog dlg = new PrintDialog();
            dlg.Document = prndoc;
            dlg.AllowSelection = true;
            dlg.AllowSomePages = true;
            if (dlg.ShowDialog(owner) == DialogResult.OK)
            {
                prndoc.Print();
            }
        }

        /// <summary>
        /// A null document, missing PrintSupport or null handler all show the not-printable
        /// warning; otherwise the print dialog is owned by the main form.
        /// </summary>
        public static void PrintDocument(IDocument doc)
        {
            PrintDocument printable = null;
            MainForm main = MainForm.GetInstance();

            if (doc != null && doc.PrintSupport != null)
            {
                printable = doc.PrintSupport.PrintHanlder;
            }
            if (printable == null)
            {
                MessageBox.Show(main, Properties.Resources.DocumentIsNotPrintable,
                    Properties.Resources.PrintSupport, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            PrintDocument(main, printable);
        }

        /// <summary>
        /// Needs an installed printer; a document without a print handler returns silently, and the
        /// preview takes the main form's bounds.
        /// </summary>
        public static void PrintPreview(IDocument doc)
        {
            MainForm main = MainForm.GetInstance();

            if (!PrinterInstalled())
            {
                MessageBox.Show(main, Properties.Resources.NoPrinterInstalled, Properties.Resources.SystemEditorText,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                return;
            }

            PrintDocument printable = null;
            if (doc != null && doc.PrintSupport != null)
            {
                printable = doc.PrintSupport.PrintHanlder;
            }
            if (printable == null)
            {
                return;
            }

            // Preview the printer document
            Printing.PrintPreviewDialog dlg = new Printing.PrintPreviewDialog();
            dlg.Document = printable;
            dlg.Bounds = main.Bounds;
            // Note: the main form is hidden while the preview is shown to avoid a close
            // event on the document view.
            main.Hide();
            dlg.ShowDialog(main);
            main.Show();
        }

        /// <summary>
        /// Needs an installed printer; option pages come from the document's PrintSupport when it
        /// has one, else the dialog opens without them.
        /// </summary>
        public static void PrintSetup(IDocument doc)
        {
            MainForm main = MainForm.GetInstance();

            if (!PrinterInstalled())
            {
                MessageBox.Show(main, Properties.Resources.NoPrinterInstalled, Properties.Resources.SystemEditorText,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Create the print setup
            PrintSetupDialog dlg = new PrintSetupDialog();
            if (doc != null && doc.PrintSupport != null)
            {
                dlg.OptionPages = doc.PrintSupport.OptionPages;
            }
            dlg.ShowDialog(main);
        }

        private static DocumentFactories _factories;
        private static Documents _documents;
        /// <summary>
        /// Next number for an untitled document; starts at 1 and only increases.
        /// </summary>
        private static int _docNumber = 1;
        private static string _lastOpenDirectory = string.Empty;
        private static string _lastSaveDirectory = string.Empty;
        private static int _lastOpenFilter = 0;
    }
}
