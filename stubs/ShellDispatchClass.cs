// Stand-in for the Windows Shell (the Shell.Application COM object), which Mono does not have.
// A small managed replacement over System.IO with only the members SystemEditor.FileService calls; compiled into
// SystemEditor.FileService. The desktop is the root, "Computer" lists the file system roots.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace SystemEditor.FileService
{
    public class ShellDispatchClass : IShellDispatch
    {
        internal const string Computer = "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}";
        internal const string Network = "::{F02C1A0D-BE21-4350-88B0-7367FC96EF3C}";

        internal static string DesktopPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Desktop"); }
        }

        /// <summary>
        /// A SpecialFolder (or its number) or a directory path; null when there is no such folder.
        /// </summary>
        public IShellFolder NameSpace(object vDir)
        {
            if (vDir is string)
                return Directory.Exists((string)vDir) ? new ShellFolder((string)vDir) : null;

            switch ((SpecialFolder)Convert.ToInt32(vDir))
            {
                case SpecialFolder.Desktop: return new ShellFolder(null);
                case SpecialFolder.MyComputer: return new ShellFolder(Computer);
                case SpecialFolder.Network: return new ShellFolder(Network);
                case SpecialFolder.UserProfile: return new ShellFolder(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile));
                case SpecialFolder.MyDocuments: return new ShellFolder(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                case SpecialFolder.DesktopDirectory: return new ShellFolder(DesktopPath);
                default: return null;
            }
        }

        public object Application { get { return this; } }
        public object Parent { get { return null; } }
        /// <summary>
        /// From here down every member throws NotSupportedException, whereas Shell.Application
        /// would show a folder picker, arrange or list windows, open Explorer or run a shell
        /// command.
        /// </summary>
        public IShellFolder BrowseForFolder(int Hwnd, string Title, int Options, object RootFolder) { throw new NotSupportedException(); }
        public void CascadeWindows() { throw new NotSupportedException(); }
        public void ControlPanelItem(string szDir) { throw new NotSupportedException(); }
        public void EjectPC() { throw new NotSupportedException(); }
        public void Explore(object vDir) { throw new NotSupportedException(); }
        public void FileRun() { throw new NotSupportedException(); }
        public void FindComputer() { throw new NotSupportedException(); }
        public void FindFiles() { throw new NotSupportedException(); }
        public void Help() { throw new NotSupportedException(); }
        public void MinimizeAll() { throw new NotSupportedException(); }
        public void Open(object vDir) { throw new NotSupportedException(); }
        public void RefreshMenu() { throw new NotSupportedException(); }
        public void SetTime() { throw new NotSupportedException(); }
        public void ShutdownWindows() { throw new NotSupportedException(); }
        public void Suspend() { throw new NotSupportedException(); }
        public void TileHorizontally() { throw new NotSupportedException(); }
        public void TileVertically() { throw new NotSupportedException(); }
        public void TrayProperties() { throw new NotSupportedException(); }
        public void UndoMinimizeALL() { throw new NotSupportedException(); }
        public object Windows() { throw new NotSupportedException(); }
    }

    /// <summary>
    /// A folder: the desktop (path null), Computer, Network, or a directory.
    /// </summary>
    class ShellFolder : IShellFolder
    {
        readonly string path;

        public ShellFolder(string path) { this.path = path; }

        public IShellFolder ParentFolder
        {
            get
            {
                if (path == null) return null;
                if (path.StartsWith("::")) return new ShellFolder(null);
                string trimmed = path.TrimEnd('/', '\\');
                string parent = trimmed.Length == 0 ? null : System.IO.Path.GetDirectoryName(trimmed);
                return new ShellFolder(string.IsNullOrEmpty(parent) ? ShellDispatchClass.Computer : parent);
            }
        }

        public IShellItem Self { get { return new ShellItem(path); } }

        public string Title { get { return Self.Name; } }

        public IShellItems Items()
        {
            List<IShellItem> items = new List<IShellItem>();
            if (path == ShellDispatchClass.Computer)
            {
                foreach (string root in Directory.GetLogicalDrives())
                    items.Add(new ShellItem(root));
                return new ShellItems(items);
            }
            // The desktop (path null) lists only the user's Desktop directory, whereas the Shell's
            // desktop namespace also shows virtual items such as Computer.
            string dir = path == null ? ShellDispatchClass.DesktopPath : path;
            if (Directory.Exists(dir))
            {
                foreach (string d in Directory.GetDirectories(dir)) items.Add(new ShellItem(d));
                foreach (string f in Directory.GetFiles(dir)) items.Add(new ShellItem(f));
            }
            return new ShellItems(items);
        }

        /// <summary>
        /// A name in this folder, or a full path; null when nothing is there.
        /// </summary>
        public IShellItem ParseName(string bName)
        {
            if (bName == ShellDispatchClass.Computer || bName == ShellDispatchClass.Network)
                return new ShellItem(bName);
            bName = bName.Replace('\\', System.IO.Path.DirectorySeparatorChar);
            string full = System.IO.Path.IsPathRooted(bName) || path == null || path.StartsWith("::")
                ? bName : System.IO.Path.Combine(path, bName);
            if (full.Length > 1) full = full.TrimEnd('/', '\\');
            if (full.Length == 0) full = "/";
            return File.Exists(full) || Directory.Exists(full) ? new ShellItem(full) : null;
        }

        public object Application { get { return null; } }
        public bool HaveToShowWebViewBarricade { get { return false; } }
        public int OfflineStatus { get { return 0; } }
        public object Parent { get { return null; } }
        /// <summary>
        /// Copying, moving, folder creation and GetDetailsOf throw here, whereas the Shell carries
        /// them out or returns the column text.
        /// </summary>
        public void CopyHere(object vItem, object vOptions) { throw new NotSupportedException(); }
        public void DismissedWebViewBarricade() { }
        public string GetDetailsOf(object vItem, int iColumn) { throw new NotSupportedException(); }
        public void MoveHere(object vItem, object vOptions) { throw new NotSupportedException(); }
        public void NewFolder(string bName, object vOptions) { throw new NotSupportedException(); }
        public void Synchronize() { }
    }

    class ShellItem : IShellItem
    {
        readonly string path;

        public ShellItem(string path) { this.path = path; }

        bool Virtual { get { return path == null || path.StartsWith("::"); } }

        public object GetFolder { get { return IsFolder ? new ShellFolder(path) : null; } }
        public bool IsBrowsable { get { return false; } }
        public bool IsFileSystem { get { return !Virtual; } }
        public bool IsFolder { get { return Virtual || Directory.Exists(path); } }
        /// <summary>
        /// Always false here, whereas the Shell reports true for shortcut (.lnk) files.
        /// </summary>
        public bool IsLink { get { return false; } }

        public DateTime ModifyDate
        {
            get { return Virtual ? DateTime.MinValue : (IsFolder ? Directory.GetLastWriteTime(path) : File.GetLastWriteTime(path)); }
            // Setting the date throws here, whereas the Shell's FolderItem changes the item's
            // modify date.
            set { throw new NotSupportedException(); }
        }

        public string Name
        {
            get
            {
                if (path == null) return "Desktop";
                if (path == ShellDispatchClass.Computer) return "Computer";
                if (path == ShellDispatchClass.Network) return "Network";
                string name = System.IO.Path.GetFileName(path.TrimEnd('/', '\\'));
                return name.Length == 0 ? path : name;
            }
            // Setting Name throws here, whereas the Shell's FolderItem renames the item.
            set { throw new NotSupportedException(); }
        }

        public object Parent { get { return new ShellFolder(path).ParentFolder; } }
        public string Path { get { return path ?? ShellDispatchClass.DesktopPath; } }
        public int Size { get { return IsFolder ? 0 : (int)new FileInfo(path).Length; } }

        public string Type
        {
            get
            {
                if (IsFolder) return "File Folder";
                string ext = System.IO.Path.GetExtension(path);
                // The Shell gives the registered description of the file type. Here the type is
                // the extension in capitals plus " File", so a.txt gives "TXT File" and a name
                // without an extension gives "File".
                return ext.Length > 1 ? ext.Substring(1).ToUpperInvariant() + " File" : "File";
            }
        }

        public object Application { get { return null; } }
        public object GetLink { get { return null; } }
        public object ExtendedProperty(string bstrPropName) { throw new NotSupportedException(); }
        public void InvokeVerb(object vVerb) { throw new NotSupportedException(); }
        public void InvokeVerbEx(object vVerb, object vArgs) { throw new NotSupportedException(); }
        public IShellItemVerbs Verbs() { throw new NotSupportedException(); }
    }

    class ShellItems : IShellItems
    {
        readonly List<IShellItem> items;

        public ShellItems(List<IShellItem> items) { this.items = items; }

        public int Count { get { return items.Count; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public IShellItem Item(object index) { return items[Convert.ToInt32(index)]; }
        public object Application { get { return null; } }
        public object Parent { get { return null; } }
    }
}
