/*
 * Builds a tabbed editor for one channel from a section's groups of fields and moves values both
 * ways between its widgets and the current Channel. Initialize must run first. It creates one
 * scrollable page per group, moves the pages tagged Analog, Digital or Other off the tab control
 * into side lists, and reads each type's modulation values and default. Assigning ChannelInfo
 * fills the widgets through UpdateWidgets, which also shows the pages for the channel's type.
 * Edits flow back through WidgetValueChanged into UpdateChannel and then raise FieldValueChanged.
 * The _Filling flag keeps programmatic fills from being taken as edits.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SystemEditor.SystemFile.Views {
    public class ChannelDetails {

        #region Constants

        /// <summary>
        /// Signature of FieldValueChanged and J83AnnexChanged: sender is the widget that changed
        /// and info is the channel being edited.
        /// </summary>
        public delegate void FieldValueChangedHandler(object sender, ChannelInfo info);

        /// <summary>
        /// Each marker is compared with every comma-separated part of Field.Tag. S marks the field
        /// whose value selects the channel type and so the visible pages.
        /// </summary>
        private const string SWITCH_TAG = "S"; //analog, digital, other
        /// <summary>
        /// Values of the S-tagged field, compared as strings in UpdateChannel and ArrangeTabPages;
        /// any other value throws in both.
        /// </summary>
        private const string ANALOG_TYPE = "0";
        private const string DIGITAL_TYPE = "1";
        private const string OTHER_TYPE = "2";

        /// <summary>
        /// M disables and blanks the field's widget in multi-edit mode; H keeps the field from
        /// getting a widget at all.
        /// </summary>
        private const string MUTIDISABLE_TAG = "M";
        private const string HIDDEN_TAG = "H";

        /// <summary>
        /// CH01 is the field checked for duplicate channel numbers in WidgetValueChanged.
        /// </summary>
        private const string CHANNELNUMBER_ID = "CH01";
        private const string CHANNEL_TYPE = "CH03";

        /// <summary>
        /// DC03 is the digital modulation field. DC04 to DC07 are enabled only while the channel's
        /// IsQAMs is true, and a DC06 edit also raises J83AnnexChanged.
        /// </summary>
        private const string DIGITAL_MODULATION = "DC03";
        private const string WID_SYMBOL_RATE = "DC04";
        private const string WID_POLARITY = "DC05";
        private const string WID_J83ANNEX = "DC06";
        private const string WID_USEFEC = "DC07";

        #endregion

        #region Members

        /// <summary>
        /// Hosts the visible pages. The second pass of UpdateWidgets and OnFilterChange only visit
        /// pages that are in it at the time.
        /// </summary>
        private TabControl _TabControl = null;

        private ChannelInfo _ChannelInfo;

        /// <summary>
        /// Type pages stay in these lists whether or not they are shown, so ArrangeTabPages can put
        /// them back after removing them.
        /// </summary>
        private List<TabPage> _AnalogPages;
        private List<TabPage> _DigitalPages;
        private List<TabPage> _OtherPages;

        /// <summary>
        /// True when several channels are edited at once: M-tagged fields are then disabled and
        /// left blank, and duplicate channel numbers are not refused.
        /// </summary>
        private bool _MutiEdit = false;

        /// <summary>
        /// Stays false until the first ChannelInfo assignment has filled the widgets. The
        /// duplicate-number check in WidgetValueChanged runs only after it is true.
        /// </summary>
        private bool _InitedDetails = false;
        /// <summary>
        /// True while UpdateWidgets writes values into widgets, so WidgetValueChanged ignores the
        /// changes this causes.
        /// </summary>
        private bool _Filling = false;

        /// <summary>
        /// Shows validation messages next to widgets. _ignoreProvider, with its own icon, marks
        /// widgets that a filter has disabled.
        /// </summary>
        private ErrorProvider _ErrorProvider;//显示通道参数有问题时使用

        private ErrorProvider _ignoreProvider = null;

        /// <summary>
        /// Used for the channel-number uniqueness check and for the field-tag filter check.
        /// </summary>
        private ChannelPlan _ChannelPlan = null;

        /// <summary>
        /// When true, every accepted edit refills the whole form from the channel, so a modulation
        /// reset by a type switch is shown at once.
        /// </summary>
        private bool _ShowAsDialog = false;

        public event FieldValueChangedHandler FieldValueChanged;

        public event FieldValueChangedHandler J83AnnexChanged;

        /// <summary>
        /// Allowed modulation values per channel type, read in Initialize. The Is...Modulation
        /// methods iterate these lists, so Initialize has to run before them.
        /// </summary>
        private List<EnumItem> _AnalogItems = null;
        private List<EnumItem> _DigitalItems = null;
        private List<EnumItem> _OtherItems = null;

        /// <summary>
        /// Used by UpdateChannel when a type switch leaves the channel with a modulation the new
        /// type does not allow. The value is 1 unless Initialize finds the type's modulation field;
        /// that field's constraint default then replaces it.
        /// </summary>
        private ushort _AnalogDefaultModulation = 1;

        private ushort _DigitalDefaultModulation = 1;

        private ushort _OtherDefaultModulation = 1;

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the tab control and both error providers. Pages are added later by Initialize,
        /// and the control appears once Parent is set.
        /// </summary>
        public ChannelDetails(ChannelPlan channelPlan) {

            _ChannelPlan = channelPlan;

            _TabControl = new TabControl();
            _TabControl.Appearance = TabAppearance.FlatButtons;
            _TabControl.Dock = DockStyle.Fill;
            _TabControl.SelectedIndexChanged += new EventHandler(SelectedPageIndexChanged);

            _AnalogPages = new List<TabPage>();
            _DigitalPages = new List<TabPage>();
            _OtherPages = new List<TabPage>();

            _ErrorProvider = new ErrorProvider();
            _ErrorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;

            _ignoreProvider = new ErrorProvider();
            _ignoreProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            _ignoreProvider.Icon = Properties.Resources.Ignore;
        }

        /// <summary>
        /// These constructors only add the multi-edit and dialog flags to the base setup.
        /// </summary>
        public ChannelDetails(ChannelPlan channelPlan, bool mutiEdit) : this(channelPlan) {
            _MutiEdit = mutiEdit;
        }

        public ChannelDetails(ChannelPlan channelPlan, bool mutiEdit, bool showDialog) : this(channelPlan) {
            _MutiEdit = mutiEdit;
            _ShowAsDialog = showDialog;
        }

        #endregion

        #region Properties

        public TabAppearance TabAppearance {
            get { return _TabControl.Appearance; }
            set { _TabControl.Appearance = value; }
        }

        public bool Enabled {
            get { return _TabControl.Enabled; }
            set { _TabControl.Enabled = value; }
        }

        public ChannelInfo ChannelInfo {

            get { return _ChannelInfo; }

            set {

                // Reassigning the same object does nothing. Call UpdateWidgets to refresh from a
                // channel that changed in place.
                if (!object.ReferenceEquals(_ChannelInfo, value)) {

                    // A null channel hides the whole editor rather than clearing the widgets.
                    _TabControl.Visible = (!(value == null));

                    _ChannelInfo = value;

                    UpdateWidgets();

                    // Restores the page last viewed for this channel, which
                    // SelectedPageIndexChanged stored in PageIndex. This runs after UpdateWidgets
                    // because that call may add or remove type pages and change the page count. An
                    // index past the count is skipped.
                    if (value != null && value.PageIndex < _TabControl.TabCount) {
                        _TabControl.SelectedIndex = value.PageIndex;
                    }

                    // signal that we have initialized the details.
                    if (!_InitedDetails) _InitedDetails = true;
                }
            }
        }

        public Control Parent {
            set {
                _TabControl.Parent = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Call once, before assigning ChannelInfo. It reads the modulation lists and then builds
        /// one page per group, with a widget for each field that is shown.
        /// </summary>
        public void Initialize(Section section) {

            _AnalogItems = GetModulationItems(section, ChannelType.Analog);
            _DigitalItems = GetModulationItems(section, ChannelType.Digital);
            _OtherItems = GetModulationItems(section, ChannelType.Other);

            foreach (Group group in section.Groups) {

                // create a tab page.
                TabPage page = new TabPage(group.Label);
                page.AutoScroll = true;

                _TabControl.TabPages.Add(page);

                ControlLayout layout = new ControlLayout(page);
                layout.AddBlank(10);

                // create widgets.                        
                foreach (Field field in group) {

                    // Fields with Hide set get no widget, and neither do fields tagged H.
                    if (!field.Hide) {

                        bool hidden = false;
                        bool mutiDisable = false;

                        // For example, tag "M,H" sets mutiDisable at M and then stops at H, while
                        // "S,M" sets mutiDisable only.
                        foreach (string s in field.Tag.Split(',')) {
                            if (s == HIDDEN_TAG) {
                                hidden = true;
                                break;
                            }
                            else if (s == MUTIDISABLE_TAG) {
                                mutiDisable = true;
                                if (hidden) {
                                    break;
                                }
                            }
                        }

                        if (!hidden) {
                            //add widget to control
                            Widget widget = layout.AddSingleSetup(field);

                            // In multi-edit, M-tagged widgets are disabled, blanked and get no
                            // handlers, so they never write back to the channels.
                            if (_MutiEdit && mutiDisable != false) {
                                SingleSetup ss = widget as SingleSetup;
                                ss.Setup.Control.Enabled = false;
                                ss.Setup.Control.Text = string.Empty;
                            }
                            else {

                                if (widget != null) {
                                    widget.ValueChanged += new ValueChangedHandler(this.WidgetValueChanged);
                                    widget.ErrorOccured += new ErrorMessageHandler(this.WidgetErrorOccured);
                                }

                                // The S-tagged widget gets a second handler after
                                // WidgetValueChanged, which rearranges the pages from the new type
                                // value.
                                bool switchTag = false;
                                foreach (string s in field.Tag.Split(',')) {
                                    if (s == SWITCH_TAG) {
                                        switchTag = true;
                                        break;
                                    }
                                }

                                if (switchTag) {
                                    widget.ValueChanged += new ValueChangedHandler(this.ChannelTypeChanged);
                                }

                            }
                        }
                    }
                }

                layout.Caculate();

                // Pages whose group tag names a type leave the tab control and wait in their list
                // for ArrangeTabPages. Pages with any other tag stay visible for every type.
                if ( group.Tag ==  "Analog") {
                    this._TabControl.TabPages.Remove(page);
                    this._AnalogPages.Add(page);
                }
                else if (group.Tag == "Digital") {
                    this._TabControl.TabPages.Remove(page);
                    this._DigitalPages.Add(page);
                }
                else if (group.Tag == "Other") {
                    this._TabControl.TabPages.Remove(page);
                    this._OtherPages.Add(page);
                }
            }
        }

        /// <summary>
        /// A null filter re-enables every widget and clears its ignore mark. Otherwise each widget
        /// is enabled only if the channel plan accepts its field tag under the filter, and disabled
        /// widgets get the ignore icon. Only pages in the tab control at call time are visited.
        /// </summary>
        public void OnFilterChange(TypeFilter filter) {

            // Reset all ignore errors.
            if (filter == null) {

                // enable all tag controls and clear all ErrorProvider messages.
                foreach (TabPage page in this._TabControl.TabPages) {
                    foreach (Control c in page.Controls) {

                        SingleSetup ss = c.Tag as SingleSetup;

                        if (ss != null) {
                            ss.Enabled = true;

                            _ignoreProvider.SetError(c, null);
                        }
                    }
                }       
            } else {
                  
                foreach (TabPage page in this._TabControl.TabPages) {
                    foreach (Control c in page.Controls) {

                        SingleSetup ss = c.Tag as SingleSetup;

                        if (ss != null) {
                            bool valid = _ChannelPlan.CheckFilter(ss.Field.Tag, filter);

                            ss.Enabled = valid;

                            // ignore
                            _ignoreProvider.SetError(c, valid ? null : Properties.Resources.FilterIgnoreInfo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies field values from the channel into the widgets. The first pass covers the pages
        /// of the channel's type, shown or not. The second covers every page in the tab control,
        /// skipping M-tagged fields in multi-edit. When the second pass reaches the S-tagged field,
        /// it calls ArrangeTabPages with the channel's type value, which may change the visible
        /// pages.
        /// </summary>
        public void UpdateWidgets() {

            if (_ChannelInfo == null || _ChannelInfo.Channel == null) return;
            // Filling the widgets is no edit: their ValueChanged leaves the channel alone.
            _Filling = true;

            string strinfo = string.Empty;
            Channel channel = _ChannelInfo.Channel;
            List<TabPage> pagesOfTypeField = null;
            // A channel that is neither analog nor digital gets no first pass; its pages are
            // filled only while they are in the tab control.
            if (channel.IsAnalog) {
                pagesOfTypeField = _AnalogPages;
            }
            else if (channel.IsDigital) {
                pagesOfTypeField = _DigitalPages;
            }
            
            if (pagesOfTypeField != null) {
                foreach (TabPage page in pagesOfTypeField) {
                    foreach (Control c in page.Controls) {
                        Widget w = c.Tag as Widget;

                        // Only update the tabpages that relates to the Channel type.
                        if (w != null && channel.HasField(w.Field.Id)) {
                            string val = channel.GetField(w.Field.Id);

                            // Widget may provoke event when value is changed.
                            w.Value = val;    
                                                        
                            // Update validate message.
                            if (!w.IsValid) {
                                SingleSetup ss = w as SingleSetup;
                                if (ss != null) {
                                    strinfo += ss.Label + ", ";
                                    WidgetErrorOccured(ss.Setup, new ErrorMessageArgs(ss.LastError));
                                }
                            } else {
                                SingleSetup ss = w as SingleSetup;
                                if (ss != null) {
                                    WidgetErrorOccured(ss.Setup, new ErrorMessageArgs(string.Empty));
                                }
                            }
                        }
                    }
                }
            }

            foreach (TabPage page in this._TabControl.TabPages) {
                foreach (Control c in page.Controls) {
                    Widget w = c.Tag as Widget;

                    if (w != null) {
                       
                        bool mutiDisable = false;
                        foreach (string s in w.Field.Tag.Split(',')) {
                            if (s == MUTIDISABLE_TAG) {
                                mutiDisable = true;
                                break;
                            }
                        }

                        // In multi-edit, M-tagged widgets stay blank as Initialize left them.
                        if (!_MutiEdit || !mutiDisable) {

                            if (channel.HasField(w.Field.Id)) {

                                string val = channel.GetField(w.Field.Id);

                                // Widget may provoke event when value is changed.
                                w.Value = val;

                                // Update validate message.
                                if (!w.IsValid) {
                                    SingleSetup ss = w as SingleSetup;
                                    if (ss != null) {
                                        strinfo += ss.Label + ", ";
                                        WidgetErrorOccured(ss.Setup, new ErrorMessageArgs(ss.LastError));
                                    }
                                } else {
                                    SingleSetup ss = w as SingleSetup;
                                    if (ss != null) {
                                        WidgetErrorOccured(ss.Setup, new ErrorMessageArgs(string.Empty));
                                    }
                                }

                                bool switchTag = false;
                                foreach (string s in w.Field.Tag.Split(',')) {
                                    if (s == SWITCH_TAG) {
                                        switchTag = true;
                                        break;
                                    }
                                }

                                // The type value "0", "1" or "2" arranges the pages; any other
                                // value makes ArrangeTabPages throw.
                                if (switchTag) {
                                    ArrangeTabPages(val);
                                }
                            }
                        }
                    }
                }
            }
            // The QAM-only fields follow the modulation of the channel shown.
            if (channel.IsDigital) {
                foreach (string wid in new string[] { WID_SYMBOL_RATE, WID_POLARITY, WID_J83ANNEX, WID_USEFEC })
                    EnableWidget(wid, channel.IsQAMs);
            }
            _Filling = false;
        }

        /// <summary>
        /// Handles a user edit. It checks channel-number uniqueness, stores the value through
        /// UpdateChannel, toggles the QAM-only widgets after a modulation change, and raises the
        /// events.
        /// </summary>
        private  void WidgetValueChanged(Widget sender, ValueChangedArgs e) {

            if (_ChannelInfo == null || _Filling) return;
                   
            // Save value to channel.
            Channel channel = _ChannelInfo.Channel;
                        
            // Outside multi-edit, a number already used by another channel is refused: a warning
            // is shown and the widget gets the channel's stored number back, so nothing is saved.
            if (sender.Field.Id == CHANNELNUMBER_ID) {
                // if _MutiEdit, Determine changes in the channel number.
                // 判断channel number 的合法性。
                Channel repeatCh = _ChannelPlan.IsFreeChannelID((string)sender.Value);
                if (repeatCh != null && !object.ReferenceEquals(repeatCh, channel) && !_MutiEdit && _InitedDetails) {
                        string str = string.Format(Properties.Resources.ChannelHasExisted, sender.Value);
                        MessageBox.Show(str, Properties.Resources.Warning);
                        sender.Value = channel.GetField(sender.Field.Id);  
                        return;                  
                }
            }
            
            UpdateChannel(sender);

            // In dialog mode the whole form is refilled from the channel. _Filling keeps that
            // refill from re-entering this handler.
            if (_ShowAsDialog) {
                UpdateWidgets();
            }


            // 当数字调制方式切换到QAM时要设置符号率，功率电平，J.83 Anaex，use forward error 等参数。
            if (sender.Field.Id == DIGITAL_MODULATION) {
                // IsQAMs is read after UpdateChannel, so it reflects the modulation just chosen.
                if (channel.IsQAMs) {
                    EnableWidget(WID_SYMBOL_RATE, true);
                    EnableWidget(WID_POLARITY, true);
                    EnableWidget(WID_J83ANNEX, true);
                    EnableWidget(WID_USEFEC, true);
                } else {
                    EnableWidget(WID_SYMBOL_RATE, false);
                    EnableWidget(WID_POLARITY, false);
                    EnableWidget(WID_J83ANNEX, false);
                    EnableWidget(WID_USEFEC, false);
                }
            }
            else if (sender.Field.Id == WID_J83ANNEX) {
                // Raised in addition to FieldValueChanged, before it.
                if (this.J83AnnexChanged != null) this.J83AnnexChanged(sender, this._ChannelInfo);
            }


            // Raised after the channel is updated, for every edit that got past the number check,
            // including type switches.
            if (FieldValueChanged != null) FieldValueChanged(sender, this._ChannelInfo);
        }

        /// <summary>
        /// Enables or disables the first widget with this field id, searching only the analog and
        /// digital page lists, whether or not those pages are shown.
        /// </summary>
        private void EnableWidget(string wid, bool enabled) {
            List<TabPage> pages = new List<TabPage>();
            pages.AddRange(this._AnalogPages);
            pages.AddRange(this._DigitalPages);

            foreach (TabPage page in pages) {
                foreach (Control c in page.Controls) {
                    Widget widget = c.Tag as Widget;

                    if ( widget != null && widget.Field.Id == wid) {
                        widget.Control.Enabled = enabled;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Only widgets that are not SingleSetup get a mark. The old text is cleared first, and an
        /// empty message leaves no error shown.
        /// </summary>
        private  void WidgetErrorOccured(Widget sender, ErrorMessageArgs e) {

            if (!(sender is SingleSetup)) {
                this._ErrorProvider.SetError(sender.Control, null);
                this._ErrorProvider.SetError(sender.Control, e.Message);
            }
        }

        /// <summary>
        /// Writes every widget on the selected tab back to the channel without the number check or
        /// any events; a tab must be selected.
        /// </summary>
        public void UpdateDataToDocument() {
            // Copy the focused input data into Fields.
            foreach (Control c in this._TabControl.SelectedTab.Controls) {
                Widget w = c.Tag as Widget;

                if (w != null) this.UpdateChannel(w);
            }
        }

        /// <summary>
        /// Fields the channel lacks are ignored. The S-tagged field sets Type and, if the current
        /// modulation is not among the new type's values, resets it to that type's default. For
        /// example, a switch to "1" with a modulation missing from _DigitalItems stores
        /// _DigitalDefaultModulation. All other fields are passed to Channel.SetField as text.
        /// </summary>
        private void UpdateChannel(Widget widget) {

            if (_ChannelInfo == null) return;

            Channel channel = this._ChannelInfo.Channel;

            // Save the actual property into the channel.
            if (channel.HasField(widget.Field.Id)) {

                bool switchTag = false;
                foreach (string s in widget.Field.Tag.Split(',')) {
                    if (s == SWITCH_TAG) {
                        switchTag = true;
                        break;
                    }
                }

                if (switchTag) {
                    if ( widget.Value == ANALOG_TYPE ) {
                        channel.Type = ChannelType.Analog;
                        if (!IsAnalogModulation(channel.Modulation)) {
                            channel.Modulation = this._AnalogDefaultModulation;
                        }
                    }
                    else if ( widget.Value == DIGITAL_TYPE ) {
                        channel.Type = ChannelType.Digital;
                        if (!IsDigitalModulation(channel.Modulation)) {
                            channel.Modulation = this._DigitalDefaultModulation;
                        }
                    }
                    else if ( widget.Value == OTHER_TYPE ) {
                        channel.Type = ChannelType.Other;
                        if (!IsOtherModulation(channel.Modulation)) {
                            channel.Modulation = this._OtherDefaultModulation;
                        }
                    }
                    else {
                        throw new Exception("unknown error.");
                    }
                }
                else {
                    channel.SetField(widget.Field.Id, widget.Value);
                }
            }
        }

        /// <summary>
        /// Also runs while UpdateWidgets fills the form, since it does not check _Filling.
        /// </summary>
        private void ChannelTypeChanged(object sender, ValueChangedArgs e) {
            ArrangeTabPages(e.Value);
        }

        /// <summary>
        /// 根据频道类型更改窗体结构
        /// </summary>
        /// <param name="type">"0" 为AnalogChannel,
        /// "1" 为DigitalChannel
        /// "2" 为OtherChannel
        /// </param>
        private void ArrangeTabPages(string type) {

            // Removes the other two types' pages and appends any missing page of this type after
            // the pages already shown. A page that is already shown stays where it is.
            TabControl.TabPageCollection pages = this._TabControl.TabPages;

            if (type == ANALOG_TYPE) {
                // Hide unassociated tab.
                foreach (TabPage p in this._DigitalPages) {
                    pages.Remove(p);
                }
                foreach (TabPage p in this._OtherPages) {
                    pages.Remove(p);
                }
                // Show associated tab.
                foreach (TabPage p in this._AnalogPages) {
                    if (!pages.Contains(p)) {
                        pages.Add(p);
                    }
                }
            }
            else if (type == DIGITAL_TYPE) {
                // Hide unassociated tab.
                foreach (TabPage p in this._AnalogPages) {
                    pages.Remove(p);
                }
                foreach (TabPage p in this._OtherPages) {
                    pages.Remove(p);
                }
                // Show associated tab.
                foreach (TabPage p in this._DigitalPages) {
                    if (!pages.Contains(p)) {
                        pages.Add(p);
                    }
                }
            }
            else if (type == OTHER_TYPE) {
                foreach (TabPage p in this._AnalogPages) {
                    pages.Remove(p);
                }
                foreach (TabPage p in this._DigitalPages) {
                    pages.Remove(p);
                }
                foreach (TabPage p in this._OtherPages) {
                    if (!pages.Contains(p)) {
                        pages.Add(p);
                    }
                }
            }
            else {
                // An unrecognised type value throws rather than leaving the pages unchanged.
                throw new Exception("unknown error.");
            }
        }

        /// <summary>
        /// Remembers the viewed page for each channel; the ChannelInfo setter reads it back.
        /// </summary>
        private void SelectedPageIndexChanged(object sender, EventArgs e) {
            if (this._ChannelInfo != null) {
                this._ChannelInfo.PageIndex = this._TabControl.SelectedIndex;
            }
        }

        /// <summary>
        /// Returns true when the value is among the analog values Initialize read; the digital and
        /// other checks below work the same way.
        /// </summary>
        public bool IsAnalogModulation(int modulation) {
            foreach (EnumItem item in _AnalogItems) {
                if (item.Value == modulation) return  true;
            }
            return false;
        }

        public bool IsDigitalModulation(int modulation) {
            foreach (EnumItem item in _DigitalItems) {
                if (item.Value == modulation) return  true;
            }
            return false;
        }

        public bool IsOtherModulation(int modulation) {
            foreach (EnumItem item in _OtherItems) {
                if (item.Value == modulation) return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the section property AMId, DMId or OMId for the type. When it has exactly one
        /// value, that value's Label names the modulation field. The field's constraint default
        /// becomes the type's default modulation, and its constraint values are returned. If no
        /// field is found, an empty list is returned and the default stays as it was.
        /// </summary>
        private List<EnumItem> GetModulationItems(Section sectionInfo, ChannelType type) {
            String idModulation = string.Empty;

            if (type == ChannelType.Analog && sectionInfo.Properties["AMId"].Values.Count == 1) {
                idModulation = sectionInfo.Properties["AMId"].Values[0].Label;
            }
            else if (type == ChannelType.Digital && sectionInfo.Properties["DMId"].Values.Count == 1) {
                idModulation = sectionInfo.Properties["DMId"].Values[0].Label;
            }
            else if (type == ChannelType.Other && sectionInfo.Properties["OMId"].Values.Count == 1) {
                idModulation = sectionInfo.Properties["OMId"].Values[0].Label;
            }

            Field modulationField = sectionInfo.FindField(idModulation);
            if (modulationField != null) {
                if (type == ChannelType.Analog) {
                    // Convert.ToUInt16 throws if the default text is not a whole number from 0 to
                    // 65535.
                    _AnalogDefaultModulation = Convert.ToUInt16(modulationField.Constraint.Default);
                }
                else if (type == ChannelType.Digital) {
                    _DigitalDefaultModulation = Convert.ToUInt16(modulationField.Constraint.Default);
                }
                else if (type == ChannelType.Other) {
                    _OtherDefaultModulation = Convert.ToUInt16(modulationField.Constraint.Default);
                }
            }

            // An empty list is returned when no modulation field was found.
            if (modulationField == null) return new List<EnumItem>();
            return modulationField.Constraint.Values;
        }

        #endregion
    }
}
