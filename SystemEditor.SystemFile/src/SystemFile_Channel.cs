/*
 * Models one channel of a system document and the collections that hold channels, locations, tests
 * and device setups. A Channel keeps a header block plus three type blocks (analog, digital,
 * other). The header's Type byte picks which block supplies modulation, bandwidth, frequency and
 * symbol rate, and which block is read or written. Type blocks are created on first use through
 * the Analog, Digital and Other getters, and several setters write all three so a later type
 * change finds matching values. Setting OwnerDoc pushes the document down to every block.
 */
#region źռ
using System;
using System.IO;

using System.Collections.Generic;
using SystemEditor.SystemFile.Properties;
#endregion

namespace SystemEditor.SystemFile
{
	//========================================
	// Channel
	//========================================
	#region Channel
    /// <summary>
    /// Channel class
    /// </summary>
	public class Channel : ICloneable
	{
		/// <summary>
		/// Raw block fields; they may be null until read, cloned or touched through the lazy
		/// getters below, and file IO and CloneFrom use them directly.
		/// </summary>
		public ChannelHeaderBlock _Header;
		public DigitalChannelBlock _Digital;
		public AnalogChannelBlock _Analog;
		public OtherChannelBlock _Other;

        private SystemDocument _Document;

        /// <summary>
        /// Only the header is created here; the three type blocks stay null until needed.
        /// </summary>
        public Channel(SystemDocument doc)
        {
            _Document = doc;
            _Header = new ChannelHeaderBlock(doc);
        }

		/// <summary>
		/// Analog channels store the video frequency directly. Digital and other channels derive it
		/// from their center frequency, subtracting 2.75 MHz when the bandwidth is at least 8 MHz
		/// and 1.75 MHz otherwise. Example: a digital center of 474000000 with bandwidth 8000000
		/// gives 471250000; a center of 477000000 with bandwidth 6000000 gives 475250000.
		/// </summary>
		public uint GetVideoFrequency()
		{
			if (IsAnalog)
			{
				return _Analog.VideoFrequency;
			}
			if (IsDigital)
			{
				if (Bandwidth >= 8000000)
				{
					return _Digital.CenterFreq - 2750000;
				}
				return _Digital.CenterFreq - 1750000;
			}

			// Calulate OPEN modulate type video frequency
			if (Bandwidth >= 8000000)
			{
				return _Other.CenterFrequency - 2750000;
			}
			return _Other.CenterFrequency - 1750000;
		}

		/// <summary>
		/// For analog channels, modulation codes 100 and 104 add 1.75 MHz to the video frequency
		/// and any other code adds 2.75 MHz. Digital and other channels return their stored center
		/// unchanged.
		/// </summary>
		public uint GetCenterFrequency()
		{
			if (IsAnalog)
			{
				//If the raster of the channel is PAL, then the center frequency is the video frequency plus 2.75 MHz,
				//otherwise the center frequency is the video frequency plus 1.75 MHz.
				if (Modulation == 100 || Modulation == 104)//Source: SelectChannelPage.cpp
				{
					return _Analog.VideoFrequency + 1750000;
				}
				else
				{
					return _Analog.VideoFrequency + 2750000;
				}
			}
			if (IsDigital)
			{
				return _Digital.CenterFreq;
			}
			return _Other.CenterFrequency;
		}

        public SystemDocument OwnerDoc
        {
            get
            {
                return _Document;
            }
            set
            {
                // Modified is raised only when the document actually changes and the new one is
                // non-null; the blocks below are updated even when it is unchanged.
                if (_Document != value)
                {
                    _Document = value;
                    if (value != null)
                    {
                        value.Modified = true;
                    }
                }

                if (_Header != null)
                {
                    _Header.OwnerDoc = value;
                }
                if (_Analog != null)
                {
                    _Analog.OwnerDoc = value;
                }
                if (_Digital != null)
                {
                    _Digital.OwnerDoc = value;
                }
                if (_Other != null)
                {
                    _Other.OwnerDoc = value;
                }
            }
        }

		#region Identifiers
		[IdentifierAttribute("Number")]
		public string Number
		{
			get
			{
				return _Header.Number;
			}
			set
			{
				_Header.Number = value;
			}
		}

