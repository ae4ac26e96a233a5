/*
 * Shows a system document's channel list in an editable grid, with one row per Channel. Each row's
 * Tag holds a ChannelInfo that links the row to its Channel and remembers the row's current index.
 * Initialize reads per-modulation defaults and the modulation lists from the section properties.
 * It then binds each column to a Field whose constraint gives rate, precision and limits, inserts
 * every channel and sorts by frequency. Cells show stored values divided by the field rate; edits
 * pass through CheckValue and UpdateChannel, which multiply by the rate and round before writing
 * to the Channel. The flags _IsProgramEditing, _BeiginEdit and _Initing keep the grid's event
 * handlers from writing back while code fills cells.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SystemEditor.Controls;
using System.Drawing;
using System.ComponentModel;
using SystemEditor.SystemFile.Properties;

namespace SystemEditor.SystemFile.Views
{
    /// <summary>
    /// The constructor builds the grid and the context menu. Initialize must run before any row is
    /// inserted, because CreateNewChannel needs _Modulations and UpdateRow needs the modulation
    /// lists and the column constraints.
    /// </summary>
    public class ChannelTable
    {
        #region Define
        
        const string TAG_ANALOG = "Analog";
        const string TAG_DIGITAL = "Digital";
        const string TAG_OTHER = "Other";
        #endregion

        /// <summary>
        /// Gives access to the configuration sections read by InitializeSelectionList and to the
        /// location setups whose ChannelTests are rekeyed or pruned. Its IsFreeChannelID also
        /// catches duplicate channel numbers in CellEndEdit.
        /// </summary>
        public ChannelPlan ChannelPlan;

        /// <summary>
        /// Set by Initialize. New channels from the insert dialog are pointed at it, its channel
        /// count limits insertion, and DeleteChannel marks it Modified.
        /// </summary>
        SystemDocument OwnerDoc;

        /// <summary>
        /// MaxChannelID is the maximum of numbers.
        /// </summary>
        int _MaxChannelID = 0;

        /// <summary>
        /// a data grid view is used by channel table interface.
        /// </summary>
        DataGridViewEx _DataGridView;

        /// <summary>
        /// Item positions matter: 0 Insert, 1 Edit, 2 separator, 3 Delete, 4 Select all. The mouse
        /// handler enables or disables items 1 and 3 by position, so reordering the items changes
        /// which ones get greyed out.
        /// </summary>
        ContextMenuStrip _ChannelContext;

        /// <summary>
        /// Each column's position in _Columns (0 id through 10 VA2) is the cell index and column id
        /// used by UpdateRow, UpdateChannel, GetRate, GetPrecision and CheckValue.
        /// InitializeConstraint later stores a Field in each column's Tag.
        /// </summary>
        DataGridViewTextBoxColumn _ColumnId;
        DataGridViewTextBoxColumn _ColumnName;
        DataGridViewCheckBoxColumn _ColumnActive;
        DataGridViewTextBoxColumn _ColumnFrequency;
        DataGridViewCheckBoxColumn _ColumnFullScan;
        DataGridViewCheckBoxColumn _ColumnMiniScan;
        /// <summary>
        /// Each row's combo cell gets the display texts of the full _Modulations list in
        /// CreateNewChannel. The cell value is the text, which GetModulationValue maps back to a
        /// number.
        /// </summary>
        DataGridViewComboBoxColumn _ColumnModulation;
        DataGridViewTextBoxColumn _ColumnSymbolRate;
        DataGridViewTextBoxColumn _ColumnBandwidth;
        DataGridViewTextBoxColumn _ColumnVideoAudio1;
        DataGridViewTextBoxColumn _ColumnVideoAudio2;

        /// <summary>
        /// collection of datagridviewcolumn
        /// </summary>
        DataGridViewColumn[] _Columns;

        /// <summary>
        /// all combo box items of modulation for analog channel.
        /// item string is Text, it is visible for user.
        /// item value is Value, it is defined by channel plan.
        /// </summary>
        List<EnumItem> _AnalogItems;
        /// <summary>
        /// all combo box items of modulation for digital channel.
        /// item string is Text, it is visible for user.
        /// item value is Value, it is defined by channel plan.
        /// </summary>
        List<EnumItem> _DigitalItems;
        /// <summary>
        /// all combo box items of modulation for other channel.
        /// item string is Text, it is visible for user.
        /// item value is Value, it is defined by channel plan.
        /// </summary>
        List<EnumItem> _OtherItems;

        /// <summary>
        /// all combo box items of modulation.
        /// item string is Text, it is visible for user.
        /// item value is Value, it is defined by channel plan.
        /// </summary>
        List<EnumItem> _Modulations;
        /// <summary>
        /// modulation changes channel's modulation, initialization of other parameters of the channel.
        /// int this dictionary，key is string has such format "ModulationValue[,ModulationChar]",
        /// e.g. "0,A" means J.83 annex specific modulation and "0" means other modulation.
        /// </summary>
        Dictionary<string, ModulationInfo> _ModulationInfos;

        /// <summary>
        /// Its NumChannels is reset to _Channels.Count after an insert or a delete, cast to ushort.
        /// </summary>
        ChannelPlanHeader _ChannelPlanHeader;
        /// <summary>
        /// Holds the same list object as the document's Channels, so Add and Remove here change the
        /// document's channels directly.
        /// </summary>
        ChannelList _Channels;
        /// <summary>
        /// Source of the Field lookups for column constraints. It is also passed to
        /// EditChannelDialog.
        /// </summary>
        Section _SectionInfo;
		/// <summary>
		/// all channel selection parameters.
		/// </summary>
		List<string> _SelectionList;

        /// <summary>
        /// Ignore DataGridView's events while program is initializing DataGridView.
        /// e.g. CellChange.
        /// </summary>
        bool _IsProgramEditing = false;
        /// <summary>
        /// True from CellBeginEdit until CellEndEdit. While it is set, CellValueChanged skips the
        /// change, so a user edit is applied once, in CellEndEdit, after validation.
        /// </summary>
        bool _BeiginEdit = false;

		/// <summary>
		/// program is protecting data binding 
		/// before/while initialize DataGridView
		/// so it is set to be true.
		/// </summary>
		bool _Initing = false;

		#region Events

		#region FieldValueChanged
		/// <summary>
		/// Raised after a grid edit has been written into a Channel, with that Channel.
		/// </summary>
		public event FieldValueChangedHandler FieldValueChanged;
		public delegate void FieldValueChangedHandler(object sender, Channel channel);
		#endregion

		#region ChannelChanged
		/// <summary>
		/// Raised by DeleteChannel with null arguments when the last channel has been removed.
		/// </summary>
		public event ChannelChangedHandler ChannelChanged;
		public delegate void ChannelChangedHandler(object sender, ChannelChangedEventArgs channelChangedEventArgs);
		#endregion

		#region ChannelSelectionChanged
		/// <summary>
		/// Receives the ChannelInfo of each selected row. The list is empty when a Ctrl-click
		/// clears the last selection.
		/// </summary>
		public event ChannelSelectionChangedHandler ChannelSelectionChanged;
		public delegate void ChannelSelectionChangedHandler(object sender, List<ChannelInfo> channelInfos);
		#endregion
		#endregion

        /// <summary>
        /// Order matters: InitializeSelectionList reads ChannelPlan, so the field must be set
        /// first. The grid must exist before anything touches _DataGridView.
        /// </summary>
        public ChannelTable(ChannelPlan channelPlan)
        {
            ChannelPlan = channelPlan;
            
			InitializeSelectionList();
			InitializeDataGridView();
			InitializeMenu();
        }

		/// <summary>
		/// it is used to set DataGridView's parent panel.
		/// </summary>
		public Control Parent
		{
			// The grid docks with Fill, so it takes up the whole of the given container.
			set
			{
				_DataGridView.Parent = value;
			}
		}

        /// <summary>
        /// it is return to channel file
        /// to record the maximum number of channel.
        /// </summary>
        public int MaxChannelID
        {
			// Largest channel number that parsed as an integer among the inserted or remaining
			// channels. It is 0 when none parse.
			get
			{
				return _MaxChannelID;
			}
        }

        /// <summary>
        /// initialize ChannelTable from SectionInfo and channels.
        /// it is driven to expand menus dynamically and define bindings.
        /// </summary>
        /// <param name="sectionInfo">SectionInfo of Chnn section</param>
		/// <param name="docment">document holding the channels</param>
		public void Initialize(Section sectionInfo, SystemDocument docment)
		{
            // Rebuilds the per-modulation defaults, the modulation lists, the column constraints
            // and all rows from the section and the document.
            OwnerDoc = docment;

			// Keys come from the PropertyItem Tag of each default list. The five lists merge into
			// one ModulationInfo per key, so a key that appears only in the bandwidth list gets
			// only DefBandwidth.
			_ModulationInfos = new Dictionary<string, ModulationInfo>();
			#region get default info
			// An exception while reading one list stops that list only. Entries already read keep
			// their values, and the later lists are still read.
			try
			{
				foreach (PropertyItem propertyItem in sectionInfo.Properties["DefaultSymbolRates"].Values)
				{
					if (!_ModulationInfos.ContainsKey(propertyItem.Tag))
					{
						_ModulationInfos[propertyItem.Tag] = new ModulationInfo();
					}
					_ModulationInfos[propertyItem.Tag].DefSymbolRate = propertyItem.Label;
				}
			}
			catch(Exception e)
			{
				
			}

			try
			{
				foreach (PropertyItem propertyItem in sectionInfo.Properties["DefaultBandwidths"].Values)
				{
					if (!_ModulationInfos.ContainsKey(propertyItem.Tag))
					{
						_ModulationInfos[propertyItem.Tag] = new ModulationInfo();
					}
					_ModulationInfos[propertyItem.Tag].DefBandwidth = propertyItem.Label;
				}
			}
			catch (Exception e)
			{

			}

			try
			{
				foreach (PropertyItem propertyItem in sectionInfo.Properties["DefaultVA1s"].Values)
				{
					if (!_ModulationInfos.ContainsKey(propertyItem.Tag))
					{
						_ModulationInfos[propertyItem.Tag] = new ModulationInfo();
					}
					_ModulationInfos[propertyItem.Tag].DefVa1 = propertyItem.Label;
				}
			}
			catch (Exception e)
			{

			}

			try
			{
				foreach (PropertyItem propertyItem in sectionInfo.Properties["DefaultVA2s"].Values)
				{
					if (!_ModulationInfos.ContainsKey(propertyItem.Tag))
					{
						_ModulationInfos[propertyItem.Tag] = new ModulationInfo();
					}
					_ModulationInfos[propertyItem.Tag].DefVa2 = propertyItem.Label;
				}
			}
			catch (Exception e)
			{

			}

			try
			{
				foreach (PropertyItem propertyItem in sectionInfo.Properties["DefaultPolarity"].Values)
				{
					if (!_ModulationInfos.ContainsKey(propertyItem.Tag))
					{
						_ModulationInfos[propertyItem.Tag] = new ModulationInfo();
					}
					_ModulationInfos[propertyItem.Tag].DefPolarity = propertyItem.Label;
				}
			}
			catch (Exception e)
			{

			}
			#endregion

			#region Constraint
			// Builds the full modulation list from the "Modulations" property: Label is the shown
			// text and Tag is the value. A Tag that isn't an integer becomes value 0, so several
			// such entries would all share 0.
			List<EnumItem> items = new List<EnumItem>();
			foreach (PropertyItem property in sectionInfo.Properties["Modulations"].Values)
			{
				EnumItem item = new EnumItem();
				item.Text = property.Label;
				int nValue;
				if (!int.TryParse(property.Tag, out nValue))
				{
					nValue = 0;
				}
				item.Value = nValue;
				items.Add(item);
			}
			_Modulations = items;
			// The typed lists decide a channel's type in ChangeModulation and the text shown by
			// GetModulationText. The full list fills the combo cells.
			items = GetModulationItems(sectionInfo, ChannelType.Analog);
			_AnalogItems = items;
			items = GetModulationItems(sectionInfo, ChannelType.Digital);
			_DigitalItems = items;
            items = GetModulationItems(sectionInfo, ChannelType.Other);
            _OtherItems = items;

            // Must be set before InitializeConstraint, which looks up every column's Field in this
            // section.
            _SectionInfo = sectionInfo;
            InitializeConstraint();
			#endregion

			#region Channel
			// The table works on the document's own channel list and header rather than copies of
			// their contents.
			_Channels = docment.Channels;
            _ChannelPlanHeader = docment.ChannelPlan;
			// While _Initing is set, UpdateChannel returns at once, so building the rows cannot
			// write anything back into the channels.
			_Initing = true;
			foreach (Channel ch in _Channels)
			{
				// Appends each channel at the current end, so rows start in document order until
				// the sort below.
				InsertChannel(ch, _DataGridView.RowCount);
			}
			_Initing = false;
			#endregion

			#region Sorted
			//Frequency is sorted by default
			DataGridViewColumn column = _DataGridView.Columns[3];
			// Sorting goes through _DataGridView_SortCompare, and the Sorted handler then
			// refreshes every ChannelInfo.RowIndex to the new positions.
			_DataGridView.Sort(column, ListSortDirection.Ascending);
			#endregion
		}

		#region Channel Modulation
		/// <summary>
		/// The full list of modulation text and value pairs, in property order. Replacing it
		/// affects only combo cells created afterwards.
		/// </summary>
		public List<EnumItem> Modulations
		{
			get { return _Modulations; }
			set { _Modulations = value; }
		}
        #endregion

		#region channel selection
		/// <summary>
		/// it returns channel number in all rows.
		/// </summary>
		public ChannelList AllChannels
		{
			// Walks rows in current display order, so the result follows the last sort rather than
			// document order. Rows whose Tag has been cleared are skipped, and a new list is built
			// on each call.
			get
			{
				ChannelList result = new ChannelList();
				foreach (DataGridViewRow row in _DataGridView.Rows)
				{
					ChannelInfo channelInfo = row.Tag as ChannelInfo;
					if (channelInfo != null)
					{
						result.Add(channelInfo.Channel);
					}
				}
				return result;
			}
		}

		/// <summary>
		/// it returns selection list in all rows.
		/// </summary>
		public ChannelList SelectedChannels
		{
			// Built from the grid's SelectedRows, skipping rows without a ChannelInfo. An empty
			// list means no row is selected.
			get
			{
                ChannelList result = new ChannelList();
				foreach (DataGridViewRow row in _DataGridView.SelectedRows)
				{
					ChannelInfo channelInfo = row.Tag as ChannelInfo;
					if (channelInfo != null)
					{
                        result.Add(channelInfo.Channel);
					}
				}
				return result;
			}
		}

        /// <summary>
        /// Same walk as SelectedChannels but keeps the ChannelInfo objects, so listeners also get
        /// each row's index.
        /// </summary>
        private List<ChannelInfo> SelectChannelInfos
        {
            get
            {
                List<ChannelInfo> result = new List<ChannelInfo>();
                foreach (DataGridViewRow row in _DataGridView.SelectedRows)
                {
                    ChannelInfo channelInfo = row.Tag as ChannelInfo;
                    if (channelInfo != null)
                    {
                        result.Add(channelInfo);
                    }
                }
                return result;
            }
        }
        #endregion

        #region DataGridView Insert/Update
        /// <summary>
        /// Creates a tagged row, inserts it at index, records that index in its ChannelInfo, and
        /// fills the cells from the channel. It then raises the maximum channel number if this
        /// channel's number is larger. Returns the index it was given.
        /// </summary>
        public int InsertChannel(Channel channel, int index)
		{
			DataGridViewRow row = CreateNewChannel(channel);
			_DataGridView.Rows.Insert(index, row);
            ChannelInfo channelInfo = row.Tag as ChannelInfo;
            if (channelInfo != null)
            {
                channelInfo.RowIndex = index;
            }
			// UpdateRow ignores indexes at or beyond RowCount, so the row has to be inserted
			// before its cells can be filled.
			UpdateRow(channel, index);
			SetMaxChannelID(channel.Number);

			return index;
		}

        /// <summary>
        /// Relies on info.RowIndex being current. It is set on insert, after every sort, and
        /// whenever the row's selection state changes.
        /// </summary>
        public void UpdateRow(ChannelInfo info)
        {
            UpdateRow(info.Channel, info.RowIndex);
        }

		/// <summary>
		/// Writes every cell of one row from the channel, scaling numbers by the column rate and
		/// formatting them to the column precision. Cells that don't apply to the channel's type
		/// show Resources.NA and are made read-only. A null channel throws, and an index outside
		/// the rows returns without change.
		/// </summary>
		public void UpdateRow(Channel channel, int index)
		{
            if (channel == null)
            {
                throw new Exception("Channel is null.");
            }

			if (index < 0 || index >= _DataGridView.RowCount)
			{
				return;
			}

			// The rewrite is no user edit: CellValueChanged leaves the channel alone.
			bool wasProgramEditing = _IsProgramEditing;
			_IsProgramEditing = true;
			DataGridViewCellCollection cells = _DataGridView.Rows[index].Cells;
			cells[0].Value = channel.Number;
			cells[1].Value = channel.Name;
			cells[2].Value = channel.Active;

			// The stored frequency is an unsigned integer string, and a value that isn't one makes
			// uint.Parse throw. With rate 1000 and precision 0.001, "474000" is shown as 474
			// formatted to three places, "474.000".
			double frequency = (double)uint.Parse(channel.Frequency) / GetRate(3);
			cells[3].Value = ToString(frequency, 3);

			cells[4].Value = channel.FullScan;
			cells[5].Value = channel.MiniScan;

			// Bandwidth is shown for every channel type from the same Channel.Bandwidth value.
			double bw = (double)channel.Bandwidth / GetRate(8);
			cells[8].Value = ToString(bw, 8);

			// Analog channels have no editable symbol rate but do have the two VA separations,
			// each scaled by its own column rate.
			if (channel.IsAnalog)
			{
				cells[7].ReadOnly = true;
				cells[7].Value = Resources.NA;

				cells[9].ReadOnly = false;
				double va1 = (double)channel.Analog.VA1Separation / GetRate(9);
				cells[9].Value = ToString(va1, 9);

				cells[10].ReadOnly = false;
				double va2 = (double)channel.Analog.VA2Separation / GetRate(10);
				cells[10].Value = ToString(va2, 10);
			}
			else if (channel.IsDigital)
			{
				// Digital channels get an editable symbol rate only when IsQAMs is true; otherwise
				// the cell shows NA and is read-only. The VA cells are always NA for digital
				// channels.
				cells[7].ReadOnly = (channel.IsQAMs) ? false : true;
				double rate = (double)channel.Digital.SymbolRate / GetRate(7);
				cells[7].Value = (channel.IsQAMs) ? ToString(rate, 7) : Resources.NA;

				cells[9].ReadOnly = true;
				cells[9].Value = Resources.NA;

				cells[10].ReadOnly = true;
				cells[10].Value = Resources.NA;
			}
			else
			{
				// Channels that are neither analog nor digital keep an editable symbol rate from
				// channel.Other and show NA for both VA cells.
				cells[7].ReadOnly = false;
				double rate = (double)channel.Other.SymbolRate / GetRate(7);
				cells[7].Value = ToString(rate, 7);

				cells[9].ReadOnly = true;
				cells[9].Value = Resources.NA;

				cells[10].ReadOnly = true;
				cells[10].Value = Resources.NA;
			}

			// A modulation value found in none of the three typed lists gives an empty text, and
			// the combo cell then keeps whatever value it had.
			string strModulationText = GetModulationText((int)channel.Modulation);
			if (strModulationText != string.Empty)
			{
				cells[6].Value = strModulationText;
			}
			// The previous value is restored rather than cleared, so a caller that set the flag
			// itself stays protected after this call returns.
			_IsProgramEditing = wasProgramEditing;
		}
		#endregion

		#region Constraint about values
        /// <summary>
		/// count prercision number of double
        /// for example 0.00001 has 5 digits
		/// </summary>
        private int PrecisionConvert(double data)
        {
            // Counts how many times the value must be multiplied by 10 to reach 1 or more. For
            // example 0.5 gives 1, 0.25 also gives 1, and 1 or more gives 0. Zero or negative
            // input gives 0.
            if (data <= 0)
                return 0;

            int count = 0;
            while (data < 1)
            {
                count++;
                data *= 10;
            }
            return count;             
        }
        /// <summary>
        /// number to string with precision limit
        /// </summary>
        public string ToString<T>(T data, int id)
        {
            return ToString(data, GetPrecision(id));
        }
        /// <summary>
        /// number to string with precision limit
        /// </summary>
        private string ToString<T>(T data, double dprecision)
        {
            // The doubled braces escape to literal braces, so precision 3 builds the format
            // "{0:f3}" and 474 becomes "474.000". Formatting follows the current culture's decimal
            // separator.
            int precision = PrecisionConvert(dprecision);
            string format = string.Format("{{0:f{0}}}", precision);
            return string.Format(format, data);
        }

		/// <summary>
		/// Matches display text exactly against the full modulation list and returns the first
		/// match's value, or -1 when no item has that text.
		/// </summary>
		public int GetModulationValue(string text)
		{
			foreach (EnumItem item in _Modulations)
			{
				if (item.Text == text)
				{
					return item.Value;
				}
			}
			return -1;
		}

		/// <summary>
		/// Searches the digital list, then the analog list, then the other list, and returns the
		/// first match. A value in several lists therefore gets its digital text; an empty string
		/// means no list has it.
		/// </summary>
		public string GetModulationText(int value)
		{
			foreach (EnumItem item in _DigitalItems)
			{
				if (item.Value == value)
				{
					return item.Text;
				}
			}
			foreach (EnumItem item in _AnalogItems)
			{
				if (item.Value == value)
				{
					return item.Text;
				}
			}
			foreach (EnumItem item in _OtherItems)
			{
				if (item.Value == value)
				{
					return item.Text;
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Get first selected row index.
		/// It returns -1 if no row is selected.
		/// </summary>
		/// <returns></returns>
		public int GetFirstSelectedRowIndex()
		{
			foreach (DataGridViewCell cell in _DataGridView.SelectedCells)
			{
				return cell.OwningRow.Index;
			}
			return -1;
		}

        /// <summary>
        /// Get row count
        /// </summary>
        public int RowCount
        {
            get
            {
                return _DataGridView.RowCount;
            }
        }

        /// <summary>
        /// End edit in grid view
        /// </summary>
        public void EndEdit()
        {
            _DataGridView.EndEdit();
        }

        /// <summary>
        /// check if modulation is analog
        /// </summary>
        public bool IsAnalog(int modulation)
        {
            foreach (EnumItem item in _AnalogItems)
            {
                if (item.Value == modulation)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// check if modulation is digital
        /// </summary>
        public bool IsDigital(int modulation)
        {
            foreach (EnumItem item in _DigitalItems)
            {
                if (item.Value == modulation)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// check if modulation is other
        /// </summary>
        public bool IsOther(int modulation)
        {
            foreach (EnumItem item in _OtherItems)
            {
                if (item.Value == modulation)
                {
                    return true;
                }
            }
            return false;
        }

		/// <summary>
		/// get rate of each field in order to multi the field 
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public double GetRate(int id)
		{
			if (id < 0 || id > 10)
			{
				return 1;
			}
			DataGridViewColumn col = _Columns[id];
			if (col == null)
			{
				return 1;
			}
			double rate;
			Field field = col.Tag as Field;
			if (field == null ||
				!double.TryParse(field.Constraint.Rate, out rate))
			{
				rate = 1;
			}
			return rate;
		}

        /// <summary>
        /// get precision of each field in order to show actual value
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private double GetPrecision(int id)
        {
            if (id < 0 || id > 10)
            {
                return 0;
            }
            DataGridViewColumn col = _Columns[id];
            if (col == null)
            {
                return 0;
            }
            double pre;
            Field field = col.Tag as Field;
            if (field == null ||
                !double.TryParse(field.Constraint.Precision, out pre))
            {
                pre = 0;
            }
            return pre;
        }

		/// <summary>
		/// Collects the field ids of the first group in the "CHSL" subsection of the "SMRT" section
		/// and stops at the first such subsection. These ids are the second half of the
		/// "number,fieldId" keys that ChangeID rewrites. The list stays empty when no such section
		/// exists.
		/// </summary>
		private void InitializeSelectionList()
		{
			_SelectionList = new List<string>();
			foreach (Section section in ChannelPlan.Document.Configuration.Sections)
			{
				if (section.Id == "SMRT")
				{
					foreach (Section subSection in section.Sections)
					{
						if (subSection.Id == "CHSL")
						{
							foreach (Field field in subSection.Groups[0])
							{
								_SelectionList.Add(field.Id);
							}
							return;
						}
					}
				}
			}
		}

        /// <summary>
        /// Stores each column's Field in its Tag. A column whose field id isn't found keeps no
        /// Field, so it uses rate 1 and precision 0, and CheckValue accepts any value for it.
        /// </summary>
        private void InitializeConstraint()
        {
			Field field = _SectionInfo.FindField("CH01");
			if (field != null)
			{
				_ColumnId.Tag = field;
			}
			field = _SectionInfo.FindField("CH02");
			if (field != null)
			{
				_ColumnName.Tag = field;
			}
			field = _SectionInfo.FindField("CH07");
			if (field != null)
			{
				_ColumnActive.Tag = field;
			}
			field = _SectionInfo.FindField("DC01");
			if (field != null)
			{
				_ColumnFrequency.Tag = field;
			}
			field = _SectionInfo.FindField("CH05");
			if (field != null)
			{
				_ColumnFullScan.Tag = field;
			}
			field = _SectionInfo.FindField("CH06");
			if (field != null)
			{
				_ColumnMiniScan.Tag = field;
			}
			field = _SectionInfo.FindField("AC02");
			if (field != null)
			{
				_ColumnModulation.Tag = field;
			}
			field = _SectionInfo.FindField("DC04");
			if (field != null)
			{
				_ColumnSymbolRate.Tag = field;
			}
			field = _SectionInfo.FindField("AC08");
            if (field != null)
            {
                _ColumnBandwidth.Tag = field;
            }
			field = _SectionInfo.FindField("AC04");
            if (field != null)
            {
                _ColumnVideoAudio1.Tag = field;
            }
			field = _SectionInfo.FindField("AC06");
            if (field != null)
            {
                _ColumnVideoAudio2.Tag = field;
            }
        }

		/// <summary>
		/// Toggles by text: a value whose string is "True" becomes "False", and anything else
		/// becomes "True". EndEdit then commits the change, which sends it through CellEndEdit.
		/// </summary>
		private void CheckBoxClick(DataGridViewCheckBoxCell cell)
		{
			cell.Value = (cell.Value.ToString() == bool.TrueString) ? bool.FalseString : bool.TrueString;
			_DataGridView.EndEdit(); //commit edit
		}

		/// <summary>
		/// Validates a value against a column's constraint and returns the reason in msg. A column
		/// outside 0–10 or without a Field always passes with an empty message.
		/// </summary>
		public bool CheckValue(int column, object value, out string msg)
		{
			msg = string.Empty;
			if (column < 0 || column > 10)
				return true;

			Field field = _Columns[column].Tag as Field;
			if (field == null)
				return true;

			return CheckValue(field.Constraint, value, out msg);
		}

		/// <summary>
		/// The precision defaults to 1 here, unlike GetPrecision's 0, so an unparsable precision
		/// does not force the float check. Type "string" checks length. Type "float", or any
		/// precision below 1, checks as a double. Otherwise "int" and "uint" check as integers, and
		/// any other type passes.
		/// </summary>
		private bool CheckValue(Constraint constraint, object value, out string msg)
		{
			msg = string.Empty;
			string type = constraint.Type;
			double pre;
			if (!double.TryParse(constraint.Precision, out pre))
			{
				pre = 1;
			}

			// A non-string value fails outright. Missing limits default to 0 and int.MaxValue, so
			// an empty string passes unless Min is set.
			if (type == "string")//precision has no effect on string.
			{
				string strValue = value as string;
				if (strValue != null)
				{
					int length = strValue.Length;
					int max;
					if (!int.TryParse(constraint.Max, out max))
					{
						max = int.MaxValue;
					}
					int min;
					if (!int.TryParse(constraint.Min, out min))
					{
						min = 0;
					}
					if (length < min)
					{
                        msg = string.Format(Resources.BeyondLength, Resources.Min, min);
						return false;
					}
					if (length > max)
					{
                        msg = string.Format(Resources.BeyondLength, Resources.Max, max);
						return false;
					}
				}
				else
				{
                    msg = Resources.NotInvalidString;
					return false;
				}
			}
			else if (type == "float" || pre < 1)//it is always float or has precision.
			{
				double dValue;
				if (double.TryParse(value as string, out dValue))
				{
					double max, min, rate;
					if (!double.TryParse(constraint.Rate, out rate))
					{
						rate = 1;
					}
					if (!double.TryParse(constraint.Max, out max))
					{
						max = double.PositiveInfinity;
					}
					else
					{
						max = max / rate;
					}

					if (!double.TryParse(constraint.Min, out min))
					{
						min = double.NegativeInfinity;
					}
					else
					{
						min = min / rate;
					}
					if (dValue < min)
					{
                        msg = string.Format(Resources.BeyondValue, Resources.Min, ToString(min, pre));
						return false;
					}
					if (dValue > max)
					{
                        msg = string.Format(Resources.BeyondValue, Resources.Max, ToString(max, pre));
						return false;
					}
				}
				else
				{
					// Text that isn't a number passes only when it equals Resources.NA. A
					// non-string value, such as a bool, also passes, because `as string` yields
					// null.
					string str = value as string;
					if (str != null && str != Resources.NA)
					{
						msg = Resources.InputNumber;
						return false;
					}
				}
			}
			else if (type == "int")
			{
				int intValue;
				if (int.TryParse(value as string, out intValue))
				{
					int max, min;
					double rate;
					if (!double.TryParse(constraint.Rate, out rate))
					{
						rate = 1;
					}
					if (!int.TryParse(constraint.Max, out max))
					{
						max = int.MaxValue;
					}
					else
					{
						// The scaled limits are truncated toward zero by the int cast. For
						// example, Max "15" with rate 2 becomes 7, so a shown 7 passes and 8
						// fails.
						max = (int)(max / rate);
					}
					if (!int.TryParse(constraint.Min, out min))
					{
						min = int.MinValue;
					}
					else
					{
						min = (int)(min / rate);
					}
					if (intValue < min)
					{
                        msg = string.Format(Resources.BeyondValue, Resources.Min, ToString(min, pre));
						return false;
					}
					if (intValue > max)
					{
                        msg = string.Format(Resources.BeyondValue, Resources.Max, ToString(max, pre));
						return false;
					}
				}
				else
				{
					string str = value as string;
					if (str != null && str != Resources.NA)
					{
						msg = Resources.InputNumber;
						return false;
					}
				}
			}
			else if (type == "uint")
			{
				uint uintValue;
				// Negative text fails uint.TryParse and is reported as not an unsigned number
				// instead of being range-checked. A missing Min defaults to 0.
				if (uint.TryParse(value as string, out uintValue))
				{
					uint max, min;
					double rate;
					if (!double.TryParse(constraint.Rate, out rate))
					{
						rate = 1;
					}
					if (!uint.TryParse(constraint.Max, out max))
					{
						max = uint.MaxValue;
					}
					else
					{
						max = (uint)(max / rate);
					}
					if (!uint.TryParse(constraint.Min, out min))
					{
						min = 0;
					}
					else
					{
						min = (uint)(min / rate);
					}
					if (uintValue < min)
					{
                        msg = string.Format(Resources.BeyondValue, Resources.Min, ToString(min, pre));
						return false;
					}
					if (uintValue > max)
					{
                        msg = string.Format(Resources.BeyondValue, Resources.Max, ToString(max, pre));
						return false;
					}
				}
				else
				{
					string str = value as string;
					if (str != null && str != Resources.NA)
					{
						msg = Resources.InputUnsignedNumber;
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Runs the column's constraint check on the cell's current value and shows any failure in
		/// a warning box titled with the column and row indexes.
		/// </summary>
		private bool CheckCellValue(DataGridViewCell cell)
		{
			int column = cell.OwningColumn.Index;
			if (column < 0 || column > 10)
				return true;

			Field field = _Columns[column].Tag as Field;
			if (field == null)
				return true;

			string msg;
			bool result = CheckValue(field.Constraint, cell.Value, out msg);
			if (!result)
			{
                string message = string.Format(Resources.WarningAt, cell.OwningColumn.Index, cell.RowIndex);
				MessageBox.Show(msg, message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			return result;
		}
		#endregion

		#region DataGridView
		/// <summary>
		/// Builds the eleven columns in the fixed order that every numeric cell index in this class
		/// depends on, styles them, and wires the grid events. Users cannot add, delete or resize
		/// rows directly; rows come and go only through InsertChannel and DeleteChannel.
		/// </summary>
		private void InitializeDataGridView()
        {
            _ColumnId = new DataGridViewTextBoxColumn();
            _ColumnName = new DataGridViewTextBoxColumn();
            _ColumnActive = new DataGridViewCheckBoxColumn();
            _ColumnFrequency = new DataGridViewTextBoxColumn();
            _ColumnFullScan = new DataGridViewCheckBoxColumn();
            _ColumnMiniScan = new DataGridViewCheckBoxColumn();
            _ColumnModulation = new DataGridViewComboBoxColumn();
            _ColumnSymbolRate = new DataGridViewTextBoxColumn();
            _ColumnBandwidth = new DataGridViewTextBoxColumn();
            _ColumnVideoAudio1 = new DataGridViewTextBoxColumn();
            _ColumnVideoAudio2 = new DataGridViewTextBoxColumn();
            _Columns = new DataGridViewColumn[11];
            _Columns[0] = _ColumnId;
            _Columns[1] = _ColumnName;
            _Columns[2] = _ColumnActive;
            _Columns[3] = _ColumnFrequency;
            _Columns[4] = _ColumnFullScan;
            _Columns[5] = _ColumnMiniScan;
            _Columns[6] = _ColumnModulation;
            _Columns[7] = _ColumnSymbolRate;
            _Columns[8] = _ColumnBandwidth;
            _Columns[9] = _ColumnVideoAudio1;
            _Columns[10] = _ColumnVideoAudio2;

            _ColumnId.HeaderText = Resources.Channel_Name;
            _ColumnId.SortMode = DataGridViewColumnSortMode.Automatic;
            _ColumnId.Name = "id";
            _ColumnId.Width = 55;
            _ColumnName.HeaderText = Resources.Name;
            _ColumnName.SortMode = DataGridViewColumnSortMode.Automatic;
            _ColumnName.Name = "name";
            _ColumnName.Width = 55;
            _ColumnActive.HeaderText = Resources.Active;
            _ColumnActive.SortMode = DataGridViewColumnSortMode.Automatic;
            _ColumnActive.Name = "active";
            _ColumnActive.Width = 45;
            _ColumnFrequency.HeaderText = Resources.Frequency;
            _ColumnFrequency.SortMode = DataGridViewColumnSortMode.Automatic;
            _ColumnFrequency.Name = "frequency";
            _ColumnFrequency.Width = 70;
            _ColumnFullScan.HeaderText = Resources.FullScan;
            _ColumnFullScan.SortMode = DataGridViewColumnSortMode.Automatic;
            _ColumnFullScan.Name = "fullscan";
            _ColumnFullScan.Width = 63;
            _ColumnMiniScan.HeaderText = Resources.MiniScan;
            _ColumnMiniScan.SortMode = DataGridViewColumnSortMode.Automatic;
            _ColumnMiniScan.Name = "miniscan";
            _ColumnMiniScan.Width = 63;
            _ColumnModulation.HeaderText = Resources.Modulation;
            _ColumnModulation.SortMode = DataGridViewColumnSortMode.Automatic;
            _ColumnModulation.Name = "modulation";
            _ColumnModulation.Width = 70;
            _ColumnModulation.Sorted = false;
            // Nothing shows the cell as plain text without a drop-down button until the cell is
            // edited.
            _ColumnModulation.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            _ColumnSymbolRate.HeaderText = Resources.SymbolRate;
            _ColumnSymbolRate.SortMode = DataGridViewColumnSortMode.Automatic;
            _ColumnSymbolRate.Name = "symbolrate";
            _ColumnSymbolRate.Width = 85;
            _ColumnBandwidth.HeaderText = Resources.Bandwidth;
            _ColumnBandwidth.SortMode = DataGridViewColumnSortMode.Automatic;
            _ColumnBandwidth.Name = "bandwidth";
            _ColumnBandwidth.Width = 70;
            _ColumnVideoAudio1.HeaderText = Resources.VA1;
            _ColumnVideoAudio1.SortMode = DataGridViewColumnSortMode.Automatic;
            _ColumnVideoAudio1.Name = "va1";
            _ColumnVideoAudio1.Width = 82;
            _ColumnVideoAudio2.HeaderText = Resources.VA2;
            _ColumnVideoAudio2.SortMode = DataGridViewColumnSortMode.Automatic;
            _ColumnVideoAudio2.Name = "va2";
            _ColumnVideoAudio2.Width = 82;

			DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
			columnHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeaderStyle.BackColor = SystemColors.Control;
            columnHeaderStyle.Font = new Font(Resources.FontName, 8);
            columnHeaderStyle.ForeColor = SystemColors.WindowText;
			columnHeaderStyle.WrapMode = DataGridViewTriState.True;

			DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            cellStyle.BackColor = Color.LightSkyBlue;
            cellStyle.Font = new Font(Resources.FontName, 8);
            cellStyle.ForeColor = SystemColors.ControlText;
            cellStyle.SelectionBackColor = SystemColors.Highlight;
            cellStyle.SelectionForeColor = SystemColors.HighlightText;
			cellStyle.WrapMode = DataGridViewTriState.False;

			// The copy constructor takes every setting from cellStyle, so alternating rows differ
			// only in back colour.
			DataGridViewCellStyle alternatingRowsStyle = new DataGridViewCellStyle(cellStyle);
			alternatingRowsStyle.BackColor = Color.LightSteelBlue;

            _DataGridView = new DataGridViewEx();
			//disable edit/delete/add row in datagridview
            _DataGridView.AllowDrop = true;
            _DataGridView.AllowUserToAddRows = false;
            _DataGridView.AllowUserToDeleteRows = false;
            _DataGridView.AllowUserToResizeRows = false;
            _DataGridView.BackgroundColor = SystemColors.Window;
			_DataGridView.BorderStyle = BorderStyle.Fixed3D;
			_DataGridView.Dock = DockStyle.Fill;
            _DataGridView.RowHeadersVisible = false;
            _DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _DataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;

			_DataGridView.Columns.AddRange(_Columns);
			_DataGridView.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
			_DataGridView.DefaultCellStyle = cellStyle;
			_DataGridView.AlternatingRowsDefaultCellStyle = alternatingRowsStyle;

			//Event handler
			_DataGridView.CellContentClick += new DataGridViewCellEventHandler(_DataGridView_CellContentClick);
			_DataGridView.CellContentDoubleClick += new DataGridViewCellEventHandler(_DataGridView_CellContentDoubleClick);
			// User edits reach the channel through CellEndEdit after validation. CellValueChanged
			// covers changes made while no edit session is open and no program write is running.
			_DataGridView.CellValueChanged += new DataGridViewCellEventHandler(_DataGridView_CellValueChanged);
			_DataGridView.RowStateChanged += new DataGridViewRowStateChangedEventHandler(_DataGridView_RowStateChanged);
			_DataGridView.MouseClick += new MouseEventHandler(_DataGridView_MouseClick);
            _DataGridView.PreviewKeyDown += new PreviewKeyDownEventHandler(_DataGridView_PreviewKeyDown);
			_DataGridView.CellEndEdit += new DataGridViewCellEventHandler(_DataGridView_CellEndEdit);
			_DataGridView.CellBeginEdit += new DataGridViewCellCancelEventHandler(_DataGridView_CellBeginEdit);
            _DataGridView.DataError += new DataGridViewDataErrorEventHandler(_DataGridView_DataError);
			// SortCompare decides every comparison itself, and Sorted then brings each
			// ChannelInfo.RowIndex up to date.
			_DataGridView.SortCompare += new DataGridViewSortCompareEventHandler(_DataGridView_SortCompare);
			_DataGridView.Sorted += new EventHandler(_DataGridView_Sorted);

            _DataGridView.MouseDoubleClick += new MouseEventHandler(_DataGridView_MouseDoubleClick);
        }

        /// <summary>
        /// Double-clicking a modulation cell sets it to the first combo item, which is the first
        /// entry of _Modulations. If no edit session is open, CellValueChanged then applies that
        /// modulation to the channel.
        /// </summary>
        private void _DataGridView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo hit = _DataGridView.HitTest(e.X, e.Y);
            if (hit.RowIndex >= 0 && hit.ColumnIndex == 6)
            {
                DataGridViewComboBoxCell cell = _DataGridView.Rows[hit.RowIndex].Cells[hit.ColumnIndex] as DataGridViewComboBoxCell;
                if (cell != null
                    && cell.Items != null
                    && cell.Items.Count > 0)
                {
                    cell.Value = cell.Items[0];
                }
            }
        }

		/// <summary>
		/// Sorting moves rows, so each ChannelInfo is given its row's new index. Otherwise
		/// UpdateRow(ChannelInfo) would rewrite the wrong row.
		/// </summary>
		private void _DataGridView_Sorted(object sender, EventArgs e)
		{
			foreach (DataGridViewRow row in _DataGridView.Rows)
			{
				ChannelInfo channelInfo = row.Tag as ChannelInfo;
				if (channelInfo != null)
				{
					channelInfo.RowIndex = row.Index;
				}
			}
		}

		/// <summary>
		/// When either value is null, the method returns without setting Handled, so the grid falls
		/// back to its own comparison.
		/// </summary>
		private void _DataGridView_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
		{
            if (e.CellValue1 == null || e.CellValue2 == null)
                return;

			string strValue1 = e.CellValue1.ToString();
			string strValue2 = e.CellValue2.ToString();
            if (strValue1 == strValue2)
            {//if values are equal, we need compare channel ID.
                // Equal texts are ordered by channel number. The number is compared as text, so
                // "10" sorts before "9".
                e.SortResult = string.Compare(
                    _DataGridView.Rows[e.RowIndex1].Cells[0].Value.ToString(),
                    _DataGridView.Rows[e.RowIndex2].Cells[0].Value.ToString());
            }
            else
            {
                double value1, value2;
                // When both texts parse as numbers they are compared numerically, so "9.5" comes
                // before "10", whereas a text comparison would put "10" first.
                if (double.TryParse(strValue1, out value1) &&
                    double.TryParse(strValue2, out value2))
                {//compare values as numbers.
                    if (value1 > value2)
                    {
                        e.SortResult = 1;
                    }
                    else
                    {
                        e.SortResult = -1;
                    }
                }
                else
                {//compare values as strings.
                    // Text comparison applies otherwise. Ties are broken by channel number except
                    // in the number column itself.
                    e.SortResult = string.Compare(strValue1, strValue2);
                    // if values are equal, we need compare channel ID.
                    if (e.SortResult == 0 && e.Column.Index != 0)
                        e.SortResult = string.Compare(
                            _DataGridView.Rows[e.RowIndex1].Cells[0].Value.ToString(),
                            _DataGridView.Rows[e.RowIndex2].Cells[0].Value.ToString());
                }
            }
			e.Handled = true;
		}

        #region Menu
        /// <summary>
        /// Each item's Tag holds the command number dispatched by Menu_Click. Tags differ from item
        /// positions because the separator sits at position 2, so Delete has Tag 2 but position 3.
        /// </summary>
        private void InitializeMenu()
        {
            _ChannelContext = new ContextMenuStrip();

			ToolStripMenuItem mnuInsert = new ToolStripMenuItem(Resources.Insert);
            mnuInsert.Tag = 0;
            mnuInsert.Click += new EventHandler(Menu_Click);
			ToolStripSeparator mnuSeparator = new ToolStripSeparator();
			ToolStripMenuItem mnuEdit = new ToolStripMenuItem(Resources.Edit);
            mnuEdit.Tag = 1;
            mnuEdit.Click += new EventHandler(Menu_Click);
			ToolStripMenuItem mnuDelete = new ToolStripMenuItem(Resources.Delete);
            mnuDelete.Tag = 2;
            mnuDelete.Click += new EventHandler(Menu_Click);
			ToolStripMenuItem mnuSelectAll = new ToolStripMenuItem(Resources.SelectAll);
            mnuSelectAll.Tag = 3;
            mnuSelectAll.Click += new EventHandler(Menu_Click);

			_ChannelContext.Items.AddRange(new ToolStripItem[] {
				mnuInsert,
				mnuEdit,
				mnuSeparator,
				mnuDelete,
				mnuSelectAll});
        }
        #endregion

		#region Helper methods
		private string GetDefaultValue(string id)
		{
			Field field = _SectionInfo.FindField(id);
			if (field != null)
			{
				return field.Constraint.Default;
			}
			return string.Empty;
		}

		private ushort GetUInt16Value(string id)
		{
			uint result;
			string str = GetDefaultValue(id);
			return (ushort)(uint.TryParse(str, out result) ? result : 1);
		}

        /// <summary>
        /// to unselect all.
        /// </summary>
        private void UnSelectAll()
        {
            foreach (DataGridViewCell cell in _DataGridView.SelectedCells)
            {
                cell.Selected = false;
            }
        }

		/// <summary>
		/// record the max channel ID.
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		private bool SetMaxChannelID(string val)
		{
			int nValue;
			if (int.TryParse(val, out nValue))
			{
				_MaxChannelID = Math.Max(_MaxChannelID, nValue);
				return true;
			}
			return false;
		}

		/// <summary>
		/// The one-value property AMId, DMId or OMId names a field whose constraint values form
		/// that type's modulation list. When the property does not hold exactly one value, the id
		/// stays empty.
		/// </summary>
		private List<EnumItem> GetModulationItems(Section sectionInfo, ChannelType type)
		{
			string id = string.Empty;
			if (type == ChannelType.Analog
				&& sectionInfo.Properties["AMId"].Values.Count == 1)
			{
				id = sectionInfo.Properties["AMId"].Values[0].Label;
			}
			else if (type == ChannelType.Digital
				&& sectionInfo.Properties["DMId"].Values.Count == 1)
			{
				id = sectionInfo.Properties["DMId"].Values[0].Label;
			}
            else if (type == ChannelType.Other
                && sectionInfo.Properties["OMId"].Values.Count == 1)
            {
                id = sectionInfo.Properties["OMId"].Values[0].Label;
            }
            Field field = sectionInfo.FindField(id);
			return field.Constraint.Values;
		}

		/// <summary>
		/// convert value of modulation into name.
		/// </summary>
		/// <param name="value">value of modulation</param>
		/// <returns>name of modulation</returns>
		private string GetModulationText(string strValue)
		{
			int nValue = -1;
			try
			{
				nValue = Convert.ToInt32(strValue);
				foreach (EnumItem item in _AnalogItems)
				{
					if (item.Value == nValue)
					{
						return item.Text;
					}
				}
				foreach (EnumItem item in _DigitalItems)
				{
					if (item.Value == nValue)
					{
						return item.Text;
					}
				}
				foreach (EnumItem item in _OtherItems)
				{
					if (item.Value == nValue)
					{
						return item.Text;
					}
				}
			}
			catch (Exception e)
			{

			}
			return string.Empty;
		}

		/// <summary>
		/// display channel whose index is equal to bigger or smaller than rows' count.
		/// </summary>
		/// <param name="index">row index</param>
		private void DisplayChannel(int index)
		{
            UnSelectAll();
			_DataGridView.Rows[index].Selected = true;
			if (!_DataGridView.Rows[index].Displayed)
			{
				this._DataGridView.FirstDisplayedScrollingRowIndex = index;
			}
		}

		/// <summary>
		/// Channel id changing effect selection list.
		/// </summary>
		private void ChangeID(string oldNum, string newNum)
		{
			foreach (string section in _SelectionList)
			{
				string oldKey = string.Format("{0},{1}", oldNum, section);
				string newKey = string.Format("{0},{1}", newNum, section);
				foreach (LocationSetup setup in ChannelPlan.Document.Locations.Values)
				{
					ChannelTests tests = setup.ChannelTests;
					if (tests.ContainsKey(oldKey) && !tests.ContainsKey(newKey))
					{
						tests[oldKey].Channel = newNum;
						tests.Add(newKey, tests[oldKey]);
						tests.Remove(oldKey);
					}
				}
			}
		}

		/// <summary>
		/// delete unused selection item.
		/// </summary>
		/// <param name="number">channel's id</param>
		private void RemoveSelection(string number)
		{
			foreach (LocationSetup setup in ChannelPlan.Document.Locations.Values)
			{
				ChannelTests tests = setup.ChannelTests;
				List<string> removedKeys = new List<string>();
				foreach (string key in tests.Keys)
				{
					if (key.StartsWith(number + ","))
					{
						removedKeys.Add(key);
					}
				}
				foreach (string key in removedKeys)
				{
					tests.Remove(key);
				}
			}
		}

		/// <summary>
		/// update channel which has been edited in DataGridView
		/// </summary>
		private void UpdateChannel(Channel channel, int column, DataGridViewCell cell)
		{
			if (_Initing)
				return;
			try
			{
				switch (column)
				{
					case 0:
						{//number
                            // ChangeID has to run before Number is replaced, because it needs the
                            // old number to find the existing keys.
                            string newNum = cell.Value.ToString();
                            ChangeID(channel.Number, newNum);
						    channel.Number = newNum;
                            cell.Value = newNum; 
						}
						break;
					case 1:
						{//name
							channel.Name = cell.Value as string;
						}
						break;
					case 2:
						{//active
							// The active flag is true only when the cell text equals "True". Any
							// other text clears it.
							string str = cell.Value.ToString();
							channel.Active = (str == bool.TrueString ? 1 : 0) != 0;
						}
						break;
					case 3:
						{//frequency
							double value = double.Parse(cell.Value.ToString());
							// This is the reverse of the display scaling. The typed value is
							// multiplied by the rate and then rounded, like the other fields. For
							// example, 473.9999999 × 1000 gives 474000.
							uint frequency = (uint)Math.Round(value * GetRate(column));
							channel.Frequency = frequency.ToString();
							cell.Value = ToString(value, 3);
						}
						break;
					case 4:
						{//fullScan
							string str = cell.Value.ToString();
							channel.FullScan = (str == bool.TrueString ? 1 : 0) != 0;
						}
						break;
					case 5:
						{//miniScan
							string str = cell.Value.ToString();
							channel.MiniScan = (str == bool.TrueString ? 1 : 0) != 0;
						}
						break;
					case 6:
						{//modulation
							DataGridViewComboBoxCell comboCell = cell as DataGridViewComboBoxCell;
							if (comboCell != null)
							{
								// Maps the chosen text to its value. ChangeModulation may then
								// switch the channel's type and load that modulation's defaults.
								ushort modulation = (ushort)GetModulationValue(cell.Value.ToString());
								ChangeModulation(channel, modulation);
							}
						}
						break;
					case 7:
						{//symbol rate
							// Only digital and other channels take a symbol rate, and text that
							// doesn't parse, such as NA, leaves the channel unchanged.
							if (channel.IsDigital)
							{
								double dRate;
								if (double.TryParse(cell.Value.ToString(), out dRate))
								{
									double value = Math.Round(dRate * GetRate(7));
									channel.Digital.SymbolRate = (uint)(value);
									cell.Value = ToString(dRate, 7);
								}
							}
							else if (!channel.IsAnalog)
							{
								double dRate;
								if (double.TryParse(cell.Value.ToString(), out dRate))
								{
									double value = Math.Round(dRate * GetRate(7));
									channel.Other.SymbolRate = (uint)(value);
									cell.Value = ToString(dRate, 7);
								}
							}
						}
						break;
					case 8:
						{//bandwidth
							double dBand;
							// Bandwidth is written to Channel.Bandwidth for every channel type.
							if (double.TryParse(cell.Value.ToString(), out dBand))
							{
								double value = Math.Round(dBand * GetRate(8));
								channel.Bandwidth = (uint)(value);
								cell.Value = ToString(dBand, 8);
							}
						}
						break;
					case 9:
						{//va1
							double dVa1;
							// The VA separations are written only for analog channels, and the
							// other types keep theirs unchanged.
							if (channel.IsAnalog
								&& double.TryParse(cell.Value.ToString(), out dVa1))
							{
								double value = Math.Round(dVa1 * GetRate(9));
								channel.Analog.VA1Separation = (uint)(value);
								cell.Value = ToString(dVa1, 9);
							}
						}
						break;
					case 10:
						{//va2
							double dVa2;
							if (channel.IsAnalog
								&& double.TryParse(cell.Value.ToString(), out dVa2))
							{
								double value = Math.Round(dVa2 * GetRate(10));
								channel.Analog.VA2Separation = (uint)(value);
								cell.Value = ToString(dVa2, 10);
							}
						}
						break;
				}
			}
			catch (Exception e)
			{
                throw new Exception("Error on updating channel.\n" + e.Message);
			}
		}

		#region J.83 Annex
        /// <summary>
        /// Reloads digital defaults after the J.83 annex changes: annex 0 gives 'A', 1 gives 'B'
        /// and so on. With modulation 16 and annex 1, it looks for the key "16,B,B" first, then
        /// "16,B". When neither exists nothing changes. Each default is applied only if it parses
        /// as an unsigned number, and polarity is cast to byte.
        /// </summary>
        public void OnJ83AnnexChanged(Channel channel)
		{
			if (channel.IsDigital)
			{
				uint value = 0;
				char ch = (char)('A' + channel.Digital.J83Annex);
				string key = string.Format("{0},{1}", channel.Modulation, ch);
				string key2 = key + "," + ch.ToString();
				if (!_ModulationInfos.ContainsKey(key2))
				{
					if (_ModulationInfos.ContainsKey(key))
					{
						key2 = key;
					}
					else
					{
						key2 = string.Empty;
					}
				}
				if (key2.Length > 0)
				{
					if (uint.TryParse(_ModulationInfos[key2].DefSymbolRate, out value))
					{
						channel.Digital.SymbolRate = value;
					}

					if (uint.TryParse(_ModulationInfos[key2].DefBandwidth, out value))
					{
						channel.Digital.Bandwidth = value;
					}

					if (uint.TryParse(_ModulationInfos[key2].DefPolarity, out value))
					{
						channel.Digital.Polarity = (byte)value;
					}
				}
			}
		}
		#endregion

        /// <summary>
        /// Sets the channel's type and modulation by testing the analog list, then the digital
        /// list. A value in neither list makes the channel Other, with no defaults applied. Analog
        /// defaults come from the plain value key.
        /// </summary>
        public void ChangeModulation(Channel channel, ushort modulation)
        {
            string key = modulation.ToString();
            uint value = 0;
            if (IsAnalog(modulation))
            {
                channel.Type = ChannelType.Analog;
                channel.Modulation = modulation;
                //update AN modulation count by default values.
                if (_ModulationInfos.ContainsKey(key))
                {
                    if (uint.TryParse(_ModulationInfos[key].DefBandwidth, out value))
                    {
                        channel.Analog.Bandwidth = value;
                    }

                    if (uint.TryParse(_ModulationInfos[key].DefVa1, out value))
                    {
                        channel.Analog.VA1Separation = value;
                    }

                    if (uint.TryParse(_ModulationInfos[key].DefVa2, out value))
                    {
                        channel.Analog.VA2Separation = value;
                    }
                }
            }
            else if (IsDigital(modulation))
            {
                channel.Type = ChannelType.Digital;
                channel.Modulation = modulation;
                //update DM modulation count by default values.
                char ch = (char)('A' + channel.Digital.J83Annex);
                string key2 = key + "," + ch.ToString();
                if (!_ModulationInfos.ContainsKey(key2))
                {
                    if (_ModulationInfos.ContainsKey(key))
                    {
                        key2 = key;
                    }
                    else
                    {
                        key2 = string.Empty;
                    }
                }
                if (key2.Length > 0)
                {
                    if (uint.TryParse(_ModulationInfos[key2].DefSymbolRate, out value))
                    {
                        channel.Digital.SymbolRate = value;
                    }

                    if (uint.TryParse(_ModulationInfos[key2].DefBandwidth, out value))
                    {
                        channel.Digital.Bandwidth = value;
                    }

                    if (uint.TryParse(_ModulationInfos[key2].DefPolarity, out value))
                    {
                        channel.Digital.Polarity = (byte)value;
                    }
                }
            }
            else
            {
                channel.Type = ChannelType.Other;
                channel.Modulation = modulation;
            }
        }
		#endregion

        #region functions exposed
        /// <summary>
        /// select all rows in DataGridView.
        /// if you edit channle in DataGridView and select all rows by menu,
        /// it does not affect edited field in other rows.
        /// </summary>
        public void SelectAll()
        {
            _IsProgramEditing = true;
            if (_DataGridView != null)
            {
                _DataGridView.SelectAll();
            }
            _IsProgramEditing = false;
            if (this._DataGridView.SelectedRows.Count != 0)
            {
                DataGridViewRow row = _DataGridView.SelectedRows[0];
                ChannelInfo channelInfo = row.Tag as ChannelInfo;
                if (channelInfo != null)
                {
                    ChannelSelectionChanged(this, SelectChannelInfos);
                }
            }
        }

		/// <summary>
		/// At 65535 or more channels no dialog opens, since the header stores the count as a
		/// ushort. On OK the new channel is appended as the last row, selected and scrolled into
		/// view, and added to the document list. The header count is refreshed on every path that
		/// reaches the end.
		/// </summary>
		public void InsertChannel()
		{
					if (OwnerDoc.Channels.Count >= 0xFFFF)
                {
                    System.Windows.Forms.MessageBox.Show(Resources.TooManyChannels, Resources.SystemFileEditor);
                    return;
                }
			EditChannelDialog dlg = new EditChannelDialog(this, _SectionInfo);
			DialogResult result = dlg.ShowDialog();
			if (result == DialogResult.OK)
			{
						Channel created = dlg.CreatedChannel;
						//do not keep selection when insert.
						_IsProgramEditing = true;
						//all channels in channel plan should have OwnerDoc attribute directing to related SystemDocument.
						created.OwnerDoc = OwnerDoc;

						// The row goes to the end of the grid regardless of the current sort, and
						// InsertChannel records that position in its ChannelInfo.
						int i = RowCount;
						InsertChannel(created,i);
						_IsProgramEditing = false;
						//select channel that is inserted into.
						DisplayChannel(i);
						// The channel joins the document list only after its row exists, so a
						// failure while building the row leaves the document unchanged.
						this._Channels.Add(created);
				}
            this._ChannelPlanHeader.NumChannels = (ushort)(this._Channels.Count);
        }

        /// <summary>
        /// Does nothing when no row is selected. Otherwise the dialog edits the selected Channel
        /// objects, and on OK the selected rows are redrawn from them.
        /// </summary>
        public void EditChannel()
        {
			List<Channel> channels = SelectedChannels;
			if (channels.Count == 0)
			{
				return;
			}

			EditChannelDialog dlg = new EditChannelDialog(this, _SectionInfo, channels);
			DialogResult result = dlg.ShowDialog();

			//edit channel is always OK
			if (result == DialogResult.OK)
			{
                UpdateSelectedRows();
			}
        }

        /// <summary>
        /// Rewrites each selected row through its stored RowIndex, then raises
        /// ChannelSelectionChanged once with the same selection.
        /// </summary>
        public void UpdateSelectedRows()
        {
            foreach (ChannelInfo info in SelectChannelInfos)
            {
                if (info != null)
                {
                    UpdateRow(info);
                }
            }
            ChannelSelectionChanged(this, SelectChannelInfos);
        }

		/// <summary>
		/// Clearing the row Tag first lets handlers fired during removal skip the row. Each deleted
		/// channel also loses its ChannelTests entries and its place in the document list.
		/// Afterwards the header count is refreshed and the maximum number is rebuilt from the
		/// remaining channels. Deleting the last channel raises ChannelChanged; otherwise the
		/// document is marked modified.
		/// </summary>
		public void DeleteChannel()
		{
			foreach (DataGridViewRow row in _DataGridView.SelectedRows)
			{
				ChannelInfo channelInfo = row.Tag as ChannelInfo;
				if (channelInfo != null)
				{
					//release channel from grid view.
					row.Tag = null;
					//remove stastics infomation about selections of deleted channel.
					RemoveSelection(channelInfo.Channel.Number);
					_Channels.Remove(channelInfo.Channel);
				}
				_DataGridView.Rows.Remove(row);
			}
			this._ChannelPlanHeader.NumChannels = (ushort)(this._Channels.Count);
			//do not forget to update max channel id when a channel has been removed.
			_MaxChannelID = 0;
			//it shows no rows in DataGridView.
			if (_Channels.Count == 0)
			{
				if (ChannelChanged != null)
				{
                    ChannelChanged(this, null);
				}
			}
			else
			{
				foreach (Channel channel in _Channels)
				{
					//do not forget to update max channel id when a channel has been removed.
					SetMaxChannelID(channel.Number);
				}
                OwnerDoc.Modified = true;
			}
		}
        #endregion
        #region function for internal usage

        /// <summary>
        /// The row takes its cells from the grid's column templates. Its combo cell lists every
        /// modulation, whatever the channel's type. RowIndex is left for the caller to set once the
        /// row's position is known.
        /// </summary>
        private DataGridViewRow CreateNewChannel(Channel channel)
        {
            DataGridViewRow row = new DataGridViewRow();
            row.CreateCells(_DataGridView);
            //set Modulations into combo cell
            DataGridViewComboBoxCell comboCell = row.Cells[6] as DataGridViewComboBoxCell;
            if (comboCell != null)
            {
                //comboCell is able to drop down menu.
                comboCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                foreach (EnumItem item in _Modulations)
                {
                    comboCell.Items.Add(item.Text);
                }
            }
            ChannelInfo channelInfo = new ChannelInfo();
            channelInfo.PageIndex = (int)0;
            channelInfo.Channel = channel;
            row.Tag = channelInfo;
            return row;
        }

        /// <summary>
        /// Shows which grid operation failed, titled with the column and row indexes.
        /// </summary>
        private void _DataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            string msg = string.Format(Resources.WarningAt, e.ColumnIndex, e.RowIndex);
            MessageBox.Show(e.Context.ToString(), msg);
        }
        
        #region Mouse Event
        private void Menu_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
            {
                return;
            }
            // The Tag is unboxed as int and matches the numbers InitializeMenu assigned; an
            // unknown number does nothing.
            int command = (int)item.Tag;
            switch (command)
            {
                case 0:
                    InsertChannel();
                    break;
                case 1:
                    EditChannel();
                    break;
                case 2:
                    DeleteChannel();
                    break;
                case 3:
                    SelectAll();
                    break;
            }
        }

        /// <summary>
        /// Ctrl+A selects every row and Space opens the current cell for editing. Delete removes
        /// all selected channels at once.
        /// </summary>
        private void _DataGridView_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.Modifiers == Keys.Control &&
                e.KeyCode == Keys.A)
            {
                SelectAll();
            }
            else if (e.KeyCode == Keys.Space)
            {
                _DataGridView.BeginEdit(true);
            }
            else if (e.KeyCode == Keys.Delete)
            {
                DeleteChannel();
            }
        }

        /// <summary>
        /// Mouse click.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        void _DataGridView_MouseClick(object sender, MouseEventArgs e)
        {
            // A click outside all cells commits any open edit before anything else happens.
            DataGridView.HitTestInfo hit = _DataGridView.HitTest(e.X, e.Y);
            if (hit.Type == DataGridViewHitTestType.None)
            {
                _DataGridView.EndEdit();
            }
            //context menu on row header or no data cell
            if (e.Button == MouseButtons.Right)
            {
                Point pt = new Point(e.X, e.Y);
                pt = _DataGridView.PointToScreen(pt);
                // Insert and Select all stay enabled at all times; Edit and Delete need at least
                // one selected row.
                if (this._DataGridView.SelectedRows.Count == 0)
                {
                    _ChannelContext.Items[1].Enabled = false;
                    _ChannelContext.Items[3].Enabled = false;
                }
                else
                {
                    _ChannelContext.Items[1].Enabled = true;
                    _ChannelContext.Items[3].Enabled = true;
                }
                _ChannelContext.Show(pt);
            }
        }

        /// <summary>
        /// Reacts only to changes in the Selected state, and stays silent while code changes the
        /// selection. It keeps RowIndex current for the row and raises ChannelSelectionChanged when
        /// the row became selected or exactly one row remains selected. The handler runs once per
        /// changed row, so one range selection can raise the event several times.
        /// </summary>
        void _DataGridView_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            if (e.StateChanged == DataGridViewElementStates.Selected)
            {
                //if program is changing status, it should not invoke ChannelSelectionChanged event.
                if (_IsProgramEditing)
                    return;

                //select row, select cell in that row, and unselect the row
                DataGridViewRow row = e.Row;
                ChannelInfo channelInfo = row.Tag as ChannelInfo;
                if (channelInfo != null)
                {
                    channelInfo.RowIndex = row.Index;
                    //1.new selection by click. 
                    //or 2.unselect all by click, select one. 
                    //or 3.selection extended by keybord event .
                    if (row.Selected ||
                        this._DataGridView.SelectedRows.Count == 1)
                    {
                        ChannelSelectionChanged(this, SelectChannelInfos);
                    }
                    //unselect by click -- there are more than one row. 
					//not include control + home or another displayed row gets focus.
                    if (Control.ModifierKeys == Keys.Control
                        && row.Selected == false
                        && _DataGridView.SelectedRows.Count == 0)
                    {
                        ChannelSelectionChanged(this, SelectChannelInfos);
                    }
                }
            }
        }

        /// <summary>
        /// CellBeginEdit should occur before CellValueChange.
        /// in order to avoid update chanel multi times, BeginEdit flag
        /// is obtained in CellBeginEdit and released in CellEndEdit.
        /// </summary>
        private void _DataGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            _BeiginEdit = true;
        }

        /// <summary>
        /// Runs in order: validate against the column constraint, redrawing the row on failure;
        /// then for the number column, reject a number already held by another channel; then write
        /// to the channel. The whole row is redrawn afterwards because a change such as modulation
        /// can switch which cells show NA.
        /// </summary>
        void _DataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            _BeiginEdit = false;
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;

            DataGridViewCell cell = _DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (cell.Value == null)
            {
                return;
            }
            ChannelInfo channelInfo = cell.OwningRow.Tag as ChannelInfo;
            if (channelInfo == null || channelInfo.Channel == null)
            {
                return;
            }

            //check constraint
            if (!CheckCellValue(cell))
            {//revert original value if constraint failed.
                UpdateRow(channelInfo);
                return;
            }

            //do not allow same channle ID put into.
            if (e.ColumnIndex == 0)
            {
                string number = cell.Value as string;
                Channel channel = ChannelPlan.IsFreeChannelID(number);
                // IsFreeChannelID returns the channel that already uses the number. Keeping the
                // same number on the same channel is allowed.
                if (channel != null && !ReferenceEquals(channel, channelInfo.Channel))
                {
                    string message = string.Format(Resources.ChannelHasExisted, number);
                    MessageBox.Show(message, Resources.Warning);
                    UpdateRow(channelInfo);
                    return;
                }
            }

            UpdateChannel(channelInfo.Channel, cell.ColumnIndex, cell);
            UpdateRow(channelInfo);
            FieldValueChanged(this, channelInfo.Channel);
        }

        /// <summary>
        /// Applies changes that arrive while no edit session is open and no program write is
        /// running, without the constraint check CellEndEdit performs. With no FieldValueChanged
        /// subscriber the channel is not updated at all.
        /// </summary>
        void _DataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            //avoid to edit
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;

            //avoid to edit when program is performing
            if ( _IsProgramEditing || _BeiginEdit)
                return;

            if( FieldValueChanged != null )
            {
                DataGridViewCell cell = _DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
                if (cell.Value == null)
                {
                    return;
                }
                ChannelInfo channelInfo = cell.OwningRow.Tag as ChannelInfo;
                if (channelInfo == null || channelInfo.Channel == null)
                {
                    return;
                }
                UpdateChannel(channelInfo.Channel, cell.ColumnIndex, cell);
                FieldValueChanged(this, channelInfo.Channel);
            }
        }

        void _DataGridView_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            //double click
            if (e.RowIndex > -1 && e.ColumnIndex > -1)
            {
                // Clicks on check-box cells toggle them through CheckBoxClick. Clicks on any other
                // cell type are ignored here.
                DataGridViewCheckBoxCell checkBox = _DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewCheckBoxCell;
                if (checkBox != null)
                {
                    CheckBoxClick(checkBox);
                }
            }
        }

        void _DataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            //single click
            if (e.RowIndex > -1 && e.ColumnIndex > -1)
            {
                // Same toggle as the double-click handler, for a single click on the check box
                // itself.
                DataGridViewCheckBoxCell checkBox = _DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewCheckBoxCell;
                if (checkBox != null)
                {
                    CheckBoxClick(checkBox);
                }
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
