/*
 * Shows the document's channel plan header as a form of five fields and keeps the form and the
 * header in step in both directions. Initialize builds the fields once and tags each with an id
 * constant, which UpdateDataToView and UpdateChannelPlanHeader use to match a widget to a header
 * property. Each edit flows into the header through ValueChanged, and every field is written again
 * in BeforeSave. Header changes flow back into the form through BlockChanged and again on PreOpen.
 */
using System;
using System.Windows.Forms;

namespace SystemEditor.SystemFile.Views
{
    class SystemPage : SectionPage
    {
        /// <summary>
        /// Extra pixels added to the description box, to its container and to the layout's vertical
        /// position.
        /// </summary>
        private const int DESCRIPTIONHEIGHT = 60;
        /// <summary>
        /// These ids must stay distinct, because both sync methods pick the header property by
        /// comparing a widget's Field.Id against them.
        /// </summary>
        private const string NAME_TAG = "name";
        private const string NUMBER_TAG = "number";
        private const string AUTHOR_TAG = "author";
        private const string DESCRIPTION_TAG = "description";
        private const string GUID_TAG = "guid";

        /// <summary>
        /// Set in Initialize from the document; every later read and write of header data goes
        /// through this reference.
        /// </summary>
        ChannelPlanHeader ChannelPlanHeader;
        public SystemPage()
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            this.ChannelPlanHeader = this.Document.ChannelPlan;
            if (this.ChannelPlanHeader == null)
            {
                // With no channel plan the page is left without fields, so the sync loops find no
                // widgets.
                return;
            }
            ControlLayout c = new ControlLayout(this.Workspace);

            c.AddGroupBar(SystemEditor.SystemFile.Properties.Resources.ChannelPlanInfomation);

            //Name
            Field name = new Field();
            name.Label = SystemFile.Properties.Resources.Name;
            name.Id = NAME_TAG;
            // The header's values only seed the fields here; PreOpen and BlockChanged refresh them
            // later.
            name.Constraint.Default = this.ChannelPlanHeader.Name;
            name.Constraint.Type = "string";
            SingleSetup nameSetup = c.AddSingleSetup(name);
            nameSetup.Setup.Width = 300;
            nameSetup.ValueChanged += new ValueChangedHandler(this.ValueChanged);

            c.AddBlank(10);

            //Channels Count
            Field channelsCount = new Field();
            channelsCount.Label = SystemFile.Properties.Resources.ChannelsCount;
            channelsCount.Id = NUMBER_TAG;
            channelsCount.Constraint.Default = this.ChannelPlanHeader.NumChannels.ToString();
            channelsCount.Constraint.Type = "uint";
            SingleSetup channelCountSetup=c.AddSingleSetup(channelsCount);
            channelCountSetup.Setup.Width = 300;
            channelCountSetup.ValueChanged += new ValueChangedHandler(this.ValueChanged);
            c.AddBlank(10);
            // The user cannot edit the count, but BeforeSave still parses the shown text back into
            // the header.
            channelCountSetup.Setup.ReadOnly = true;

            //Author
            Field author = new Field();
            author.Label = SystemFile.Properties.Resources.Author;
            author.Id = AUTHOR_TAG;
            author.Constraint.Default = this.ChannelPlanHeader.Author;
            author.Constraint.Type = "string";
            SingleSetup authorSetup = c.AddSingleSetup(author);
            authorSetup.Setup.Width = 300;
            authorSetup.ValueChanged += new ValueChangedHandler(this.ValueChanged);
            c.AddBlank(10);

            //Description
            Field description = new Field();
            description.Label = SystemFile.Properties.Resources.Description;
            description.Id = DESCRIPTION_TAG;
            description.Constraint.Default = this.ChannelPlanHeader.Description;
            description.Constraint.Type = "string";

            SingleSetup descriptionSetup = c.AddSingleSetup(description);
            descriptionSetup.Setup.Width = 300;
            descriptionSetup.ValueChanged += new ValueChangedHandler(this.ValueChanged);

