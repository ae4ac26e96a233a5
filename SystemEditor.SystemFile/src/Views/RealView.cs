/*
 * A device setup block that also carries its grid row, starting at -1.
 */
using System;

namespace SystemEditor.SystemFile.Views
{
    public class RealView : DeviceSetupBlock
    {
        public int Index = -1;
        public RealView(SystemDocument doc)
            : base(doc)
        {
        }
    }
}