		[IdentifierAttribute("Name")]
		public string Name
		{
			get
			{
				return _Header.Name;
			}
			set
			{
				_Header.Name = value;
			}
		}

		[IdentifierAttribute("Modulation")]
		public ushort Modulation
		{
			// The getter reads only the block matching the current type, creating it on first
			// access.
			get
			{
				if (IsAnalog)
				{
					return Analog.Modulation;
				}
				//digital channel
				if (IsDigital)
				{
					return Digital.Modulation;
				}
				//other channel
				return Other.Modulation;
			}
			set
			{
				if (IsAnalog)
				{
					Analog.Modulation = value;
					 return;
				}
				//digital channel
				if (IsDigital)
				{
					Digital.Modulation = value;
					return;
				}
				//other channel
				Other.Modulation = value;
			}
		}

		[IdentifierAttribute("Bandwidth")]
		public uint Bandwidth
		{
			get
			{
				if (IsAnalog)
				{
					return Analog.Bandwidth;
				}
				// digital channel
				if (IsDigital)
				{
					return Digital.Bandwidth;
				}
				//unknow type
				return Other.ChannelWidth;
			}
			set
			{
				// Writes the value into all three blocks, creating any that are missing, so
				// switching Type later keeps the same bandwidth.
				Analog.Bandwidth = value;
				Digital.Bandwidth = value;
				Other.ChannelWidth = value;
			}
		}

		[IdentifierAttribute("Frequency")]
		public string Frequency
		{
			get
			{
				if (IsAnalog)
				{
					uint aVal = Analog.VideoFrequency;
					return aVal.ToString();
				}
				if (IsDigital)
				{
					uint dVal = Digital.CenterFreq;
					return dVal.ToString();
				}
				return Other.CenterFrequency.ToString();
			}
			set
			{
				// Text that does not parse as uint is ignored and nothing changes.
				uint newVal;
				if (uint.TryParse(value, out newVal))
				{
					if (IsAnalog)
					{
						Analog.VideoFrequency = newVal;
						// The other blocks are kept in step with center = video - 1.25 MHz +
						// bandwidth/2. Example: video 471250000 with digital bandwidth 8000000
						// gives center 474000000.
						Digital.CenterFreq = (newVal - 1250000) + Digital.Bandwidth / 2;
						Other.CenterFrequency = Digital.CenterFreq;
						return;
					}
					if (IsDigital)
					{
						Digital.CenterFreq = newVal;
						Other.CenterFrequency = newVal;
						// The reverse conversion is video = center - bandwidth/2 + 1.25 MHz, so
						// center 474000000 with analog bandwidth 8000000 gives 471250000.
						Analog.VideoFrequency = (newVal - Analog.Bandwidth / 2) + 1250000;
						return;
					}
					if (IsOther)
					{
						// Other channels take the same path as digital ones.
						Digital.CenterFreq = newVal;
						Other.CenterFrequency = newVal;
						Analog.VideoFrequency = (newVal - Analog.Bandwidth / 2) + 1250000;
						return;
					}
				}
			}
		}

		[IdentifierAttribute("FullScan")]
		public bool FullScan
		{
			get
			{
				// The header stores these flags as bytes. Any nonzero byte reads as true, and the
				// setters write 1 or 0.
				return _Header.UseFullScan != 0;
			}
			set
			{
				_Header.UseFullScan = (byte)(value ? 1 : 0);
			}
		}

		[IdentifierAttribute("MiniScan")]
		public bool MiniScan
		{
			get
			{
				return _Header.UseMiniScan != 0;
			}
			set
			{
				_Header.UseMiniScan = (byte)(value ? 1 : 0);
			}
		}

		[IdentifierAttribute("Active")]
		public bool Active
		{
			get
			{
				return _Header.Active != 0;
			}
			set
			{
				_Header.Active = (byte)(value ? 1 : 0);
			}
		}

