/*
 * Presents a Windows CE device, reached through the RAPI base class, as a file service whose
 * folder and file items call back into the service. IFileService.Connect starts a background
 * thread that polls for a device, connects to it and raises StatusChanged. Until then Status reads
 * Disconnected and SystemRoot is null. Folder items list, create and check entries through their
 * API member, and report new entries through the service's Fire methods, which raise its item
 * events. Device files are opened as raw handles by CreateDeviceFile and read or written through a
 * CeFileStream, which owns and closes the handle.
 */
using System;
using System.IO;
using System.Threading;
using SystemEditor.FileService;

namespace SystemEditor.ActiveSync
{
    /// <summary>
    /// The Windows CE device as the sidebar's "ActiveSync" file service, over RAPI. The service
    /// connects in the background once a device is there and then reports Connected.
    /// </summary>
    public class CeFileService : RAPI, IFileService
    {
        /// <summary>
        /// Last state set by the polling thread or by Disconnect. Status also requires the base's
        /// Connected, so a device that drops reads as Disconnected without any StatusChanged being
        /// raised.
        /// </summary>
        private ServiceStatus _Status = ServiceStatus.Disconnected;
        /// <summary>
        /// The polling thread, kept so that repeated Connect calls while it is still alive start no
        /// second one.
        /// </summary>
        private Thread _Waiting;

        /// <summary>
        /// Raised on the polling thread when connecting and on the caller's thread when
        /// disconnecting, so handlers that touch controls must marshal to the UI thread.
        /// </summary>
        public event ServiceStatusHandler StatusChanged;
        public event FileItemEventHandler ItemRemoved;
        public event FileItemEventHandler ItemCreated;
        public event FileItemEventHandler ItemChanged;

        public string Name { get { return "ActiveSync"; } }
        public string DisplayName { get { return Resources.ActiveSync; } }
        public bool HasAbout { get { return false; } }
        public bool IsInternetFileSystem { get { return false; } }

        public ServiceStatus Status
        {
            get { return Connected ? _Status : ServiceStatus.Disconnected; }
        }

        /// <summary>
        /// Waits on a thread of its own for a device and connects to it; true when connected
        /// already.
        /// </summary>
        bool IFileService.Connect()
        {
            if (Status == ServiceStatus.Connected)
                return true;
            // A thread that has finished, because a device was found, or that never started is
            // replaced; one still polling is left alone.
            if (_Waiting == null || !_Waiting.IsAlive)
            {
                _Waiting = new Thread(WaitForDevice);
                // Background, so a thread still waiting for a device does not keep the process
                // from exiting.
                _Waiting.IsBackground = true;
                _Waiting.Start();
            }
            // False means only that waiting has begun; the caller learns of the connection from
            // StatusChanged.
            return false;
        }

        // Looks for a device once a second, as ActiveSync reports one after the editor is up.
        private void WaitForDevice()
        {
            // Sleeps before the first check, so even a device already present is connected about a
            // second later. The loop has no other exit, so the thread lives until a device appears
            // or the process ends.
            do
                Thread.Sleep(1000);
            while (!DevicePresent);
            // An explicit interface implementation cannot be called by its simple name, so this
            // calls the RAPI base's Connect rather than recursing into IFileService.Connect.
            Connect();
            _Status = ServiceStatus.Connected;
            if (StatusChanged != null)
                StatusChanged(this, new ServiceStatusArgs(ServiceStatus.Connected));
        }

        void IFileService.Disconnect()
        {
            // This is the base's Disconnect; the event is raised whether or not a device was
            // connected.
            Disconnect();
            _Status = ServiceStatus.Disconnected;
            if (StatusChanged != null)
                StatusChanged(this, new ServiceStatusArgs(ServiceStatus.Disconnected));
        }

        public void About()
        {
        }

