namespace SystemEditor.SystemFile.Views
{
    /// <summary>
    /// The smart test section: one LocationNode per test location, in the document's order.
    /// </summary>
    public class SmartTestNode : SectionNode
    {
        public SmartTestNode(SystemDocument doc, Section sec)
            : base(doc, sec)
        {
        }

        protected override void BuildItems()
        {
            foreach (ushort id in _Doc._LocationIds)
            {
                // The "LOCA" id makes SectionsFactory open a LocationPage for the node.
                Section section = _Section.MemberClone();
                section.Id = "LOCA";
                _Items.Add(new LocationNode(_Doc, section, id, _Doc.Locations[id].HeaderInfo.Name));
            }
        }
    }
}
