/*
 * Declares Win32 interop for user32 and comctl32: window message constants, a SendMessage
 * overload, image list creation, adding and drawing, MoveWindow, and GetComboBoxInfo. The structs
 * and the flags enum mirror the native layouts and values that these calls expect.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters;
using System.Security;
using System.Security.Permissions;
using System.Drawing.Design;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;
using Message = System.Windows.Forms.Message;
using System.Windows.Forms;

namespace SystemEditor.Controls
{
    public class NativeMethods
    {
        /// <summary>
        /// Colour sentinels for image list calls. CLR_NONE means no colour, and CLR_DEFAULT means
        /// the list's default colour.
        /// </summary>
        internal const uint CLR_NONE = 0xFFFFFFFF;
        internal const uint CLR_DEFAULT = 0xFF000000;
        /// <summary>
        /// EM_SETMARGINS takes EC_LEFTMARGIN and/or EC_RIGHTMARGIN in wParam, and packs the left
        /// margin in the low word of lParam and the right margin in the high word.
        /// </summary>
        public const int EM_SETMARGINS = 0xd3;
        public const int EC_LEFTMARGIN = 0x0001;
        public const int EC_RIGHTMARGIN = 0x0002;
        public const int WM_PAINT = 0xf;
        public const int WM_NCPAINT = 0x85;
        public const int CB_SHOWDROPDOWN = 0x14f;

        /// <summary>
        /// CharSet.Auto binds to the ANSI or Unicode export of SendMessage to match the platform.
        /// </summary>
        [DllImport("user32", CharSet = CharSet.Auto, EntryPoint = "SendMessage")]
        public static extern Int32 SendMessage(IntPtr hwnd, Int32 wMsg, Int32 wParam, Int32 lParam);

        [DllImport("comctl32.dll", SetLastError = true)]
        public static extern IntPtr ImageList_Create(int cx, int cy, uint flags, int cInitial, int cGrow);
        [DllImport("comctl32.dll", SetLastError = true)]
        public static extern IntPtr ImageList_Duplicate(IntPtr original);

        [DllImport("comctl32.dll", SetLastError = true)]
        public static extern int ImageList_Add(IntPtr hImageList, IntPtr hBitmap, IntPtr hMask);
        [DllImport("comctl32.dll", SetLastError = true)]
        public static extern int ImageList_AddMasked(IntPtr hImageList, IntPtr hBitmap, int crMask);
        [DllImport("comctl32.dll", SetLastError = true)]
        public static extern bool ImageList_DrawEx(IntPtr himl, int i, IntPtr hdcDst, int x, int y, int dx, int dy, int rgbBk, int rgbFg, int fStyle);

        [DllImport("user32.dll", SetLastError = true)]
        internal static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);

        #region GetComboBoxInfo

        /// <summary>
        /// The caller must set cbSize to Marshal.SizeOf of this struct before calling
        /// GetComboBoxInfo, as the Win32 function requires. The field order must not change,
        /// because it matches the native layout.
        /// </summary>
        public struct ComboBoxInfo
        {
            public int cbSize;        // Size of the structure, in bytes
            public RECT rcItem;       // The edit control’s size
            public RECT rcButton;     // The drop-down button’s size
            public int stateButton;     // The drop-down button’s state; can be either STATE_SYSTEM_NORMAL or STATE_SYSTEM_PRESSED
            public IntPtr hwndCombo;    // The combo box handle
            public IntPtr hwndEdit;     // The edit control handle; NULL if empty
            public IntPtr hwndList;     // The drop-down list handle
        }

        [DllImport("user32")]
        public static extern bool GetComboBoxInfo(IntPtr hwndCombo, ref ComboBoxInfo info);
        #endregion

        /// <summary>
        /// These values mirror the native drawing flags passed as fStyle to ImageList_DrawEx. The
        /// OverlayMask bits carry an overlay image index rather than a single flag.
        /// </summary>
        [Flags]
        internal enum ImageListDrawingStyle
        {
            Normal = 0x00000000,
            Transparent = 0x00000001,
            Blend25 = 0x00000002,
            Blend50 = 0x00000004,
            Mask = 0x00000010,
            Image = 0x00000020,
            Rop = 0x00000040,
            OverlayMask = 0x00000F00,
            PreserveAlpha = 0x00001000,   //Resulting image preserves the alpha channel.
            Scale = 0x00002000,           //Resulting image is scaled.
            DpiScale = 0x00004000,        //Resulting image is dpi scaled.
            Async = 0x00008000,           //Drawing prints asynchronously.
        }

        #region RECT
        /// <summary>
        /// The fields follow the Win32 RECT order of left, top, right, bottom. The right and bottom
        /// edges are exclusive.
        /// </summary>
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }
        #endregion
    }
}