		/// <summary>
		/// Analog channels have no symbol rate here, so both accessors throw for them;
		/// SymbolRateText returns an empty string before reaching this.
		/// </summary>
		public uint SymbolRate
		{
			get
			{
				if (IsDigital)
				{
					return Digital.SymbolRate;
				}
				if (IsOther)
				{
					return Other.SymbolRate;
				}
				throw new Exception("Invalid Channel Type");
			}
			set
			{
				if (IsDigital)
				{
					Digital.SymbolRate = value;
					return;
				}
				if (IsOther)
				{
					Other.SymbolRate = value;
					return;
				}
				throw new Exception("Invalid Channel Type");
			}
		}

		[IdentifierAttribute("SymbolRate")]
		public string SymbolRateText
		{
			get
			{
				if (IsAnalog)
				{
					return string.Empty;
				}
				return SymbolRate.ToString();
			}
		}

		/// <summary>
		/// VA1 and VA2 have values only for analog channels; other types show an empty string.
		/// </summary>
		[IdentifierAttribute("VA1")]
		public string VA1
		{
			get
			{
				if (IsAnalog)
				{
					return Analog.VA1Separation.ToString();
				}
				return string.Empty;
			}
		}

		[IdentifierAttribute("VA2")]
		public string VA2
		{
			get
			{
				if (IsAnalog)
				{
					return Analog.VA2Separation.ToString();
				}
				return string.Empty;
			}
		}
		#endregion

		#region Override function
		public override string ToString()
		{
			return _Header.Number;
		}
		#endregion

        #region Boolean Property
        public ChannelType Type
        {
            get
            {
                // Header type 0 maps to Analog, 1 to Digital and every other byte to Other.
                if (_Header.Type == 0)
                {
                    return ChannelType.Analog;
                }
                if (_Header.Type == 1)
                {
                    return ChannelType.Digital;
                }
                return ChannelType.Other;
            }
            set
            {
                // Order matters. These self-assignments read bandwidth and frequency from the
                // block of the current type and copy them into all blocks before the type byte
                // changes. After the change, the same reads would come from the new type's block
                // instead.
                Bandwidth = Bandwidth;
                Frequency = Frequency;
                _Header.Type = (byte)value;
            }
        }

		/// <summary>
		/// test if this channel is digital type
		/// </summary>
		public bool IsDigital
		{
			get
			{
				return _Header.Type == 1;
			}
		}

		/// <summary>
		/// test if this Channel is Analog type
		/// </summary>
		public bool IsAnalog
		{
			get
			{
				return _Header.Type == 0;
			}
		}

		/// <summary>
		/// test if this Channel is Other type
		/// </summary>
		public bool IsOther
		{
			get
			{
				return !IsDigital && !IsAnalog;
			}
		}

		/// <summary>
		/// Test if this Channel is 64 or 256 QAM digital type
		/// </summary>
		public bool IsQAMs
		{
			get
			{
				// True only for digital channels whose modulation code is 1 to 5.
				return IsDigital && Modulation > 0 && Modulation < 6;
			}
		}
        #endregion

        #region Get object instance
		/// <summary>
		/// Access digital channel block
		/// </summary>
		public DigitalChannelBlock Digital
		{
			get
			{
				// The block is created lazily with the channel's current document, so a block
				// created after OwnerDoc was set still gets that document.
				if (_Digital == null)
				{
					_Digital = new DigitalChannelBlock(_Document);
				}
				return _Digital;
			}
		}
	   
		/// <summary>
		/// Access analog channel block
		/// </summary>
		public AnalogChannelBlock Analog
		{
			get
			{
				if (_Analog == null)
				{
					_Analog = new AnalogChannelBlock(_Document);
				}
				return _Analog;
			}
		}

		/// <summary>
		/// Access unknow channel block
		/// </summary>
		public OtherChannelBlock Other
		{
			get
			{
				if (_Other == null)
				{
					_Other = new OtherChannelBlock(_Document);
				}
				return _Other;
			}
		}
        #endregion

        /// <summary>
        /// Replaces all four blocks with clones of the source channel's blocks and shares its
        /// document; each source block must be non-null.
        /// </summary>
        public void CloneFrom(Channel ch)
        {
            _Analog = ch._Analog.Clone() as AnalogChannelBlock;
            _Digital = ch._Digital.Clone() as DigitalChannelBlock;
            _Other = ch._Other.Clone() as OtherChannelBlock;
            _Header = ch._Header.Clone() as ChannelHeaderBlock;
            _Document = ch._Document;
        }

