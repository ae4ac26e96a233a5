using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using SystemEditor.SystemFile.Properties;

namespace SystemEditor.SystemFile
{
    /// <summary>
    /// A system file: the records of one .bin file, built blank from the configuration or read
    /// from disk, and written back in the same order: file header, system header, channel plan
    /// header, channels (header then the block of its type), pilot channels, DOCSIS slots, device
    /// setups, then each location followed by its system tests and its channel tests, and the end
    /// marker.
    /// </summary>
    public class SystemDocument : IDocument
    {
        SystemConfiguration _Configuration;
        DocumentView _View;
        string _Filename = string.Empty;
        bool _Modified;
        bool _TrackChanges;
        Printing.PrintSupport _PrintSupport;
        List<string> _Warnings = new List<string>();

        public event BeforeSaveHandler BeforeSave;
        public event AfterSavedHandler AfterSave;

        public SystemDocument(SystemConfiguration configuration)
        {
            _Configuration = configuration;
            ChannelPlan = new ChannelPlanHeader(this);
        }

        public SystemConfiguration Configuration
        {
            get { return _Configuration; }
        }

        public ChannelPlanHeader ChannelPlan;
        public ChannelList Channels = new ChannelList();
        public PilotChannels PilotChannels = new PilotChannels();
        public DocsisChannels DocsisChannels = new DocsisChannels();
        public DeviceSetups Setups = new DeviceSetups();
        public Locations Locations = new Locations();
        /// <summary>
        /// The locations in the order they are shown and saved.
        /// </summary>
        public List<ushort> _LocationIds = new List<ushort>();

        /// <summary>
        /// The fields filter chosen on any page; the pages share it.
        /// </summary>
        public ToolStripMenuItem SelectedFilter;

        /// <summary>
        /// True once a DOCSIS slot holds a frequency; the slots are then the source of the DOCSIS
        /// assignment rather than the channels.
        /// </summary>
        public bool HasDocsisChannel
        {
            get { return DocsisChannels.Exists(delegate(PilotChannelBlock b) { return b.Frequency != 0; }); }
        }

        /// <summary>
        /// Warnings about values that were saved although they failed their checks.
        /// </summary>
        public void AddWarning(string warning)
        {
            _Warnings.Add(warning);
        }

        public LocationSetup CreateLocation(ushort id, string name)
        {
            return _Configuration.CreateLocation(this, id, name);
        }

