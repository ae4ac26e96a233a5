using System;
using Microsoft.Win32;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SystemEditor
{
    ///<summary>
    /// Event argument that contains detail about a changed
    /// option.
    ///</summary>
    public delegate void OptionChangedEventHandler(object sender, OptionChangedEventArg e);

    public class OptionChangedEventArg : EventArgs
    {
        ///<summary>
        /// Key of the option changed.
        ///</summary>
        public string key;

        ///<summary>
        /// New value assigned to the option.
        ///</summary>
        public string value;

        public OptionChangedEventArg(string key, string value)
        {
            this.key = key;
            this.value = value;
        }
    };

    ///<summary>
    /// Container consists of name/value pair to be stored
    /// in the Window registry.
    ///</summary>
    struct RegistryEntry
    {
        ///<summary>
        /// Name of the entry
        ///</summary>
        public string key;

        ///<summary>
        /// Value assigned to the entry
        ///</summary>
        public string value;
    };

    /// <summary>
    /// Global application setting.
    /// </summary>
    /// <remarks>
    /// The class encapsulates all the persistent application settings. The interface is simple.
    /// There are only two methods that the user needs to know.
    /// 1) Get - Retrieves the value of an option
    /// 2) Set - Specify the new value for an option
    /// 
    /// However, there are two additional helper methods should be called:
    /// 1) Init - Initialize the option upon the first invokation so that the 
    ///    application uses the default settings if they are not already set.
    ///    The user should not call this method after the application's the first
    ///    time load.
    /// 2) Flush - Ensure that all the option changes are saved to the registry.
    ///    This way there isn't chance something is missing due to the application
    ///    closing prematurely. Note there is chance the application crashed which
    ///    would definitely fail to call Flush.
    /// 
    /// </remarks>
    public class Settings
    {
        /// <summary>
        /// Cache keyed by the lower-cased option name, so lookups ignore case; each entry keeps the
        /// key as first given, and that casing is what Flush writes.
        /// </summary>
        static private Dictionary<string, RegistryEntry> Entries = new Dictionary<string, RegistryEntry>();

        ///<summary>
        /// Retrieve the value for a give option key.
        ///</summary>
        ///<param name="key">Unique identifier of the option</param>
        ///<returns>Value of the option</returns>
        public static string Get(string key)
        {
            // Lower-casing keeps "ShowExplorer" and "showexplorer" on one cache slot.
            string rkey = key.ToLower();
            if (Entries.ContainsKey(rkey))
            {
                return Entries[rkey].value;
            }

            // Opened read-only; a missing key yields an empty string.
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey("Software\\BrasaTor\\SystemEditor", false);
            if(regKey == null)
            {
                return string.Empty;
            }

            // The original-case key is passed; dots in it become registry subkey separators.
            string value = GetValue(regKey, key);
            // Only found values are cached, so a missing option is looked up in the registry again
            // on every call.
            if(value != null)
            {
                RegistryEntry entry = new RegistryEntry();
                entry.key = key;
                entry.value = value;

                Entries[rkey] = entry;
                // Missing options are never null: callers always get an empty string instead.
                return ( entry.value != null ) ? entry.value : string.Empty;
            }

            return string.Empty;
        }

        ///<summary>
        /// Assign a new value to an option.
        ///</summary>
        ///<param name="key">Unique identifier of the option</param>
        ///<param name="value">New value of the option</param>
        ///<returns>True if the value is accepted successfully; otherwise False</returns>
        ///<remarks>
        /// The settings is merely save up in a hash table. One need to call Flush() in order
        /// to really save the changes.
        ///</remarks>
        public static bool Set(string key, string value)
        { 
            // Changes stay in memory until Flush; nothing here touches the registry.
            string rkey = key.ToLower();
            string oldValue = null;

            if (Entries.ContainsKey(rkey))
            {
                oldValue = Entries[rkey].value;
                // A null value drops the cached entry, but Flush only writes cached entries, so
                // the registry value is left as it was.
                if (value == null)
                {
                    Entries.Remove(rkey);
                }
            }

            if (value != null)
            {
                RegistryEntry entry = new RegistryEntry();
                entry.key = key;
                entry.value = value;

                Entries[rkey] = entry;
            }

            // The event fires only when the cached value changes; setting a key not yet cached
            // counts as a change from null even if the registry already holds that value.
            if (OptionChanged != null && oldValue != value)
            {
                OptionChangedEventArg arg = new OptionChangedEventArg(key, value);
                // Static event, so the sender is always null.
                OptionChanged(null, arg);
            }

            return true;
        }

        ///<summary>
        /// Ensure all new option changes are commited to the Window registry.
        ///</summary>
        public static void Flush()
        {
            // Creates the key on first save; writing under LocalMachine usually needs elevated
            // rights.
            RegistryKey regKey = Registry.LocalMachine.CreateSubKey("Software\\BrasaTor\\SystemEditor");
            if(regKey == null)
            {
                return;
            }

            // Every cached entry is rewritten, including ones that were only read.
            foreach (RegistryEntry entry in Entries.Values)
            {
                SetValue(regKey, entry.key, entry.value);
            }

            regKey.Close();
        }

        private static void SetValue(RegistryKey reg, string key, string value)
        {
            // "Document.DefaultFactory" becomes subkey "Document" with value name
            // "DefaultFactory"; a key with no dot is stored directly on the root key.
            key  = key.Replace('.', '\\');
            int p = key.LastIndexOf("\\");
            if(p != -1)
            {
                // The post-increment skips the separator, so "Recent\1" splits into path "Recent"
                // and name "1".
                string path = key.Substring(0, p++);
                key = key.Substring(p);

                RegistryKey subkey = reg.CreateSubKey(path);
                if(subkey != null)
                {
                    subkey.SetValue(key, value);
                    subkey.Close();
                }
            } else {
                reg.SetValue(key, value);
            }
        }

        /// <summary>
        /// Mirrors SetValue's key mapping, so a value written by one is found by the other;
        /// non-string registry values read as null.
        /// </summary>
        private static string GetValue(RegistryKey reg, string key)
        {
            key  = key.Replace('.', '\\');
            int p = key.LastIndexOf("\\");
            if(p != -1)
            {
                string path = key.Substring(0, p++);
                key = key.Substring(p);

                RegistryKey subkey = reg.OpenSubKey(path);
                if(subkey != null)
                {
                    return subkey.GetValue(key) as string;
                }
            } else {
                return reg.GetValue(key) as string;
            }

            return null;
        }


        ///<summary>
        /// Initialize all the settings to meaningful standard values.
        ///</summary>
        ///<remarks>
        /// This method is precautious when the application is invoked
        /// for the firsttime ever and the setting has never been properly
        /// set.
        ///</remarks>
        public static void Init()
        {
            //initialize workspace path
            if(string.IsNullOrEmpty(WorkspacePath))
            {
                // Runs only on first use, when no workspace is stored yet.
                string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                WorkspacePath = Path.Combine(path, "My Instrument Files");
            }

            //file explorer state
            if(string.IsNullOrEmpty(Get("ShowExplorer")))
            {
                ShowFileExplorer = true;
            }

            if(string.IsNullOrEmpty(Get("DockPosition")))
            {
                DockPosition = DockStyle.Left;
            }
        }

        ///<summary>
        /// Get or set the default instrument module
        ///</summary>
        ///<remarks>
        /// Default means the module that is loaded
        /// when there isn't other module loaded in the application.
        ///</remarks>
        public static string DefaultDocumentFactory
        {
            get
            {
                return Get("Document.DefaultFactory");
            }

            set
            {
                Set("Document.DefaultFactory", value);
            }
        }


        ///<summary>
        /// Get or set the default template file 
        ///</summary>
        ///<remarks>
        /// The file is loaded on the default module at application startup.
        ///</remarks>
        public static string DefaultDocumentTemplate
        {
            get
            {
                return Get("Document.DefaultTemplate");
            }

            set
            {
                Set("Document.DefaultTemplate", value);
            }
        }

        ///<summary>
        /// Get or set the working directory
        ///</summary>
        public static string WorkspacePath
        {
            get
            {
                return Get("WorkspacePath");
            }

            set
            {
                Set("WorkspacePath", value);
            }
        }

        ///<summary>
        /// Get or set the method Volt is being displayed or value input
        ///</summary>
        ///<remarks>
        /// If true then volt or else dBm
        ///</remarks>
        public static bool LevelUnit
        {
            get
            {
                // Anything other than "1", including an unset value, reads as true, so volt is the
                // default.
                return Get("LevelUnit") != "1";
            }

            set
            {
                Set("LevelUnit", value ? "0" : "1");
            }
        }

        ///<summary>
        /// Retrieve a list of recently opened files
        ///</summary>
        ///<returns>File list</returns>
        public static StringCollection GetRecentFiles()
        {
            StringCollection list = new StringCollection();
            // Reads slots Recent.1 to Recent.6; empty slots are skipped, so the list can be
            // shorter than six.
            for(int i=1; i<7; i++)
            {
                string file = Get(string.Format("Recent.{0}", i));
                if(file != null && file != string.Empty)
                {
                    list.Add(file);
                }
            }

            return list;
        }


        ///<summary>
        /// Register a file to the list of recently opened files
        ///</summary>
        ///<param name="file">file to be opened</param>
        public static void SetRecentFile(string file)
        {
            // Shifts the old list down one slot, leaving out the file being added, then puts it in
            // slot 1. Example: with A,B,C stored and B opened again, the slots become B,A,C.
            int i=1;
            foreach(string entry in GetRecentFiles())
            {
                // The check on i keeps writes inside slot 6. When a duplicate is removed, the old
                // last slot is not cleared and may keep a stale copy.
                if(entry != file && i < 7)
                {
                    Set(string.Format("Recent.{0}", ++i), entry);
                }
            }

            Set("Recent.1", file);
        }

        ///<summary>
        /// Get or set the position where the explorer forms is docked onto.
        ///</summary>
        public static DockStyle DockPosition
        {
            get
            {
                // Stored as DockStyle.ToString(), so the match is case-sensitive; Fill, None or
                // any unknown text reads as None.
                string position = Get("DockPosition");
                
                if(position == "Left")
                {
                    return DockStyle.Left;
                }

                if(position == "Top")
                {
                    return DockStyle.Top;
                }

                if(position == "Right")
                {
                    return DockStyle.Right;
                }

                if(position == "Bottom")
                {
                    return DockStyle.Bottom;
                }

                return DockStyle.None;
            }

            set
            {
                Set("DockPosition", value.ToString());
            }
        }

        ///<summary>
        /// Get or set the value that determines whether the explorer window is visible
        ///</summary>
        public static bool ShowFileExplorer
        {
            get
            {
                // Only "1" means visible; an unset value reads as hidden until Init sets it.
                string state = Get("ShowExplorer");
                if(state == "1")
                {
                    return true;
                }

                return false;
            }

            set
            {
                Set("ShowExplorer", value ? "1" : "0");
            }
        }

        ///<summary>
        /// Get or set the bound of the floating exploerer
        ///</summary>
        public static Rectangle FloatBounds
        {
            get
            {
                string loc = Get("FloatBounds");
                if(string.IsNullOrEmpty(loc))
                {
                    // With nothing stored, the default is x=400, y=300, width 400, height 300.
                    loc = "400,300,400,300"; //default bounds
                }

                string[] data = loc.Split(',');
                // A value without exactly four comma-separated parts gives Rectangle.Empty; a part
                // that is not a number makes Convert.ToInt32 throw.
                if(data.Length != 4)
                {
                    return Rectangle.Empty;
                }

                int x = Convert.ToInt32(data[0]);
                int y = Convert.ToInt32(data[1]);
                int w = Convert.ToInt32(data[2]);
                int h = Convert.ToInt32(data[3]);

                return new Rectangle(x, y, w, h);
            }

            set
            {
                string loc = string.Format("{0},{1},{2},{3}", 
                    value.X, value.Y, value.Width, value.Height);

                Set("FloatBounds", loc);
            }
        }


        ///<summary>
        /// Registers an option change event handler.
        ///</summary>
        public static event OptionChangedEventHandler OptionChanged;
    };
}
