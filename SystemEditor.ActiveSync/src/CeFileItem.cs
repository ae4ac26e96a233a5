/*
 * Represents one file or folder on the connected device, caching the path, size, time and
 * attribute bits it was built with and answering most properties from those cached values. Device
 * work in HasChild, Open, Delete, Rename and Update goes through the owning CeFileService. After a
 * successful Delete, Rename or Update, the item raises the service's removed or changed event,
 * passing itself as both sender and subject. Type reads the host registry under ClassesRoot to
 * describe the file, and the icon properties ask SystemImages for image indexes. Failed device
 * calls are caught and turned into null, false or no change.
 */
using System;

using SystemEditor.FileService;

using System.IO;
using W32File = System.IO.File;

using Microsoft.Win32;

namespace SystemEditor.ActiveSync
{
    public class CeFileItem : IFileItem
    {
        #region Native Types
        /// <summary>
        /// These match the Win32 CreateFile sharing, disposition, access and flag values; Open
        /// passes the access, disposition and flag ones to the device file call.
        /// </summary>
        protected const int FILE_SHARE_READ = 0x00000001;
        protected const int FILE_SHARE_WRITE = 0x00000002;
        protected const short CREATE_NEW = 1;
        protected const short CREATE_ALWAYS = 2;
        protected const uint GENERIC_WRITE = 0x40000000;
        protected const uint GENERIC_READ = 0x80000000;
        protected const short OPEN_EXISTING = 3;
        protected const int FILE_ATTRIBUTE_NORMAL = 0x00000080;
        protected const int FILE_FLAG_RANDOM_ACCESS = 0x10000000;
        #endregion

        #region Members
        /// <summary>
        /// Every device call and every item event goes through this service; API and the explicit
        /// IFileItem.Service return the same object.
        /// </summary>
        protected CeFileService Service;

        /// <summary>
        /// Display name set through SetDisplayName; while it is null, Name falls back to the last
        /// segment of _path.
        /// </summary>
        protected string _name;
        protected IFolderItem _parent;
        protected string _path;
        protected DateTime _time;
        protected long _size;
        /// <summary>
        /// Device attribute bits: IsFolder tests only the DIRECTORY bit, while the icon properties
        /// compare the whole value against TEMPORARY + DIRECTORY.
        /// </summary>
        protected int _attr;
        /// <summary>
        /// Stays All unless the constructor that takes an AccessRight supplies another value.
        /// </summary>
        protected AccessRight _access = AccessRight.All;