		#region Instance access methods
		/// <summary>
		/// Get value of specified key
		/// </summary>
		/// <param name="id">key</param>
		/// <returns>value</returns>
		public string GetField(string id)
		{
			// Lookup order is: a field that FieldMapping maps to this class, then the header, then
			// only the block of the current type. Returns null when nothing matches.
			if (FieldMapping.Map(id, GetType()) != null)
			{
				return FieldMapping.GetField(this, id);
			}
			if (_Header.HasField(id))
			{
				return _Header[id];
			}
			if (IsAnalog)
			{
				return Analog[id];
			}
			if (IsDigital)
			{
				return Digital[id];
			}
			if (IsOther)
			{
				return Other[id];
			}
			return null;
		}

		/// <summary>
		/// Set value of specified key
		/// </summary>
		/// <param name="id">key</param>
		/// <param name="value">value</param>
		public void SetField(string id, string value)
		{
			// Unlike GetField, the type blocks are tried in analog, digital, other order
			// regardless of the channel type, so a value may be stored in an inactive block. Each
			// getter creates its block if it is missing.
			if (FieldMapping.Map(id, GetType()) != null)
			{
				FieldMapping.SetField(this, id, value);
				return;
			}
			if (_Header.HasField(id))
			{
				_Header[id] = value;
				return;
			}
			if (Analog.HasField(id))
			{
				Analog[id] = value;
				return;
			}
			if (Digital.HasField(id))
			{
				Digital[id] = value;
				return;
			}
			if (Other.HasField(id))
			{
				Other[id] = value;
			}
		}

		/// <summary>
		/// test if has specified key
		/// </summary>
		/// <param name="id">key</param>
		/// <returns>result</returns>
		public bool HasField(string id)
		{
			// Follows the same order as GetField, so this is true exactly where GetField would
			// find the key.
			if (FieldMapping.Map(id, GetType()) != null)
			{
				return true;
			}
			if (_Header.HasField(id))
			{
				return true;
			}
			if (IsAnalog)
			{
				return Analog.HasField(id);
			}
			if (IsDigital)
			{
				return Digital.HasField(id);
			}
			return IsOther && Other.HasField(id);
		}
		#endregion

		#region File IO
		public void ReadHeader(Reader r)
		{
			_Header.Read(r);
		}

		public void WriteHeader(Writer w)
		{
			_Header.Write(w);
		}

		/// <summary>
		/// The header must be read first, because its Type byte selects which block is read; the
		/// matching field must already hold a block.
		/// </summary>
		public void RealChannel(Reader r)
		{
			// analog channel format
			if (IsAnalog)
			{
				_Analog.Read(r);
				return;
			}
			// QAM256 and QAM64 channel format
			if (IsDigital)
			{
				_Digital.Read(r);
				return;
			}
			// other channel format
			_Other.Read(r);
		}

		/// <summary>
		/// Writes only the block of the current type, matching what RealChannel reads.
		/// </summary>
		public void WriteChannel(Writer w)
		{
			// analog channel format
			if (IsAnalog)
			{
				_Analog.Write(w);
				return;
			}
			// QAM256 and QAM64 channel format
			if (IsDigital)
			{
				_Digital.Write(w);
				return;
			}
			// other channel format
			_Other.Write(w);
		}

		public void ReadTests(Reader r)
		{
		}

		public void WriteTests(Writer w)
		{
		}
		#endregion

		#region ICloneable
		/// <summary>
		/// Unlike CloneFrom, null blocks stay null in the copy. The header created by the
		/// constructor is replaced by the clone, and the document reference is shared, not cloned.
		/// </summary>
		public object Clone()
		{
			Channel ret = new Channel(_Document);
			if (_Analog != null)
			{
				ret._Analog = _Analog.Clone() as AnalogChannelBlock;
			}
			if (_Digital != null)
			{
				ret._Digital = _Digital.Clone() as DigitalChannelBlock;
			}
			if (_Header != null)
			{
				ret._Header = _Header.Clone() as ChannelHeaderBlock;
			}
			if (_Other != null)
			{
				ret._Other = _Other.Clone() as OtherChannelBlock;
			}
            return ret;
        }
        #endregion
    }
	#endregion

