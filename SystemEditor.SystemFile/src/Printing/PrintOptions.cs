/*
 * Holds the page and channel-plan print settings for one SystemDocument and persists each one as a
 * text setting through Extension.Framework under the "SystemFile.Printing." prefix. The
 * constructor builds the column catalogue from the document's configuration and then loads every
 * option through the property setters. Most setters write the new value straight back when it
 * changes. Column choices are stored as a count plus one id per slot, and channels to print are
 * picked per call from the document's channel list by a numeric filter code.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;

namespace SystemEditor.SystemFile.Printing
{
    public class PrintOptions
    {
        /// <summary>
        /// Column catalogue for the document's configuration; InitializeOptions, LoadUserColumns
        /// and the SelectedColumns setter all read it, so it must be set before they run.
        /// </summary>
        private ChannelPlanColumns ChannelPlanColumns;
        public PrintOptions(SystemDocument document)
        {
            _Document = document;
            // Built before InitializeOptions because loading the selected columns looks ids up in
            // this catalogue.
            this.ChannelPlanColumns = new ChannelPlanColumns(document.Configuration);
            InitializeOptions();
        }

        #region InitializeOption

        /// <summary>
        /// Goes through the setters, so any loaded value that differs from the field's initial
        /// value is saved again; with nothing stored, MarginTop loads 20, differs from 25, and "20"
        /// is written back.
        /// </summary>
        private void InitializeOptions()
        {
            PaperSize = LoadString("PaperSize", "A4");
            PaperSource = LoadString("PaperSource");
            Landsacpe = LoadBool("Landsacpe");
            MarginLeft = LoadInteger("MarginLeft", 20);
            MarginRight = LoadInteger("MarginRight", 20);
            MarginTop = LoadInteger("MarginTop", 20);
            MarginBottom = LoadInteger("MarginBottom", 20);
            PrintChannelPlan = LoadBool("PrintChannelPlan", true);
            // PrintChannelPlan, ChannelFilter and UserColumns have setters that do not call a Save
            // method, so changing them later is not written back by this class.
            ChannelFilter = LoadInteger("ChannelFilter");
            UserColumns = LoadInteger("UserColumns");
            // The header and footer choices are stored under the keys "HeaderText" and
            // "FooterText" even though they hold index numbers.
            HeaderIndex = LoadInteger("HeaderText");
            FooterIndex = LoadInteger("FooterText");


            // Get Ava Columns and Set default columns
            AvaiableColumns.AddRange(ChannelPlanColumns.DefaultColumns);
            AvaiableColumns.AddRange(ChannelPlanColumns.ExtraColumns);
            // A stored count above zero means a saved column list exists; LoadUserColumns rereads
            // that count itself and skips ids the catalogue no longer knows.
            SelectedColumns = this.UserColumns > 0 ?
                LoadUserColumns() : ChannelPlanColumns.DefaultColumns;

        }

        #endregion

        #region Property

        private PrinterSettings _PrinterSettings = new PrinterSettings();
        public PrinterSettings PrinterSettings
        {
            get { return _PrinterSettings; }
            set
            {
                _PrinterSettings = value;
            }
        }

        /// <summary>
        /// Starts empty, so loading the "A4" default when nothing is stored counts as a change and
        /// saves "A4".
        /// </summary>
        private string _PaperSize = string.Empty;
        public string PaperSize
        {
            get { return _PaperSize; }
            set
            {
                // Compares before assigning so that re-setting the same value skips the settings
                // write; the other persisted properties follow this pattern.
                if (_PaperSize != value)
                {
                    _PaperSize = value;
                    SaveString("PaperSize", value);
                }
            }
        }

        private string _PaperSource = string.Empty;
        public string PaperSource
        {
            get { return _PaperSource; }
            set
            {
                if (_PaperSource != value)
                {
                    _PaperSource = value;
                    SaveString("PaperSource", value);
                }
            }
        }

        private bool _Landscape;
        /// <summary>
        /// The property and its key are both spelled "Landsacpe"; renaming the key would stop
        /// earlier saved values from loading.
        /// </summary>
        public bool Landsacpe
        {
            get { return _Landscape; }
            set
            {
                if (_Landscape != value)
                {
                    _Landscape = value;
                    SaveBool("Landsacpe", value);
                }
            }
        }

        private int _MarginLeft = 20;
        public int MarginLeft
        {
            get { return _MarginLeft; }
            set
            {
                if (_MarginLeft != value)
                {
                    _MarginLeft = value;
                    SaveInteger("MarginLeft", value);
                }
            }
        }

        private int _MarginRight = 20;
        public int MarginRight
        {
            get { return _MarginRight; }
            set
            {
                if (_MarginRight != value)
                {
                    _MarginRight = value;
                    SaveInteger("MarginRight", value);
                }
            }
        }

        private int _MarginTop = 25;
        public int MarginTop
        {
            get { return _MarginTop; }
            set
            {
                if (_MarginTop != value)
                {
                    _MarginTop = value;
                    SaveInteger("MarginTop", value);
                }
            }
        }

        private int _MarginBottom = 25;
        public int MarginBottom
        {
            get { return _MarginBottom; }
            set
            {
                if (_MarginBottom != value)
                {
                    _MarginBottom = value;
                    SaveInteger("MarginBottom", value);
                }
            }
        }

        /// <summary>
        /// Index 0 gives the printing-title resource; every other index gives an empty header.
        /// </summary>
        public string HeaderText
        {
            get
            {
                if (HeaderIndex == 0)
                {
                    return SystemEditor.SystemFile.Properties.Resources.PrintingTitle;
                }
                else
                {
                    return string.Empty;
                }

            }

        }

        /// <summary>
        /// Index 0 gives a bar followed by the page-number text, index 1 puts the file-name text
        /// before the bar, and any other index gives an empty footer.
        /// </summary>
        public string FooterText
        {
            get
            {
                if (FooterIndex == 0)
                {
                    return "|" + SystemEditor.SystemFile.Properties.Resources.PrintingPageNumbers;
                }
                else if (FooterIndex == 1)
                {
                    return SystemEditor.SystemFile.Properties.Resources.PrintingFilename + "|" + SystemEditor.SystemFile.Properties.Resources.PrintingPageNumbers;
                }
                else
                {
                    return string.Empty;
                }

            }

        }

        private int _HeaderIndex = 0;
        public int HeaderIndex
        {
            get { return _HeaderIndex; }
            set
            {
                if (_HeaderIndex != value)
                {
                    _HeaderIndex = value;
                    SaveInteger("HeaderText", value);
                }

            }

        }

        private int _FooterIndex = 0;
        public int FooterIndex
        {
            get { return _FooterIndex; }
            set
            {
                if (_FooterIndex != value)
                {
                    _FooterIndex = value;
                    SaveInteger("FooterText", value);
                }

            }

        }

        private SystemDocument _Document;
        public SystemDocument Document
        {
            get { return _Document; }
            set
            {
                _Document = value;

            }
        }

        private bool _PrintChannelPlan = true;
        public bool PrintChannelPlan
        {
            get { return _PrintChannelPlan; }
            set
            {
                if (_PrintChannelPlan != value)
                {
                    _PrintChannelPlan = value;
                }

            }
        }

        private int _UserColumns;
        public int UserColumns
        {
            get { return _UserColumns; }
            set
            {
                _UserColumns = value;
            }
        }

        private int _ChannelFilter;
        public int ChannelFilter
        {
            get { return _ChannelFilter; }
            set
            {
                if (_ChannelFilter != value)
                {
                    _ChannelFilter = value;
                }

            }
        }

        /// <summary>
        /// Created lazily as an empty collection if read before anything is assigned.
        /// </summary>
        private ColumnCollection _SelectedColumns;
        public ColumnCollection SelectedColumns
        {
            get
            {
                if (_SelectedColumns == null)
                {
                    _SelectedColumns = new ColumnCollection();
                }
                return _SelectedColumns;
            }
            set
            {
                // Null is replaced by the default columns, so the stored reference is only null
                // until the first read or assignment.
                if (value == null)
                {
                    value = ChannelPlanColumns.DefaultColumns;
                }
                _SelectedColumns = value;
            }
        }

        private ColumnCollection _AvailableColumns;
        /// <summary>
        /// Read-only; callers add to the returned collection, as InitializeOptions does.
        /// </summary>
        public ColumnCollection AvaiableColumns
        {
            get
            {
                if (_AvailableColumns == null)
                {
                    _AvailableColumns = new ColumnCollection();
                }
                return _AvailableColumns;
            }
        }

        public ColumnCollection DefaultColumns
        {
            get { return ChannelPlanColumns.DefaultColumns; }
        }

        /// <summary>
        /// Recomputed on every read, so filtered results are a new list each time.
        /// </summary>
        public ChannelList SelectedChannels
        {
            get
            {
                return GetSelectedChannels();
            }
        }

        /// <summary>
        /// Filter codes: 1 analog, 2 digital, 3 full scan, 4 mini scan, 5 active. Each code builds
        /// a new list in document order.
        /// </summary>
        public ChannelList GetSelectedChannels()
        {
            ChannelList SelectedChannels;
            if (ChannelFilter == 1)
            {
                SelectedChannels = new ChannelList();
                foreach (Channel channel in _Document.Channels)
                {
                    if (channel.IsAnalog)
                        SelectedChannels.Add(channel);
                }
                return SelectedChannels;
            }
            else if (ChannelFilter == 2)
            {
                SelectedChannels = new ChannelList();
                foreach (Channel channel in _Document.Channels)
                {
                    if (channel.IsDigital)
                        SelectedChannels.Add(channel);
                }
                return SelectedChannels;
            }
            else if (ChannelFilter == 3)
            {
                SelectedChannels = new ChannelList();
                foreach (Channel channel in _Document.Channels)
                {
                    if (channel.FullScan)
                        SelectedChannels.Add(channel);
                }
                return SelectedChannels;

            }
            else if (ChannelFilter == 4)
            {
                SelectedChannels = new ChannelList();
                foreach (Channel channel in _Document.Channels)
                {
                    if (channel.MiniScan)
                        SelectedChannels.Add(channel);
                }
                return SelectedChannels;
            }
            else if (ChannelFilter == 5)
            {
                SelectedChannels = new ChannelList();
                foreach (Channel channel in _Document.Channels)
                {
                    if (channel.Active)
                        SelectedChannels.Add(channel);
                }
                return SelectedChannels;
            }
            else
                return _Document.Channels;
        }

        #endregion

        #region Loade and save UserColumns

        // Returns NULL if not defined
        public ColumnCollection LoadUserColumns()
        {
            // Returns null on a missing or unparsable count. With count 3 it reads "UserColumn0"
            // to "UserColumn2" and may return fewer columns when an id is not found.
            int Count = LoadInteger("UserColumns");
            if (Count == 0) return null;
            ColumnCollection Columns = new ColumnCollection();
            for (int i = 0; i < Count; i++)
            {
                string Id = LoadString("UserColumn" + i.ToString());
                ColumnInfo Column = ChannelPlanColumns.FindColumn(Id);
                if (Column != null)
                    Columns.Add(Column);
            }
            return Columns;
        }

        /// <summary>
        /// Writes the count as text so LoadInteger can parse it back. Keys above the new count are
        /// left as they were but are ignored on load because only Count slots are read.
        /// </summary>
        public void SaveUserColumns(ColumnCollection columns)
        {
            // This does not change UserColumns or SelectedColumns on this instance; the saved list
            // is only picked up when the options are next loaded.
            SaveString("UserColumns", columns.Count.ToString());
            for (int i = 0; i < columns.Count; i++)
            {
                string Id = columns[i].PropId;
                SaveString("UserColumn" + i.ToString(), Id);
            }
        }
        #endregion

        #region Regestry Methods
        /// <summary>
        /// Every key is this prefix plus the option name, for example
        /// "SystemFile.Printing.MarginLeft".
        /// </summary>
        public static string RegistryPrefix { get { return "SystemFile.Printing."; } }

        public static void SaveString(string name, string value)
        {
            Extension.Framework.SetSetting(PrintOptions.RegistryPrefix + name, value);
        }

        public static void SaveInteger(string name, int value)
        {
            Extension.Framework.SetSetting(PrintOptions.RegistryPrefix + name, value.ToString());
        }

        public static void SaveBool(string name, bool value)
        {
            // Stored as "1" or "0", which LoadBool reads back as true and false.
            Extension.Framework.SetSetting(PrintOptions.RegistryPrefix + name, value ? "1" : "0");

        }

        public static string LoadString(string name)
        {
            return Extension.Framework.GetSetting(PrintOptions.RegistryPrefix + name);
        }

        /// <summary>
        /// A null or empty stored value falls back to def, so an option that was saved as empty
        /// text loads as the default.
        /// </summary>
        public static string LoadString(string name, string def)
        {
            string Value = Extension.Framework.GetSetting(PrintOptions.RegistryPrefix + name);
            if (!String.IsNullOrEmpty(Value))
                return Value;
            else
                return def;
        }

        public static bool LoadBool(string name)
        {
            return LoadBool(name, false);
        }

        public static bool LoadBool(string name, bool def)
        {
            // Matching is case-insensitive. Empty gives def, and any other text except "1", "yes"
            // or "true" gives false; for example "no" and "2" both give false.
            string Value = Extension.Framework.GetSetting(PrintOptions.RegistryPrefix + name).ToLower();
            if (String.IsNullOrEmpty(Value))
                return def;
            else
                return Value == "1" || Value == "yes" || Value == "true";
        }

        public static int LoadInteger(string name)
        {
            return LoadInteger(name, 0);
        }

        public static int LoadInteger(string name, int def)
        {
            int R = 0;
            // A missing, empty, non-numeric or out-of-range value makes TryParse fail and returns
            // def.
            if (!Int32.TryParse(Extension.Framework.GetSetting(PrintOptions.RegistryPrefix + name), out R))
                return def;
            else
                return R;
        }
        #endregion
    }
}
