/*
 * A section tree node that also has a numeric location id and a name. The name becomes the node's
 * label, replacing the section label set by the base constructor.
 */
using System;
using System.Windows.Forms;

namespace SystemEditor.SystemFile.Views
{
    internal class LocationNode : SectionNode
    {
        public LocationNode(SystemDocument doc, Section sec, UInt16 id, string name)
            : base(doc, sec)
        {
            _LocationId = id;
            _LocationName = name;
            this._Label = name;
        }
        protected UInt16 _LocationId;
        protected string _LocationName;
        
        public UInt16 LocatoinId
        {
            get { return _LocationId; }
        }

        public string LocationName
        {
            get { return _LocationName; }
            set { _LocationName = value; }
        }
    }
}