	//========================================
	// LocationSetup
	//========================================
	#region LocationSetup
    /// <summary>
    /// LocationSetup
    /// </summary>
    public class LocationSetup : ICloneable
    {
        public LocationBlock HeaderInfo;
        public ChannelTests ChannelTests;
        public SystemTests SystemTests;

        public SystemDocument OwnerDoc
        {
            // changed is set whenever a test collection exists, even if its document already
            // matched, so any existing collection causes Modified to be set on a non-null
            // document.
            set
            {
                bool changed = false;
                if (HeaderInfo != null && HeaderInfo.OwnerDoc != value)
                {
                    HeaderInfo.OwnerDoc = value;
                    changed = true;
                }

                if (this.ChannelTests != null)
                {
                    this.ChannelTests.OwnerDoc = value;
                    changed = true;
                }

                if (this.SystemTests != null)
                {
                    this.SystemTests.OwnerDoc = value;
                    changed = true;
                }

                if (changed && value != null)
                {
                    value.Modified = true;
                }
            }
			get
			{
				// The document is reported from HeaderInfo alone; without HeaderInfo the getter
				// returns null.
				if (HeaderInfo != null)
				{
					return HeaderInfo.OwnerDoc;
				}
				return null;
			}
        }

		/// <summary>
		/// Deep copy of all three parts; each part must be non-null.
		/// </summary>
		public object Clone()
		{
			LocationSetup newObj = new LocationSetup();
			newObj.ChannelTests = this.ChannelTests.Clone() as ChannelTests;
			newObj.HeaderInfo = HeaderInfo.Clone() as LocationBlock;
			newObj.SystemTests = this.SystemTests.Clone() as SystemTests;
			return newObj;
		}
    }
	#endregion

	//========================================
	// Locations
	//========================================
	#region Locations
	public class Locations : Dictionary<ushort, LocationSetup>
	{
	}
	#endregion

	//========================================
	// SystemTests
	//========================================
	#region SystemTests
	/// <summary>
	/// SystemTests
	/// </summary>
	public class SystemTests : Dictionary<string, SystemTestBlock>, ICloneable
	{
		public SystemDocument OwnerDoc
		{
			set
			{
				// Only pushes the document to each block; unlike Channel, this does not set
				// Modified.
				foreach (SystemTestBlock tmp in this.Values)
				{
					tmp.OwnerDoc = value;
				}
			}
		}

		public object Clone()
		{
			// Each value is cloned into the new dictionary under the same key, so editing the copy
			// leaves the source untouched.
			SystemTests newObj = new SystemTests();
            foreach (var item in this)
            {
                string key = item.Key as string;
                SystemTestBlock value = item.Value as SystemTestBlock;
                SystemTestBlock newValue = value.Clone() as SystemTestBlock;
                newObj.Add(key, newValue);
            }
            return newObj;
		}
	}
	#endregion

	//========================================
	// ChannelTests
	//========================================
	#region ChannelTests
	/// <summary>
	/// channel test
	/// </summary>
	public class ChannelTests : Dictionary<string, ChannelTestBlock>, ICloneable
	{
		public SystemDocument OwnerDoc
		{
			set
			{
				foreach (ChannelTestBlock tmp in this.Values)
				{
					tmp.OwnerDoc = value;
				}
			}
		}

		public object Clone()
		{
			ChannelTests newObj = new ChannelTests();
            foreach (var item in this)
            {
                string key = item.Key as string;
                ChannelTestBlock value = item.Value as ChannelTestBlock;
                ChannelTestBlock newValue = value.Clone() as ChannelTestBlock;
                newObj.Add(key, newValue);
            }
            return newObj;
		}
	}
	#endregion

	//========================================
	// DeviceSetups
	//========================================
	#region DeviceSetups
	public class DeviceSetups
	{
		/// <summary>
		/// Maps a key to a list of setups, so one key can hold several blocks addressed by
		/// position.
		/// </summary>
		private SetupDictionary _SetupDictionary;
		public DeviceSetups()
		{
			_SetupDictionary = new SetupDictionary();
		}

		public DeviceSetupBlock this[string key]
		{
			get
			{
				// The single-key indexer addresses the first block of the key's list.
				return this[key, 0];
			}
			set
			{
				this[key, 0] = value;
			}
		}

