/*
 * A dialog that inserts a new channel into a plan or edits one or more existing channels. The
 * insert constructor first runs the edit constructor with no channels and then fills in defaults.
 * The edit constructor lays out the rows and loads the first selected channel; it disables number,
 * name and frequency when several channels are selected. OnOK validates the input, writes the
 * modulation to every target channel, and writes the other fields only where they apply. It then
 * sets DialogResult, after which CreatedChannel holds the new block in insert mode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SystemEditor.MidaNor.Properties;
using SystemEditor.MidaNor.Serialize;

namespace SystemEditor.MidaNor.GUI_Views.Diglog
{
    /// <summary>
    /// Inserts a channel, or edits the selected ones: number and name (one channel only),
    /// modulation, frequency (one channel only) and whether it is tested.
    /// </summary>
    public class EditChannelDialog : Form
    {
        ChannelPlan _plan;
        List<ChannelInfo> _infos;
        ChannelBlock _channel;
        TextBox number = new TextBox();
        TextBox name = new TextBox();
        ComboBox modulation = new ComboBox();
        TextBox frequency = new TextBox();
        CheckBox tested = new CheckBox();
        /// <summary>
        /// The frequency text as first shown, used by OnOK to tell whether the user edited it.
        /// </summary>
        string _shownFrequency;
        /// <summary>
        /// Set only by the handler attached in edit mode, so untouched Tested boxes leave each
        /// channel's own flag alone.
        /// </summary>
        bool _testedChanged;

        /// <summary>
        /// A new analog channel numbered after the highest number of the plan.
        /// </summary>
        public EditChannelDialog(ChannelPlan plan)
            : this(plan, null)
        {
            Text = Resources.InsertChannel;
            // With a highest channel ID of 12 in the plan, the new channel is numbered 13 and
            // named after that number.
            int id = plan.MaxChannelID + 1;
            number.Text = id.ToString();
            name.Text = String.Format(Resources.Channel, id);
            modulation.SelectedItem = ModulationType.NTSC_M.ToString();
            frequency.Text = "55.2500";
            tested.Checked = true;
        }

        public EditChannelDialog(ChannelPlan plan, List<ChannelInfo> infos)
        {
            _plan = plan;
            _infos = infos;
            Text = Resources.EditChannel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(300, 190);
            modulation.DropDownStyle = ComboBoxStyle.DropDownList;
            modulation.Items.AddRange(plan.modulationsList.ToArray());
            tested.Text = Resources.Tested;
            AddRow(Resources.Number, number, 10);
            AddRow(Resources.ChannelName, name, 40);
            AddRow(Resources.Modulation, modulation, 70);
            AddRow(Resources.Frequency, frequency, 100);
            AddRow(string.Empty, tested, 130);
            Button ok = new Button();
            ok.Text = "OK";
            ok.SetBounds(130, 158, 75, 23);
            ok.Click += OnOK;
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(215, 158, 75, 23);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;

            // Only edit mode loads values; the insert constructor fills its own defaults after
            // this constructor has run.
            if (infos != null)
            {
                ChannelBlock first = infos[0].Channel;
                number.Text = first.ChannelNumber;
                name.Text = first.ChannelName;
                modulation.SelectedItem = ModulationOf(first);
                // The stored frequency is divided by MHZ_U and formatted with MHZ_F, the inverse
                // of the conversion OnOK writes back.
                frequency.Text = (first.Frequency / ChannelPlan.MHZ_U).ToString(ChannelPlan.MHZ_F);
                tested.Checked = first.Test;
                _shownFrequency = frequency.Text;
                tested.CheckedChanged += delegate { _testedChanged = true; };
                // With two or more channels selected, the per-channel fields are locked and only
                // modulation and Tested apply to all of them.
                number.Enabled = name.Enabled = frequency.Enabled = infos.Count == 1;
            }
        }

        /// <summary>
        /// The modulation name as the grid shows it: analog codes from 200, other codes from 100,
        /// a stored 0 as UNKNOWN.
        /// </summary>
        static string ModulationOf(ChannelBlock channel)
        {
            if (channel.IsDigital)
                return ((ModulationType)channel.Digital.Modulation).ToString();
            ushort stored = channel.IsAnalog ? channel.Analog.Modulation : channel.Other.Modulation;
            if (stored == 0)
                return ModulationType.UNKNOWN.ToString();
            // Analog stored codes start at 1, so stored 1 maps to enum value 200 and stored 3 to
            // 202; other channels' stored 1 maps to 100.
            return ((ModulationType)(stored + (channel.IsAnalog ? 200 : 100) - 1)).ToString();
        }

        void AddRow(string label, Control control, int top)
        {
            Label text = new Label();
            text.Text = label;
            text.SetBounds(10, top + 3, 110, 20);
            control.SetBounds(125, top, 165, 20);
            Controls.Add(text);
            Controls.Add(control);
        }

        public ChannelBlock CreatedChannel
        {
            get { return _channel; }
        }

        /// <summary>
        /// A number held by another channel is refused with the plan's warning.
        /// </summary>
        void OnOK(object sender, EventArgs e)
        {
            double mhz;
            // The frequency is parsed even when its box is disabled, so an unparsable value blocks
            // OK in every mode.
            if (!double.TryParse(frequency.Text, out mhz))
            {
                MessageBox.Show(Resources.InvalidNumber, Resources.Warning);
                return;
            }
            ChannelBlock holder = _plan.channelTable.GetChannel(number.Text);
            // The duplicate check runs only when the number is editable, and a holder that is the
            // edited channel itself is allowed.
            if (number.Enabled && holder != null && (_infos == null || !ReferenceEquals(holder, _infos[0].Channel)))
            {
                MessageBox.Show(String.Format(Resources.ChannelHasExisted, number.Text), Resources.Warning);
                return;
            }

            List<ChannelBlock> channels = new List<ChannelBlock>();
            if (_infos == null)
            {
                // In insert mode, the new block is created for the plan's document and becomes the
                // only target.
                _channel = new ChannelBlock(_plan.Document);
                channels.Add(_channel);
            }
            else
                foreach (ChannelInfo info in _infos)
                    channels.Add(info.Channel);

            // The selected item is the enum's name, so Enum.Parse turns it back into the value
            // passed to ChangeModulation.
            ModulationType type = (ModulationType)Enum.Parse(typeof(ModulationType), (string)modulation.SelectedItem);
            foreach (ChannelBlock channel in channels)
            {
                _plan.ChangeModulation(channel, (ushort)type);
                // Each row keeps its own Tested flag and frequency unless the user changed them.
                if (_infos == null || _testedChanged)
                    channel.Test = tested.Checked;
                if (number.Enabled)
                {
                    channel.ChannelNumber = number.Text;
                    channel.ChannelName = name.Text;
                    // The frequency is written only if its text changed. Math.Round keeps a value
                    // like 55.25 from losing a unit to floating-point error when scaled.
                    if (frequency.Text != _shownFrequency)
                        channel.Frequency = (uint)Math.Round(mhz * ChannelPlan.MHZ_U);
                }
            }
            // Setting DialogResult closes the modal form; the early returns above leave it open
            // for correction.
            DialogResult = DialogResult.OK;
        }
    }
}
