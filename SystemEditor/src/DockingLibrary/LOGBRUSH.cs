using System;
using System.Runtime.InteropServices;

namespace DockingLibrary
{
    /// <summary>
    /// GDI brush description for CreateBrushIndirect (see Wingdi.h).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct LOGBRUSH
    {
        public uint lbStyle;
        public int lbColor;
        public IntPtr lbHatch;
    }
}