        protected bool _event = false;
        protected object _tag = null;
        #endregion
        #region Construct
        /// <summary>
        /// Sets only the service, so the path stays null and the attributes stay zero, which makes
        /// IsFolder false until the fields are filled.
        /// </summary>
        protected internal CeFileItem(CeFileService serv)
        {
            Service = serv;
        }
        /// <summary>
        /// Stores the given values without asking the device; they stay as given until Update
        /// refreshes them.
        /// </summary>
        internal CeFileItem(CeFileService serv, IFolderItem parent,
            string p, long s, DateTime t, int a)
        {
            Service = serv;
            _path = p;
            _time = t;
            _size = s;
            _attr = a;
            _parent = parent;
            _event = false;
        }
        internal CeFileItem(CeFileService serv, IFolderItem parent,
            string p, long s, DateTime t, int a, AccessRight r)
            : this(serv, parent, p, s, t, a)
        {
            _access = r;
        }
        /// <summary>
        /// Shows a label in place of the path's last segment; passing null brings back the
        /// path-derived name.
        /// </summary>
        internal void SetDisplayName(string value)
        {
            _name = value;
        }
        #endregion
        #region Properties
        protected CeFileService API
        {
            get { return Service; }
        }
        IFileService IFileItem.Service
        {
            get { return Service; }
        }
        /// <summary>
        /// For example, a _path of "\\Temp\\log.txt" with no display name gives "log.txt".
        /// </summary>
        public virtual string Name
        {
            get
            {
                if (_name == null)
                    return System.IO.Path.GetFileName(_path);
                else
                    return _name;
            }
        }
        public string Path
        {
            get { return _path; }
        }
        public AccessRight Permission
        {
            get { return _access; }
        }
        public long Size
        {
            get { return _size; }
        }
        /// <summary>
        /// Folders keep the class name "Directory", so their description is the default value of
        /// HKCR\Directory. Files look up their extension key, whose default value names the class
        /// key that holds the description. An unregistered extension such as ".xyz" yields "XYZ "
        /// followed by the unknown-type text.
        /// </summary>
        public string Type
        {
            get
            {
                string clsid = "Directory";
                string type  = Resources.UnknownFileType;
                // the type of file or file folder
                if ((_attr & (int)AttributeType.DIRECTORY) != (int)AttributeType.DIRECTORY)
                {
                    string ext = System.IO.Path.GetExtension(Path);
                    RegistryKey ext_key = Registry.ClassesRoot.OpenSubKey(ext);
                    if (ext_key != null)
                        clsid = (String)ext_key.GetValue(null);
                    else
                    {
                        if (ext != string.Empty)
                        {
                            // Clearing the class name skips the second lookup, so the
                            // extension-based label is returned unchanged.
                            clsid = null;
                            type = string.Format("{0} {1}", ext.TrimStart('.').ToUpper(), type);
                        }
                    }
                }
                // the desc of file type of a folder;

                if (!String.IsNullOrEmpty(clsid))
                {
                    // A missing class key, or one with no default value, falls back to the
                    // unknown-type text; a null class name from the extension key skips this block
                    // entirely.
                    RegistryKey type_key = Registry.ClassesRoot.OpenSubKey(clsid);
                    type = (type_key != null) ? (string)type_key.GetValue(null) : null;
                    if (type == null)
                    {
                        type = Resources.UnknownFileType;
                    }
                }
                return type;
            }
        }
        public DateTime ModifyDate
        {
            get
            {
                return _time;
            }
        }
        public int Icon
        {
            get
            {
                // Only the exact value TEMPORARY + DIRECTORY gets the My Computer image; a folder
                // with any other bits set gets the default closed-folder image, and a file gets an
                // image chosen by its extension.
                if (IsFolder)
                {
                    if (_attr == (int)AttributeType.TEMPORARY + (int)AttributeType.DIRECTORY)
                        return SystemImages.GetImageIndex(SpecialFolder.MyComputer);
                    else
                        return SystemImages.GetDefaultFolderImageIndex(false, false);
                }
                else
                {
                    string ext = System.IO.Path.GetExtension(_path);
                    return SystemImages.GetExtentionImageIndex(ext);
                }
            }

        }
        public int OpenedIcon
        {
            get
            {
                // Same choice as Icon, except the default folder image is requested in its opened
                // state.
                if (IsFolder)
                {
                    if (_attr == (int)AttributeType.TEMPORARY + (int)AttributeType.DIRECTORY)
                        return SystemImages.GetImageIndex(SpecialFolder.MyComputer);
                    else
                        return SystemImages.GetDefaultFolderImageIndex(true, false);
                }
                else
                {
                    string ext = System.IO.Path.GetExtension(_path);
                    return SystemImages.GetExtentionImageIndex(ext);
                }
            }
        }
        public int LargeIcon
        {
            get
            {
                // Same choice as Icon, but requests the large-size images.
                if (IsFolder)
                {
                    if (_attr == (int)AttributeType.TEMPORARY + (int)AttributeType.DIRECTORY)
                        return SystemImages.GetImageIndex(SpecialFolder.MyComputer, false, true);
                    else
                        return SystemImages.GetDefaultFolderImageIndex(false, true);
                }
                else
                {
                    string ext = System.IO.Path.GetExtension(_path);
                    return SystemImages.GetExtentionImageIndex(ext, true);
                }
            }
        }