		public DeviceSetupBlock this[string key, int index]
		{
			get
			{
				if (!ContainKeyItem(key, index))
				{
					return null;
				}
				return _SetupDictionary[key][index];
			}
			set
			{
				// The setter can only replace an existing entry; a missing key or index throws, so
				// new blocks must go through Add.
				if (ContainKeyItem(key, index))
				{
					_SetupDictionary[key][index] = value;
				}
				else
				{
					throw new IndexOutOfRangeException();
				}
			}
		}

		public void Add(string key, DeviceSetupBlock value)
		{
			// Appends to the existing list for the key, or starts a one-item list.
			if (ContainsKey(key))
			{
				_SetupDictionary[key].Add(value);
			}
			else
			{
				DeviceSetupList l = new DeviceSetupList();
				l.Add(value);
				_SetupDictionary[key] = l;
			}
		}

		public bool Remove(string key)
		{
			return _SetupDictionary.Remove(key);
		}

		public bool RemoveItem(string key, int index)
		{
			if (!ContainKeyItem(key, index))
			{
				return false;
			}
			_SetupDictionary[key].RemoveAt(index);
			// A key whose list becomes empty is removed, so Add and RemoveItem together keep every
			// key's list non-empty.
			if (_SetupDictionary[key].Count == 0)
			{
				return Remove(key);
			}
			return true;
		}

		public void Clear()
		{
			_SetupDictionary.Clear();
		}

		public bool ContainsKey(string key)
		{
			return _SetupDictionary.ContainsKey(key);
		}

		public bool ContainKeyItem(string key, int index)
		{
			// The index must satisfy 0 <= index < the count of the key's list.
			if (!ContainsKey(key) ||
				index < 0 || index >= _SetupDictionary[key].Count)
			{
				return false;
			}
			return true;
		}

		public int ItemCount(string key)
		{
			if (!_SetupDictionary.ContainsKey(key))
			{
				return 0;
			}
			return _SetupDictionary[key].Count;
		}

		public int Count
		{
			get
			{
				// Total blocks across all keys, not the number of keys.
				int count = 0;
				foreach (DeviceSetupList l in _SetupDictionary.Values)
				{
					count += l.Count;
				}
				return count;
			}
		}

		public DeviceSetupList Values
		{
			get
			{
				// Returns a new flattened list in dictionary enumeration order; changing it does
				// not change the stored lists.
				DeviceSetupList values = new DeviceSetupList();
				foreach (DeviceSetupList l in _SetupDictionary.Values)
				{
					values.AddRange(l);
				}
				return values;
			}
		}

		public Dictionary<string, DeviceSetupList>.KeyCollection Keys
		{
			get
			{
				return _SetupDictionary.Keys;
			}
		}
	}

	public class DeviceSetupList : List<DeviceSetupBlock>
	{
	}

	public class SetupDictionary : Dictionary<string, DeviceSetupList>
	{
	}
	#endregion

	//========================================
	// PilotChannels
	//========================================
	#region PilotChannels
	public class PilotChannels : List<PilotChannelBlock>
	{
	}
	#endregion

	//========================================
	// DocsisChannels
	//========================================
	#region DocsisChannels
	public class DocsisChannels : List<PilotChannelBlock>
	{
	}
	#endregion

	//========================================
	// ChannelList
	//========================================
	#region ChannelList
	public class ChannelList : List<Channel>
	{
		/// <summary>
		/// Linear search for an exact Number match; returns the first match, or null.
		/// </summary>
		public Channel GetChannel(string chnlNum)
		{
			foreach (Channel ch in this)
			{
				if (ch.Number == chnlNum)
				{
					return ch;
				}
			}
			return null;
		}

		public Channel this[string chnlNum]
		{
			get
			{
				return GetChannel(chnlNum);
			}
		}

		public int GetCount(ChannelType type)
		{
			int num = 0;
			foreach (Channel ch in this)
			{
				// Compares through the Type property, so every unrecognised header byte counts as
				// Other.
				if (ch.Type == type)
				{
					++num;
				}
			}
			return num;
		}
	}
	#endregion
}
