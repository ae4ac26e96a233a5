/*
 * Runs a modal form that inserts one new channel or edits one or more existing channels through a
 * single working copy. Either constructor builds `_channel`, fills the modulation list from the
 * caller and copies the channel into the controls with `UpdateFromChannel`. Text boxes are
 * revalidated on every change through `_caller.CheckValue`, keyed by the field number stored in
 * each control's `Tag`. OK or Show Details first checks the channel number, then parses the
 * controls back with `UpdateToChannel`. On OK the working copy is copied into every channel of
 * `_channels`; with several channels each keeps its own name, number and frequency.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SystemEditor.SystemFile.Properties;

namespace SystemEditor.SystemFile.Views
{
    /// <summary>
    /// Dialog to insert or edit channels
    /// </summary>
    public class EditChannelDialog : Form
    {
        /// <summary>
        /// Working copy bound to the controls; OK copies it into the entries of `_channels`, and a
        /// confirmed details dialog replaces it with its edited clone.
        /// </summary>
        private Channel _channel;
        /// <summary>
        /// Channels the dialog writes to: the new channel itself when inserting, or the caller's
        /// list when editing. A count of one enables the number, name and frequency boxes; more
        /// than one disables them.
        /// </summary>
        private List<Channel> _channels;
        /// <summary>
        /// Supplies validation, unit rates, number formatting, modulation names and the channel
        /// plan; the constructors reject null.
        /// </summary>
        private ChannelTable _caller;
        /// <summary>
        /// Groups of fields whose defaults seed a new channel; also passed to the details dialog.
        /// </summary>
        private Section _sectionInfo;

        /// <summary>
        /// Designer container that owns `errorProvider` and is disposed in `Dispose`.
        /// </summary>
        private IContainer components;
        private Button cancelButton;
        private Button okButton;
        private TextBox textBoxVideoAudio2;
        private Label labelVideoAudio2;
        private TextBox textBoxVideoAudio1;
        private Label labelVideoAudio1;
        private TextBox textBoxBandwidth;
        private Label labelBandwidth;
        private TextBox textBoxSymbolRate;
        private Label labelSymbolRate;
        private CheckBox checkBoxMiniScan;
        private CheckBox checkBoxFullScan;
        private CheckBox checkBoxActive;
        private ComboBox comboBoxModulation;
        private TextBox textBoxFreq;
        private TextBox textBoxName;
        private TextBox textBoxID;
        private Label labelModulation;
        private Label labelFreq;
        private Label labelName;
        private Label labelID;
        private Button detailsButton;
        private ErrorProvider errorProvider;
        private Label label2;
        private Label label1;

        /// <summary>
        /// After OK, holds the new channel in insert mode, or the caller's own list with its
        /// entries updated in place in edit mode.
        /// </summary>
        public List<Channel> Channels
        {
            get { return _channels; }
        }

        /// <summary>
        /// In insert mode this is the same object as `Channels[0]` unless the details dialog
        /// replaced the working copy.
        /// </summary>
        public Channel CreatedChannel
        {
            get { return _channel; }
        }


        /// <summary>
        /// Must run after `InitializeComponent` creates the controls. The tags 0 to 10 are the
        /// field ids given to `CheckValue`, and 3, 7, 8, 9 and 10 are also the rate ids used for
        /// unit conversion. The check boxes and combo box get a tag but no change handler.
        /// </summary>
        private void RegisterChangeEvent()
        {
            textBoxID.Tag = 0;
            textBoxName.Tag = 1;
            checkBoxActive.Tag = 2;
            textBoxFreq.Tag = 3;
            checkBoxFullScan.Tag = 4;
            checkBoxMiniScan.Tag = 5;
            comboBoxModulation.Tag = 6;
            textBoxSymbolRate.Tag = 7;
            textBoxBandwidth.Tag = 8;
            textBoxVideoAudio1.Tag = 9;
            textBoxVideoAudio2.Tag = 10;

            textBoxBandwidth.TextChanged += FiledTextChanged;
            textBoxFreq.TextChanged += FiledTextChanged;
            textBoxID.TextChanged += FiledTextChanged;
            textBoxName.TextChanged += FiledTextChanged;
            textBoxSymbolRate.TextChanged += FiledTextChanged;
            textBoxVideoAudio1.TextChanged += FiledTextChanged;
            textBoxVideoAudio2.TextChanged += FiledTextChanged;
        }

        /// <summary>
        /// Only the out message of `CheckValue` is used here: its bool result is ignored, so typing
        /// never blocks anything and only shows or clears the error icon. A tag that is not a
        /// number is sent as field -1.
        /// </summary>
        private void FiledTextChanged(object sender, EventArgs e)
        {
            Control control = sender as Control;
            if (control != null)
            {
                int fieldID;
                if (!int.TryParse(control.Tag.ToString(), out fieldID))
                {
                    fieldID = -1;
                }
                string error;
                _caller.CheckValue(fieldID, control.Text, out error);
                errorProvider.SetError(control, null);
                errorProvider.SetError(control, error);
            }
        }
        
        /// <summary>
        /// Insert mode. The window title is replaced by the insert resource, `_caller` and
        /// `_sectionInfo` are set before `CreateDefaultChannel` and `UpdateFromChannel` need them,
        /// and the combo box is filled before `UpdateFromChannel` selects an item by its text.
        /// </summary>
        public EditChannelDialog(ChannelTable caller, Section sectionInfo)
        {
            InitializeComponent();
            RegisterChangeEvent();
            Text = Resources.InsertChannel;

            // check caller
            if (caller == null)
            {
                // The controls and their change handlers already exist at this point, but no
                // handler has fired yet.
                throw new Exception("Caller can't be null.");
            }
            _caller = caller;

            _sectionInfo = sectionInfo;
            // create channel
            _channels = new List<Channel>();

            _channel = CreateDefaultChannel(ChannelType.Analog);
            // Numbers the new channel one past the highest in use. For example, a maximum of 41
            // gives "42", and the name becomes the prefix plus "042"; `PadLeft` leaves numbers
            // with three or more digits as they are.
            _channel.Number = String.Format("{0}", _caller.MaxChannelID+1);
            _channel.Name = Resources.ChannelPreHeader + _channel.Number.PadLeft(3, '0');
            _channels.Add(_channel);
            // update modulations
            comboBoxModulation.Items.Clear();
            foreach (EnumItem item in _caller.Modulations)
            {
                comboBoxModulation.Items.Add(item.Text);
            }
            UpdateFromChannel();
        }

        /// <summary>
        /// Edit mode; `channels` must hold at least one channel, because the first one supplies the
        /// type, the header and the type-specific block of the working copy. The title stays the
        /// designer's "Edit Channel".
        /// </summary>
        public EditChannelDialog(ChannelTable caller, Section sectionInfo, List<Channel> channels)
        {
            InitializeComponent();
            RegisterChangeEvent();
            // check caller
            if (caller == null)
            {
                throw new Exception("Caller can't be null.");
            }
            _caller = caller;

            _sectionInfo = sectionInfo;
            _channels = channels;

            // clone channel
            Channel channel = channels[0].Clone() as Channel;
            // create new channel
            _channel = CreateDefaultChannel(channel.Type);

            // update header and others
            _channel._Header = (channel._Header.Clone()) as ChannelHeaderBlock;
            if (channel.IsAnalog)
            {
                _channel._Analog = channel.Analog;
            }
            if (channel.IsDigital)
            {
                _channel._Digital = channel.Digital;
            }
            if (channel.IsOther)
            {
                _channel._Other = channel.Other;
            }
            // update modulations
            comboBoxModulation.Items.Clear();
            foreach (EnumItem item in _caller.Modulations)
            {
                comboBoxModulation.Items.Add(item.Text);
            }
            UpdateFromChannel();
        }

        /// <summary>
        /// Every field of every group in `_sectionInfo` receives its configured default by id. The
        /// type is set last, after the fields.
        /// </summary>
        private Channel CreateDefaultChannel(ChannelType type)
        {
            // create new channel
            Channel channel = new Channel(null);
            foreach (Group group in _sectionInfo.Groups)
            {
                foreach (Field field in group)
                {
                    string defaultValue = SystemConfiguration.GetDefaultValue(field);
                    channel.SetField(field.Id, defaultValue);
                }
            }
            channel.Type = type;
            return channel;
        }

        /// <summary>
        /// Stored values are divided by the caller's rate for the matching field id and formatted
        /// by the caller for that id. For example, a rate of 1000000 turns a stored 474250000 into
        /// 474.25 for the MHz box. Frequency is stored as a decimal string, so it is parsed as
        /// `uint` first.
        /// </summary>
        private void UpdateFromChannel()
        {
            // common
            checkBoxActive.Checked = _channel.Active;
            checkBoxFullScan.Checked = _channel.FullScan;
            checkBoxMiniScan.Checked = _channel.MiniScan;
            // Number, name and frequency differ per channel, so they are shown only when a single
            // channel is edited.
            if (_channels.Count == 1)
            {
                textBoxID.Text = _channel.Number;
                textBoxName.Text = _channel.Name;
                textBoxFreq.Text = _caller.ToString(uint.Parse(_channel.Frequency) / _caller.GetRate(3), 3);
            }
            else
            {
                textBoxID.Enabled = false;
                textBoxName.Enabled = false;
                textBoxFreq.Enabled = false;
            }
            textBoxBandwidth.Text = _caller.ToString(_channel.Bandwidth / _caller.GetRate(8), 8);
            // bandwith, 
            if (_channel.IsAnalog)
            {
                textBoxSymbolRate.Text = Resources.NA;
                double va1 = _channel.Analog.VA1Separation / _caller.GetRate(9);
                textBoxVideoAudio1.Text = _caller.ToString(va1, 9);
                double va2 = _channel.Analog.VA2Separation / _caller.GetRate(10);
                textBoxVideoAudio2.Text = _caller.ToString(va2, 10);
            }
            else if (_channel.IsDigital)
            {
                double symbol = _channel.Digital.SymbolRate / _caller.GetRate(7);
                textBoxSymbolRate.Text = _caller.ToString(symbol, 7);
                textBoxVideoAudio1.Text = Resources.NA;
                textBoxVideoAudio2.Text = Resources.NA;
            }
            else
            {
                double symbol = _channel.Other.SymbolRate / _caller.GetRate(7);
                textBoxSymbolRate.Text = _caller.ToString(symbol, 7);
                textBoxVideoAudio1.Text = Resources.NA;
                textBoxVideoAudio2.Text = Resources.NA;
            }
            // Choosing the item by text raises `SelectedIndexChanged` when the selection changes,
            // which converts `_channel` and refreshes the symbol rate and video/audio boxes.
            comboBoxModulation.SelectedItem = _caller.GetModulationText((int)_channel.Modulation);
        }

        /// <summary>
        /// Reverses `UpdateFromChannel`: the text is multiplied by the rate and stored as an
        /// unsigned integer. `double.Parse` throws `FormatException` on text that is not a number,
        /// and values already assigned before that point stay in `_channel`. Boxes showing N/A for
        /// the current type are never parsed.
        /// </summary>
        private void UpdateToChannel()
        {
            // common
            _channel.Active = checkBoxActive.Checked;
            _channel.FullScan = checkBoxFullScan.Checked;
            _channel.MiniScan = checkBoxMiniScan.Checked;
            double tmp;
            if (_channels.Count == 1)
            {
                _channel.Number = textBoxID.Text;
                _channel.Name = textBoxName.Text;
                // `Math.Round` keeps the nearest integer: 474.25 at rate 1000000 becomes
                // 474250000, stored as "474250000".
                tmp = Math.Round(double.Parse(textBoxFreq.Text) * _caller.GetRate(3));
                _channel.Frequency = String.Format("{0}", (uint)tmp);
            }
            // update modulation
            ChangeModulation();
            // bandwith, 
            tmp = Math.Round(double.Parse(textBoxBandwidth.Text) * _caller.GetRate(8));
            _channel.Bandwidth = (uint)tmp;
            double va2;
            if (_channel.IsAnalog)
            {
                tmp = Math.Round(double.Parse(textBoxVideoAudio1.Text) * _caller.GetRate(9));
                _channel.Analog.VA1Separation = (uint)tmp;
                // Unlike the rounded values above, this value and the symbol rates below are cast
                // without `Math.Round`, so any fraction left after scaling is dropped.
                va2 = double.Parse(textBoxVideoAudio2.Text) * _caller.GetRate(10);
                _channel.Analog.VA2Separation = (uint)va2;
            }
            else if (_channel.IsDigital)
            {
                double symbol = double.Parse(textBoxSymbolRate.Text) * _caller.GetRate(7);
                _channel.Digital.SymbolRate = (uint)symbol;
            }
            else
            {
                double symbol = double.Parse(textBoxSymbolRate.Text) * _caller.GetRate(7);
                _channel.Other.SymbolRate = (uint)symbol;
            }
        }

        /// <summary>
        /// `okButton` has no designer `DialogResult`, so only the final assignment closes the form;
        /// each early return keeps the dialog open.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            if (!CheckChannelID())
            {
                return;
            }
            // update channel; a box that holds no number keeps the dialog open, its error shown
            // beside it as typed
            try
            {
                UpdateToChannel();
            }
            catch (FormatException)
            {
                return;
            }
            // update to other channels
            if (_channels.Count == 1)
            {
                // In insert mode `_channels[0]` can be `_channel` itself.
                _channels[0].CloneFrom(_channel);
            }
            else
            {
                // backup name/number/frequency/type
                string name, number, freq;
                ChannelType oldType;
                // Each channel takes every value from the working copy except its own name, number
                // and frequency, which are saved first and then put back.
                foreach (Channel channel in _channels)
                {
                    name = channel.Name;
                    number = channel.Number;
                    freq = channel.Frequency;
                    oldType = channel.Type;

                    channel.CloneFrom(_channel);

                    //restore name and number
                    channel.Name = name;
                    channel.Number = number;
                    // When the type changes, the saved frequency is shifted between the analog and
                    // digital or other forms. Analog to digital: 474000000 - 1250000 + 8000000/2 =
                    // 476750000. Digital back to analog with an 8000000 bandwidth gives 474000000
                    // again. A frequency that does not parse is kept as it is.
                    switch (oldType)
                    {
                        case ChannelType.Analog:
                            if (channel.Type == ChannelType.Digital || channel.Type == ChannelType.Other)
                            {
                                uint freqNum;
                                if (uint.TryParse(freq, out freqNum))
                                {
                                    freq = String.Format("{0}", freqNum - 1250000 + channel.Digital.Bandwidth/2);       
                                }
                            }
                            break;
                        case ChannelType.Digital:
                        case ChannelType.Other:
                            // we must update frequency because we change from digital to analog
                            if (channel.Type == ChannelType.Analog)
                            {
                                uint freqNum;
                                if (uint.TryParse(freq, out freqNum))
                                {
                                    freq = String.Format("{0}", freqNum - channel.Analog.Bandwidth / 2 + 1250000);
                                }
                            }
                            break;
                    }
                    channel.Frequency = freq;
                }
            }
            
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The designer also binds this button as the form's `CancelButton`, so Esc closes the
        /// dialog with the same result.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Runs the same checks and parsing as OK, so the details start from what was typed. They
        /// edit a clone, so Cancel there leaves `_channel` unchanged, while OK swaps in the clone
        /// and refreshes the controls. `_channels` is written only by this dialog's OK.
        /// </summary>
        private void detailsButton_Click(object sender, EventArgs e)
        {
            if (!CheckChannelID())
            {
                return;
            }
            // The typed values go into the channel first, so the details start from them.
            try
            {
                UpdateToChannel();
            }
            catch (FormatException)
            {
                return;
            }
            // return extend channel info
            ChannelProperty dlg = new ChannelProperty();
            // show channel details
            ChannelDetails detailsDialog = new ChannelDetails(_caller.ChannelPlan, _channels.Count != 1, true);
            detailsDialog.TabAppearance = TabAppearance.Normal;
            detailsDialog.Initialize(_sectionInfo);
            ChannelInfo info = new ChannelInfo();
            info.PageIndex = 0;
            info.Channel = _channel.Clone() as Channel;
            detailsDialog.ChannelInfo = info;
            // binding control to form
            detailsDialog.Parent = dlg.Panel;
            DialogResult ret = dlg.ShowDialog();
            if (ret == DialogResult.OK)
            {
                _channel = info.Channel;
                UpdateFromChannel();
            }
        }

        /// <summary>
        /// Needs a selected modulation, since `SelectedItem` is converted to text. The caller maps
        /// that text to its value and converts `_channel` to it, which may change the channel type;
        /// the resulting type is returned.
        /// </summary>
        private ChannelType ChangeModulation()
        {
            // create new channel
            ushort em = (ushort)_caller.GetModulationValue(comboBoxModulation.SelectedItem.ToString());
            _caller.ChangeModulation(_channel, em);
            return _channel.Type;
        }

        /// <summary>
        /// Also fires when `UpdateFromChannel` selects an item, so showing a channel can convert
        /// it. The symbol rate box is editable only when `IsQAMs` is true, and it reads the
        /// type-independent `SymbolRate`.
        /// </summary>
        private void comboBoxModulation_SelectedIndexChanged(object sender, EventArgs e)
        {
            ChannelType newType = ChangeModulation();
            if (newType == ChannelType.Analog)
            {
                textBoxVideoAudio1.Enabled = true;
                textBoxVideoAudio2.Enabled = true;
                textBoxSymbolRate.Enabled = false;
                textBoxSymbolRate.Text = Resources.NA;
                double va1 = _channel.Analog.VA1Separation / _caller.GetRate(9);
                textBoxVideoAudio1.Text = _caller.ToString(va1, 9);
                double va2 = _channel.Analog.VA2Separation / _caller.GetRate(10);
                textBoxVideoAudio2.Text = _caller.ToString(va2, 10);
            }
            else
            {
                textBoxVideoAudio1.Enabled = false;
                textBoxVideoAudio2.Enabled = false;
                textBoxSymbolRate.Enabled = _channel.IsQAMs;
                double symbol = _channel.SymbolRate /_caller.GetRate(7);
                textBoxSymbolRate.Text = _caller.ToString(symbol, 7);
                textBoxVideoAudio1.Text = Resources.NA;
                textBoxVideoAudio2.Text = Resources.NA;
            }
        }

        /// <summary>
        /// Checks the number when focus leaves the box, so a clash is shown before OK is pressed.
        /// </summary>
        private void textBoxID_Leave(object sender, EventArgs e)
        {
            CheckChannelID();
        }

        /// <summary>
        /// Returns false, shows the message and refocuses the number box when another channel
        /// already has the number or `CheckValue` rejects it. `IsFreeChannelID` returns the channel
        /// holding the number, so keeping the first edited channel's own number is allowed. In
        /// insert mode the new channel is not in the plan, so any existing holder fails the check.
        /// </summary>
        private bool CheckChannelID()
        {
            string number = textBoxID.Text;
            Channel channel = _caller.ChannelPlan.IsFreeChannelID(number);
            if (channel != null && !ReferenceEquals(channel, _channels[0]))
            {
                string strError = string.Format(Resources.ChannelHasExisted, number);
                errorProvider.SetError(textBoxID, null);
                errorProvider.SetError(textBoxID, strError);
                textBoxID.Focus();
                return false;
            }
            // add another checking
            int fieldID;
            if (!int.TryParse(textBoxID.Tag.ToString(), out fieldID))
            {
                fieldID = -1;
            }
            string error;
            bool ret = _caller.CheckValue(fieldID, textBoxID.Text, out error);
            errorProvider.SetError(textBoxID, null);
            errorProvider.SetError(textBoxID, error);
            if (!ret)
            {
                textBoxID.Focus();
            }
            return ret;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // `components` owns `errorProvider`; the base class disposes the form's controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.textBoxVideoAudio2 = new System.Windows.Forms.TextBox();
            this.labelVideoAudio2 = new System.Windows.Forms.Label();
            this.textBoxVideoAudio1 = new System.Windows.Forms.TextBox();
            this.labelVideoAudio1 = new System.Windows.Forms.Label();
            this.textBoxBandwidth = new System.Windows.Forms.TextBox();
            this.labelBandwidth = new System.Windows.Forms.Label();
            this.textBoxSymbolRate = new System.Windows.Forms.TextBox();
            this.labelSymbolRate = new System.Windows.Forms.Label();
            this.checkBoxMiniScan = new System.Windows.Forms.CheckBox();
            this.checkBoxFullScan = new System.Windows.Forms.CheckBox();
            this.checkBoxActive = new System.Windows.Forms.CheckBox();
            this.comboBoxModulation = new System.Windows.Forms.ComboBox();
            this.textBoxFreq = new System.Windows.Forms.TextBox();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.textBoxID = new System.Windows.Forms.TextBox();
            this.labelModulation = new System.Windows.Forms.Label();
            this.labelFreq = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.labelID = new System.Windows.Forms.Label();
            this.detailsButton = new System.Windows.Forms.Button();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(225, 262);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(144, 262);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "&OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // textBoxVideoAudio2
            // 
            this.textBoxVideoAudio2.Location = new System.Drawing.Point(91, 222);
            this.textBoxVideoAudio2.Name = "textBoxVideoAudio2";
            this.textBoxVideoAudio2.Size = new System.Drawing.Size(164, 20);
            this.textBoxVideoAudio2.TabIndex = 37;
            // 
            // labelVideoAudio2
            // 
            this.labelVideoAudio2.AutoSize = true;
            this.labelVideoAudio2.Location = new System.Drawing.Point(12, 225);
            this.labelVideoAudio2.Name = "labelVideoAudio2";
            this.labelVideoAudio2.Size = new System.Drawing.Size(75, 13);
            this.labelVideoAudio2.TabIndex = 36;
            this.labelVideoAudio2.Text = "Video/Audio2:";
            // 
            // textBoxVideoAudio1
            // 
            this.textBoxVideoAudio1.Location = new System.Drawing.Point(91, 196);
            this.textBoxVideoAudio1.Name = "textBoxVideoAudio1";
            this.textBoxVideoAudio1.Size = new System.Drawing.Size(164, 20);
            this.textBoxVideoAudio1.TabIndex = 35;
            // 
            // labelVideoAudio1
            // 
            this.labelVideoAudio1.AutoSize = true;
            this.labelVideoAudio1.Location = new System.Drawing.Point(12, 199);
            this.labelVideoAudio1.Name = "labelVideoAudio1";
            this.labelVideoAudio1.Size = new System.Drawing.Size(75, 13);
            this.labelVideoAudio1.TabIndex = 34;
            this.labelVideoAudio1.Text = "Video/Audio1:";
            // 
            // textBoxBandwidth
            // 
            this.textBoxBandwidth.Location = new System.Drawing.Point(91, 170);
            this.textBoxBandwidth.Name = "textBoxBandwidth";
            this.textBoxBandwidth.Size = new System.Drawing.Size(164, 20);
            this.textBoxBandwidth.TabIndex = 33;
            // 
            // labelBandwidth
            // 
            this.labelBandwidth.AutoSize = true;
            this.labelBandwidth.Location = new System.Drawing.Point(12, 173);
            this.labelBandwidth.Name = "labelBandwidth";
            this.labelBandwidth.Size = new System.Drawing.Size(60, 13);
            this.labelBandwidth.TabIndex = 32;
            this.labelBandwidth.Text = "Bandwidth:";
            // 
            // textBoxSymbolRate
            // 
            this.textBoxSymbolRate.Location = new System.Drawing.Point(91, 144);
            this.textBoxSymbolRate.Name = "textBoxSymbolRate";
            this.textBoxSymbolRate.Size = new System.Drawing.Size(164, 20);
            this.textBoxSymbolRate.TabIndex = 31;
            // 
            // labelSymbolRate
            // 
            this.labelSymbolRate.AutoSize = true;
            this.labelSymbolRate.Location = new System.Drawing.Point(12, 147);
            this.labelSymbolRate.Name = "labelSymbolRate";
            this.labelSymbolRate.Size = new System.Drawing.Size(70, 13);
            this.labelSymbolRate.TabIndex = 30;
            this.labelSymbolRate.Text = "Symbol Rate:";
            // 
            // checkBoxMiniScan
            // 
            this.checkBoxMiniScan.AutoSize = true;
            this.checkBoxMiniScan.Location = new System.Drawing.Point(221, 121);
            this.checkBoxMiniScan.Name = "checkBoxMiniScan";
            this.checkBoxMiniScan.Size = new System.Drawing.Size(73, 17);
            this.checkBoxMiniScan.TabIndex = 29;
            this.checkBoxMiniScan.Text = "Mini Scan";
            this.checkBoxMiniScan.UseVisualStyleBackColor = true;
            // 
            // checkBoxFullScan
            // 
            this.checkBoxFullScan.AutoSize = true;
            this.checkBoxFullScan.Location = new System.Drawing.Point(150, 121);
            this.checkBoxFullScan.Name = "checkBoxFullScan";
            this.checkBoxFullScan.Size = new System.Drawing.Size(70, 17);
            this.checkBoxFullScan.TabIndex = 28;
            this.checkBoxFullScan.Text = "Full Scan";
            this.checkBoxFullScan.UseVisualStyleBackColor = true;
            // 
            // checkBoxActive
            // 
            this.checkBoxActive.AutoSize = true;
            this.checkBoxActive.Location = new System.Drawing.Point(91, 121);
            this.checkBoxActive.Name = "checkBoxActive";
            this.checkBoxActive.Size = new System.Drawing.Size(56, 17);
            this.checkBoxActive.TabIndex = 27;
            this.checkBoxActive.Text = "Active";
            this.checkBoxActive.UseVisualStyleBackColor = true;
            // 
            // comboBoxModulation
            // 
            this.comboBoxModulation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxModulation.FormattingEnabled = true;
            this.comboBoxModulation.Location = new System.Drawing.Point(91, 92);
            this.comboBoxModulation.Name = "comboBoxModulation";
            this.comboBoxModulation.Size = new System.Drawing.Size(164, 21);
            this.comboBoxModulation.TabIndex = 20;
            this.comboBoxModulation.SelectedIndexChanged += new System.EventHandler(this.comboBoxModulation_SelectedIndexChanged);
            // 
            // textBoxFreq
            // 
            this.textBoxFreq.Location = new System.Drawing.Point(91, 66);
            this.textBoxFreq.Name = "textBoxFreq";
            this.textBoxFreq.Size = new System.Drawing.Size(164, 20);
            this.textBoxFreq.TabIndex = 26;
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(91, 41);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(164, 20);
            this.textBoxName.TabIndex = 25;
            // 
            // textBoxID
            // 
            this.textBoxID.Location = new System.Drawing.Point(92, 15);
            this.textBoxID.Name = "textBoxID";
            this.textBoxID.Size = new System.Drawing.Size(163, 20);
            this.textBoxID.TabIndex = 24;
            this.textBoxID.Leave += new System.EventHandler(this.textBoxID_Leave);
            // 
            // labelModulation
            // 
            this.labelModulation.AutoSize = true;
            this.labelModulation.Location = new System.Drawing.Point(12, 95);
            this.labelModulation.Name = "labelModulation";
            this.labelModulation.Size = new System.Drawing.Size(62, 13);
            this.labelModulation.TabIndex = 23;
            this.labelModulation.Text = "Modulation:";
            // 
            // labelFreq
            // 
            this.labelFreq.AutoSize = true;
            this.labelFreq.Location = new System.Drawing.Point(12, 69);
            this.labelFreq.Name = "labelFreq";
            this.labelFreq.Size = new System.Drawing.Size(60, 13);
            this.labelFreq.TabIndex = 22;
            this.labelFreq.Text = "Frequency:";
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(12, 44);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(38, 13);
            this.labelName.TabIndex = 21;
            this.labelName.Text = "Name:";
            // 
            // labelID
            // 
            this.labelID.AutoSize = true;
            this.labelID.Location = new System.Drawing.Point(12, 18);
            this.labelID.Name = "labelID";
            this.labelID.Size = new System.Drawing.Size(49, 13);
            this.labelID.TabIndex = 19;
            this.labelID.Text = "Channel:";
            // 
            // detailsButton
            // 
            this.detailsButton.Location = new System.Drawing.Point(15, 262);
            this.detailsButton.Name = "detailsButton";
            this.detailsButton.Size = new System.Drawing.Size(95, 23);
            this.detailsButton.TabIndex = 38;
            this.detailsButton.Text = "&Show Details ...";
            this.detailsButton.UseVisualStyleBackColor = true;
            this.detailsButton.Click += new System.EventHandler(this.detailsButton_Click);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(259, 69);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 13);
            this.label1.TabIndex = 39;
            this.label1.Text = "MHz";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(259, 173);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 13);
            this.label2.TabIndex = 39;
            this.label2.Text = "MHz";
            // 
            // EditChannelDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(309, 296);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.detailsButton);
            this.Controls.Add(this.textBoxVideoAudio2);
            this.Controls.Add(this.labelVideoAudio2);
            this.Controls.Add(this.textBoxVideoAudio1);
            this.Controls.Add(this.labelVideoAudio1);
            this.Controls.Add(this.textBoxBandwidth);
            this.Controls.Add(this.labelBandwidth);
            this.Controls.Add(this.textBoxSymbolRate);
            this.Controls.Add(this.labelSymbolRate);
            this.Controls.Add(this.checkBoxMiniScan);
            this.Controls.Add(this.checkBoxFullScan);
            this.Controls.Add(this.checkBoxActive);
            this.Controls.Add(this.comboBoxModulation);
            this.Controls.Add(this.textBoxFreq);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.textBoxID);
            this.Controls.Add(this.labelModulation);
            this.Controls.Add(this.labelFreq);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.labelID);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditChannelDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Channel";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
