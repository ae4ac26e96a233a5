/*
 * Loads an XML configuration from a folder and uses it to populate new system documents, acting as
 * the document factory for .bin, .pc7 and .tornevan files. LoadFrom reads the XML file named after
 * the folder; LoadConfigFile parses document info and filters and hands the Section elements to
 * ConfigBuilder, whose SectionFound events fill the id-to-section map that every Build method
 * queries through GetSection. RefreshTemplates lists .bin files in the same folder as templates.
 * BuildDocument then fills a SystemDocument in a set order: channels first, because locations
 * create one test per channel, and headers last, because they count the channels.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using SystemEditor.SystemFile.Properties;

namespace SystemEditor.SystemFile
{
    public class SystemConfiguration: IDocumentFactory
    {
        /// <summary>
        /// _folder is both where the configuration file is read from and where templates are listed
        /// and saved.
        /// </summary>
        string _name = string.Empty;
        string _version = string.Empty;
        string _description = string.Empty;
        string _folder = string.Empty;

        /// <summary>
        /// Compared with the Tag of each DefaultChannelPlan item in BuildChannelList to choose the
        /// channel type.
        /// </summary>
        const string ANALOG_TYPE = "0";
        const string DIGITAL_TYPE = "1";
        const string OTHER_TYPE = "2";

        #region IDocumentFactory
        public string Name
        {
            get { return _name; }
        }


        public bool CanCreate
        {
            get { return true; }
        }

        public bool CanSave
        {
            get { return true; }
        }

        /// <summary>
        /// Read from DocumentInfo/Description; also used as the description of the blank template
        /// entry.
        /// </summary>
        public string Description
        {
            get { return _description; }
        }

        /// <summary>
        /// Null until RefreshTemplates runs; afterwards index 0 is always the blank entry.
        /// </summary>
        TemplateInfo[] _templates;
        public TemplateInfo[] Templates
        {
            get { return _templates; }
        }

        public string OpenFilters
        {
            get { return Resources.OpenDocFilters; }
        }

        public string SaveFilters
        {
            get { return Resources.SaveDocFilters; }
        }

        /// <summary>
        /// Compares the extension including its dot, ignoring case: ".BIN" matches, "bin" without
        /// the dot does not.
        /// </summary>
        public bool IsSupported(string extension)
        {
            if (string.Compare(extension, ".bin", true) == 0
                || string.Compare(extension, ".pc7", true) == 0
                || string.Compare(extension, ".tornevan", true) == 0)
                return true;
            return false;
        }

        public bool SaveAsTemplate(string name, IDocument doc)
        {
            // A name with no extension gets ".bin" so that RefreshTemplates, which lists only
            // *.bin files, will pick it up; a name with another extension is saved as given and is
            // not listed.
            string ext = Path.GetExtension(name);
            if (ext == string.Empty)
                name += ".bin";
            string fpath = Path.Combine(_folder, name);
            bool ret = doc.Save(fpath);

            // The template list is rebuilt only after a successful save.
            if (ret)
            {
                RefreshTemplates();
            }
            return ret;
        }

        /// <summary>
        /// Create a new blank default Document from this configuration.
        /// </summary>
        /// <returns></returns>
        public IDocument CreateDocument()
        {
            // The document and its view refer to each other, so the view is attached before the
            // document is returned.
            SystemDocument sysdoc = new SystemDocument(this);
            SystemEditor.SystemFile.Views.SystemView view = new SystemEditor.SystemFile.Views.SystemView(sysdoc);
            sysdoc.View = view;
            return sysdoc;
        }
        #endregion

        public ushort Version
        {
            // The version text must parse as a number from 0 to 65535, otherwise the getter
            // throws.
            get { return Convert.ToUInt16(_version); }
        }

        /// <summary>
        /// Null until LoadConfigFile succeeds.
        /// </summary>
        TypeFilters _filters = null;
        public TypeFilters Filters
        {
            get { return _filters; }
        }

        Sections _sections = null;

        public Sections Sections
        {
            get { return _sections; }
        }

        /// <summary>
        /// Filled by OnSectionFound while ConfigBuilder builds the sections; lookups of unknown ids
        /// return null rather than throwing.
        /// </summary>
        Dictionary<string, Section> _sectionMap = new Dictionary<string, Section>();
        public Section GetSection(string secId)
        {
            if (_sectionMap.ContainsKey(secId))
                return _sectionMap[secId];
            return null;
        }

        /// <summary>
        /// Template channel built on the first BuildChannel call and reused for every later channel
        /// of this configuration.
        /// </summary>
        Channel _DefaultChannel = null;

        public static SystemConfiguration LoadFrom(string folder)
        {
            // The XML file is named after the folder itself: for "configs/Cable" the file read is
            // "configs/Cable/Cable.xml".
            string fname = Path.GetFileName(folder) + ".xml";
            fname = Path.Combine(folder, fname);

            SystemConfiguration config = new SystemConfiguration();
            config._folder = folder;
            // A failed load yields null, so callers never get a half-loaded configuration.
            if (config.LoadConfigFile(fname))
            {
                config.RefreshTemplates();
                return config;
            }
            return null;
        }

        public void RefreshTemplates()
        {
            string[] flist = Directory.GetFiles(_folder, "*.bin", SearchOption.TopDirectoryOnly);
            List<TemplateInfo> infoList = new List<TemplateInfo>();
            for (int i = 0; i < flist.Length; i++)
            {
                // Any file whose header cannot be read, or whose header is null, is skipped
                // without an error.
                try
                {
                    ChannelPlanHeader header = SystemDocument.GetSystemFileHeader(flist[i]);
                    if (header != null)
                    {
                        TemplateInfo info = new TemplateInfo();
                        info.Description = header.Description;
                        info.Path = flist[i];

                        info.Name = Path.GetFileNameWithoutExtension(flist[i]);
                        infoList.Add(info);
                    }
                }
                catch (System.Exception)
                {
                }
            }

            if (infoList.Count >= 0)
            {
                // The array is one longer than the templates found: with 2 valid files it has 3
                // entries, the first being the blank document with an empty Path.
                this._templates = new TemplateInfo[infoList.Count + 1];
                this._templates[0] = new TemplateInfo();
                this._templates[0].Path = string.Empty;
                this._templates[0].Name = Resources.BlankSystemFile;
                this._templates[0].Description = Description;
                for (int i = 0; i < infoList.Count; i++)
                {
                    this._templates[i + 1] = infoList[i];
                }
            }
        }

        /// <summary>
        /// Any exception, such as a missing file, malformed XML or a missing DocumentInfo, Name,
        /// Description, Version or Filters node, makes this return false.
        /// </summary>
        bool LoadConfigFile(string file)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external resources referenced by the XML such as DTDs or
                // entities are not fetched.
                doc.XmlResolver = null;
                doc.Load(file);
                XmlElement root = doc.DocumentElement;
                ConfigBuilder config = new ConfigBuilder();
                // The handler is attached before BuildSections so that every section reported
                // during building lands in the section map.
                config.SectionFound += new SectionFoundEvent(OnSectionFound);

                XmlNode nodes = root.SelectSingleNode("DocumentInfo");
                XmlNode node = nodes.SelectSingleNode("Name");
                _name = node.InnerText;
                node = nodes.SelectSingleNode("Description");
                _description = node.InnerText;
                node = nodes.SelectSingleNode("Version");
                this._version = node.InnerText;
                nodes = root.SelectSingleNode("Filters");
                XmlNodeList filters = nodes.SelectNodes("Filter");
                _filters = new TypeFilters();
                foreach (XmlNode n in filters)
                {
                    TypeFilter filter = new TypeFilter();
                    filter.Text = n.InnerText;
                    // The id attribute is optional; filters without it keep an empty Id.
                    if (n.Attributes["id"] != null)
                    {
                        filter.Id = n.Attributes["id"].Value;
                    }
                    _filters.Add(filter);
                }

                // Only Section elements directly under the root are passed on.
                XmlNodeList sections = root.SelectNodes("Section");
                _sections = config.BuildSections(sections);
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        private void OnSectionFound(string id, Section section)
        {
            // The indexer overwrites, so a repeated section id replaces the earlier section
            // instead of throwing.
            _sectionMap[id] = section;
        }

        /// <summary>
        /// Order matters: CreateLocation walks doc.Channels, so channels must exist before
        /// locations, and BuildDocHeaders counts the channels at the end.
        /// </summary>
        public void BuildDocument(SystemDocument doc)
        {
            BuildChannelList(doc);
            BuildLocations(doc);
            BuildPilotAndDocsisChannels(doc);
            BuildDeviceSetups(doc);
            BuildDocHeaders(doc);
        }

        public void BuildDocHeaders(SystemDocument doc)
        {
            doc.ChannelPlan.Author = Resources.Ralroro;
            doc.ChannelPlan.Description = Resources.Copyright;
            // Every build gets a fresh GUID, so two documents built from the same configuration
            // never share one.
            doc.ChannelPlan.GUID = Guid.NewGuid().ToString();
            doc.ChannelPlan.Name = Resources.NewChannelPlan;
            doc.ChannelPlan.NumChannels = (ushort)doc.Channels.Count;
        }

        /// <summary>
        /// Builds one location from two sections: LMTS gives one SystemTestBlock per field and CHSL
        /// gives one ChannelTestBlock per channel and field, and a missing section throws. Each
        /// LMTS field must be a ComplexField whose items set the block: a "bool" item sets Enable
        /// from whether Default is "1", a "label" item enables it, and other items tagged "min",
        /// "max" or "tolerance" set those values from Default, falling back to 0 when it does not
        /// parse.
        /// </summary>
        public LocationSetup CreateLocation(SystemDocument doc, ushort id, string name)
        {
            Section loctest = GetSection("LMTS");
            Section chantest = GetSection("CHSL");

            LocationSetup location = new LocationSetup();
            LocationBlock block = new LocationBlock(doc);
            SystemTests systemTests = new SystemTests();
            ChannelTests channelTests = new ChannelTests();
            block.ID = id;
            block.Name = name;
            location.HeaderInfo = block;
            if (loctest != null)
            {
                foreach (Group group in loctest.Groups)
                {
                    foreach (Field field in group)
                    {
                        SystemTestBlock blk = new SystemTestBlock(doc);
                        ComplexField cfield = field as ComplexField;
                        foreach (Field itemField in cfield.Items)
                        {
                            if (itemField.Constraint.Type == "bool")
                            {
                                if (itemField.Constraint.Default == "1")
                                {
                                    blk.Enable = 1;
                                }
                                else
                                {
                                    blk.Enable = 0;
                                }
                            }
                            else if (itemField.Constraint.Type == "label")
                            {
                                blk.Enable = 1;
                            }
                            else
                            {
                                float value;

                                if (itemField.Tag == "min")
                                {
                                    if (float.TryParse(itemField.Constraint.Default, out value))
                                    {
                                        blk.MinValue = value;
                                    }
                                    else
                                    {
                                        blk.MinValue = 0;
                                    }
                                }
                                else if (itemField.Tag == "max")
                                {
                                    if (float.TryParse(itemField.Constraint.Default, out value))
                                    {
                                        blk.MaxValue = value;
                                    }
                                    else
                                    {
                                        blk.MaxValue = 0;
                                    }
                                }
                                else if (itemField.Tag == "tolerance")
                                {
                                    if (float.TryParse(itemField.Constraint.Default, out value))
                                    {
                                        blk.Tolerance = value;
                                    }
                                    else
                                    {
                                        blk.Tolerance = 0;
                                    }
                                }
                                // DataType is set by every item that is neither bool nor label, so
                                // the last such item decides the value.
                                blk.DataType = itemField.Constraint.Storage;

                            }
                        }
                        // The field Id must be numeric and fit in 0–65535; it becomes the test
                        // type and, as text, the key in systemTests, where a repeated Id replaces
                        // the earlier block.
                        ushort testid = UInt16.Parse(field.Id);
                        blk.TestType = testid;
                        systemTests[field.Id] = blk;
                    }
                }
            }
            else
            {
                throw new Exception("xml file is broken.");
            }
            location.SystemTests = systemTests;
            if (chantest != null)
            {
                // With no channels in the document, no channel tests are created.
                foreach (Channel chan in doc.Channels)
                {
                    foreach (Group group in chantest.Groups)
                    {
                        foreach (Field field in group)
                        {
                            ChannelTestBlock chblk = new ChannelTestBlock(doc);
                            chblk.Channel = chan.Number;
                            chblk.Enable = 0;
                            chblk.TestType = UInt16.Parse(field.Id);

                            // Keys combine channel number and test type, for example channel "3"
                            // with test "12" gives "3,12".
                            string mapKey = string.Format("{0},{1}", chblk.Channel, chblk.TestType);
                            channelTests[mapKey] = chblk;
                        }
                    }
                }
            }
            else
            {
                throw new Exception("xml file is broken.");
            }
            location.ChannelTests = channelTests;
            return location;
        }

        /// <summary>
        /// Build the Pilot and DOCSIS channel information from the configuration
        /// file.
        /// </summary>
        /// <param name="doc"></param>
        public void BuildPilotAndDocsisChannels(SystemDocument doc)
        {
            // The PILT section must exist and hold properties under the Analog and Digital
            // resource names, otherwise a lookup throws. Each property item becomes one pilot
            // block, analog ones first, then digital ones.
            Section pilots = GetSection("PILT");
            doc.PilotChannels.Clear();
            Property p = pilots.Properties[Resources.Analog];
            foreach (PropertyItem item in p.Values)
            {
                PilotChannelBlock block = new PilotChannelBlock(doc);
                foreach (Group group in pilots.Groups)
                {
                    foreach (Field field in group)
                    {
                        switch (field.Id)
                        {
                            case "PL01":
                                // The item tag must parse as a byte, 0–255.
                                block.PilotType = byte.Parse(item.Tag);
                                break;
                            case "PL02":
                                // Every pilot takes the same frequency, the PL02 field default,
                                // since it is read from the field rather than the item.
                                block.Frequency = uint.Parse(field.Constraint.Default);
                                break;
                            default:
                                break;
                        }
                    }
                    // Only the first group of the section is consulted for each pilot.
                    break;
                }
                doc.PilotChannels.Add(block);
            }
            p = pilots.Properties[Resources.Digital];
            foreach (PropertyItem item in p.Values)
            {
                PilotChannelBlock block = new PilotChannelBlock(doc);
                foreach (Group group in pilots.Groups)
                {
                    foreach (Field field in group)
                    {
                        switch (field.Id)
                        {
                            case "PL01":
                                block.PilotType = byte.Parse(item.Tag);
                                break;
                            case "PL02":
                                block.Frequency = uint.Parse(field.Constraint.Default);
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                }
                doc.PilotChannels.Add(block);
            }
            // DocsisChannels is not cleared here. The loops add 10 × 5 = 50 blocks with types
            // 100–104, 110–114, up to 190–194; after 190 the type steps to 200 and the outer loop
            // ends.
            for (byte pilotType = 100; pilotType < 200; pilotType += 10)
            {
                for (byte i = 0; i < 5; i++)
                {
                    PilotChannelBlock block = new PilotChannelBlock(doc);
                    block.PilotType = (byte)(pilotType + i);
                    doc.DocsisChannels.Add(block);
                }
            }
        }

        public void BuildDeviceSetups(SystemDocument doc)
        {
            // The DEVC section must exist; each of its subsections becomes a set of setup entries
            // in the document.
            Section devices = GetSection("DEVC");
            foreach (Section section in devices.Sections)
            {
                BuildDeviceSetup(doc, section);
            }
        }

        /// <summary>
        /// Group fields become DeviceSetupBlock entries and table fields become RealView entries.
        /// Each field Id must parse as a 0–65535 number or an exception stops the build. Values
        /// come from GetDefaultValue, and DataType comes from the constraint's Storage.
        /// </summary>
        void BuildDeviceSetup(SystemDocument doc, Section section)
        {
            foreach (Group group in section.Groups)
            {
                foreach (Field field in group)
                {
                    DeviceSetupBlock block = new DeviceSetupBlock(doc);
                    ushort val;
                    if (UInt16.TryParse(field.Id, out val))
                    {
                        block.SetupType = val;
                    }
                    else
                        throw new Exception("Invalid Field Id.");

                    block.Value = GetDefaultValue(field);
                    block.DataType = field.Constraint.Storage;

                    // use Key = field id
                    doc.Setups.Add(field.Id, block);
                }
            }
            foreach (Table table in section.Tables)
            {
                // With one iteration the loop runs once, so every table entry gets Index 0.
                int iterations = 1;
                for (int i = 0; i < iterations; i++)
                {
                    foreach (Field field in table)
                    {
                        Views.RealView block = new Views.RealView(doc);
                        ushort val;
                        if (UInt16.TryParse(field.Id, out val))
                        {
                            block.SetupType = val;
                        }
                        else
                            throw new Exception("Invalid Field Id.");

                        block.Value = GetDefaultValue(field);
                        block.DataType = field.Constraint.Storage;
                        block.Index = i;

                        // use Key = field id
                        doc.Setups.Add(field.Id, block);
                    }
                }
            }
        }

        public void BuildLocations(SystemDocument doc)
        {
			// Without an SMRT section the existing locations are kept; with SMRT but no Locations
			// property they are cleared and none are added.
			Section smrt = GetSection("SMRT");
			if (smrt == null)
				return;

			doc.Locations.Clear();
			if (! smrt.Properties.ContainsKey("Locations"))
				return;

			// Location ids run from 0 in property order, so three labels give ids 0, 1 and 2, each
			// recorded in both _LocationIds and Locations.
			ushort id = 0;
			foreach (PropertyItem item in smrt.Properties["Locations"].Values)
			{
				LocationSetup setup = CreateLocation(doc, id, item.Label);
                doc._LocationIds.Add(id);
				doc.Locations.Add(id, setup);
				id++;
			}
        }

        /// <summary>
        /// Turns a field's Default into the string used as its initial value. For "enum2" an
        /// explicit Default wins; otherwise the first listed value is used (an EnumItem2 gives its
        /// Value, which falls back to its Text), and an empty list gives an empty string. For other
        /// types the Default is converted by Storage and any failure yields zero or false, so the
        /// result is a canonical string: UINT16 with "70000" overflows and gives "0".
        /// </summary>
        public static string GetDefaultValue(Field f)
        {
            Constraint c = f.Constraint;
            string theDefault = string.Empty;
            if (c.Type == "enum2")
            {
                if (string.IsNullOrEmpty(c.Default))
                {
                    if (c.Values.Count > 0)
                    {
                        EnumItem2 item = c.Values[0] as EnumItem2;
                        if (item == null)
                        {
                            //something is wrong with the config file.
                            theDefault = c.Values[0].Text;
                        }
                        else
                            theDefault = item.Value;
                    }
                }
                else
                    theDefault = c.Default;
            }
            else
            {
                switch (c.Storage)
                {
                    case FieldType.BOOLEAN: //bool
                        {
                            bool b = false;
                            try
                            {
                                // Convert.ToBoolean accepts only "true" or "false" text in any
                                // case; "True" stays "True", while "1" throws and gives "False".
                                b = Convert.ToBoolean(c.Default);
                            }
                            catch (Exception)
                            {
                                b = false;
                            }
                            finally
                            {
                                theDefault = b.ToString();
                            }
                        }
                        break;
                    case FieldType.BYTE: //byte
                        {
                            byte b = 0;
                            try
                            {
                                b = Convert.ToByte(c.Default);
                            }
                            catch (Exception)
                            {
                                b = 0;
                            }
                            finally
                            {
                                theDefault = b.ToString();
                            }
                        }
                        break;
                    case FieldType.UINT16:
                        {
                            ushort n = 0;
                            try
                            {
                                n = Convert.ToUInt16(c.Default);
                            }
                            catch (Exception)
                            {
                                n = 0;
                            }
                            finally
                            {
                                theDefault = n.ToString();
                            }
                        }
                        break;
                    case FieldType.UINT:
                    case FieldType.UINT32:
                        {
                            uint n = 0;
                            try
                            {
                                n = Convert.ToUInt32(c.Default);
                            }
                            catch (Exception)
                            {
                                n = 0;
                            }
                            finally
                            {
                                theDefault = n.ToString();
                            }
                        }
                        break;
                    case FieldType.UINT64:
                        {
                            UInt64 n = 0;
                            try
                            {
                                n = Convert.ToUInt64(c.Default);
                            }
                            catch (Exception)
                            {
                                n = 0;
                            }
                            finally
                            {
                                theDefault = n.ToString();
                            }
                        }
                        break;
                    case FieldType.FLOAT:
                        {
                            float n = 0;
                            try
                            {
                                n = Convert.ToSingle(c.Default);
                            }
                            catch (Exception)
                            {
                                n = 0;
                            }
                            finally
                            {
                                theDefault = n.ToString();
                            }
                        }
                        break;
                    case FieldType.TEXT:
                        {
                            // Text is passed through unchanged with no conversion.
                            theDefault = c.Default;
                        }
                        break;
                    case FieldType.INT:
                        {
                            int n = 0;
                            try
                            {
                                n = Convert.ToInt32(c.Default);
                            }
                            catch (Exception)
                            {
                                n = 0;
                            }
                            finally
                            {
                                theDefault = n.ToString();
                            }
                        }
                        break;
                    case FieldType.SHORT:
                        {
                            short n = 0;
                            try
                            {
                                n = Convert.ToInt16(c.Default);
                            }
                            catch (Exception)
                            {
                                n = 0;
                            }
                            finally
                            {
                                theDefault = n.ToString();
                            }
                        }
                        break;
                    default:
                        // An unknown Storage value gives an empty default.
                        theDefault = string.Empty;
                        break;
                }
            }
            return theDefault;
        }

        public void BuildChannelList(SystemDocument doc)
        {
            // The DFCH section must hold a DefaultChannelPlan property; otherwise the method
            // returns and the existing channel list is left unchanged.
            Section dfltchan = GetSection("DFCH");
            if (dfltchan == null || dfltchan.Properties == null
                || dfltchan.Properties.ContainsKey("DefaultChannelPlan") == false)
                return;
			doc.Channels.Clear();
            ushort col = 0;
            foreach (PropertyItem item in dfltchan.Properties["DefaultChannelPlan"].Values)
            {
                Channel chan = new Channel(doc);
                // Default field values are copied first, so the number, name and type set below
                // override them.
                BuildChannel(chan);
                // Pre-increment numbers channels from "1": the third item becomes channel "3".
                chan.Number = (++col).ToString();
                chan.Name = item.Label;
                if (item.Tag == ANALOG_TYPE)
                {
                    chan.Type = ChannelType.Analog;
                }
                else if (item.Tag == DIGITAL_TYPE)
                {
                    chan.Type = ChannelType.Digital;
                }
                else if (item.Tag == OTHER_TYPE)
                {
                    chan.Type = ChannelType.Other;
                }
                else
                    throw new Exception("unknown type");
                doc.Channels.Add(chan);
            }
        }

        /// <summary>
        /// On the first call builds the cached default channel from the defaults of every DFCH
        /// group field, then copies it into the given channel. If DFCH is missing, the method
        /// returns before copying, yet the empty default stays cached and later calls copy from it.
        /// </summary>
        public void BuildChannel(Channel channel)
        {
            SystemDocument doc = null;
            if (channel != null)
            {
                doc = channel.OwnerDoc;
            }
            if (_DefaultChannel == null)
            {
                // The cached default belongs to whichever document made the first call.
                _DefaultChannel = new Channel(doc);
                Section dfltchan = GetSection("DFCH");
                if (dfltchan == null)
                    return;
                foreach (Group group in dfltchan.Groups)
                {
                    foreach (Field field in group)
                    {
                        string value = GetDefaultValue(field);
                        _DefaultChannel.SetField(field.Id, value);
                    }
                }
            }
            channel.CloneFrom(_DefaultChannel);
            // OwnerDoc is set back to the channel's own document after copying, because the cached
            // default may have been made for another document.
            channel.OwnerDoc = doc;
        }
    }
}
