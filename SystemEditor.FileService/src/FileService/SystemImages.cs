/*
 * Caches shell icons in two shared ImageLists, small at the ImageList default size and large at
 * 32x32, and hands out indexes into them. Each GetImageIndex variant builds a text key from its
 * request, looks it up in KeyIndexMap, and on a miss asks Shell32 for the icon through a
 * GetShellFileInfo overload. CacheShellFileInfo then adds the icon only if its system icon index
 * is new, so different requests that resolve to the same shell icon share one list entry, and it
 * releases the native handle. Where Shell32 cannot be loaded, a blank image is used instead.
 * DiscardImageCache empties everything.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Res = SystemEditor.FileService.Properties.Resources;

namespace SystemEditor.FileService
{
    public class SystemImages
    {
        /// <summary>
        /// Index values returned by this class are positions in these lists; which list applies
        /// depends on the large flag of the request.
        /// </summary>
        public static ImageList SmallImageList;
        public static ImageList LargeImageList;

        /// <summary>
        /// Maps a request key (size, kind, identity and opened state) to a list position; one map
        /// serves both sizes because the key includes the size digit.
        /// </summary>
        private static Dictionary<string, int> KeyIndexMap = null;
        /// <summary>
        /// Map the shell's system icon index to the position of that icon in the small or large
        /// list, so a shell icon is added at most once per list.
        /// </summary>
        private static Dictionary<int, int> SmallIndexMap = null;
        private static Dictionary<int, int> LargeIndexMap = null;

        /// <summary>
        /// Namespace paths recognised by CLSIDToSpecialFolder below when redirecting "::" paths to
        /// special folder lookups.
        /// </summary>
        private static readonly string MY_COMPUTER = @"::{20D04FE0-3AEA-1069-A2D8-08002B30309D}";
        private static readonly string NETWORK_FOLDER = @"::{F02C1A0D-BE21-4350-88B0-7367FC96EF3C}";
        private static readonly string CONTROL_PANNEL = @"::{26EE0668-A00A-44D7-9371-BEB064C98683}";
        private static readonly string CONTROL_PANNEL2 = @"::{5399E694-6CE5-4D6C-8FCE-1D8870FDCBA0}";
        private static readonly string RECYCKE_BIN = @"::{645FF040-5081-101B-9F08-00AA002F954E}";

        /// <summary>
        /// Replaces the three maps and clears both lists. Any index handed out before this call
        /// becomes invalid, and the parent folder image is re-added on its next request.
        /// </summary>
        public static void DiscardImageCache()
        {
            KeyIndexMap = new Dictionary<string, int>();
            SmallIndexMap = new Dictionary<int, int>();
            LargeIndexMap = new Dictionary<int, int>();

            SmallImageList.Images.Clear();
            LargeImageList.Images.Clear();
        }

        /// <summary>
        /// Creates the lists before calling DiscardImageCache, which both clears the lists and
        /// creates the maps; reversing the order would fail on the null lists.
        /// </summary>
        static SystemImages()
        {
            SmallImageList = new ImageList();
            LargeImageList = new ImageList();
            SmallImageList.ColorDepth = ColorDepth.Depth32Bit;
            LargeImageList.ColorDepth = ColorDepth.Depth32Bit;
            LargeImageList.ImageSize = new Size(32, 32);
            SystemImages.DiscardImageCache();
        }

        /// <summary>
        /// Kept only in the small list and looked up by its ImageList key rather than through
        /// KeyIndexMap. Count read before Add equals the position the new image takes.
        /// </summary>
        public static int GetParentFolderImageIndex()
        {
            int index = SmallImageList.Images.IndexOfKey("ParentFolder");
            if (index == -1)
            {
                index = SmallImageList.Images.Count;
                SmallImageList.Images.Add("ParentFolder", Res.ParentFolder);
            }
            return index;
        }

        /// <summary>
        /// Uses ".*" with Normal attributes, so the generic file icon is obtained without any real
        /// file.
        /// </summary>
        public static int GetDefaultFileImageIndex(bool large)
        {
            return SystemImages.GetImageIndex(".*", FileAttributes.Normal, false, large);
        }

        /// <summary>
        /// "Folder" with the Directory attribute yields the generic folder icon, closed or opened.
        /// </summary>
        public static int GetDefaultFolderImageIndex(bool opened, bool large)
        {
            return SystemImages.GetImageIndex("Folder", FileAttributes.Directory, opened, large);
        }

        /// <summary>
        /// Null or empty extensions fall back to ".*"; this overload always returns a small-list
        /// index.
        /// </summary>
        public static int GetExtentionImageIndex(string extention)
        {
            if (string.IsNullOrEmpty(extention))
                extention = ".*";

            return SystemImages.GetImageIndex(extention, FileAttributes.Normal, false, false);
        }
        public static int GetExtentionImageIndex(string extention, bool large)
        {
            if (string.IsNullOrEmpty(extention))
                extention = ".*";

            return SystemImages.GetImageIndex(extention, FileAttributes.Normal, false, large);
        }

        /// <summary>
        /// Shorthand overloads that default to a closed icon from the small list.
        /// </summary>
        public static int GetImageIndex(SpecialFolder folder) { return SystemImages.GetImageIndex(folder, false, false); }
        public static int GetImageIndex(SpecialFolder folder, bool opened) { return SystemImages.GetImageIndex(folder, opened, false); }
        public static int GetImageIndex(string path) { return SystemImages.GetImageIndex(path, false, false); }
        public static int GetImageIndex(string path, bool opened) { return SystemImages.GetImageIndex(path, opened, false); }

        /// <summary>
        /// Example key: a small, closed request for a folder whose enum value is 17 gives
        /// "SPEC0\17\0".
        /// </summary>
        public static int GetImageIndex(SpecialFolder folder, bool opened, bool large)
        {
            // 特殊情况:
            // ::
            // <SF{0}> <{1}> <{2}>
            //
            // <{0}> :: SmallView(0) LargeView(1)
            // <{1}> :: Folder PATH(0) Folder(1) SpecialFolder(2)
            // <{2}> :: Opened(1)
            string key = string.Format("SPEC{0}\\{1}\\{2}", (large ? 1 : 0), (int)folder, (opened ? 1 : 0));
            // A cache hit returns the stored position without calling Shell32 again.
            if (KeyIndexMap.ContainsKey(key))
                return KeyIndexMap[key];

            SHFILEINFO info;
            // Only a missing native library is handled here; the fallback is not stored in
            // KeyIndexMap, so later calls try Shell32 again.
            try { info = SystemImages.GetShellFileInfo(folder, opened, large); }
            catch (DllNotFoundException) { return SystemImages.NoShellImageIndex(large); }
            return SystemImages.CacheShellFileInfo(key, ref info, large);
        }

        /// <summary>
        /// Example key: GetImageIndex(@"C:\a.txt", true, false) gives "PATH0\C:\a.txt\1"; the same
        /// file asked for small and large is cached twice.
        /// </summary>
        public static int GetImageIndex(string path, bool opened, bool large)
        {
            // 特殊情况:
            // ::
            // <FL{0}> <{1}> <{2}>
            //
            // <{0}> :: SmallView(0) LargeView(1)
            // <{1}> :: FilePath
            // <{2}> :: Opened(1)
            string key = string.Format("PATH{0}\\{1}\\{2}", (large ? 1 : 0), path, (opened ? 1 : 0));
            if (KeyIndexMap.ContainsKey(key))
                return KeyIndexMap[key];

            SHFILEINFO info;
            try { info = SystemImages.GetShellFileInfo(path, opened, large); }
            catch (DllNotFoundException) { return SystemImages.NoShellImageIndex(large); }
            return SystemImages.CacheShellFileInfo(key, ref info, large);
        }

        /// <summary>
        /// Example key: GetImageIndex(".txt", FileAttributes.Normal, false, true) gives
        /// "ATTR1\.txt\128\0", since Normal is 128.
        /// </summary>
        public static int GetImageIndex(string text, FileAttributes attr, bool opened, bool large)
        {
            // 特殊情况:
            // ::
            // <AC{0}> <{1}> <{2}>
            //
            // <{0}> :: SmallView(0) LargeView(1)
            // <{1}> :: Attribute Filter(示例: .txt)
            // <{2}> :: Opened(1)
            string key = string.Format("ATTR{0}\\{1}\\{2}\\{3}", large ? 1 : 0, text, (int)attr, opened ? 1 : 0);
            if (KeyIndexMap.ContainsKey(key))
                return KeyIndexMap[key];

            SHFILEINFO info;
            try { info = SystemImages.GetShellFileInfo(text, attr, opened, large); }
            catch (DllNotFoundException) { return SystemImages.NoShellImageIndex(large); }
            return SystemImages.CacheShellFileInfo(key, ref info, large);
        }

        /// <summary>
        /// Where shell32 is missing (Mono), every item shares one blank image.
        /// </summary>
        private static int NoShellImageIndex(bool large)
        {
            ImageList imageList = large ? SystemImages.LargeImageList : SystemImages.SmallImageList;
            if (imageList.Images.Count == 0)
                imageList.Images.Add(new Bitmap(imageList.ImageSize.Width, imageList.ImageSize.Height));
            return 0;
        }

        /// <summary>
        /// Trace hook with an empty body; calls to it have no effect beyond building their argument
        /// strings.
        /// </summary>
        public static void Write(string context)
        {
        }

        /// <summary>
        /// Example: two requests whose icons both have system index 3 in the small list. The first
        /// misses in SmallIndexMap, adds the icon at the current Count (say 5) and records 3 to 5
        /// plus its key; the second finds 3 in the map and only records its own key to 5 without
        /// adding anything.
        /// </summary>
        private static int CacheShellFileInfo(string key, ref SHFILEINFO info, bool large)
        {
            Write("SystemImages.CacheShellFileInfo() " + string.Format("key={0} isLarge={1}", key, large.ToString()));
            ImageList imageList = large ? SystemImages.LargeImageList : SystemImages.SmallImageList;
            Dictionary<int, int> iconMap = large ? SystemImages.LargeIndexMap : SystemImages.SmallIndexMap;

            int index = info.iIcon;
            // Count before any Add is the position a newly added icon will take.
            int cacheIndex = imageList.Images.Count;

            if (iconMap.ContainsKey(index))
            {
                cacheIndex = iconMap[index];
                SystemImages.KeyIndexMap[key] = cacheIndex;
            }
            else
            {
                try
                {
                    Icon icon = Icon.FromHandle(info.hIcon);
                    imageList.Images.Add(icon);
                    iconMap[index] = cacheIndex;
                    SystemImages.KeyIndexMap[key] = cacheIndex;
                }
                catch (Exception ex)
                {
                    Write("###########################################");
                    Write("Error occurred. " + string.Format("key={0} handle={1}", key, info.hIcon));
                    Write("###########################################");
                    // Rethrows after tracing, so the caller sees the failure and nothing is
                    // recorded in either map.
                    throw ex;
                }
            }
            // Icon.FromHandle does not take ownership of the native handle, so it is destroyed
            // here on both the hit and miss paths after the image has been added.
            SystemImages.DestroyIcon(info.hIcon);
            return cacheIndex;
        }






        #region API definitions

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// Same native layout as the struct in LocalFileSystem; SHGetFileInfo fills it by field
        /// order.
        /// </summary>
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public String szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public String szTypeName;

            /// <summary>
            /// The bool argument only allows a constructor on the struct; its value is ignored.
            /// </summary>
            public SHFILEINFO(bool b)
            {
                hIcon = IntPtr.Zero;
                iIcon = 0;
                dwAttributes = 0;
                szDisplayName = "";
                szTypeName = "";
            }
        };

        /// <summary>
        /// LARGEICON is zero, so leaving out SMALLICON selects the large icon.
        /// </summary>
        private enum SHGFI : int
        {
            ICON = 0x000000100,     // get icon
            DISPLAYNAME = 0x000000200,     // get display name
            TYPENAME = 0x000000400,     // get type name
            ATTRIBUTES = 0x000000800,     // get attributes
            ICONLOCATION = 0x000001000,     // get icon location
            EXETYPE = 0x000002000,     // return exe type
            SYSICONINDEX = 0x000004000,     // get system icon index
            LINKOVERLAY = 0x000008000,     // put a link overlay on icon
            SELECTED = 0x000010000,     // show icon in selected state
            ATTR_SPECIFIED = 0x000020000,     // get only specified attributes
            LARGEICON = 0x000000000,     // get large icon
            SMALLICON = 0x000000001,     // get small icon
            OPENICON = 0x000000002,     // get open icon
            SHELLICONSIZE = 0x000000004,     // get shell size icon
            PIDL = 0x000000008,     // pszPath is a pidl
            USEFILEATTRIBUTES = 0x000000010     // use passed dwFileAttribute
        };

        /// <summary>
        /// Path-string overload; the IntPtr overload takes a PIDL and is used with SHGFI.PIDL.
        /// </summary>
        [DllImport("Shell32.dll")]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes,
                    out SHFILEINFO psfi, uint cbfileInfo, SHGFI uFlags);
        [DllImport("shell32.dll")]
        private static extern IntPtr SHGetFileInfo(IntPtr pszPath, uint dwFileAttributes,
                    out SHFILEINFO psfi, uint cbFileInfo, SHGFI uFlags);

        /// <summary>
        /// Produces a PIDL for the folder number passed; the caller frees it.
        /// </summary>
        [DllImport("Shell32.DLL")]
        private static extern int SHGetSpecialFolderLocation(IntPtr hwndOwner, int nFolder, out IntPtr ppidl);

        /// <summary>
        /// Gets the icon of an existing path. The two branches differ only in SMALLICON, and
        /// OPENICON is added for the opened state.
        /// </summary>
        private static SHFILEINFO GetShellFileInfo(string path, bool opened, bool large)
        {
            // 参考资料:
            // http://msdn2.microsoft.com/en-us/library/bb762179.aspx
            //
            // CSIDL_PROFILE           Specified as CSIDL_PROFILE in a call to SHGetFolderLocation
            // CSIDL_MYPICTURES        Specified as CSIDL_MYPICTURES in a call to SHGetFolderLocation
            // CSIDL_SYSTEM            Specified as CSIDL_SYSTEM in a call to SHGetFolderLocation
            // CSIDL_COMMON_STARTMENU  Specified as CSIDL_COMMON_STARTMENU in a call to SHGetFolderLocation
            // CSIDL_COMMON_DESKTOPDIRECTORY   Specified as CSIDL_COMMON_DESKTOPDIRECTORY 
            //                         in a call to SHGetFolderLocation
            // CSIDL_COMMON_FAVORITES  Specified as CSIDL_COMMON_FAVORITES in a call to SHGetFolderLocation
            // CSIDL_INTERNET_CACHE    Specified as CSIDL_INTERNET_CACHE in a call to SHGetFolderLocation
            // CSIDL_COOKIES           Specified as CSIDL_COOKIES in a call to SHGetFolderLocation
            // CSIDL_HISTORY           Specified as CSIDL_HISTORY in a call to SHGetFolderLocation
            // CSIDL_COMMON_APPDATA    Specified as CSIDL_COMMON_APPDATA in a call to SHGetFolderLocation
            // CSIDL_WINDOWS           Specified as CSIDL_WINDOWS in a call to SHGetFolderLocation
            // CSIDL_CDBURN_AREA       Specified as CSIDL_CDBURN_AREA in a call to SHGetFolderLocation
            // CSIDL_COMMON_MUSIC      Specified as CSIDL_COMMON_MUSIC in a call to SHGetFolderLocation
            // CSIDL_COMMON_PICTURES   Specified as CSIDL_COMMON_PICTURES in a call to SHGetFolderLocation
            // CSIDL_COMMON_VIDEO      Specified as CSIDL_COMMON_VIDEO in a call to SHGetFolderLocation
            // CSIDL_RESOURCES         Specified as CSIDL_RESOURCES in a call to SHGetFolderLocation
            // CSIDL_RESOURCES_LOCALIZED  Specified as CSIDL_RESOURCES_LOCALIZED 
            //                         in a call to SHGetFolderLocation
            // CSIDL_CommonOEMLinks    Specified as CSIDL_CommonOEMLinks in a call to SHGetFolderLocation
            // CSIDL_CommonTemplates   Specified as CSIDL_CommonTemplates in a call to SHGetFolderLocation

            if (System.Environment.OSVersion.Version.Major > 5 && path.StartsWith("::"))
            {
                // On systems whose major version is above 5, "::" namespace paths are resolved
                // through the special folder route instead of being passed as a path; unmatched
                // ones arrive there as SpecialFolder.Unknown.
                SpecialFolder folder = CLSIDToSpecialFolder(path);
                return SystemImages.GetShellFileInfo(folder, opened, large);
            }

            SHFILEINFO shfi = new SHFILEINFO(true);

            int cbFileInfo = Marshal.SizeOf(shfi);
            if (large)
            {
                SHGFI flags = SHGFI.ICON | SHGFI.SYSICONINDEX;
                if (opened)
                    flags |= SHGFI.OPENICON;
                SHGetFileInfo(path, 0, out shfi, (uint)cbFileInfo, flags);
            }
            else
            {
                SHGFI flags = SHGFI.ICON | SHGFI.SYSICONINDEX | SHGFI.SMALLICON;
                if (opened)
                    flags |= SHGFI.OPENICON;
                SHGetFileInfo(path, 0, out shfi, (uint)cbFileInfo, flags);
            }
            Write(string.Format("SystemImages.GetShellFileInfo(path) path={0} handle={1}", path, shfi.hIcon));
            return shfi;
        }

        /// <summary>
        /// Turns the folder's integer value into a PIDL and asks for its icon with the PIDL flag,
        /// small or large and opened as requested.
        /// </summary>
        private static SHFILEINFO GetShellFileInfo(SpecialFolder folder, bool opened, bool large)
        {
            SHFILEINFO shfi = new SHFILEINFO(true);
            int cbFileInfo = Marshal.SizeOf(shfi);
            

            SHGFI flags;
            if (large)
                flags = SHGFI.ICON | SHGFI.SYSICONINDEX | SHGFI.PIDL;
            else
                flags = SHGFI.ICON | SHGFI.SYSICONINDEX | SHGFI.PIDL | SHGFI.SMALLICON;
            if (opened)
                flags |= SHGFI.OPENICON;

            IntPtr ptr = IntPtr.Zero;
            SHGetSpecialFolderLocation(IntPtr.Zero, (int)folder, out ptr);
            SHGetFileInfo(ptr, 0, out shfi, (uint)cbFileInfo, flags);

            // The PIDL is freed with the COM task allocator once SHGetFileInfo has used it.
            if (ptr != IntPtr.Zero)
                Marshal.FreeCoTaskMem(ptr);

            Write(string.Format("SystemImages.GetShellFileInfo(SpecialFolder) folder={0} handle={1}", folder, shfi.hIcon));
            return shfi;
        }

        /// <summary>
        /// With USEFILEATTRIBUTES the shell picks the icon from the text (an extension such as
        /// ".txt" or a name) and the given attributes without accessing any file.
        /// </summary>
        private static SHFILEINFO GetShellFileInfo(string text, FileAttributes attrs, bool opened, bool large)
        {
            SHFILEINFO shfi = new SHFILEINFO(true);

            int cbFileInfo = Marshal.SizeOf(shfi);

            if (large)
            {
                SHGFI flags = SHGFI.ICON | SHGFI.SYSICONINDEX | SHGFI.USEFILEATTRIBUTES;
                if (opened)
                    flags |= SHGFI.OPENICON;
                SHGetFileInfo(text, (uint)attrs, out shfi, (uint)cbFileInfo, flags);
            }
            else
            {
                SHGFI flags = SHGFI.ICON | SHGFI.SYSICONINDEX | SHGFI.USEFILEATTRIBUTES | SHGFI.SMALLICON;
                if (opened)
                    flags |= SHGFI.OPENICON;
                SHGetFileInfo(text, (uint)attrs, out shfi, (uint)cbFileInfo, flags);
            }
            Write(string.Format("SystemImages.GetShellFileInfo(text) text={0} handle={1}", text, shfi.hIcon));
            return shfi;
        }

        /// <summary>
        /// Maps a namespace path to a SpecialFolder by exact match, in the same way as
        /// LocalFileSystem.CLSIDToSpecialFolder; two control panel paths give ControlPanel and
        /// anything else gives Unknown.
        /// </summary>
        private static SpecialFolder CLSIDToSpecialFolder(string clsid)
        {
            if (clsid == MY_COMPUTER)
            {
                return SpecialFolder.MyComputer;
            }
            else if (clsid == NETWORK_FOLDER)
            {
                return SpecialFolder.Network;
            }
            else if (clsid == CONTROL_PANNEL)
            {
                return SpecialFolder.ControlPanel;
            }
            else if (clsid == CONTROL_PANNEL2)
            {
                return SpecialFolder.ControlPanel;
            }
            else if (clsid == RECYCKE_BIN)
            {
                return SpecialFolder.RecycleBin;
            }
            else
            {
                return SpecialFolder.Unknown;
            }
        }

        #endregion
    }
}