        public IFolderItem SystemRoot
        {
            get
            {
                // A new root item is made on each call, and null is returned while not connected.
                // The root's path is the single directory separator character, with size 0, no
                // time, and list, read and write rights.
                if (Status != ServiceStatus.Connected)
                    return null;
                CeFolderItem root = new CeFolderItem(this, null, Path.DirectorySeparatorChar.ToString(), 0, DateTime.MinValue,
                    (int)(AttributeType.DIRECTORY | AttributeType.TEMPORARY), AccessRight.List | AccessRight.Read | AccessRight.Write);
                // Shown under the service's display name rather than its separator path.
                root.SetDisplayName(Resources.ActiveSync);
                return root;
            }
        }

        /// <summary>
        /// The device's folder of test results.
        /// </summary>
        public string GetTestResultFolder()
        {
            // Where the separator is a backslash, this yields \Test Results.
            return Path.Combine(Path.DirectorySeparatorChar.ToString(), "Test Results");
        }

        /// <summary>
        /// Passes the arguments straight to CeCreateFile and returns its raw handle. Wrapping that
        /// handle in a CeFileStream hands its ownership to the stream, which closes it on Dispose.
        /// </summary>
        public IntPtr CreateDeviceFile(string fileName, uint desiredAccess, int shareMode, int securityAttributes,
            short creationDisposition, int flagsAndAttributes, int templateFile)
        {
            return CeCreateFile(fileName, desiredAccess, shareMode, securityAttributes, creationDisposition, flagsAndAttributes, templateFile);
        }

        /// <summary>
        /// Lets items raise the service's events; each Fire method does nothing when no handler is
        /// attached.
        /// </summary>
        internal void FireItemRemovedEvent(object sender, IFileItem item)
        {
            if (ItemRemoved != null) ItemRemoved(sender, item);
        }

        internal void FireItemCreatedEvent(object sender, IFileItem item)
        {
            if (ItemCreated != null) ItemCreated(sender, item);
        }

        internal void FireItemChangedEvent(object sender, IFileItem item)
        {
            if (ItemChanged != null) ItemChanged(sender, item);
        }
    }

    /// <summary>
    /// File attributes of a device file.
    /// </summary>
    [Flags]
    public enum AttributeType
    {
        /// <summary>
        /// The bit EnumItems tests to tell folders from files; the values match the Win32 file
        /// attribute bits.
        /// </summary>
        DIRECTORY = 0x10,
        NORMAL = 0x80,
        TEMPORARY = 0x100
    }

    /// <summary>
    /// A folder on the device.
    /// </summary>
    public class CeFolderItem : CeFileItem, IFolderItem
    {
        internal CeFolderItem(CeFileService serv, IFolderItem parent, string p, long s, DateTime t, int a)
            : base(serv, parent, p, s, t, a)
        {
        }

        internal CeFolderItem(CeFileService serv, IFolderItem parent, string p, long s, DateTime t, int a, AccessRight r)
            : base(serv, parent, p, s, t, a, r)
        {
        }

        public bool Exists(string name)
        {
            return API.DeviceFileExists(System.IO.Path.Combine(Path, name));
        }

