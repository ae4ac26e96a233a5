/*
 * Edits the pilot frequencies held in the document's PilotChannelBlock list, with one combo box
 * and one edit button per block, grouped under Analog and Digital. Initialize reads the allowed
 * range and the default from the section configuration, builds the rows, and binds each combo's
 * Tag to the block whose PilotType matches the row tag and each button's Tag to its combo; it then
 * loads the modulation choices. PreOpen rebuilds sorted, de-duplicated frequency lists from the
 * document's channels and fills the combos from them. Typed text is parsed back into the block on
 * focus loss, after the edit dialog and before saving, and CheckPilot marks out-of-range values
 * with the error provider.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using SystemEditor.SystemFile.GUI_Views.Pages.Components;
using Resources = SystemEditor.SystemFile.Properties.Resources;

namespace SystemEditor.SystemFile.Views
{
    /// <summary>
    /// Page class for <see cref="Pilot"/> section .
    /// </summary>
    public class Pilot : SectionPage
    {
        /// <summary>
        /// The low analog type.
        /// </summary>
        private const byte AnalogLow_Tag = 0;
        /// <summary>
        /// The high analog type.
        /// </summary>
        private const byte AnalogHigh_Tag = 2;
        /// <summary>
        /// The low digital type.
        /// </summary>
        private const byte DigitalLow_Tag = 1;
        /// <summary>
        /// The high digital type.
        /// </summary>
        private const byte DigitalHigh_Tag = 3;

        #region Instance Variables
        // for fault checker
        private ErrorProvider _errorProvider;

        // control layout
        private ControlLayout _layout;
        // digital frequency list
        private ChannelList _digitalList;
        // analog frequency list
        private ChannelList _analogList;

        private EventHandler _comboLostFocus;
        private KeyPressEventHandler _comboKeyPress;

        // the range of the frequency
        private uint _minValue;
        /// <summary>
        /// Inclusive range, in the block's stored units, taken from the configuration constraint;
        /// CheckPilot flags any stored frequency outside it.
        /// </summary>
        private uint _maxValue;

        /// <summary>
        /// Modulation options read from the configuration and passed to EditPilotDialog; when none
        /// are found, the edit buttons are hidden.
        /// </summary>
        private List<EnumItem> _modulations;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of <see cref="Pilot"/> class.
        /// </summary>
        public Pilot()
        {
            this._errorProvider = new ErrorProvider();
            // NeverBlink shows the error icon steadily instead of flashing it.
            this._errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
        }
        #endregion

        #region SectionPage Overridden Methods

        /// <summary>
        /// Initializes itself.
        /// </summary>
        public override void Initialize()
        {
            // call base class at first
            base.Initialize();

            this._layout = new ControlLayout(this.Workspace);

            // The configuration must have at least one group, and the first group must have
            // exactly two entries. The second entry's constraint supplies the range and the
            // default, so any other shape is rejected as an invalid configuration file.
            int groupCount = SectionInfo.Groups.Count;
            if (groupCount == 0)
            {
                throw new Exception(Resources.InvalidConfigFile);
            }

            groupCount = SectionInfo.Groups[0].Count;
            if (groupCount != 2)
            {
                throw new Exception(Resources.InvalidConfigFile);
            }

            string maxValue = SectionInfo.Groups[0][1].Constraint.Max;
            string minValue = SectionInfo.Groups[0][1].Constraint.Min;
            string defValue = SectionInfo.Groups[0][1].Constraint.Default;
            // Unparsable bounds fall back to the full uint range, 0 to uint.MaxValue, which leaves
            // no range error possible. For example, a Max of "860000000" gives _maxValue
            // 860000000, which the error text shows as 860.
            if (!uint.TryParse(maxValue, out this._maxValue))
            {
                this._maxValue = uint.MaxValue;
            }
            if (!uint.TryParse(minValue, out this._minValue))
            {
                this._minValue = 0;
            }

            uint defFreq;
            // An unparsable default becomes 0, which InitializeData shows as "0.0000" in any combo
            // without a bound block.
            if (!uint.TryParse(defValue, out defFreq))
            {
                defFreq = 0;
            }

            // initialize all group
            InitializeGroup(this._layout, Resources.Analog);
            // Analog rows are laid out before these Digital rows; in both calls the name is the
            // group bar's label and also the key of the property listing the rows.
            InitializeGroup(this._layout, Resources.Digital);

            // initialize the data
            InitializeData(defFreq);

            this._comboLostFocus = new EventHandler(this.combo_LostFocus);
            this._comboKeyPress = new KeyPressEventHandler(this.combo_KeyPress);

            // Both lists start empty, and PreOpen clears and refills them, so they must exist
            // before it runs.
            this._digitalList = new ChannelList();
            this._analogList = new ChannelList();

            // read the modulation options
            this._modulations = new List<EnumItem>();
            // Only the first configuration section with id CHPL, and its first child with id DFCH,
            // are read. Each value of that child's Modulations property becomes an option whose
            // text is the Label and whose value is the Tag parsed as an int, or 0 when unparsable.
            foreach (Section section in this.Document.Configuration.Sections)
            {
                if (section.Id == "CHPL")
                {
                    foreach (Section child in section.Sections)
                    {
                        if (child.Id == "DFCH")
                        {
                            foreach (PropertyItem item in child.Properties["Modulations"].Values)
                            {
                                EnumItem enumItem = new EnumItem();
                                enumItem.Text = item.Label;
                                int val;
                                if (!int.TryParse(item.Tag, out val))
                                {
                                    val = 0;
                                }
                                enumItem.Value = val;

                                this._modulations.Add(enumItem);
                            }

                            break;
                        }
                    }

                    break;
                }
            }

            // With no modulation options found, every image button in the workspace is hidden, so
            // the edit dialog cannot be opened.
            if (this._modulations.Count == 0)
            {
                // hide the edit buttons
                foreach (Control child in this.Workspace.Controls)
                {
                    if (child is Controls.ImageButton)
                    {
                        child.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Occurs when switches to <see cref="Pilot"/> section.
        /// </summary>
        public override void PreOpen()
        {
            // call base class at first
            base.PreOpen();

            // fill _analogList and _digitalList from channel section. 
            // pilot tone uses specified low and high ends of the band 
            // for analog (analog video frequency = pilot frequency)
            // and digital (digital center frequency = pilot frequency)
            // Its modulation dependent on the value of the first modulation tag. If it is not zero (OFF), 
            // then the pilot frequency available.
            this._analogList.Clear();
            this._digitalList.Clear();

            uint freq;
            int count;
            bool inserted;
            int index;

            // Builds both lists by insertion in ascending frequency and skips a channel whose
            // frequency is already listed, so the first channel with each frequency is kept. For
            // example, analog video frequencies 61250000, 55250000, 61250000 give the list
            // 55250000, 61250000. Digital channels count only when their modulation is not Off,
            // and channels of any other type are ignored.
            foreach (Channel channel in this.Document.Channels)
            {
                if (channel.Type == ChannelType.Analog)
                {
                    // insert into the list by acesending order
                    freq = channel.Analog.VideoFrequency;

                    count = this._analogList.Count;
                    inserted = false;
                    for (index = 0; index < count; index++)
                    {
                        if (freq == this._analogList[index].Analog.VideoFrequency)
                        {
                            inserted = true;
                            break;
                        }
                        else if (freq < this._analogList[index].Analog.VideoFrequency)
                        {
                            this._analogList.Insert(index, channel);

                            inserted = true;
                            break;
                        }
                    }

                    // A channel that was neither inserted nor found as a duplicate is above every
                    // listed frequency, so it goes at the end; this also covers the first channel
                    // when the list is empty.
                    if (inserted == false)
                    {
                        this._analogList.Insert(count, channel);
                    }
                }
                else if (channel.Type == ChannelType.Digital)
                {
                    // the modulation must be set ON
                    if (channel.Modulation == Modulation.Off)
                    {
                        continue;
                    }

                    freq = channel.Digital.CenterFreq;

                    count = this._digitalList.Count;
                    inserted = false;
                    for (index = 0; index < count; index++)
                    {
                        if (freq == this._digitalList[index].Digital.CenterFreq)
                        {
                            inserted = true;
                            break;
                        }
                        else if (freq < this._digitalList[index].Digital.CenterFreq)
                        {
                            this._digitalList.Insert(index, channel);

                            inserted = true;
                            break;
                        }
                    }

                    if (inserted == false)
                    {
                        this._digitalList.Insert(count, channel);
                    }
                }
            }

            ComboBox combo;
            PilotChannelBlock pilot;
            string text;

            // initialize combo box items
            foreach (Control ctrl in this.Workspace.Controls)
            {
                // Each combo's items are rebuilt. Its current text comes first so the typed value
                // stays selectable, followed by the formatted frequencies from the list matching
                // the block's type, with repeats skipped; 55250000 becomes "55.2500".
                if (ctrl is ComboBox)
                {
                    combo = ctrl as ComboBox;
                    combo.Items.Clear();

                    // firstly, add text into combobox
                    if (combo.Text != string.Empty)
                    {
                        combo.Items.Add(combo.Text);
                    }

                    pilot = combo.Tag as PilotChannelBlock;
                    if (pilot == null)
                    {
                        return;
                    }

                    switch (pilot.PilotType)
                    {
                        case AnalogLow_Tag:
                        case AnalogHigh_Tag:
                            foreach (Channel channel in this._analogList)
                            {
                                text = string.Format("{0:f4}", channel.Analog.VideoFrequency / 1000000.0);
                                if (!combo.Items.Contains(text))
                                {
                                    combo.Items.Add(text);
                                }
                            }
                            break;
                        case DigitalLow_Tag:
                        case DigitalHigh_Tag:
                            foreach (Channel channel in this._digitalList)
                            {
                                text = string.Format("{0:f4}", channel.Digital.CenterFreq / 1000000.0);

                                if (!combo.Items.Contains(text))
                                {
                                    combo.Items.Add(text);
                                }
                            }
                            break;
                    }

                    // Refreshes the error marker from the block's stored frequency, not from the
                    // combo text.
                    CheckPilot(combo, pilot);
                }
                else if (ctrl is Controls.ImageButton)
                {
                    Controls.ImageButton button = ctrl as Controls.ImageButton;
                    if (button == null)
                    {
                        return;
                    }

                    ComboBox child = button.Tag as ComboBox;
                    if (child == null)
                    {
                        return;
                    }

                    PilotChannelBlock pilotChannel = child.Tag as PilotChannelBlock;
                    if (pilotChannel == null)
                    {
                        return;
                    }

                    switch (pilotChannel.PilotType)
                    {
                        case AnalogLow_Tag:
                        case AnalogHigh_Tag:
                            if (this._analogList.Count == 0)
                            {
                                if (ctrl.Enabled == false)
                                {
                                    continue;
                                }

                                ctrl.Enabled = false;
                                button.Image = Properties.Resources.Image_Edit_Disable;
                            }
                            else
                            {
                                if (ctrl.Enabled == true)
                                {
                                    continue;
                                }

                                ctrl.Enabled = true;
                                button.Image = Properties.Resources.Image_Edit;
                            }
                            break;
                        case DigitalLow_Tag:
                        case DigitalHigh_Tag:
                            if (this._digitalList.Count == 0)
                            {
                                if (ctrl.Enabled == true)
                                {
                                    ctrl.Enabled = false;
                                    button.Image = Properties.Resources.Image_Edit_Disable;
                                }
                            }
                            else
                            {
                                if (ctrl.Enabled == false)
                                {
                                    ctrl.Enabled = true;
                                    button.Image = Properties.Resources.Image_Edit;
                                }
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Occurs when closes <see cref="Pilot"/> section.
        /// </summary>
        /// <param name="cancel">a flag.</param>
        public override void BeforeSave(ref bool cancel)
        {
            // firstly action for all combobox input
            foreach (Control ctrl in this.Workspace.Controls)
            {
                // Commits every bound combo's text into its block before saving. UpdatePilot fails
                // only by throwing, on text that cannot be parsed or a value Convert.ToUInt32
                // rejects; in that case the combo reverts to the block's stored frequency,
                // formatted to four decimals.
                if (ctrl is ComboBox)
                {
                    PilotChannelBlock pilot = ctrl.Tag as PilotChannelBlock;
                    if (pilot != null)
                    {
                        bool updated;
                        try
                        {
                            updated = UpdatePilot(pilot, ctrl.Text);
                        }
                        catch (Exception)
                        {
                            updated = false;
                        }

                        // as default
                        if (updated == false)
                        {
                            ctrl.Text = string.Format("{0:f4}", pilot.Frequency / 1000000.0);
                        }

                        // destroy the error marker
                        CheckPilot(ctrl, pilot);
                    }
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Initializes data.
        /// </summary>
        /// <param name="defValue">the default frequency.</param>
        private void InitializeData(uint defValue)
        {
            // firstly action for all combobox input
            foreach (Control ctrl in Workspace.Controls)
            {
                // Combos with a bound block show its frequency divided by one million, with four
                // decimals; unbound combos show the default formatted the same way.
                if (ctrl is ComboBox)
                {
                    PilotChannelBlock pilot = ctrl.Tag as PilotChannelBlock;
                    if (pilot != null)
                    {
                        ctrl.Text = string.Format("{0:f4}", pilot.Frequency / 1000000.0);
                    }
                    else
                    {
                        ctrl.Text = string.Format("{0:f4}", defValue / 1000000.0);
                    }
                }
            }
        }

        /// <summary>
        /// Initializes a group layout.
        /// </summary>
        /// <param name="layout">the control layout.</param>
        /// <param name="name">the group name.</param>
        private void InitializeGroup(ControlLayout layout, string name)
        {
            layout.AddGroupBar(name);

            // The property named after the group lists its rows. Each value's Label and Tag become
            // a Field, which AddPilot turns into a combo and an image button.
            Property property = SectionInfo.Properties[name];

            Field field;

            ComboBox combo;
            Controls.ImageButton button;
            foreach (PropertyItem item in property.Values)
            {
                field = new Field();
                field.Label = item.Label;
                field.Tag = item.Tag;

                layout.AddPilot(field, out combo, out button);
                if (combo != null && button != null)
                {
                    // The row tag must parse as a byte and be below 4, matching the four pilot
                    // type constants; Convert.ToByte throws for non-numeric text or values above
                    // 255.
                    byte tag = Convert.ToByte(item.Tag);

                    if (tag < 0 || tag >= 4)
                    {
                        throw new Exception(Resources.InvalidConfigFile);
                    }

                    // set the tag for combobox
                    foreach (PilotChannelBlock pilot in Document.PilotChannels)
                    {
                        // Every block is checked, so if several share this type the last one stays
                        // bound. If none matches, the combo and button keep no Tag, and the
                        // lost-focus and button handlers do nothing for them.
                        if (pilot.PilotType == tag)
                        {
                            combo.Tag = pilot;

                            // button binds the combo
                            button.Tag = combo;
                        }
                    }

                    // add selected changed event handler
                    combo.KeyPress += new KeyPressEventHandler(this.combo_KeyPress);
                    combo.LostFocus += new EventHandler(this.combo_LostFocus);

                    button.MouseClick += new MouseEventHandler(this.button_Click);
                }

                // Adds 10 to the layout's Vertical after every row, including rows where AddPilot
                // returned no combo or button.
                layout.Vertical += 10;
            }
        }

        /// <summary>
        /// Opens EditPilotDialog on a left click by following the button's Tag to its combo and the
        /// combo's Tag to its block. The block's PilotType picks the analog or digital channel list
        /// and a title built from the Analog or Digital, Low or High, and Pilot resource strings.
        /// On OK, the chosen frequency text goes into the combo, and Check parses it into the
        /// block.
        /// </summary>
        private void button_Click(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            Controls.ImageButton button = sender as Controls.ImageButton;
            if (button == null)
            {
                return;
            }

            ComboBox combo = button.Tag as ComboBox;
            if (combo == null)
            {
                return;
            }

            PilotChannelBlock pilot = combo.Tag as PilotChannelBlock;
            if (pilot == null)
            {
                return;
            }

            byte pilotType = pilot.PilotType;
            ChannelList source = null;
            string title = string.Empty;
            switch (pilotType)
            {
                case AnalogLow_Tag:
                    source = this._analogList;
                    title = string.Format("{0} {1} {2}", Resources.Analog, Resources.Low, Resources.Pilot);
                    break;
                case AnalogHigh_Tag:
                    source = this._analogList;
                    title = string.Format("{0} {1} {2}", Resources.Analog, Resources.High, Resources.Pilot);
                    break;
                case DigitalLow_Tag:
                    source = this._digitalList;
                    title = string.Format("{0} {1} {2}", Resources.Digital, Resources.Low, Resources.Pilot);
                    break;
                case DigitalHigh_Tag:
                    source = this._digitalList;
                    title = string.Format("{0} {1} {2}", Resources.Digital, Resources.High, Resources.Pilot);
                    break;
            }

            // A bound block always has a PilotType from 0 to 3, because InitializeGroup binds only
            // blocks matching a validated tag, so source is always one of the two lists here.
            EditPilotDialog dlg = new EditPilotDialog(source, this._modulations, title);
            DialogResult result = dlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                combo.Text = dlg.SelectFreq;
                this.Check(combo, pilot);
            }
        }

        /// <summary>
        /// Parses the text as a double and stores it multiplied by one million, rounded by
        /// Convert.ToUInt32; for example, "591.25" is stored as 591250000. Parse errors and values
        /// that Convert.ToUInt32 rejects reach the caller as exceptions, and the block then keeps
        /// its previous value.
        /// </summary>
        private bool UpdatePilot(PilotChannelBlock pilot, string data)
        {
            // don't need to check the validity
            double freq = Convert.ToDouble(data);
            // 4294.967295 times one million equals uint.MaxValue, so larger inputs are clamped to
            // the largest value a uint can hold.
            if (freq > 4294.967295)
            {
                freq = 4294.967295;
            }

            pilot.Frequency = Convert.ToUInt32(freq * 1000000);
            return true;
        }

        /// <summary>
        /// Compares the stored Frequency, not the combo text, with the inclusive range; the error
        /// text names the violated bound divided by one million. A null error clears the marker.
        /// </summary>
        private void CheckPilot(Control ctrl, PilotChannelBlock pilot)
        {
            //  firstly reset the error provider
            string error = null;
            if (pilot.Frequency > this._maxValue)
            {
                error = string.Format(Resources.BeyondFloatValue, Resources.Max, this._maxValue / 1000000.0);
            }
            else if (pilot.Frequency < this._minValue)
            {
                error = string.Format(Resources.BeyondFloatValue, Resources.Min, this._minValue / 1000000.0);
            }

            this._errorProvider.SetError(ctrl, null);
            this._errorProvider.SetError(ctrl, error);
        }

        /// <summary>
        /// When a bound combo loses focus, its text is parsed into the block and reformatted.
        /// </summary>
        private void combo_LostFocus(object sender, EventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo == null)
            {
                return;
            }

            PilotChannelBlock pilot = combo.Tag as PilotChannelBlock;
            if (pilot != null)
            {
                this.Check(combo, pilot);
            }
        }

        /// <summary>
        /// On success, the text is normalized to four decimals, for example "591.25" to "591.2500",
        /// and the range is checked. On any exception, the block stays unchanged and the combo
        /// shows the overflow message instead.
        /// </summary>
        private void Check(ComboBox combo, PilotChannelBlock pilot)
        {
            try
            {
                UpdatePilot(pilot, combo.Text);

                combo.Text = string.Format("{0:f4}", pilot.Frequency / 1000000.0);

                // destroy the error marker
                CheckPilot(combo, pilot);
            }
            catch (Exception)
            {
                string msg = string.Format("{0} {1}.", Resources.OverflowMessage, "integer");

                this._errorProvider.SetError(combo, null);
                this._errorProvider.SetError(combo, msg);
            }
        }

        /// <summary>
        /// Lets through only digits, backspace (character 8) and a single decimal point. A second
        /// point or any other character is marked handled, so it never reaches the combo text.
        /// </summary>
        private void combo_KeyPress(object sender, KeyPressEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo == null)
            {
                return;
            }

            char ch = e.KeyChar;
            if (ch == '.')
            {
                if (combo.Text.Contains("."))
                {
                    e.Handled = true;
                    return;
                }
            }
            else if (ch < '0' || ch > '9')
            {
                if (ch != (char)8)
                {
                    e.Handled = true;
                }
            }
        }
        #endregion
    }
}
