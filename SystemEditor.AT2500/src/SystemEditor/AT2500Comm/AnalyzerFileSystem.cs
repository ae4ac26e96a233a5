/*
 * Exposes an analyzer's files to a file browser over one MessageSocket session. DrarorenFileSystem
 * owns the socket and serializes every exchange under _Lock, while DrarorenFolderItem lists
 * through List and builds items, and DrarorenFileItem reads through Download and writes through an
 * UploadStream that uploads when disposed. An IOException during a request closes the session and
 * reports Disconnected. Status, error and connect events go to the UI thread through a hidden
 * control when the service was built on a message-loop thread, and run inline otherwise. Items
 * work only after Connect; before it, requests throw IOException.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using SystemEditor.AT2500Comm.RalroroProtocol;
using SystemEditor.FileService;

namespace SystemEditor.AT2500Comm
{
    /// <summary>
    /// Carries an exception from ReportError to ErrorOccurred listeners.
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
        public Exception Error;

        public ErrorEventArgs(Exception error)
        {
            Error = error;
        }
    }

    /// <summary>
    /// The explorer's diagnostics log: the file service's own log, which writes nowhere.
    /// </summary>
    public static class SystemEditorLog
    {
        public static void Write(string text)
        {
            SystemImages.Write(text);
        }
    }

    /// <summary>
    /// The analyzer's files over its TCP protocol: one session at a time, one request at a time.
    /// </summary>
    public class DrarorenFileSystem : IFileService
    {
        /// <summary>
        /// Upload chunk size: 10000 bytes go as 4096, 4096 and 1808, three blocks.
        /// </summary>
        public const int BlockSize = 4096;
        public const int Timeout = 5000;

        private MessageSocket _Socket;
        private ServiceStatus _Status = ServiceStatus.Disconnected;
        /// <summary>
        /// Monitor locks are reentrant, so Download, Upload and Reboot can hold this across several
        /// Request calls and keep a whole transfer's messages together with no other request in
        /// between.
        /// </summary>
        private readonly object _Lock = new object();
        /// <summary>
        /// Created only when the constructing thread runs a message loop; Post marshals through it.
        /// </summary>
        private Control _UiCtrl;

        public string ServerAddress;
        public int ServerPort;

        public event EventHandler ConnectCompleted;
        public event ServiceStatusHandler StatusChanged;
        public event ErrorEventHandler ErrorOccurred;
        public event FileItemEventHandler ItemRemoved;
        public event FileItemEventHandler ItemCreated;
        public event FileItemEventHandler ItemChanged;

        public DrarorenFileSystem()
        {
            if (Application.MessageLoop)
            {
                _UiCtrl = new Control();
                _UiCtrl.CreateControl();
            }
        }

        public string Name { get { return "AT2500"; } }
        public string DisplayName { get { return "AT2500 " + ServerAddress; } }
        public bool HasAbout { get { return false; } }
        public bool IsInternetFileSystem { get { return false; } }
        public ServiceStatus Status { get { return _Status; } }

        public IFolderItem SystemRoot
        {
            get
            {
                if (_Status != ServiceStatus.Connected)
                    return null;
                // The root has a null parent, which DrarorenFolderItem.Permission uses to tell it
                // apart; there is no root while disconnected.
                return new DrarorenFolderItem(this, null, Path.DirectorySeparatorChar.ToString(), 0, DateTime.MinValue);
            }
        }

        public void About()
        {
        }

        /// <summary>
        /// Connects and logs on in the background; StatusChanged tells a success, and
        /// ConnectCompleted comes either way.
        /// </summary>
        public void ConnectAsync()
        {
            Thread thread = new Thread(delegate()
            {
                try
                {
                    // Connect already reports failure by returning false; any exception is dropped
                    // so ConnectCompleted still follows.
                    Connect();
                }
                catch (Exception)
                {
                }
                Post(delegate { if (ConnectCompleted != null) ConnectCompleted(this, EventArgs.Empty); });
            });
            thread.IsBackground = true;
            thread.Start();
        }

        public bool Connect()
        {
            lock (_Lock)
            {
                // Already connected: true, with no StatusChanged.
                if (_Status == ServiceStatus.Connected)
                    return true;
                try
                {
                    _Socket = new MessageSocket(ServerAddress, ServerPort, Timeout);
                    _Socket.Send(new LogonMessage());
                    // Any reply other than AckMessage counts as a refused logon.
                    if (!(_Socket.Receive() is AckMessage))
                        throw new ProtocolException();
                }
                catch (Exception)
                {
                    // Disposes the half-open socket and leaves Disconnected; a failed attempt
                    // raises no StatusChanged.
                    Close();
                    return false;
                }
                _Status = ServiceStatus.Connected;
            }
            // Raised after the lock is released, so handlers run without holding it.
            RaiseStatus();
            return true;
        }

        public void Disconnect()
        {
            lock (_Lock)
            {
                // Not connected: nothing is sent and no event is raised.
                if (_Socket == null)
                    return;
                try
                {
                    // Best effort; the socket is closed whether or not the logoff goes out.
                    _Socket.Send(new LogoffMessage());
                }
                catch (Exception)
                {
                }
                Close();
            }
            RaiseStatus();
        }

        private void Close()
        {
            if (_Socket != null)
                _Socket.Dispose();
            _Socket = null;
            _Status = ServiceStatus.Disconnected;
        }

        private void RaiseStatus()
        {
            // Taken now so the posted handler reports this change even if the status moves on
            // before it runs.
            ServiceStatus status = _Status;
            Post(delegate { if (StatusChanged != null) StatusChanged(this, new ServiceStatusArgs(status)); });
        }

        private void Post(MethodInvoker call)
        {
            // BeginInvoke queues the call and returns at once; without a control the handlers run
            // on the calling thread, which inside Request still holds _Lock.
            if (_UiCtrl != null && _UiCtrl.IsHandleCreated)
                _UiCtrl.BeginInvoke(call);
            else
                call();
        }

        /// <summary>
        /// Sends a request and returns the answer; a lost connection ends the session.
        /// </summary>
        private DrarorenMessage Request(DrarorenMessage request)
        {
            lock (_Lock)
            {
                if (_Socket == null)
                    throw new IOException("The analyzer is not connected.");
                try
                {
                    _Socket.Send(request);
                    return _Socket.Receive();
                }
                catch (IOException)
                {
                    Close();
                    RaiseStatus();
                    throw;
                }
            }
        }

        private void Expect(DrarorenMessage answer)
        {
            GeneralCommand general = answer as GeneralCommand;
            // A refusal is a NackMessage or a GeneralCommand with a nonzero Status; replies of any
            // other type pass.
            if (answer is NackMessage || (general != null && general.Status != 0))
                throw new IOException("The analyzer refused the request.");
        }

        internal GetNodeNamesResponse List(string folder)
        {
            DrarorenMessage answer = Request(new GetNodeNamesRequest(folder));
            Expect(answer);
            // A reply of another type throws InvalidCastException here.
            return (GetNodeNamesResponse)answer;
        }

        internal byte[] Download(string path)
        {
            lock (_Lock)
            {
                // The lock covers the init request, the raw block reads and the close request, so
                // no other exchange can take the incoming blocks.
                InitFileTransferResponse init = (InitFileTransferResponse)Checked(Request(new InitDownloadFileRequest(path)));
                MemoryStream data = new MemoryStream();
                uint blocks = 0;
                // Reads blocks without a request for each until the announced length is reached,
                // counting them for the close message; a zero-length file reads none. These reads
                // bypass Request, so an IOException here does not close the session.
                while (data.Length < init.FileLength)
                {
                    FileTransferMessage block = (FileTransferMessage)_Socket.Receive();
                    data.Write(block.BlockData, 0, block.BlockSize);
                    blocks++;
                }
                Checked(Request(new CloseFileTransferMessage((uint)data.Length, blocks)));
                return data.ToArray();
            }
        }

        /// <summary>
        /// Sends the file in blocks and checks the analyzer's CRC-32 of it (as ObroTo.Crc32 has
        /// it) against the data's.
        /// </summary>
        internal void Upload(string path, byte[] data)
        {
            lock (_Lock)
            {
                Checked(Request(new InitUploadFileRequest(path, data.Length)));
                uint blocks = 0;
                for (int position = 0; position < data.Length; position += BlockSize)
                {
                    FileTransferMessage block = new FileTransferMessage();
                    // The byte cast wraps, so block 256 is numbered 0 again; BlockPosition still
                    // carries the absolute offset.
                    block.SequenceNum = (byte)blocks++;
                    block.BlockPosition = (uint)position;
                    // Last block is the remainder: for 10000 bytes the positions are 0, 4096 and
                    // 8192 with sizes 4096, 4096 and 1808.
                    block.BlockSize = (ushort)Math.Min(BlockSize, data.Length - position);
                    block.BlockData = new byte[block.BlockSize];
                    Array.Copy(data, position, block.BlockData, 0, block.BlockSize);
                    // Unlike Download, each block is its own request and its answer is checked
                    // before the next is sent.
                    Checked(Request(block));
                }
                CloseFileTransferMessage close = (CloseFileTransferMessage)Checked(Request(new CloseFileTransferMessage((uint)data.Length, blocks)));
                GetFileCrc32Response crc = (GetFileCrc32Response)Checked(Request(new GetFileCrc32Reuqest(path)));
                // The analyzer's count of received bytes, its stored length and its CRC must all
                // match the local data.
                if (close.TransferedBytes != data.Length || crc.FileLength != data.Length || crc.Crc32Value != ObroTo.Crc32.Compute(data))
                {
                    // A damaged file is not left on the analyzer (a firmware upgrade then does not
                    // restart it).
                    Delete(path);
                    throw new IOException("The file arrived damaged on the analyzer.");
                }
            }
        }

        /// <summary>
        /// Lets a caller check a reply and cast it in one expression.
        /// </summary>
        private DrarorenMessage Checked(DrarorenMessage answer)
        {
            Expect(answer);
            return answer;
        }

        internal void Delete(string path)
        {
            Expect(Request(new DeleteFilesReuqest(new string[] { path })));
        }

        internal void Rename(string path, string newPath)
        {
            Expect(Request(new RenameFileReuqest(path, newPath)));
        }

        /// <summary>
        /// Restarts the analyzer; it drops the connection.
        /// </summary>
        public void Reboot()
        {
            lock (_Lock)
            {
                try
                {
                    Expect(Request(new RebootRequest(RebootTypes.RebootSystem)));
                }
                finally
                {
                    // Closes whether the reboot was accepted, refused or failed; a lost connection
                    // has already been closed and reported by Request, so listeners then get
                    // Disconnected twice.
                    Close();
                }
            }
            RaiseStatus();
        }

        public string FirmwareVersion
        {
            // Each read is a round trip; it throws when disconnected or refused.
            get { return ((TextResponse)Checked(Request(new GeneralCommand(GeneralMessageTypes.FirmwareVersion)))).Text; }
        }

        // The sender is the folder of a new item, else the item itself, as the file browser
        // expects.
        internal void Fire(FileItemEventHandler handler, object sender, IFileItem item)
        {
            if (handler != null)
                handler(sender, item);
        }

        internal void FireRemoved(IFileItem item) { Fire(ItemRemoved, item, item); }
        internal void FireCreated(IFolderItem folder, IFileItem item) { Fire(ItemCreated, folder, item); }
        internal void FireChanged(IFileItem item) { Fire(ItemChanged, item, item); }

        internal void ReportError(Exception error)
        {
            // Lets UploadStream, whose Dispose has no caller to return a failure to, report upload
            // errors.
            Post(delegate { if (ErrorOccurred != null) ErrorOccurred(this, new ErrorEventArgs(error)); });
        }
    }

    /// <summary>
    /// A file on the analyzer.
    /// </summary>
    public class DrarorenFileItem : IFileItem
    {
        protected DrarorenFileSystem _Service;
        protected IFolderItem _Parent;
        protected string _Path;
        protected long _Size;
        protected DateTime _Time;

        internal DrarorenFileItem(DrarorenFileSystem service, IFolderItem parent, string path, long size, DateTime time)
        {
            _Service = service;
            _Parent = parent;
            _Path = path;
            _Size = size;
            _Time = time;
        }

        public IFileService Service { get { return _Service; } }
        /// <summary>
        /// The root shows the server address instead of a file name.
        /// </summary>
        public virtual string Name { get { return Path == System.IO.Path.DirectorySeparatorChar.ToString() ? _Service.ServerAddress : System.IO.Path.GetFileName(_Path); } }
        public string Path { get { return _Path; } }
        public virtual AccessRight Permission { get { return AccessRight.All; } }
        public long Size { get { return _Size; } }
        /// <summary>
        /// A path "a.cfg" gives "CFG File"; a path with no extension gives " File".
        /// </summary>
        public string Type { get { return IsFolder ? "File Folder" : System.IO.Path.GetExtension(_Path).TrimStart('.').ToUpper() + " File"; } }
        public DateTime ModifyDate { get { return _Time; } }
        public int Icon { get { return IsFolder ? SystemImages.GetDefaultFolderImageIndex(false, false) : SystemImages.GetExtentionImageIndex(System.IO.Path.GetExtension(_Path)); } }
        public int OpenedIcon { get { return IsFolder ? SystemImages.GetDefaultFolderImageIndex(true, false) : Icon; } }
        public int LargeIcon { get { return Icon; } }
        public IFolderItem Parent { get { return _Parent; } }
        public virtual bool IsFolder { get { return false; } }
        public virtual bool HasChild { get { return false; } }
        public object Tag { get; set; }

        /// <summary>
        /// Reading gives the file's content; what is written is sent when the stream closes.
        /// </summary>
        public Stream Open(AccessMode mode)
        {
            // Writing starts from an empty buffer, not from the current content; reading downloads
            // the whole file into a read-only MemoryStream at once.
            if (mode == AccessMode.Write)
                return new UploadStream(this);
            return new MemoryStream(_Service.Download(_Path), false);
        }

        public bool Delete()
        {
            try
            {
                _Service.Delete(_Path);
                _Service.FireRemoved(this);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool Rename(string newname)
        {
            // Names with separators, a drive colon or wildcards are refused, so a rename stays in
            // the same folder.
            if (newname.IndexOfAny(new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }) >= 0)
                return false;
            try
            {
                string newPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(_Path), newname);
                _Service.Rename(_Path, newPath);
                // The local path changes only after the analyzer accepts the rename.
                _Path = newPath;
                _Service.FireChanged(this);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Update()
        {
        }

        private class UploadStream : MemoryStream
        {
            private DrarorenFileItem _Item;

            public UploadStream(DrarorenFileItem item)
            {
                _Item = item;
            }

            protected override void Dispose(bool disposing)
            {
                // Cleared first, so a second Dispose uploads nothing again.
                if (_Item != null)
                {
                    DrarorenFileItem item = _Item;
                    _Item = null;
                    try
                    {
                        // Size and time are updated only after a successful upload; a failure is
                        // sent to ErrorOccurred, not thrown.
                        item._Service.Upload(item._Path, ToArray());
                        item._Size = Length;
                        item._Time = DateTime.Now;
                    }
                    catch (Exception error)
                    {
                        item._Service.ReportError(error);
                    }
                }
                base.Dispose(disposing);
            }
        }
    }

    /// <summary>
    /// A folder on the analyzer.
    /// </summary>
    public class DrarorenFolderItem : DrarorenFileItem, IWebFolderItem
    {
        internal DrarorenFolderItem(DrarorenFileSystem service, IFolderItem parent, string path, long size, DateTime time)
            : base(service, parent, path, size, time)
        {
        }

        public override bool IsFolder { get { return true; } }

        public override AccessRight Permission
        {
            // The root gets only List, Read and Write; other folders get All.
            get { return _Parent == null ? AccessRight.List | AccessRight.Read | AccessRight.Write : AccessRight.All; }
        }

        public override bool HasChild
        {
            get
            {
                try
                {
                    // Lists the folder on the analyzer on each call; any failure counts as no
                    // children.
                    return EnumItems().Count > 0;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public bool Exists(string name)
        {
            // Also a full listing per call, matched by exact name.
            return EnumItems().Exists(item => item.Name == name);
        }

        public IFolderItem CreateFolder(string name)
        {
            return null;
        }

        public IFileItem CreateFile(string name)
        {
            return UploadFile(name, 0);
        }

        public IFileItem UploadFile(string name, long size)
        {
            // Makes only a local item and fires ItemCreated; nothing reaches the analyzer until
            // content is written through Open(Write) and that stream is disposed.
            DrarorenFileItem file = new DrarorenFileItem(_Service, this, System.IO.Path.Combine(_Path, name), size, DateTime.Now);
            _Service.FireCreated(this, file);
            return file;
        }

        public FileItems EnumItems()
        {
            FileItems items = new FileItems();
            int folders = 0;
            foreach (GetNodeNamesResponse.Node node in _Service.List(_Path).Nodes)
            {
                string path = System.IO.Path.Combine(_Path, node.Name);
                // Folders are inserted at a growing index so they come first, each group in the
                // analyzer's order: nodes f1, a, f2 give f1, f2, a.
                if (node.IsFolder)
                    items.Insert(folders++, new DrarorenFolderItem(_Service, this, path, 0, node.Time));
                else
                    items.Add(new DrarorenFileItem(_Service, this, path, node.Size, node.Time));
            }
            return items;
        }

        public bool CopyHere(FileItems items)
        {
            // Returns true once the operation has been shown, without its outcome.
            if (!FileOperation.CanCopyItemsTo(items, this))
                return false;
            new FileOperation(FileOperation.CopyFiles).Show(Operations.Copy, items, this);
            return true;
        }

        public bool MoveHere(FileItems items)
        {
            // Same check and return as CopyHere, with a move operation.
            if (!FileOperation.CanCopyItemsTo(items, this))
                return false;
            new FileOperation(FileOperation.MoveFiles).Show(Operations.Move, items, this);
            return true;
        }
    }
}
