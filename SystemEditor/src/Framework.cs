/*
 * Gives plug-ins the editor's services through ISystemEditor: settings go to Settings, option
 * pages to OptionSheet, menu items to MainForm, file services to FileManager, file handlers to the
 * property sheet and document factories to DocumentManager. Settings.OptionChanged is re-raised as
 * SettingsChanged with key and value, and FileChanged is raised on request.
 */
using System;
using System.Windows.Forms;
using SystemEditor.Sidebar;

namespace SystemEditor
{
    /// <summary>
    /// The ISystemEditor handed to plug-ins: every call goes to the editor's own registries.
    /// </summary>
    public class Framework : ISystemEditor
    {
        public event SettingEventHandler SettingsChanged;

        public event EventHandler FileChanged;

        public Framework()
        {
            // Each Framework instance subscribes here, so each one re-raises every option change.
            Settings.OptionChanged += new OptionChangedEventHandler(OnOptionChanged);
        }

        void OnOptionChanged(object sender, OptionChangedEventArg e)
        {
            // With no subscribers the change is dropped.
            if (SettingsChanged != null)
                SettingsChanged(e.key, e.value);
        }

        public string GetSetting(string key)
        {
            return Settings.Get(key);
        }

        public bool SetSetting(string key, string value)
        {
            // The result is whatever Settings.Set reports.
            return Settings.Set(key, value);
        }

        public bool RegisterOptionPage(IOptionPage page)
        {
            // Option pages, file services, file handlers and document factories are reported as
            // registered unconditionally; only menu items pass on the registry's own result, and
            // status texts are always refused.
            OptionSheet.RegisterOptionPage(page);
            return true;
        }

        public bool UnregisterOptionPage(IOptionPage page)
        {
            OptionSheet.UnregisterOptionPage(page);
            return true;
        }

        public bool RegisterMenuItem(IMenuItem item)
        {
            return MainForm.RegisterMenuItem(item);
        }

        public bool UnregisterMenuItem(IMenuItem item)
        {
            return MainForm.UnregisterMenuItem(item);
        }

        /// <summary>
        /// The status bar takes no labels from plug-ins.
        /// </summary>
        public bool RegisterStatusText(string name, ToolStripStatusLabel label)
        {
            return false;
        }

        public bool UnregisterStatusText(string name)
        {
            return false;
        }

        public bool RegisterFileService(IFileService service)
        {
            FileManager.RegisterService(service);
            return true;
        }

        public bool UnregisterFileService(IFileService service)
        {
            FileManager.UnregisterService(service);
            return true;
        }

        public bool RegisterFileHandler(IFileHandler handler)
        {
            FileHandling.PropertySheet.RegisterHandler(handler);
            return true;
        }

        public bool UnregisterFileHandler(IFileHandler handler)
        {
            FileHandling.PropertySheet.UnregisterHandler(handler);
            return true;
        }

        public bool RegisterDocumentFactory(IDocumentFactory factory)
        {
            DocumentManager.RegisterFactory(factory);
            return true;
        }

        public bool UnregisterDocumentFactory(IDocumentFactory factory)
        {
            DocumentManager.UnregisterFactory(factory);
            return true;
        }

        public IDocument ActiveDocument
        {
            // Read anew from DocumentManager on each access.
            get { return DocumentManager.ActiveDocument; }
        }

        public Form GetMainWnd()
        {
            return MainForm.GetInstance();
        }

        public void OnFileChanged()
        {
            // Raises FileChanged at once on the calling thread, with this object as sender and
            // empty arguments.
            if (FileChanged != null)
                FileChanged(this, EventArgs.Empty);
        }
    }
}
