/*
 * Builds a form of setup widgets for a section's fields and keeps their values in step with the
 * document's device setups. Initialize lays out one widget per visible field, group by group, then
 * loads values; each value change is written back at once, and BeforeSave writes all again and
 * adds a warning for each invalid value. A setup is found by the field's Id plus an item index
 * from the first comma-separated part of the field's Tag, 0 if that part isn't a number. A type
 * filter can disable fields and mark them with an ignore icon.
 */
using System;
using System.Windows.Forms;
using SystemEditor.Controls;

namespace SystemEditor.SystemFile.Views
{
    public class GenericSetup : SectionPage
    {
        /// <summary>
        /// Shows error messages from widgets; never blinks.
        /// </summary>
        private ErrorProvider _errorProvider;
        /// <summary>
        /// Marks fields excluded by the current filter with the Ignore icon.
        /// </summary>
        private ErrorProvider _ignoreProvider;

        private ControlLayout _layout;

        public GenericSetup()
        {
            _errorProvider = new ErrorProvider();
            _errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;

            _ignoreProvider = new ErrorProvider();
            _ignoreProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            _ignoreProvider.Icon = Properties.Resources.Ignore;
        }

        public override void Initialize()
        {
            base.Initialize();

            _layout = new ControlLayout(Workspace);

            foreach (SystemEditor.SystemFile.Group group in SectionInfo.Groups)
            {
                _layout.AddGroupBar(group);

                for (int i = 0; i < group.Count; i++)
                {
                    // Hidden fields get no widget, so this page never loads or writes them.
                    if(group[i].Hide)
                    {
                        continue;
                    }

                    Widget setup = _layout.AddSingleSetup(group[i]);

                    if (setup == null)
                    {
                        continue;
                    }

                    setup.Visible = true;
                    setup.ErrorOccured += WidgetErrorOccured;
                    setup.ValueChanged += WidgetValueChanged;
                }
            }

            _layout.Caculate();
            _layout.AddBlank(10);

            // Values are loaded only after all widgets exist, since UpdateDataToView walks the
            // workspace controls.
            UpdateDataToView();
        }

        /// <summary>
        /// Writes every widget's value back before saving; cancel is left untouched.
        /// </summary>
        public override void BeforeSave(ref bool cancel)
        {
            UpdateDataToDocument();
        }

        public override void OnFilterChange(object sender, TypeFilter filter)
        {
            // No filter enables every setup and clears its ignore icon; otherwise each setup is
            // enabled only if its field's Tag passes the filter.
            if (filter == null)
            {
                foreach (Control control in Workspace.Controls)
                {
                    SingleSetup setup = control.Tag as SingleSetup;

                    if (setup != null)
                    {
                        setup.Enabled = true;
                        _ignoreProvider.SetError(control, null);
                    }
                }
            }
            else
            {
                foreach (Control control in Workspace.Controls)
                {
                    SingleSetup setup = control.Tag as SingleSetup;

                    if (setup != null)
                    {
                        bool isValid = CheckFilter(setup.Field.Tag, filter);

                        setup.Enabled = isValid;
                        _ignoreProvider.SetError(control, isValid ? null : Properties.Resources.FilterIgnoreInfo);
                    }
                }
            }
        }

        private void UpdateDataToDocument()
        {
            DeviceSetups setups = Document.Setups;

            foreach (Control control in Workspace.Controls)
            {
                SingleSetup single = control.Tag as SingleSetup;

                if (single == null)
                {
                    continue;
                }

                int index = 0;

                string[] strings = single.Field.Tag.Split(',');

                // Example: a Tag of "2,x" writes to item 2; an empty or non-numeric first part
                // uses item 0.
                if (!int.TryParse(strings[0], out index))
                {
                    index = 0;
                }

                UpdateSetupBlock(single.Field.Id, index, single.Value, single.Field.Constraint);

                // Invalid values are still written, and a warning naming the section and field is
                // added to the document.
                if (!single.IsValid)
                {
                    string message = string.Format(Properties.Resources.WarningAt,
                        SectionInfo.Label, single.Field.Label);
                    Document.AddWarning(message);
                }
            }
        }

        private void UpdateDataToView()
        {
            string ignoreString = string.Empty;
            DeviceSetups setups = Document.Setups;

            foreach (Control control in Workspace.Controls)
            {
                SingleSetup single = control.Tag as SingleSetup;

                if(single == null)
                {
                    continue;
                }

                string key = single.Field.Id;

                // Fields with no setup under their key keep the widget's current value.
                if(!setups.ContainsKey(key))
                {
                    continue;
                }

                int itemCount = setups.ItemCount(key);

                // A key with one item gives that item whatever the Tag's index is; with several,
                // the index picks one, and a missing item falls back to the constraint default.
                if (itemCount == 1)
                {
                    single.Value = setups[key].Value;
                }
                else if (itemCount > 1)
                {
                    int typeIndex = 0;

                    string[] indexs = single.Field.Tag.Split(',');

                    if (!int.TryParse(indexs[0], out typeIndex))
                    {
                        typeIndex = 0;
                    }

                    if (setups.ContainKeyItem(key, typeIndex))
                    {
                        single.Value = setups[key, typeIndex].Value;
                    }
                    else
                    {
                        single.Value = single.Field.Constraint.Default;
                    }
                }

                if (!single.IsValid)
                {
                    ignoreString = ignoreString + single.Label + ", ";
                    // Invalid loaded values are reported through the same handler the widgets' own
                    // errors use.
                    WidgetErrorOccured(single.Setup, new ErrorMessageArgs(single.LastError));
                }
            }
        }

        private void WidgetErrorOccured(Widget sender, ErrorMessageArgs e)
        {
            // Errors from SingleSetup senders are not shown here; for other widgets the message is
            // cleared and set again on the widget's control.
            if (sender is SingleSetup)
            {
                return;
            }

            _errorProvider.SetError(sender.Control, null);
            _errorProvider.SetError(sender.Control, e.Message);
        }

        private void WidgetValueChanged(Widget sender, ValueChangedArgs e)
        {
            int index = 0;
            string[] tags = sender.Field.Tag.Split(',');

            if (!int.TryParse(tags[0], out index))
            {
                index = 0;
            }

            // Each change goes to the document at once, not only at save.
            UpdateSetupBlock(sender.Field.Id, index, e.Value, sender.Field.Constraint);
        }

        protected void UpdateSetupBlock(string key, int index, string value, Constraint constraint)
        {
            DeviceSetups setups = Document.Setups;

            CreateSetupIfMissing(key, index, constraint);

            ushort type = 0;

            if (!ushort.TryParse(key, out type))
            {
                type = 0;
            }

            setups[key, index].Value = value;
        }

        /// <summary>
        /// Creates the setup item at index with the constraint's storage type and default value,
        /// first creating any missing lower items by recursion. Example: index 2 on an empty key
        /// adds items 0, 1 and 2 in that order.
        /// </summary>
        private void CreateSetupIfMissing(string key, int index, Constraint constraint)
        {
            DeviceSetups setups = Document.Setups;

            if (setups.ContainKeyItem(key, index))
            {
                return;
            }

            if (index > 0)
            {
                CreateSetupIfMissing(key, index - 1, constraint);
            }

            ushort type = 0;

            // A non-numeric key gives setup type 0.
            if (!ushort.TryParse(key, out type))
            {
                type = 0;
            }

            DeviceSetupBlock setup = new DeviceSetupBlock(Document);
            setup.SetupType = type;
            setup.DataType = constraint.Storage;
            setup.Value = constraint.Default;
            setups.Add(key, setup);
        }
    }
}
