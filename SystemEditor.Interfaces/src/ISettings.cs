/*
 * Contracts for settings and option pages, and ISystemEditor, which joins settings, options, menu,
 * status strip, file and document management into a single host interface.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace SystemEditor
{
    /// <summary>
    /// Handlers receive the key and the value as strings.
    /// </summary>
    public delegate void SettingEventHandler(string key, string value);

    public interface IOptionPage
    {
        string PageCaption { get; }

        event EventHandler Modified;
        event ValidityEventHandler ValidityChanged;
        /// <summary>
        /// InitOptionPage and SaveSettings both receive the ISettings store, and the first returns
        /// the page's Control.
        /// </summary>
        Control InitOptionPage(ISettings setting);
        bool SaveSettings(ISettings setting);
    }
    public class OptionPages : List<IOptionPage>
    {
        public OptionPages() : base() { }
    }

    public interface ISettings
    {
        event SettingEventHandler SettingsChanged;
        string GetSetting(string key);
        bool SetSetting(string key, string value);
    }
    public interface ISystemEditor : ISettings, IOptions, IMenuStrip, 
        IStatusStrip, IFileManager, IDocumentMgr
    {
        Form GetMainWnd();
        void OnFileChanged();
    }
}