        public IFolderItem CreateFolder(string name)
        {
            // Any exception, from the device call or elsewhere, yields null and raises no
            // ItemCreated event.
            try
            {
                string path = System.IO.Path.Combine(Path, name);
                API.CreateDeviceDirectory(path);
                // The new folder is described locally, with size 0 and the host's current time,
                // not with values read back from the device.
                CeFolderItem folder = new CeFolderItem(Service, this, path, 0, DateTime.Now, (int)AttributeType.DIRECTORY);
                Service.FireItemCreatedEvent(this, folder);
                return folder;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// A new file item; the file itself is made when it is opened for writing.
        /// </summary>
        public IFileItem CreateFile(string name)
        {
            // Only an item is made here and nothing is written to the device yet, though
            // ItemCreated is raised at once.
            CeFileItem file = new CeFileItem(Service, this, System.IO.Path.Combine(Path, name), 0, DateTime.Now, (int)AttributeType.NORMAL);
            Service.FireItemCreatedEvent(this, file);
            return file;
        }

        /// <summary>
        /// The folder's entries, folders first, without "." and "..".
        /// </summary>
        public FileItems EnumItems()
        {
            FileItems items = new FileItems();
            // Count of folders placed so far, which is also the index where the next folder goes.
            int folders = 0;
            // The *.* pattern returns every entry, including the . and .. entries skipped below.
            foreach (FileInformation info in API.EnumFiles(System.IO.Path.Combine(Path, "*.*")))
            {
                if (info.FileName == "." || info.FileName == "..")
                    continue;
                string path = System.IO.Path.Combine(Path, info.FileName);
                // Folders are inserted after the earlier folders and files are appended, so both
                // keep device order. For example, fileA, dir1, fileB, dir2 gives dir1, dir2,
                // fileA, fileB. Folders get size 0.
                if ((info.FileAttributes & (int)AttributeType.DIRECTORY) != 0)
                    items.Insert(folders++, new CeFolderItem(Service, this, path, 0, info.LastWriteTime, info.FileAttributes));
                else
                    items.Add(new CeFileItem(Service, this, path, info.FileSize, info.LastWriteTime, info.FileAttributes));
            }
            return items;
        }

        public bool CopyHere(FileItems items)
        {
            // The whole set is refused when FileOperation says these items cannot go to this
            // folder; MoveHere uses the same check.
            if (!FileOperation.CanCopyItemsTo(items, this))
                return false;
            new FileOperation(FileOperation.CopyFiles).Show(Operations.Copy, items, this);
            // True once the copy has been handed to FileOperation.Show.
            return true;
        }

        public bool MoveHere(FileItems items)
        {
            if (!FileOperation.CanCopyItemsTo(items, this))
                return false;
            new FileOperation(FileOperation.MoveFiles).Show(Operations.Move, items, this);
            return true;
        }
    }

    /// <summary>
    /// A device file opened through its handle.
    /// </summary>
    public class CeFileStream : Stream
    {
        /// <summary>
        /// Raw device handle owned by this stream; set to zero once disposed.
        /// </summary>
        private IntPtr _Handle;

        public CeFileStream(IntPtr handle)
        {
            _Handle = handle;
        }

        public override bool CanRead { get { return true; } }
        /// <summary>
        /// There is no seeking, length or position; reads and writes go on from the handle's
        /// current file position.
        /// </summary>
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return true; } }
        public override long Length { get { throw new NotSupportedException(); } }
        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            // When offset is 0, the device writes straight into the caller's array. Otherwise it
            // writes into a temporary array of count bytes, and only the bytes read are copied to
            // buffer at offset. For example, offset 10, count 100 and 40 bytes read put those 40
            // bytes at buffer[10] through buffer[49].
            byte[] part = offset == 0 ? buffer : new byte[count];
            int read;
            if (!RAPI.CeReadFile(_Handle, part, count, out read))
                throw new IOException("The device file cannot be read.");
            if (part != buffer)
                Array.Copy(part, 0, buffer, offset, read);
            // A count of 0 tells Stream callers that the end has been reached.
            return read;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            byte[] part = buffer;
            // The device call takes an array from its start, so a slice at a non-zero offset is
            // first copied into its own array.
            if (offset != 0)
            {
                part = new byte[count];
                Array.Copy(buffer, offset, part, 0, count);
            }
            int written;
            // A short write counts as a failure, just as a failed call does.
            if (!RAPI.CeWriteFile(_Handle, part, count, out written) || written != count)
                throw new IOException("The device file cannot be written.");
        }

        /// <summary>
        /// Nothing is buffered here, so there is nothing to flush.
        /// </summary>
        public override void Flush()
        {
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        protected override void Dispose(bool disposing)
        {
            // Clearing the handle makes a second Dispose skip the close.
            if (_Handle != IntPtr.Zero)
            {
                RAPI.CeCloseHandle(_Handle);
                _Handle = IntPtr.Zero;
            }
            base.Dispose(disposing);
        }
    }
}
