/*
 * Builds an editor page for the per-location test limits: one tab per group of the section, each
 * holding a select-all header, Min/Max/Tolerance column labels and one ComplexSetup row per field.
 * Initialize adds default SystemTestBlock entries for fields that have none, lays out and sizes
 * the rows, then InitializeData copies stored values into the widgets and subscribes to their
 * change and error events. WidgetValueChanged writes each edit back into the SystemTests entry
 * keyed by field id, and BeforeSave writes every row again, adding any missing entry and recording
 * a warning for each invalid widget. Text that fails to parse, or that rounds to the NADATA
 * sentinel, is shown as the NA resource text. The _checkingState flag is shared by the select-all
 * handler and ChangeAllSelectBoxState so that neither re-enters the other.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SystemEditor.SystemFile.Properties;

namespace SystemEditor.SystemFile.Views
{
    /// <summary>
    /// Section page whose data lives in the SystemTests collection of one location of the document.
    /// </summary>
    internal class Limits : SectionPage
    {
       #region Constants
        /// <summary>
        /// Sentinel for "no data", compared against rounded values in IsNAData; the write-back
        /// paths store -32768.0f when a widget's text does not parse, so such values read back as
        /// NA.
        /// </summary>
        private const int NADATA = -32768;
        #endregion

        #region Private Variables
        /// <summary>
        /// Shows widget validation messages beside the offending control; WidgetErrorOccured clears
        /// it and then sets the new message.
        /// </summary>
        private ErrorProvider _errorProvider;
        /// <summary>
        /// Marks rows excluded by the type filter with the Ignore icon, so they look different from
        /// validation errors.
        /// </summary>
        private ErrorProvider _ignoreProvider;
        /// <summary>
        /// Set in Initialize from the parent LocationNode; it must be set before the SystemTests
        /// property is read.
        /// </summary>
        private UInt16 LocationId;
        #endregion

        #region Private Properties
        /// <summary>
        /// Looked up again on every access through Document.Locations, so it may be null;
        /// InitializeData and BeforeSave return early in that case, and Initialize skips seeding.
        /// </summary>
        private SystemTests SystemTests
        {
            get { return Document.Locations[this.LocationId].SystemTests; }
        }
        #endregion

        #region Constructions
        /// <summary>
        /// The two providers are separate so that filter markers and validation errors can be shown
        /// and cleared independently on the same control.
        /// </summary>
        public Limits()
        {
            InitializeComponent();

            _errorProvider = new ErrorProvider();
            _errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;

            _ignoreProvider = new ErrorProvider();
            _ignoreProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            _ignoreProvider.Icon = Resources.Ignore;
        }
        #endregion

        #region Private Events
        /// <summary>
        /// Only the header box of the selected tab is kept in step, so switching tabs recomputes
        /// the select-all state for the newly shown page.
        /// </summary>
        private void TabControl_SelectedIndexChanged( object sender, EventArgs e )
        {
            this.ChangeAllSelectBoxState();
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Builds all tabs first, then fills the widgets from the data, then sets the header state
        /// for the first tab; InitializeData needs the rows to exist, and ChangeAllSelectBoxState
        /// needs a selected tab.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            // The section node's parent is expected to be a LocationNode; its id selects which
            // location's SystemTests this page edits.
            LocationNode node = this.SectionNode.Parent as LocationNode;
            this.LocationId = node.LocatoinId;

            foreach (Group group in this.SectionInfo.Groups)
            {
                // One tab per group, titled with the group label; AutoScroll lets long groups
                // scroll inside the fixed-size page.
                TabPage tabPage = new TabPage( group.Label );

                tabPage.AutoScroll = true;
                ControlLayout layout = new ControlLayout( tabPage );

                // Rows start 20 pixels down; AddLimitsHeader and each AddLimits call advance
                // layout.Vertical.
                layout.Vertical = 20;
                this.AddLimitsHeader( layout, tabPage );

                // Add SystemTest data to the Document
                foreach (Field field in group)
                {
                    // AddLimits ignores a field that is not a ComplexField, because the `as` cast
                    // yields null.
                    this.AddLimits( field as ComplexField, layout );

                    // Defaults are added only for ids missing from the collection, so values
                    // already loaded from the document are never overwritten by the field
                    // defaults.
                    if (this.SystemTests != null)
                       if (!this.SystemTests.ContainsKey( field.Id ))
                       {
                           SystemTestBlock test = new SystemTestBlock( this.Document );

                           // The field id must parse as a UInt16; the same string id is also the
                           // key in SystemTests.
                           test.TestType = UInt16.Parse( field.Id );
                           test.DataType = field.Constraint.Storage;

                           // Each item's default is mapped onto the block: a bool item sets Enable
                           // from its default ("1" gives 1, anything else 0), a label item forces
                           // Enable to 1, and items tagged min, max or tolerance set the matching
                           // value. For example, a min default of "2.5" gives MinValue 2.5, while
                           // an empty or unparseable default gives 0.0.
                           ComplexField complexField = field as ComplexField;
                           foreach (Field item in complexField.Items)
                           {
                               if (item.Constraint.Type == "bool")
                               {
                                   if (item.Constraint.Default == "1") test.Enable = 1;
                                   else test.Enable = 0;
                               }
                               else if (item.Constraint.Type == "label") test.Enable = 1;
                               else if (item.Tag == "min")
                               {
                                   float value;
                                   if (float.TryParse( item.Constraint.Default, out value ))
                                        test.MinValue = value;
                                   else test.MinValue = 0.0f;
                               }
                               else if (item.Tag == "max")
                               {
                                   float value;
                                   if (float.TryParse( item.Constraint.Default, out value ))
                                        test.MaxValue = value;
                                   else test.MaxValue = 0.0f;
                               }
                               else if (item.Tag == "tolerance")
                               {
                                   float value;
                                   if (float.TryParse( item.Constraint.Default, out value ))
                                        test.Tolerance = value;
                                   else test.Tolerance = 0.0f;
                               }
                           }

                           // Stored under the string field id, which InitializeData,
                           // WidgetValueChanged and BeforeSave use as their lookup key.
                           this.SystemTests.Add( field.Id, test );
                       }
                }

                // Column positions and widths depend on the widest select-box text on the page, so
                // they can only be set once every row on the tab exists.
                layout.AddBlank( 5 );
                this.CaculateLimitField( ref layout ); // caculate the label position

                this.TabControl.TabPages.Add( tabPage );
            }

            // Copies the stored values into the widgets now that every row exists on its tab.
            this.InitializeData();
            TabControl.SelectedIndex = 0;

            this.ChangeAllSelectBoxState();
        }

        /// <summary>
        /// A null filter shows every row as valid and removes the ignore icons. Otherwise each row
        /// is checked against the filter by its field tag, and failing rows get Valid = false and
        /// the FilterIgnoreInfo icon. Only direct children of each tab are examined.
        /// </summary>
        public override void OnFilterChange( object sender, TypeFilter filter )
        {
            if (filter == null)
            {
                // allow all limits displays
                foreach (TabPage tab in this.TabControl.TabPages)
                   foreach (Control control in tab.Controls)
                   {
                       ComplexSetup setup = control.Tag as ComplexSetup;
                       if (setup != null) 
                       {
                           setup.Valid = true;
                           _ignoreProvider.SetError( control, null );
                       }
                   }
            }
            else
            {
                foreach (TabPage tab in this.TabControl.TabPages)
                   foreach (Control control in tab.Controls)
                   {
                       ComplexSetup setup = control.Tag as ComplexSetup;
                       if (setup != null) 
                       {
                           bool result = this.CheckFilter( setup.Field.Tag, filter );
                           setup.Valid = result;

                           _ignoreProvider.SetError( control, ( result ? null : Resources.FilterIgnoreInfo ) ); 
                       }
                   }
            }
        }

        /// <summary>
        /// Refreshes the widgets from the document data by rerunning InitializeData.
        /// </summary>
        public override void UpdateView()
        {
            this.InitializeData();
        }

        /// <summary>
        /// For each row, the check widget is set from Enable, and each Min, Max and Tolerance
        /// widget gets its stored value, has NA text applied where needed and is subscribed to
        /// change and error events. Any widget that is already invalid gets its last error shown
        /// straight away.
        /// </summary>
        private void InitializeData()
        {
            SystemTests tests = this.SystemTests;
            if (tests == null) return;

            foreach (TabPage tab in this.TabControl.TabPages)
                foreach (Control control in tab.Controls)
                {
                    ComplexSetup setup = control.Tag as ComplexSetup;
                    if (setup != null)
                    {
                        // Rows without a check widget keep this false.
                        bool isEnabled = false;

                        // initialize checkbox(widget)
                        if (setup.SelectedWidget != null && setup.SelectedWidget is CheckWidget)
                        {
                            // Relies on an entry existing for setup.Id; Initialize seeds one for
                            // every complex field when SystemTests is present.
                            setup.SelectedWidget.Value = tests[setup.Id].Enable.ToString();
                            isEnabled = ( tests[setup.Id].Enable == 0 ) ? false : true;

                            // Only check widgets whose control is not a CustomCheckBox report
                            // changes back to Enable; ChangeLimitState and ChangeAllSelectBoxState
                            // also skip CustomCheckBox rows.
                            if (!(setup.SelectedWidget.Control is CustomCheckBox))
                                setup.SelectedWidget.ValueChanged += new ValueChangedHandler( this.WidgetValueChanged );
                        }
                        
                        // initialize max widget
                        if (setup.MaxWidget != null)
                        {
                            // A stored -32768 is displayed as "-32768", and SetWidgetState then
                            // replaces that text with the NA resource.
                            setup.MaxWidget.Value = tests[setup.Id].MaxValue.ToString();
                            this.SetWidgetState( setup.MaxWidget, isEnabled );

                            setup.MaxWidget.ValueChanged += new ValueChangedHandler( this.WidgetValueChanged );
                            setup.MaxWidget.ErrorOccured += new ErrorMessageHandler( this.WidgetErrorOccured );

                            if (!setup.MaxWidget.IsValid)
                                this.WidgetErrorOccured( setup.MaxWidget, new ErrorMessageArgs( setup.MaxWidget.LastError ) );
                        }

                        // initialize min widget
                        if (setup.MinWidget != null)
                        {
                            setup.MinWidget.Value = tests[setup.Id].MinValue.ToString();
                            this.SetWidgetState( setup.MinWidget, isEnabled );

                            setup.MinWidget.ValueChanged += new ValueChangedHandler( this.WidgetValueChanged );
                            setup.MinWidget.ErrorOccured += new ErrorMessageHandler( this.WidgetErrorOccured );

                            if (!setup.MinWidget.IsValid)
                                this.WidgetErrorOccured( setup.MinWidget, new ErrorMessageArgs( setup.MinWidget.LastError ) );
                        }
                        
                        // initialize tolerance widget
                        if (setup.ToleranceWidget != null)
                        {
                            setup.ToleranceWidget.Value = tests[setup.Id].Tolerance.ToString();
                            this.SetWidgetState( setup.ToleranceWidget, isEnabled );

                            setup.ToleranceWidget.ValueChanged += new ValueChangedHandler( this.WidgetValueChanged );
                            setup.ToleranceWidget.ErrorOccured += new ErrorMessageHandler( this.WidgetErrorOccured );

                            if (!setup.ToleranceWidget.IsValid)
                                this.WidgetErrorOccured( setup.ToleranceWidget, new ErrorMessageArgs( setup.ToleranceWidget.LastError ) );
                        }
                    }
                }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The select-all box is stored in the tab page's Tag so that ChangeAllSelectBoxState can
        /// find it from the selected tab. The three labels share the current row, and their Left is
        /// set later by CaculateLimitField, which identifies them by the text stored in their Tag.
        /// </summary>
        private void AddLimitsHeader( ControlLayout layout, TabPage tabPage )
        {
            CheckBox selectAllBox = new CheckBox();

            selectAllBox.AutoSize = false;
            selectAllBox.Top = layout.Vertical;
            selectAllBox.Left = 10;
            selectAllBox.Font = new Font( Resources.FontName, 8f, FontStyle.Bold );
            selectAllBox.Text = Resources.SelectAll;
            selectAllBox.CheckStateChanged += new EventHandler( this.allSelectBox_CheckStateChanged );
            selectAllBox.Parent = layout.Owner;
            tabPage.Tag = selectAllBox;

            this.AddLimitLabel( Resources.Min, layout );
            this.AddLimitLabel( Resources.Max, layout );
            this.AddLimitLabel( Resources.Tolerance, layout );
            layout.Vertical += layout.RowSpace;

            layout.AddGroupBar( String.Empty );
        }

        /// <summary>
        /// Toggles all of the select boxes on the page; the guard flag keeps
        /// the resulting state changes from feeding back into each other.
        /// </summary>
        bool _checkingState;
        /// <summary>
        /// Pushes the header's Checked value into every row check box on the same page. Each change
        /// fires that row's ValueChanged, which reaches ChangeAllSelectBoxState, but the flag makes
        /// that call return until the loop ends.
        /// </summary>
        private void allSelectBox_CheckStateChanged( object sender, EventArgs e )
        {
            if (_checkingState) return;
            _checkingState = true;

            CheckBox allBox = sender as CheckBox;
            if (allBox != null)
            {
                foreach (Control control in allBox.Parent.Controls)
                {
                    if (control.Tag is ComplexSetup)
                    {
                        ComplexSetup setup = control.Tag as ComplexSetup;
                        if (setup != null && setup.SelectedWidget != null)
                        {
                            CheckBox box = setup.SelectedWidget.Control as CheckBox;
                            if (box != null)
                                box.Checked = allBox.Checked;
                        }
                    }
                }
            }

            _checkingState = false;
        }

        /// <summary>
        /// Sets the selected tab's header box to Checked, Unchecked or Indeterminate from the row
        /// check boxes, ignoring CustomCheckBox rows.
        /// </summary>
        private void ChangeAllSelectBoxState()
        {
            // prevent the null error when removing all tab pages
            if (TabControl.SelectedTab == null) return;

            if (_checkingState) return;
            _checkingState = true;

            CheckBox allBox = TabControl.SelectedTab.Tag as CheckBox;
            if (allBox != null)
            {
                // State encoding: -1 means no box has been seen yet, 0 all unchecked, 1 all
                // checked, 2 mixed. Tracing checked, checked, unchecked gives -1 → 1 → 1 → 2, so
                // the header becomes Indeterminate. If no eligible box is found, the state stays
                // -1 and the header box is hidden.
                int state = -1;

                foreach (Control control in allBox.Parent.Controls)
                {
                    if (control.Tag is ComplexSetup)
                    {
                        ComplexSetup setup = control.Tag as ComplexSetup;
                        if (setup != null && setup.SelectedWidget != null)
                        {
                            CheckBox box = setup.SelectedWidget.Control as CheckBox;
                            if (box != null && (!(box is CustomCheckBox)))
                            {
                                // create the check state
                                if (box.Checked)
                                {
                                    if (state == -1) state = 1;
                                    else if (state == 0) state = 2;
                                }
                                else
                                {
                                    if (state == -1) state = 0;
                                    else if (state == 1) state = 2;
                                }
                            }
                        }
                    }
                }

                // set the check state
                if (state == 0) allBox.CheckState = CheckState.Unchecked;
                else if (state == 1) allBox.CheckState = CheckState.Checked;
                else if (state == 2) allBox.CheckState = CheckState.Indeterminate;
                else allBox.Visible = false;
            }

            // Cleared only after the header's CheckState is set, so the CheckStateChanged event
            // raised by that assignment is ignored by allSelectBox_CheckStateChanged.
            _checkingState = false;
        }

        /// <summary>
        /// The label's text is copied into Tag so that CaculateLimitField can match it against
        /// Resources.Min, Max and Tolerance to position it.
        /// </summary>
        private void AddLimitLabel( string text, ControlLayout layout )
        {
            Label label = new Label();
            label.Text = text;
            label.Tag = text;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Top = layout.Vertical;
            label.Parent = layout.Owner;
        }

        /// <summary>
        /// Each row is a fixed 22 pixels high, placed at x = 10 on the current line, and
        /// layout.Vertical then moves to just below it plus the row spacing.
        /// </summary>
        private void AddLimits( ComplexField field, ControlLayout layout )
        {
            if (field == null) return;

            // For each limit, a [SelectBox], a [Min], [MaxBox], [ToleranceBox], and a [Unit]
            // control are the arrangement.
            ComplexSetup limit = new ComplexSetup( field );

            limit.Move( 10, layout.Vertical );
            limit.Height = 22;
            limit.Parent = layout.Owner;
            
            layout.Vertical = limit.Bottom + layout.RowSpace;
        }

        /// <summary>
        /// Clearing first and then setting the message refreshes the provider; passing an empty
        /// message leaves the control with no error icon.
        /// </summary>
        private void WidgetErrorOccured( Widget sender, ErrorMessageArgs e )
        {
            _errorProvider.SetError( sender.Control, null );
            _errorProvider.SetError( sender.Control, e.Message );
        }

        /// <summary>
        /// Rows whose select widget is a CustomCheckBox are left untouched; for the others the
        /// Enable byte (non-zero means enabled) is passed to SetWidgetState for each limit widget.
        /// </summary>
        private void ChangeLimitState( ComplexSetup setup, byte value )
        {
            if (setup == null) return;

            if (setup.SelectedWidget != null && setup.SelectedWidget.Control is CustomCheckBox)
                return;

            bool result = ( value == 0 ) ? false : true; // enable or not
            this.SetWidgetState( setup.MaxWidget, result );
            this.SetWidgetState( setup.MinWidget, result );
            this.SetWidgetState( setup.ToleranceWidget, result );
        }

        /// <summary>
        /// Replaces a widget's text with the NA resource whenever IsNAData treats that text as no
        /// data.
        /// </summary>
        private void SetWidgetState( Widget w, bool value )
        {
            if (w != null && this.IsNAData(w.Control.Text))
                w.Control.Text = Resources.NA;
        }

        /// <summary>
        /// A check widget stores its value as Enable and refreshes the row and the header. A float
        /// widget writes its parsed value into the property named by its field tag, or -32768 if it
        /// does not parse, and then updates the error display.
        /// </summary>
        private void WidgetValueChanged( Widget sender, ValueChangedArgs e )
        {
            SystemTests tests = this.SystemTests;

            if (sender is CheckWidget)
            {
                // The check widget's value is expected to be a byte string such as "0" or "1".
                byte enable = Byte.Parse( sender.Value );

                tests[sender.Field.Id].Enable = enable;
                this.ChangeLimitState( sender.Control.Tag as ComplexSetup, enable );

                this.ChangeAllSelectBoxState();
            }
            else if (sender is FloatWidget)
            {
                float value;

                // For example, if the user types "abc" into a max box, TryParse fails and MaxValue
                // becomes -32768.0f, which later displays as NA.
                if (sender.Field.Tag == "max")
                {
                    if (float.TryParse( sender.Value, out value ))
                        tests[sender.Field.Id].MaxValue = value;
                    else tests[sender.Field.Id].MaxValue = -32768.0f;
                }
                else if (sender.Field.Tag == "min")
                {
                    if (float.TryParse( sender.Value, out value ))
                        tests[sender.Field.Id].MinValue = value;
                    else tests[sender.Field.Id].MinValue = -32768.0f;
                }
                else if (sender.Field.Tag == "tolerance")
                {
                    if (float.TryParse( sender.Value, out value ))
                        tests[sender.Field.Id].Tolerance = value;
                    else tests[sender.Field.Id].Tolerance = -32768.0f;
                }

                // Text that counts as no data is shown as NA, and its error is cleared even when
                // the widget is invalid, so an NA cell never shows an error icon. Other invalid
                // text shows the widget's LastError.
                if (sender.IsValid)
                {
                    if (this.IsNAData( sender.Control.Text ))
                    {
                        sender.Control.Text = Resources.NA;
                    }

                    this.WidgetErrorOccured( sender, new ErrorMessageArgs( String.Empty ) );
                }
                else
                {
                    if (this.IsNAData( sender.Control.Text ))
                    {
                        sender.Control.Text = Resources.NA;
                        this.WidgetErrorOccured( sender, new ErrorMessageArgs( String.Empty ) );
                    }
                    else
                    {
                        this.WidgetErrorOccured( sender, new ErrorMessageArgs( sender.LastError ) );
                    }
                }
            }
        }

        /// <summary>
        /// Returns true for text that does not parse as a float, or whose value rounds to NADATA.
        /// For example, "-32768.4" rounds to -32768 and gives true, "" gives true, and "5" gives
        /// false.
        /// </summary>
        private bool IsNAData( string text )
        {
            float value;

            if (float.TryParse( text, out value ))
            {
                int NAvalue = (int)Math.Round((double)value);

                if (NAvalue == NADATA)
                    return true;
            }
            else
            {
                return true;
            }


            return false;
        }

        /// <summary>
        /// Calcuate the text width of a control.
        /// </summary>
        private int CaculateWidth( Control ctrl )
        {
            // Measures the control's text in its own font using GDI+, and truncates the width to
            // whole pixels.
            Graphics grfx = ctrl.CreateGraphics();
            return (int)grfx.MeasureString( ctrl.Text, ctrl.Font ).Width;
        }

        /// <summary>
        /// Every row on a page shares one column layout. width is the widest select-box or header
        /// text, but never less than 120. With a widest text of 150, the select widget is 160 wide,
        /// Min sits at 170, Max at 275, Tolerance at 380 and the unit at 480; the columns are
        /// spaced 105 pixels apart.
        /// </summary>
        private void CaculateLimitField( ref ControlLayout layout )
        {
            // the fields width are need to be reansigned after all fields setup
            // the whole section formate is fixed in this case, that means tab page size is fixed

            if (layout.Owner != null)
            {
                // The minimum width for the select column, used when every measured text is
                // narrower.
                int width = 120;

                // caculate the max width in this page
                foreach (Control control in layout.Owner.Controls)
                {
                    if (control.Tag is ComplexSetup)
                    {
                        ComplexSetup setup = control.Tag as ComplexSetup;

                        if (setup != null)
                            if (setup.SelectedWidget != null)
                            {
                                int temp = this.CaculateWidth( setup.SelectedWidget.Control );
                                if (width < temp) width = temp;
                            }
                    }
                    else if (control is CheckBox)
                    {
                        int temp = this.CaculateWidth( control );
                        if (width < temp) width = temp;
                    }
                }

                // assign the value
                foreach (Control control in layout.Owner.Controls)
                {
                    if (control.Tag is ComplexSetup)
                    {
                        ComplexSetup setup = control.Tag as ComplexSetup;

                        if (setup != null)
                        {
                            // this mode should 10 is left space
                            if (setup.SelectedWidget != null) setup.SelectedWidget.Width = width + 10;
                            if (setup.MinWidget != null) setup.MinWidget.Left = width + 20;
                            if (setup.MaxWidget != null) setup.MaxWidget.Left = width + 105 + 20;
                            if (setup.ToleranceWidget != null) setup.ToleranceWidget.Left = width + 210 + 20;
                            if (setup.Unit != null)
                            {
                                setup.Unit.Left = width + 315 + 15;
                                setup.Width = setup.Unit.Right + 20;
                            }
                            else
                            {
                                setup.Width = width + 315 + 20;
                            }
                        }
                    }
                    else if (control is Label)
                    {
                        string label = control.Tag as string;

                        if (label != null)
                        {
                            if (label == Resources.Min)
                                control.Left = width + 20;
                            else if (label == Resources.Max)
                                control.Left = width + 105 + 20;
                            else if (label == Resources.Tolerance)
                                control.Left = width + 210 + 20;
                        }
                    }
                    else if (control is CheckBox)
                    {
                        // Any CheckBox here that is not a row (the select-all header) gets the
                        // shared column width.
                        control.Width = width;
                    }
                }
            }
        }

        /// <summary>
        /// Writes every row's widget values into SystemTests before the document is saved. It adds
        /// any entry that is missing, and logs a document warning for each invalid widget, but
        /// still stores the value.
        /// </summary>
        public override void BeforeSave( ref bool cancel )
        {
            SystemTests tests = this.SystemTests;
            if (tests == null) return;

            float value;

            foreach (TabPage tab in this.TabControl.TabPages)
                foreach (Control control in tab.Controls)
                {
                    ComplexSetup setup = control.Tag as ComplexSetup;

                    if (setup != null)
                    {
                        // Unlike Initialize, a block created here takes no defaults from the field
                        // items; it is filled from the widgets below.
                        if (!tests.ContainsKey( setup.Id ))
                        {
                            SystemTestBlock test = new SystemTestBlock( this.Document );
                            test.TestType = UInt16.Parse( setup.Id );
                            test.DataType = setup.Field.Constraint.Storage;

                            tests.Add( setup.Id, test );
                        }

                        // TestType is reset from the id on every save, so it always matches the
                        // key the entry is stored under.
                        UInt16 test_type = UInt16.Parse( setup.Id );
                        tests[setup.Id].TestType = test_type;

                        if (setup.SelectedWidget != null)
                          if (setup.SelectedWidget is CheckWidget)
                          {
                              if (!setup.SelectedWidget.IsValid)
                              {
                                  string warning = String.Format( Resources.WarningAt, this.SectionInfo.Label, setup.SelectedWidget.Field.Label );
                                  this.Document.AddWarning( warning ); // for issue report
                              }

                              // Enable is taken from the widget's text even when that widget was
                              // reported invalid above.
                              byte enable = Byte.Parse( setup.SelectedWidget.Value );
                              tests[setup.Id].Enable = enable;
                          }

                        if (setup.MaxWidget != null)
                        {
                            if (!setup.MaxWidget.IsValid)
                            {
                                string warning = String.Format( Resources.WarningAt, this.SectionInfo.Label, setup.SelectedWidget.Field.Label );
                                this.Document.AddWarning( warning ); // for issue report
                            }

                            // Unparseable text, including the NA display text, is saved as the
                            // -32768 sentinel.
                            if (float.TryParse( setup.MaxWidget.Value, out value ))
                                tests[setup.Id].MaxValue = value;
                            else tests[setup.Id].MaxValue = -32768.0f;
                        }

                        if (setup.MinWidget != null)
                        {
                            if (!setup.MinWidget.IsValid)
                            {
                                string warning = String.Format( Resources.WarningAt, this.SectionInfo.Label, setup.SelectedWidget.Field.Label );
                                this.Document.AddWarning( warning ); // for issue report
                            }

                            if (float.TryParse( setup.MinWidget.Value, out value ))
                                tests[setup.Id].MinValue = value;
                            else tests[setup.Id].MinValue = -32768.0f;
                        }

                        if (setup.ToleranceWidget != null)
                        {
                            if (!setup.ToleranceWidget.IsValid)
                            {
                                string warning = String.Format( Resources.WarningAt, this.SectionInfo.Label, setup.SelectedWidget.Field.Label );
                                this.Document.AddWarning( warning ); // for issue report
                            }

                            if (float.TryParse( setup.ToleranceWidget.Value, out value ))
                                tests[setup.Id].Tolerance = value;
                            else tests[setup.Id].Tolerance = -32768.0f;
                        }
                    }
                }
        }
        #endregion

        #region Designer
        /// <summary>
        /// The TabControl fills the Workspace and uses flat button tabs; its SelectedIndexChanged
        /// handler keeps the select-all header in step when the user switches groups.
        /// </summary>
        private void InitializeComponent()
        {
            this.TabControl = new System.Windows.Forms.TabControl();
            this.Workspace.SuspendLayout();
            this.SuspendLayout();

            // Workspace
            this.Workspace.BorderStyle = BorderStyle.Fixed3D;
            this.Workspace.Controls.Add( this.TabControl );

            // TabControl
            this.TabControl.Appearance = TabAppearance.FlatButtons;
            this.TabControl.Dock = DockStyle.Fill;
            this.TabControl.Location = new Point( 0, 0 );
            this.TabControl.Name = "TabControl";
            this.TabControl.SelectedIndex = 0;
            this.TabControl.Size = new Size( 347, 239 );
            this.TabControl.TabIndex = 0;
            this.TabControl.SelectedIndexChanged += new EventHandler( this.TabControl_SelectedIndexChanged );

            // Limits
            this.AutoScaleDimensions = new SizeF( 6f, 13f );
            this.Name = "Limits";
            this.Workspace.ResumeLayout( false );
            this.ResumeLayout( false );
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Holds one page per section group, and each page's Tag holds that page's select-all
        /// CheckBox.
        /// </summary>
        private System.Windows.Forms.TabControl TabControl;
    }
}