            // The box is enlarged only when the setup's control really is a TextBox.
            TextBox textBox = descriptionSetup.Setup.Control as TextBox;
            if (textBox != null)
            {
                textBox.Multiline = true;
                textBox.Height = DESCRIPTIONHEIGHT;
                // The container and the layout cursor grow by the same amount, so the GUID field
                // placed next starts 60 pixels lower instead of overlapping the taller box.
                descriptionSetup.Control.Height += DESCRIPTIONHEIGHT;
                c.Vertical += DESCRIPTIONHEIGHT;
                textBox.ScrollBars = ScrollBars.Both;
            }

            //Guid
            Field guid = new Field();
            guid.Label = SystemFile.Properties.Resources.Guid;
            guid.Id = GUID_TAG;
            guid.Constraint.Default = this.ChannelPlanHeader.GUID.ToString();
            guid.Constraint.Type = "string";
            SingleSetup guidSetup= c.AddSingleSetup(guid);
            guidSetup.Setup.Width = 300;
            guidSetup.ValueChanged += new ValueChangedHandler(this.ValueChanged);
            // The GUID is shown for reference only and cannot be typed over.
            guidSetup.Setup.ReadOnly = true;


            //Update Sync
            this.ChannelPlanHeader.BlockChanged += new EventHandler(OnDocumentChanged);
            //ControlLayout
            c.Caculate();
        }

        private void OnDocumentChanged(object sender, EventArgs e)
        {
            UpdateDataToView();
        }

        public override void PreOpen()
        {
            UpdateDataToView();

            base.PreOpen();
        }

        /// <summary>
        /// Leaves cancel untouched, so saving always goes ahead after every field has been copied
        /// into the header.
        /// </summary>
        public override void BeforeSave(ref bool cancel)
        {
            UpdateDataToDocument();
        }

        void UpdateDataToView()
        {
            // Only top-level workspace controls whose Tag is a Widget are treated as fields; all
            // other controls are skipped.
            foreach (Control control in this.Workspace.Controls)
            {
                if (control.Tag is Widget)
                {
                    Widget w = control.Tag as Widget;
                    string id = w.Field.Id;
                    if (id == NAME_TAG)
                    {
                        w.Value = this.ChannelPlanHeader.Name;
                    }
                    else if (id == NUMBER_TAG)
                    {
                        w.Value = this.ChannelPlanHeader.NumChannels.ToString();
                    }
                    else if (id == AUTHOR_TAG)
                    {
                        w.Value = this.ChannelPlanHeader.Author;
                    }
                    else if (id == DESCRIPTION_TAG)
                    {
                        w.Value = this.ChannelPlanHeader.Description;
                    }
                    else if (id == GUID_TAG)
                    {
                        // The GUID is shown as its string form, matching how Initialize seeded it.
                        w.Value = this.ChannelPlanHeader.GUID.ToString();
                    }
                }
            }
        }

        void UpdateDataToDocument()
        {
            foreach (Control control in this.Workspace.Controls)
            {
                if (control.Tag is Widget)
                {
                    Widget w = control.Tag as Widget;
                    UpdateChannelPlanHeader(w);
                }
            }
        }

        /// <summary>
        /// Copies one widget's text into the header property named by its id; a widget with an
        /// unknown id changes nothing.
        /// </summary>
        void UpdateChannelPlanHeader(Widget widget)
        {
            string id = widget.Field.Id;
            if (id == NAME_TAG)
            {
                this.ChannelPlanHeader.Name = widget.Value;
            }
            else if (id == NUMBER_TAG)
            {
                // ushort.Parse throws on text that is not a number and on values above 65535, such
                // as "70000".
                this.ChannelPlanHeader.NumChannels = ushort.Parse(widget.Value);
            }
            else if (id == AUTHOR_TAG)
            {
                this.ChannelPlanHeader.Author = widget.Value;
            }
            else if (id == DESCRIPTION_TAG)
            {
                this.ChannelPlanHeader.Description = widget.Value;
            }
            else if (id == GUID_TAG)
            {
                // The widget's text is assigned straight to GUID without being parsed here.
                this.ChannelPlanHeader.GUID = widget.Value;
            }

        }

        /// <summary>
        /// Hides the base member of the same name and is subscribed to every field, so each single
        /// edit updates the header at once.
        /// </summary>
        new void ValueChanged(Widget sender, ValueChangedArgs e)
        {
            UpdateChannelPlanHeader(sender);
        }
    }
}