        public IFolderItem Parent
        {
            get { return _parent; }
        }
        public bool IsFolder
        {
            get { return (_attr & (int)AttributeType.DIRECTORY) == (int)AttributeType.DIRECTORY; }
        }
        public virtual bool HasChild
        {
            get
            {
                // The listing of Path\*.* is taken to include "." and "..", so a count of two
                // means an empty folder. Files, and any exception such as a dropped connection,
                // give false.
                try
                {
                    if (IsFolder)
                    {
                        FileList files = API.EnumFiles(System.IO.Path.Combine(Path, "*.*"));
                        return (files.Count > 2); // Remove "." && ".."
                    }
                }
                catch (System.Exception)
                {
                    return false;
                }
                return false;
            }
        }
        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Read opens an existing file; Write creates the file or truncates an existing one. Any
        /// other mode keeps the read defaults, and share mode 0 asks for exclusive access.
        /// </summary>
        public Stream Open(AccessMode mode)
        {
            CeFileStream file = null;
            IntPtr handle = IntPtr.Zero;
            uint acc = GENERIC_READ;
            short creat = OPEN_EXISTING;
            if (AccessMode.Read == mode)
            {
                acc = GENERIC_READ;
                creat = OPEN_EXISTING;
            }
            else if (AccessMode.Write == mode)
            {
                acc = GENERIC_WRITE;
                creat = CREATE_ALWAYS;
            }
            try
            {
                handle = API.CreateDeviceFile(Path, acc, 0, 0, creat, FILE_ATTRIBUTE_NORMAL, FILE_FLAG_RANDOM_ACCESS);
                // A handle of -1 is the Win32 invalid-handle value, and in that case no stream is
                // made. Argument, IO and access exceptions also return null, so callers must check
                // for null; other exceptions propagate.
                if ((int)handle != -1)
                    file = new CeFileStream(handle);
            }
            catch (System.ArgumentException)
            {
            }
            catch (System.IO.IOException)
            {
            }
            catch (System.UnauthorizedAccessException)
            {
            }
            return file;
        }
        public bool Delete()
        {
            bool ret = true;
            try
            {
                // Folders are removed with the recursive flag set. The removed event fires only if
                // the removal did not throw, and any exception makes the result false.
                if (IsFolder)
                    API.RemoveDeviceDirectory(Path, true);
                else
                    API.DeleteDeviceFile(Path);
                Service.FireItemRemovedEvent(this, this);
            }
            catch (System.Exception)
            {
                ret = false;
            }
            return ret;
        }
        public bool Rename(string newname)
        {
            // Names holding path separators or reserved characters are refused before the device
            // is touched.
            char[] spc = new char[] { '\\', '/', '>', '<', '|', '\"', '?', '*', ':' };
            if (newname.IndexOfAny(spc) != -1)
                return false;
            try
            {
                // The new path stays in the same directory, so "\\Temp\\a.txt" renamed to "b.txt"
                // becomes "\\Temp\\b.txt".
                string newpath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Path), newname);
                if (!IsFolder)
                    API.MoveDeviceFile(Path, newpath);
                else
                    API.MoveDeviceFile(Path, newpath);
                // _path changes only after the move succeeds, so a failed rename leaves the item
                // on its old path. A display name set through SetDisplayName is not changed here.
                _path = newpath;
                Service.FireItemChangedEvent(this, this);
            }
            catch (System.Exception)
            {
                return false;
            }
            return true;
        }
        public void Update()
        {
            // Size and time are refreshed only for files, while attributes are refreshed for both
            // files and folders. If a call fails partway, the fields already refreshed keep their
            // new values and no event is raised.
            try
            {
                if (!IsFolder)
                {
                    _size = API.GetDeviceFileSize(_path);
                    _time = API.GetDeviceFileTime(_path, RAPI.RAPIFileTime.LastModifiedTime);
                }
                _attr = (int)API.GetDeviceFileAttributes(_path);
                Service.FireItemChangedEvent(this, this);
            }
            catch (System.Exception)
            {
                // do nothing
                // we need aware of cableling disconnect state
            }
        }
        #endregion
    }
}