        #region IDocument
        public IDocumentFactory Factory
        {
            get { return _Configuration; }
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
        /// Changes count only once they are tracked, so filling the view on show marks nothing;
        /// the window title then carries a "*" while the document is modified.
        /// </summary>
        public bool Modified
        {
            get { return _Modified; }
            set
            {
                if (_Modified == value || !_TrackChanges) return;
                _Modified = value;
                if (_View != null)
                    _View.Text = _View.Text.TrimEnd('*') + (value ? "*" : string.Empty);
            }
        }

        public DocumentView View
        {
            get { return _View; }
            set { _View = value; }
        }

        public IPrintSupport PrintSupport
        {
            get
            {
                if (_PrintSupport == null)
                    _PrintSupport = new Printing.PrintSupport(this);
                return _PrintSupport;
            }
        }

        /// <summary>
        /// An empty path builds a blank document from the configuration. A template path is read
        /// but the document stays untitled.
        /// </summary>
        public bool Load(string file, OpenDocFlags flags)
        {
            if (string.IsNullOrEmpty(file))
                _Configuration.BuildDocument(this);
            else
                using (Stream stream = File.OpenRead(file))
                    Read(new Reader(stream));

            _Filename = (flags == OpenDocFlags.Template) ? string.Empty : (file ?? string.Empty);
            _Modified = false;
            return true;
        }

        /// <summary>
        /// BeforeSave lets the active page store its edits, or cancel the save.
        /// </summary>
        public bool Save(string file)
        {
            BeforeSaveCancelArgs args = new BeforeSaveCancelArgs();
            args.Path = file;
            _Warnings.Clear();
            if (BeforeSave != null)
                BeforeSave(args);
            if (args.Cancel)
                return false;

            using (MemoryStream buffer = new MemoryStream())
            {
                Write(new Writer(buffer));
                File.WriteAllBytes(file, buffer.ToArray());
            }
            // The file is written all the same; the user is told which values to check.
            if (_Warnings.Count > 0)
                MessageBox.Show(string.Join(Environment.NewLine, _Warnings.ToArray()), Resources.Warning,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

            _Filename = file;
            Modified = false;
            if (_View != null)
                _View.Text = Path.GetFileName(file);
            if (AfterSave != null)
                AfterSave();
            return true;
        }
        #endregion

        #region File IO
        /// <summary>
        /// The channel plan header of a system file, or null when the stream holds none.
        /// </summary>
        public static ChannelPlanHeader GetSystemFileHeader(Stream stream)
        {
            Reader r = new Reader(stream);
            try
            {
                FileHeader fileHeader = new FileHeader(null);
                fileHeader.Read(r);
                if (fileHeader.MagicNumber != FileHeader.BLOCKTYPE || !SystemHeader.SkipBlock(r))
                    return null;
                ChannelPlanHeader header = new ChannelPlanHeader(null);
                header.Read(r);
                return header;
            }
            catch (EndOfStreamException)
            {
                return null;
            }
        }

        public static ChannelPlanHeader GetSystemFileHeader(string path)
        {
            using (Stream stream = File.OpenRead(path))
                return GetSystemFileHeader(stream);
        }

        static ushort PeekType(Reader r)
        {
            if (r.BaseStream.Position + 2 > r.BaseStream.Length)
                return 0xFFFF;
            ushort type = r.ReadUInt16();
            r.BaseStream.Position -= 2;
            return type;
        }

        void Read(Reader r)
        {
            FileHeader fileHeader = new FileHeader(this);
            fileHeader.Read(r);
            if (fileHeader.MagicNumber != FileHeader.BLOCKTYPE)
                throw new Exception(Resources.InvalidSystemFile);

            SystemHeader systemHeader = new SystemHeader(this);
            systemHeader.Read(r);
            ChannelPlan = new ChannelPlanHeader(this);
            ChannelPlan.Read(r);

            Channels.Clear();
            for (int i = 0; i < ChannelPlan.NumChannels; i++)
            {
                Channel channel = new Channel(this);
                channel.ReadHeader(r);
                // RealChannel reads into the block of the channel's type, which must exist.
                Block typeBlock = channel.IsAnalog ? (Block)channel.Analog
                    : channel.IsDigital ? (Block)channel.Digital : channel.Other;
                channel.RealChannel(r);
                Channels.Add(channel);
            }

            PilotChannels.Clear();
            DocsisChannels.Clear();
            for (int i = 0; i < systemHeader.NumberOfSimpleChannels; i++)
            {
                PilotChannelBlock pilot = new PilotChannelBlock(this);
                pilot.Read(r);
                if (pilot.PilotType >= 100) DocsisChannels.Add(pilot);
                else PilotChannels.Add(pilot);
            }

            List<string> tableFields = TableFieldIds();
            Setups.Clear();
            for (int i = 0; i < systemHeader.NumberOfSetups; i++)
            {
                DeviceSetupBlock setup = new DeviceSetupBlock(this);
                setup.Read(r);
                string key = setup.SetupType.ToString();
                if (tableFields.Contains(key))
                {
                    // Rows of a setup table come back as RealView entries numbered in file order.
                    Views.RealView row = new Views.RealView(this);
                    row.SetupType = setup.SetupType;
                    row.DataType = setup.DataType;
                    row.Value = setup.Value;
                    row.Index = Setups.ItemCount(key);
                    setup = row;
                }
                Setups.Add(key, setup);
            }

            Locations.Clear();
            _LocationIds.Clear();
            for (int i = 0; i < systemHeader.NumberOfLocations; i++)
            {
                LocationSetup location = new LocationSetup();
                location.HeaderInfo = new LocationBlock(this);
                location.HeaderInfo.Read(r);
                location.SystemTests = new SystemTests();
                location.ChannelTests = new ChannelTests();
                while (PeekType(r) == SystemTestBlock.BLOCKTYPE)
                {
                    SystemTestBlock test = new SystemTestBlock(this);
                    test.Read(r);
                    location.SystemTests[test.TestType.ToString()] = test;
                }
                while (PeekType(r) == ChannelTestBlock.BLOCKTYPE)
                {
                    ChannelTestBlock test = new ChannelTestBlock(this);
                    test.Read(r);
                    location.ChannelTests[string.Format("{0},{1}", test.Channel, test.TestType)] = test;
                }
                Locations[location.HeaderInfo.ID] = location;
                _LocationIds.Add(location.HeaderInfo.ID);
            }
        }

        List<string> TableFieldIds()
        {
            List<string> ids = new List<string>();
            Section devices = _Configuration.GetSection("DEVC");
            if (devices != null)
                foreach (Section section in devices.Sections)
                    foreach (Table table in section.Tables)
                        foreach (Field field in table)
                            ids.Add(field.Id);
            return ids;
        }

        void Write(Writer w)
        {
            FileHeader fileHeader = new FileHeader(null);
            fileHeader.MagicNumber = FileHeader.BLOCKTYPE;
            fileHeader.Version = _Configuration.Version;
            fileHeader.Write(w);

            SystemHeader systemHeader = new SystemHeader(null);
            systemHeader.SystemName = _Configuration.Name;
            systemHeader.NumberOfSetups = (ushort)Setups.Count;
            systemHeader.NumberOfSimpleChannels = (ushort)(PilotChannels.Count + DocsisChannels.Count);
            systemHeader.NumberOfLocations = (ushort)_LocationIds.Count;
            systemHeader.Write(w);

            ChannelPlan.NumChannels = (ushort)Channels.Count;
            ChannelPlan.Write(w);
            foreach (Channel channel in Channels)
            {
                channel.WriteHeader(w);
                channel.WriteChannel(w);
            }
            foreach (PilotChannelBlock pilot in PilotChannels)
                pilot.Write(w);
            foreach (PilotChannelBlock pilot in DocsisChannels)
                pilot.Write(w);
            foreach (DeviceSetupBlock setup in Setups.Values)
                setup.Write(w);
            foreach (ushort id in _LocationIds)
            {
                LocationSetup location = Locations[id];
                location.HeaderInfo.Write(w);
                foreach (SystemTestBlock test in location.SystemTests.Values)
                    test.Write(w);
                foreach (ChannelTestBlock test in location.ChannelTests.Values)
                    test.Write(w);
            }
            // The file ends with the non-data block (type FFFF, size 0) and four zero bytes: the
            // eight bytes Export to USB checks.
            w.Write((ushort)0xFFFF);
            w.Write((ushort)0);
            w.Write((uint)0);
        }
        #endregion
    }
}
