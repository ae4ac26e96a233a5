// Stand-in for the RAPI wrapper library (ActiveSync's remote API to a Windows CE device), which
// cannot be had here; compiled into SystemEditor.ActiveSync with only the members it calls. The
// "device" is the local folder named by the environment value SYSTEMEDITOR_CE_DEVICE: present
// while that folder exists. Device paths are rooted at the folder ("/Test Results/r1.xml").
using System;
using System.Collections.Generic;
using System.IO;

namespace SystemEditor.ActiveSync
{
    public class FileInformation
    {
        public string FileName;
        public int FileAttributes;
        public long FileSize;
        public DateTime LastWriteTime;
    }

    public class FileList : List<FileInformation>
    {
    }

    public class RAPI
    {
        public enum RAPIFileTime
        {
            CreateTime,
            LastAccessTime,
            LastModifiedTime
        }

        const int Directory = 0x10;
        const int Normal = 0x80;

        bool _connected;

        static string DeviceRoot
        {
            get { return Environment.GetEnvironmentVariable("SYSTEMEDITOR_CE_DEVICE"); }
        }

        static bool Present
        {
            get { return !string.IsNullOrEmpty(DeviceRoot) && System.IO.Directory.Exists(DeviceRoot); }
        }

        public bool DevicePresent
        {
            get { return Present; }
        }

        public bool Connected
        {
            get { return _connected && DevicePresent; }
        }

        public void Connect()
        {
            if (!DevicePresent)
                throw new IOException("No device is connected.");
            _connected = true;
        }

        public void Disconnect()
        {
            _connected = false;
        }

        static string Local(string devicePath)
        {
            if (!Present)
                throw new IOException("No device is connected.");
            return Path.Combine(DeviceRoot, devicePath.Replace('\\', '/').TrimStart('/'));
        }

        /// <summary>
        /// The entries matching a "folder/pattern" path, "." and ".." first, as the device lists
        /// them.
        /// </summary>
        public FileList EnumFiles(string fileName)
        {
            string folder = Local(Path.GetDirectoryName(fileName.Replace('\\', '/')) ?? "/");
            FileList list = new FileList();
            list.Add(new FileInformation { FileName = ".", FileAttributes = Directory });
            list.Add(new FileInformation { FileName = "..", FileAttributes = Directory });
            foreach (string entry in System.IO.Directory.GetFileSystemEntries(folder, Path.GetFileName(fileName)))
            {
                bool isFolder = System.IO.Directory.Exists(entry);
                list.Add(new FileInformation
                {
                    FileName = Path.GetFileName(entry),
                    FileAttributes = isFolder ? Directory : Normal,
                    FileSize = isFolder ? 0 : new FileInfo(entry).Length,
                    LastWriteTime = isFolder ? System.IO.Directory.GetLastWriteTime(entry) : File.GetLastWriteTime(entry)
                });
            }
            return list;
        }

        public long GetDeviceFileSize(string fileName)
        {
            return new FileInfo(Local(fileName)).Length;
        }

        public DateTime GetDeviceFileTime(string fileName, RAPIFileTime timeType)
        {
            string local = Local(fileName);
            if (timeType == RAPIFileTime.CreateTime) return File.GetCreationTime(local);
            if (timeType == RAPIFileTime.LastAccessTime) return File.GetLastAccessTime(local);
            return File.GetLastWriteTime(local);
        }

        public int GetDeviceFileAttributes(string fileName)
        {
            string local = Local(fileName);
            if (System.IO.Directory.Exists(local)) return Directory;
            if (File.Exists(local)) return Normal;
            throw new FileNotFoundException(fileName);
        }

        public bool DeviceFileExists(string fileName)
        {
            string local = Local(fileName);
            return File.Exists(local) || System.IO.Directory.Exists(local);
        }

        public void DeleteDeviceFile(string fileName)
        {
            File.Delete(Local(fileName));
        }

        public void MoveDeviceFile(string existingFileName, string newFileName)
        {
            string from = Local(existingFileName), to = Local(newFileName);
            if (System.IO.Directory.Exists(from)) System.IO.Directory.Move(from, to);
            else File.Move(from, to);
        }

        public void CreateDeviceDirectory(string pathName)
        {
            System.IO.Directory.CreateDirectory(Local(pathName));
        }

        public void RemoveDeviceDirectory(string pathName, bool recurse)
        {
            System.IO.Directory.Delete(Local(pathName), recurse);
        }

        #region File handles (CeCreateFile, CeReadFile, CeWriteFile, CeCloseHandle)
        static readonly Dictionary<int, FileStream> Handles = new Dictionary<int, FileStream>();
        static int _next = 1;

        const uint GenericWrite = 0x40000000;
        const short CreateAlways = 2;

        /// <summary>
        /// Opens a device file; a handle of -1 when it cannot be opened.
        /// </summary>
        public static IntPtr CeCreateFile(string fileName, uint desiredAccess, int shareMode, int securityAttributes,
            short creationDisposition, int flagsAndAttributes, int templateFile)
        {
            try
            {
                // Only CREATE_ALWAYS (2) creates or truncates; any other disposition opens an
                // existing file. OPEN_ALWAYS or CREATE_NEW therefore act unlike CeCreateFile on
                // the device. An access mask holding GENERIC_WRITE opens the file for writing
                // only, even with GENERIC_READ also set, whereas CeCreateFile grants both. The
                // share mode, attributes and template are ignored.
                FileStream stream = new FileStream(Local(fileName),
                    creationDisposition == CreateAlways ? FileMode.Create : FileMode.Open,
                    (desiredAccess & GenericWrite) != 0 ? FileAccess.Write : FileAccess.Read);
                lock (Handles)
                {
                    Handles[_next] = stream;
                    return new IntPtr(_next++);
                }
            }
            catch (IOException)
            {
                return new IntPtr(-1);
            }
            catch (UnauthorizedAccessException)
            {
                return new IntPtr(-1);
            }
        }

        static FileStream Stream(IntPtr handle)
        {
            lock (Handles)
                return Handles[handle.ToInt32()];
        }

        public static bool CeReadFile(IntPtr handle, byte[] buffer, int count, out int read)
        {
            // An unknown handle or a read error throws here, whereas CeReadFile returns false. A
            // true result with read at 0 still marks the end of the file, as on the device.
            read = Stream(handle).Read(buffer, 0, count);
            return true;
        }

        public static bool CeWriteFile(IntPtr handle, byte[] buffer, int count, out int written)
        {
            Stream(handle).Write(buffer, 0, count);
            // A failed write throws here, whereas CeWriteFile returns false.
            written = count;
            return true;
        }

        public static bool CeCloseHandle(IntPtr handle)
        {
            FileStream stream;
            lock (Handles)
            {
                if (!Handles.TryGetValue(handle.ToInt32(), out stream))
                    return false;
                Handles.Remove(handle.ToInt32());
            }
            stream.Close();
            return true;
        }
        #endregion
    }
}
