/*
 * Builds a page that holds a single group bar, titled from the ToBeDefined resource, and no
 * fields.
 */
namespace SystemEditor.SystemFile.Views
{
    class TestScheduling : SectionPage
    {
        public override void Initialize()
        {
            base.Initialize();

            ControlLayout c = new ControlLayout(this.Workspace);

            c.AddGroupBar(SystemEditor.SystemFile.Properties.Resources.ToBeDefined);
        }
    }
}
