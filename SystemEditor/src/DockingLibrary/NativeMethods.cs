/*
 * Declares P/Invoke entry points into user32.dll and gdi32.dll for keyboard focus, drag detection,
 * window messages, device contexts, regions, brushes and pattern fills. The class holds no state.
 * Every handle obtained from GetDC or from a Create function must be released with ReleaseDC,
 * DeleteObject or DeleteDC.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace DockingLibrary
{
    /// <summary>
    /// Native methods. 
    /// </summary>
    internal class NativeMethods
    {
        //see winuser.h
        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern bool DragDetect(IntPtr hWnd, Point pt);

        /// <summary>
        /// Returns the window that has keyboard focus on the calling thread's queue, or zero if
        /// none.
        /// </summary>
        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern IntPtr GetFocus();

        /// <summary>
        /// Returns the window that had focus before, so a caller can give focus back to it later.
        /// </summary>
        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern IntPtr SetFocus(IntPtr hWnd);

        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern uint SendMessage(IntPtr hWnd, int Msg, uint wParam, uint lParam);

        /// <summary>
        /// The IntPtr overload carries handles and pointer-sized values in wParam and lParam
        /// without truncating them in a 64-bit process.
        /// </summary>
        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern uint SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// A device context from GetDC is given back with ReleaseDC for the same window, never with
        /// DeleteDC.
        /// </summary>
        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        /// <summary>
        /// The point is in screen coordinates; the result is zero when no window lies under it.
        /// </summary>
        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern IntPtr WindowFromPoint(Point point);


        //see Wingdi.h
        [DllImport("gdi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int CombineRgn(IntPtr dest, IntPtr src1, IntPtr src2, int flags);

        /// <summary>
        /// The returned region is a GDI object and is freed with DeleteObject.
        /// </summary>
        [DllImport("gdi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern IntPtr CreateRectRgnIndirect(ref Rectangle rect);
        
        [DllImport("gdi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern bool FillRgn(IntPtr hDC, IntPtr hrgn, IntPtr hBrush);

        [DllImport("gdi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int GetClipBox(IntPtr hDC, ref Rectangle rectBox);
        
        [DllImport("gdi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int SelectClipRgn(IntPtr hDC, IntPtr hRgn);

        [DllImport("gdi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern IntPtr CreateBrushIndirect(ref LOGBRUSH brush);
        
        /// <summary>
        /// The flags argument is a raster operation code that says how the selected brush is
        /// combined with the destination pixels.
        /// </summary>
        [DllImport("gdi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern bool PatBlt(IntPtr hDC, int x, int y, int width, int height, uint flags);

        [DllImport("gdi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern IntPtr DeleteObject(IntPtr hObject);

        [DllImport("gdi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern bool DeleteDC(IntPtr hDC);

        /// <summary>
        /// Returns the object previously selected into the DC, which should be selected back before
        /// the new object is deleted.
        /// </summary>
        [DllImport("gdi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

        /// <summary>
        /// A memory DC from CreateCompatibleDC is freed with DeleteDC, unlike a DC from GetDC.
        /// </summary>
        [DllImport("gdi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern IntPtr CreateCompatibleDC(IntPtr hDC);
    }
}
