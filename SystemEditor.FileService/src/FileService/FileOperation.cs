using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using SystemEditor.Controls;

namespace SystemEditor.FileService
{
    public class FileOperation : Dialog, IOperationIndicator
    {
        private OperationHandler _Handler;
        private Operations _Operation = Operations.Copy;

        private bool _Finished;
        private EventHandler _Completed;
        public event EventHandler Completed
        {
            add { lock (this) _Completed += value; }
            remove { lock (this) _Completed -= value; }
        }

        private int _lastTimmingTickCount;
        private int _lastTickCount;
        private long _lastTickTransferred;
        private float _lastTransferRate;
        private string _lastRemainedTime = string.Empty;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar Progress;
        private System.Windows.Forms.Button Cancel;
        private System.Windows.Forms.Label Status;
        private SystemEditor.Controls.AnimateControl MovieCtrl;
        private System.ComponentModel.BackgroundWorker BackWorker;
        private System.Windows.Forms.Timer Timer;
        private System.Windows.Forms.Label Remain;
        private System.Windows.Forms.Label FileName;

        public FileOperation()
        {
            InitializeComponent();
        }

        public FileOperation(OperationHandler operationHandler)
        {
            InitializeComponent();
            _Handler = operationHandler;
        }

        public FileOperation(OperationHandler operationHandler, EventHandler completeCallback)
        {
            InitializeComponent();
            _Handler = operationHandler;
            _Completed += completeCallback;
        }

        #region Public Properties

        /// <summary>
        /// 获取或设置响应后台文件操作的处理器
        /// </summary>
        public OperationHandler Handler
        {
            get { return _Handler; }
            set { _Handler = value; }
        }

        /// <summary>
        /// 获取当前正在进行的文件操作。
        /// </summary>
        public Operations Operation
        {
            get { return _Operation; }
            set { _Operation = value; }
        }

        /// <summary>
        /// 获取文件操作是否已经停止
        /// </summary>
        public bool CancelPending
        {
            get { return BackWorker.CancellationPending; }
        }

        #endregion

        #region Public Methods

        public void ResetTransferCount()
        {
            _lastTickCount = _lastTimmingTickCount = Environment.TickCount;
            _lastTransferRate = 0;
            _lastRemainedTime = string.Empty;
        }
        public void Show(Operations oper, FileItems items, IFolderItem destFolder)
        {
            _Operation = oper;

            if(oper == Operations.Copy)
            {
                if(destFolder.Service.IsInternetFileSystem)
                    this.Text = Properties.Resources.Uploading;
                else if(items.Count > 0 && items[0].Service.IsInternetFileSystem)
                    this.Text = Properties.Resources.Downloading;
                else
                    this.Text = Properties.Resources.Copying;
            }
            if(oper == Operations.Move)
                this.Text = Properties.Resources.Moving;
            if(oper == Operations.Delete)
                this.Text = Properties.Resources.Deleting;

            Timer.Enabled = true; //GUI visible delays.
            BackWorker.RunWorkerAsync(new object[] { items, destFolder });
        }

        public void ReportProgress(int percent, long finished, long total)
        {
            if(percent > 100)
                percent = 100;

            TransferInfo info = new TransferInfo(finished, total);
            BackWorker.ReportProgress(percent, info);
        }
        public void ReportProgress(int percent)
        {
            if(percent > 100)
                percent = 100;
            BackWorker.ReportProgress(percent, null);
        }

        public void ReportStatus(OperStatus oper)
        {
            switch(oper)
            {
                case OperStatus.PrepareToCopy: ReportStatus(Properties.Resources.PrepareCopyFile); break;
                case OperStatus.PrepareToMove: ReportStatus(Properties.Resources.PrepareMoveFile); break;
                case OperStatus.DeleteingFiles: ReportStatus(Properties.Resources.Deleting); break;
            }
        }
        public void ReportStatus(string status)
        {
            ProcessInfo pinfo = new ProcessInfo();
            pinfo.FileName = null;
            pinfo.Status = status;

            BackWorker.ReportProgress(-1, pinfo);
        }
        public void ReportStatus(string filename, string from, string to)
        {
            ProcessInfo pinfo = new ProcessInfo();
            pinfo.FileName = filename;
            pinfo.Status = string.Format(Properties.Resources.FromToFormat,
                from, to);
            if(string.IsNullOrEmpty(to))
                pinfo.Status = string.Format(Properties.Resources.FromFormat,
                    from);

            BackWorker.ReportProgress(-1, pinfo);
        }

        public MsgBoxResult ReportNotify(string text, string caption, MsgBoxButtons buttons, MsgBoxIcon icon)
        {
            NotifyInfo info = new NotifyInfo(text, caption, buttons, icon);
            ReportNotify(info);
            return info.Result;
        }
        public MsgBoxResult ReportNotify(FileMsgs message, params string[] args)
        {
            NotifyInfo info = GetNotifyInfo(message, args);
            ReportNotify(info);
            return info.Result;
        }

        private void ReportNotify(NotifyInfo info)
        {
            int tickTime = Environment.TickCount;

            Overlapped overlap = new Overlapped();
            overlap.Event = new EventWaitHandle(false, EventResetMode.ManualReset);
            overlap.Data = info;
            try
            {
                BackWorker.ReportProgress(-1, overlap);
                overlap.Event.WaitOne();
                overlap.Event.Close();
            }
            catch(Exception)
            {
            }

            tickTime = Environment.TickCount - tickTime;

            _lastTickCount += tickTime;
            _lastTimmingTickCount += tickTime;
        }

        #endregion

        #region ShowMessageBox
        public static MsgBoxResult ShowMsgBox(FileMsgs message, params string[] args)
        {
            NotifyInfo info = GetNotifyInfo(message, args);
            if(info != null)
                return MsgBox.Show(null, info.Text, info.Caption, info.Buttons, info.Icon);
            return MsgBoxResult.Cancel;
        }
        public static DialogResult ShowMsgBox(string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(message, Properties.Resources.MessageCaption, buttons, icon);
        }
        #endregion

        private class Overlapped
        {
            public EventWaitHandle Event;
            public object Data;
        }
        private class ProcessInfo
        {
            public string Status;
            public string FileName;
        }
        private class TransferInfo
        {
            public long finished;
            public long total;
            public TransferInfo(long finished, long total)
            {
                this.finished = finished;
                this.total = total;
            }
        }
        private class NotifyInfo
        {
            public string Text;
            public string Caption;
            public MsgBoxButtons Buttons;
            public MsgBoxIcon Icon;
            public MsgBoxResult Result;

            public NotifyInfo(string text, string caption, MsgBoxButtons buttons, MsgBoxIcon icon)
            {
                Text = text;
                Caption = caption;
                Buttons = buttons;
                Icon = icon;
                Result = MsgBoxResult.Cancel;
            }
        }

        private void OnRunTask(object sender, DoWorkEventArgs e)
        {
            if(Handler == null)
                return;
            object[] args = e.Argument as object[];
            FileItems items = args[0] as FileItems;
            IFolderItem Folder = args[1] as IFolderItem;
            if(items == null || items.Count == 0)
                return;

            Handler(items, Folder, this);
        }
        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if(IsDisposed)
                return;

            int percent = e.ProgressPercentage;

            if(e.UserState is Overlapped)
            {
                ProcessOverlapped(e.UserState as Overlapped);
                return;
            }

            ProcessInfo pinfo = e.UserState as ProcessInfo;
            if(percent > 0 && percent != Progress.Value)
            {
                Progress.Value = percent;
            }
            if(pinfo != null)
            {
                if(pinfo.FileName != null)
                    FileName.Text = pinfo.FileName;
                else
                    FileName.Text = string.Empty;

                if(pinfo.Status != null)
                    Status.Text = pinfo.Status;
                else
                    Status.Text = string.Empty;
            }

            TransferInfo tinfo = e.UserState as TransferInfo;
            if(tinfo != null)
            {
                if(tinfo.finished == 0)
                {
                    ResetTransferCount();
                    return;
                }

                int tickCount = Environment.TickCount;
                int ellapsed = tickCount - _lastTickCount;

                if(ellapsed > 2000)
                {
                    string rate = string.Empty;
                    float transferRate = (tinfo.finished - _lastTickTransferred) * 1000.0f / ellapsed / 1024.0f;
                    if(_lastTransferRate > 0)
                        transferRate = (float)(_lastTransferRate * 0.9 + transferRate * 0.1);
                    _lastTransferRate = transferRate;

                    if(transferRate > 1024)
                        rate = string.Format("{0, 4} MB/s", (transferRate / 1024.0f).ToString("0.0"));
                    else
                        rate = string.Format("{0, 4} KB/s", transferRate.ToString("0.0"));

                    _lastTickTransferred = tinfo.finished;
                    _lastTickCount = tickCount;

                    if(tickCount - _lastTimmingTickCount > 10000)
                    {
                        _lastRemainedTime = GetRemainedTime(
                            transferRate, tinfo.total - tinfo.finished);
                        _lastTimmingTickCount = tickCount;
                    }

                    Remain.Text = string.Format("{0}{1}", rate, _lastRemainedTime);
                }
            }
        }
        private string GetRemainedTime(float transferRate, long remainBytes)
        {
            long seconds = (long)(remainBytes / 1024.0 / transferRate);

            if(seconds <= 5)
                return string.Format(Properties.Resources.RemainedSeconds, 5);
            if(seconds < 60)
            {
                long roundSeconds = (seconds / 5) * 5;
                return string.Format(Properties.Resources.RemainedSeconds, roundSeconds.ToString("0"));
            }
            if(seconds < 3600)
            {
                long minutes = (seconds + 30) / 60;
                return string.Format(Properties.Resources.RemainedMinutes, minutes.ToString("0"));
            }
            return string.Format(Properties.Resources.RemainedHourAndMinutes,
                (seconds / 3600).ToString("0"),
                ((seconds / 60) % 60).ToString("0"));
        }
        private void OnTaskCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _Finished = true;
            if(_Completed != null)
                _Completed(this, e);
            Close();
        }
        private void OnTimerTick(object sender, EventArgs e)
        {
            Timer.Enabled = false;
            if(!_Finished && !Visible)
            {
                TopMost = true;
                Show();
            }
        }

        private void ProcessOverlapped(Overlapped overlapped)
        {
            if(overlapped.Data is NotifyInfo)
            {
                NotifyInfo info = (NotifyInfo)overlapped.Data;
                info.Result = MsgBox.Show(this, info.Text, info.Caption, info.Buttons, info.Icon);
            }

            overlapped.Event.Set();
        }
        protected override void OnShown(EventArgs e)
        {
            MovieCtrl.Open("CommonRes.dll", (int)Operation);
            MovieCtrl.Play(0, -1, -1);

            base.OnShown(e);
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            MovieCtrl.Close();
            BackWorker.CancelAsync();
            Cancel.Enabled = false;
            CloseBox = false;
            base.OnClosing(e);
        }
        private void OnCancelClick(object sender, EventArgs e)
        {
            Close();
        }

        public static bool CheckFileName(string original, ref string name)
        {
            if(name == null || name == string.Empty)
            {
                name = original;
                return true;
            }

            name = name.TrimStart();
            name = name.TrimEnd('.');
            if(name.StartsWith("."))
            {
                FileOperation.ShowMsgBox(FileMsgs.FilenameRequired);
                return false;
            }

            if(name.IndexOfAny("\\/<>|\"?*:".ToCharArray()) != -1)
            {
                FileOperation.ShowMsgBox(FileMsgs.InvalidFilename);
                return false;
            }

            name = name.Trim(new char[] { ' ', '.' });
            return true;
        }

        #region Copy Files
        public static void CopyFiles(FileItems items, IFolderItem folder, IOperationIndicator indicator)
        {
            indicator.ReportStatus(Properties.Resources.PrepareCopyFile);

#if !DEBUG
            try
            {
#endif
                long totalSize = 0, transfered = 0;
                bool overwriteAll = false;

                foreach(IFileItem fi in items)
                {
                    if(!CalcItemSize(fi, ref totalSize, indicator))
                        return;
                }
                if(totalSize == 0) //foder is empty
                    totalSize = 1;

                IFileItem newItem;
                foreach(IFileItem fi in items)
                {
                    newItem = null;
                    if(!CopyFileItem(fi, folder, indicator, totalSize,
                         ref transfered, false, out newItem, ref overwriteAll))
                        return;

                    if(newItem != null)
                        newItem.Update(); //临时的 FolderItem 的 SubItems 需要是最新的，用于避免目标文件夹没有刷新时操作失败
                }
#if !DEBUG
            }
            catch(Exception)
            {
                indicator.ReportNotify(FileMsgs.UnknownError);
            }
#endif
        }
        #endregion

        #region Delete Files
        public static void DeleteFiles(FileItems items, IFolderItem folder, IOperationIndicator indicator)
        {
#if !DEBUG
            try
            {
#endif
                if(items == null || items.Count == 0)
                    return;

                long totalCount = items.Count, finished = 0;
                foreach(IFileItem fi in items)
                {
                    if(fi != null)
                        indicator.ReportStatus(fi.Name, fi.Parent.Name, string.Empty);
                    if(indicator.CancelPending)
                        return;

                    if(fi == null || !fi.Delete())
                    {
                        indicator.ReportNotify(FileMsgs.CannotDeleteFile, fi.Name);
                        return;
                    }

                    finished++;
                    int percent = (int)(finished * 100 / totalCount);
                    indicator.ReportProgress(percent);
                }
#if !DEBUG
            }
            catch(Exception)
            {
                indicator.ReportNotify(FileMsgs.UnknownError);
            }
#endif
        }
        #endregion

        #region Move Files
        public static void MoveFiles(FileItems items, IFolderItem folder, IOperationIndicator indicator)
        {
            indicator.ReportStatus(Properties.Resources.PrepareMoveFile);

#if !DEBUG
            try
            {
#endif
                long totalSize = 1, transfered = 0;
                bool overwriteAll = false;
                foreach(IFileItem fi in items)
                {
                    if(!CalcItemSize(fi, ref totalSize, indicator))
                        return;
                }

                IFileItem newItem;
                foreach(IFileItem fi in items)
                {
                    newItem = null;
                    if(!CopyFileItem(fi, folder, indicator, totalSize, ref transfered, true, out newItem, ref overwriteAll))
                        return;

                    if(newItem != null)
                        newItem.Update(); //临时的 FolderItem 的 SubItems 需要是最新的，用于避免目标文件夹没有刷新时操作失败
                }
#if !DEBUG
            }
            catch(Exception)
            {
                indicator.ReportNotify(FileMsgs.UnknownError);
            }
#endif
        }
        #endregion

        private static bool CalcItemSize(IFileItem item, ref long totalSize, IOperationIndicator indicator)
        {
            if(item is IFolderItem)
            {
                long times = 0;
                FileItems subitems = ((IFolderItem)item).EnumItems();
                foreach(IFileItem fi in subitems)
                {
                    if(times % 20 == 0 && indicator.CancelPending)
                        return false;

                    if(!CalcItemSize(fi, ref totalSize, indicator))
                        return false;
                }
            }
            else
            {
                totalSize += item.Size;
            }
            return true;
        }
        /// <param name="Source">被复制的文件项。当该项是文件夹时，递归地复制子文件夹</param>
        /// <param name="Folder">复制到哪个文件夹的项</param>
        /// <param name="Indicator">记录复制进度的对象</param>
        /// <param name="TotalSize">复制的文件总的大小（包括子文件夹）</param>
        /// <param name="Finished">已经复制的大小</param>
        /// <param name="RemoveAfterCopy">复制后是否删除： true 则认为是剪切</param>
        /// <param name="Result">输出新建的文件项</param>
        /// <returns>是否复制成功</returns>
        private static bool CopyFileItem(IFileItem Source, IFolderItem Folder,
            IOperationIndicator Indicator, long TotalSize, ref long Finished, bool RemoveAfterCopy,
            out IFileItem Result, ref bool overwriteAll)
        {
            Result = null;
            if(Indicator.CancelPending)
                return false;

            string srcFolder = System.IO.Path.GetDirectoryName(Source.Path);
            string destFile = Source.Name.Replace(":", "");

            string newFileName = destFile;

            if(string.Compare(srcFolder, Folder.Path, true) == 0)
            {
                if(RemoveAfterCopy)
                    return false; //cannot move to self

                int number = 1;
                while(Folder.Exists(newFileName))
                {
                    string prefix = number > 1 ? string.Format("({0}) ", number) : "";
                    newFileName = string.Format(Properties.Resources.CopyNumOfFilename, prefix, destFile);
                    number++;
                }
            }

            if(!overwriteAll && Folder.Exists(newFileName))
            {
                MsgBoxResult result = Indicator.ReportNotify(FileMsgs.OverwriteExisting, newFileName);
                if(result == MsgBoxResult.YesToAll) //Use yes to all
                    overwriteAll = true;
                else if(result == MsgBoxResult.Cancel)
                    return false;
                else if(result == MsgBoxResult.No)
                    return true;
            }

            #region Copy file
            if(Source is IFolderItem)
            {
                IFolderItem NewFolder = Folder.CreateFolder(newFileName);
                Result = NewFolder;
                if(NewFolder == null)
                {
                    Indicator.ReportNotify(FileMsgs.CannotCreateTarget, newFileName);
                    return false;
                }

                FileItems subitems = ((IFolderItem)Source).EnumItems();
                foreach(IFileItem fi in subitems)
                {
                    IFileItem newItem = null;
                    if(!CopyFileItem(fi, NewFolder, Indicator, TotalSize, ref Finished, RemoveAfterCopy, out newItem, ref overwriteAll))
                        return false;
                }
            }
            else
            {
                #region 复制文件
                int percent = (int)(Finished * 100 / TotalSize);
                string to = newFileName;
                string from = Path.GetFileName(Path.GetDirectoryName(Source.Path));
                string target = Path.GetFileName(Folder.Path);
                Indicator.ReportProgress(percent, Finished, TotalSize);
                Indicator.ReportStatus(to, from, target);

                Stream ins = null;
                string message = string.Empty;
                try
                {
                    ins = Source.Open(AccessMode.Read);
                }
                catch(Exception ex)
                {
                    message = ex.Message;
                }
                if(ins == null)
                {
                    Indicator.ReportNotify(FileMsgs.CannotReadSource, message);
                    return false;
                }

                IFileItem NewFile = null;
                Stream dos = null;
                if(Folder is IWebFolderItem)
                    NewFile = ((IWebFolderItem)Folder).UploadFile(to, Source.Size);
                else
                    NewFile = Folder.CreateFile(newFileName);

                Result = NewFile;

                if(NewFile != null)
                    dos = NewFile.Open(AccessMode.Write);
                if(dos == null)
                {
                    Indicator.ReportNotify(FileMsgs.CannotWriteTarget, message);
                    return false;
                }

                const int MaxStreamLength = 0x10000;
                byte[] buffer = new byte[MaxStreamLength];
                bool bException = false;
                int count = 0;
                while(true)
                {
                    try
                    {
                        count = ins.Read(buffer, 0, MaxStreamLength);
                        if(count <= 0)
                            break;
                    }
                    catch(Exception ex)
                    {
                        Indicator.ReportNotify(FileMsgs.CannotReadSource, ex.Message);
                        bException = true;
                    }
                    try
                    {
                        dos.Write(buffer, 0, count);
                    }
                    catch(Exception ex)
                    {
                        Indicator.ReportNotify(FileMsgs.CannotWriteTarget, ex.Message);
                        bException = true;
                    }

                    #region check cancel and return
                    if(bException || Indicator.CancelPending)
                    {
                        ins.Close();
                        dos.Close();
                        NewFile.Delete();
                        return false;
                    }
                    #endregion

                    Finished += count;
                    percent = (int)(Finished * 100 / TotalSize);
                    Indicator.ReportProgress(percent, Finished, TotalSize);
                }
                ins.Close();
                dos.Close();
                #endregion
            }
            #endregion

            if(RemoveAfterCopy && !Source.Delete())
            {
                Indicator.ReportNotify(FileMsgs.CannotDeleteFile, Source.Name);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 得到一个用于复制的文件名。如： Copy of Abc.txt 或 Copy(2) of Abc.txt
        /// </summary>
        public static string GetCopyOfItemName(string srcName, IFolderItem folder)
        {
            string dstName = srcName;
            int number = 1;
            while(folder.Exists(dstName))
            {
                string prefix = number > 1 ? string.Format("({0}) ", number) : "";
                dstName = string.Format(Properties.Resources.CopyNumOfFilename, prefix, srcName);
                number++;
            }

            return dstName;
        }

        /// <summary>
        /// 检查复制选择项到指定文件夹的操作是否有效
        /// </summary>
        public static bool CanCopyItemsTo(FileItems items, IFolderItem folder)
        {
            foreach(IFileItem fi in items)
            {
                if(fi.Service == folder.Service) //同一文件服务中
                {
                    if(FileOperation.IsSubFolderOf(folder.Path, fi.Path))
                    {
                        FileOperation.ShowMsgBox(FileMsgs.CannotCopyToSubFolder);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 检查文件 file 是否是 relative 文件夹（或其子文件夹）下的文件
        /// </summary>
        public static bool IsSubFolderOf(string file, string relative)
        {
            file += "\\";
            relative += "\\";
            return string.Compare(file, 0, relative, 0, relative.Length, true) == 0;
        }

        private static NotifyInfo GetNotifyInfo(FileMsgs message, params string[] args)
        {
            string content = null;
            switch(message)
            {
                case FileMsgs.UnknownError:
                    content = string.Format(Properties.Resources.UnexpectedErrorOccurred, args);
                    return new NotifyInfo(content, Properties.Resources.MessageCaption, MsgBoxButtons.OK, MsgBoxIcon.Error);
                case FileMsgs.CannotReadSource:
                    content = string.Format(Properties.Resources.CannotReadSource, args);
                    return new NotifyInfo(content, Properties.Resources.MessageCaption, MsgBoxButtons.OK, MsgBoxIcon.Error);
                case FileMsgs.CannotWriteTarget:
                    content = string.Format(Properties.Resources.CannotWriteTarget, args);
                    return new NotifyInfo(content, Properties.Resources.MessageCaption, MsgBoxButtons.OK, MsgBoxIcon.Error);
                case FileMsgs.CannotCreateTarget:
                    content = string.Format(Properties.Resources.CannotCreateTarget, args);
                    return new NotifyInfo(content, Properties.Resources.MessageCaption, MsgBoxButtons.OK, MsgBoxIcon.Error);
                case FileMsgs.CannnotOverwrite:
                    content = string.Format(Properties.Resources.CannotOverwirte, args);
                    return new NotifyInfo(content, Properties.Resources.MessageCaption, MsgBoxButtons.OK, MsgBoxIcon.Error);
                case FileMsgs.CannotCopyFile:
                    content = string.Format(Properties.Resources.CannotCopyFile, args);
                    return new NotifyInfo(content, Properties.Resources.MessageCaption, MsgBoxButtons.OK, MsgBoxIcon.Error);
                case FileMsgs.CannotMoveFile:
                    content = string.Format(Properties.Resources.CannotMoveFile, args);
                    return new NotifyInfo(content, Properties.Resources.MessageCaption, MsgBoxButtons.OK, MsgBoxIcon.Error);
                case FileMsgs.CannotRenameFileTo:
                    content = string.Format(Properties.Resources.CannotRenameFileTo, args);
                    return new NotifyInfo(content, Properties.Resources.MessageCaption, MsgBoxButtons.OK, MsgBoxIcon.Error);
                case FileMsgs.DeletingConfirm:
                    content = string.Format(Properties.Resources.DeletingConfirmContent, args);
                    return new NotifyInfo(content, Properties.Resources.MessageCaption, MsgBoxButtons.YesNo, MsgBoxIcon.Question);
                case FileMsgs.DeletingReadonly:
                    content = string.Format(Properties.Resources.DeletingReadOnlyContent, args);
                    return new NotifyInfo(content, Properties.Resources.MessageCaption, MsgBoxButtons.YesNoCancel, MsgBoxIcon.Question);
                case FileMsgs.OverwriteExisting:
                    content = string.Format(Properties.Resources.OverwriteExisting, args);
                    return new NotifyInfo(content, Properties.Resources.MessageCaption, MsgBoxButtons.YesAllNo, MsgBoxIcon.Question);
                case FileMsgs.CannotDeleteFile:
                    content = string.Format(Properties.Resources.CannotDeleteFile, args);
                    return new NotifyInfo(content, Properties.Resources.MessageCaption, MsgBoxButtons.OK, MsgBoxIcon.Error);
                case FileMsgs.CannotEnumFiles:
                    content = string.Format(Properties.Resources.CannotEnumFiles, args);
                    return new NotifyInfo(content, Properties.Resources.MessageCaption, MsgBoxButtons.OK, MsgBoxIcon.Error);
                case FileMsgs.CannotDeleteExisting:
                    content = string.Format(Properties.Resources.CannotDeleteExisting, args);
                    return new NotifyInfo(content, Properties.Resources.MessageCaption, MsgBoxButtons.OK, MsgBoxIcon.Error);
                case FileMsgs.CannotCopyToSubFolder:
                    content = string.Format(Properties.Resources.CannotCopyToSubFolder, args);
                    return new NotifyInfo(content, Properties.Resources.MessageCaption, MsgBoxButtons.OK, MsgBoxIcon.Error);
                case FileMsgs.InvalidFilename:
                    content = string.Format(Properties.Resources.InvalidFilename, args);
                    return new NotifyInfo(content, Properties.Resources.MessageCaption, MsgBoxButtons.OK, MsgBoxIcon.Error);
                case FileMsgs.FilenameRequired:
                    content = string.Format(Properties.Resources.FilenameRequired, args);
                    return new NotifyInfo(content, Properties.Resources.MessageCaption, MsgBoxButtons.OK, MsgBoxIcon.Error);
                case FileMsgs.SimplexFileSystem:
                    content = string.Format(Properties.Resources.SimplexFileSystem, args);
                    return new NotifyInfo(content, Properties.Resources.MessageCaption, MsgBoxButtons.OK, MsgBoxIcon.Error);
                case FileMsgs.CannotOpenFileBecause:
                    content = string.Format(Properties.Resources.CannotOpenFileBecause, args);
                    return new NotifyInfo(content, Properties.Resources.MessageCaption, MsgBoxButtons.OK, MsgBoxIcon.Error);
                case FileMsgs.CannotCopyLargeFile:
                    content = string.Format(Properties.Resources.CannotCopyLargeFile, args);
                    return new NotifyInfo(content, Properties.Resources.MessageCaption, MsgBoxButtons.OK, MsgBoxIcon.Error);
            }

            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Progress = new System.Windows.Forms.ProgressBar();
            this.Cancel = new System.Windows.Forms.Button();
            this.Status = new System.Windows.Forms.Label();
            this.MovieCtrl = new SystemEditor.Controls.AnimateControl();
            this.BackWorker = new System.ComponentModel.BackgroundWorker();
            this.Timer = new System.Windows.Forms.Timer(this.components);
            this.Remain = new System.Windows.Forms.Label();
            this.FileName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Progress
            // 
            this.Progress.Location = new System.Drawing.Point(12, 100);
            this.Progress.Name = "Progress";
            this.Progress.Size = new System.Drawing.Size(285, 14);
            this.Progress.TabIndex = 0;
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Location = new System.Drawing.Point(303, 100);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(60, 22);
            this.Cancel.TabIndex = 1;
            this.Cancel.Text = "Cancel";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.OnCancelClick);
            // 
            // Status
            // 
            this.Status.Location = new System.Drawing.Point(9, 77);
            this.Status.Name = "Status";
            this.Status.Size = new System.Drawing.Size(354, 13);
            this.Status.TabIndex = 2;
            // 
            // MovieCtrl
            // 
            this.MovieCtrl.Location = new System.Drawing.Point(12, 0);
            this.MovieCtrl.Name = "MovieCtrl";
            this.MovieCtrl.Size = new System.Drawing.Size(285, 56);
            this.MovieCtrl.TabIndex = 3;
            // 
            // BackWorker
            // 
            this.BackWorker.WorkerReportsProgress = true;
            this.BackWorker.WorkerSupportsCancellation = true;
            this.BackWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.OnRunTask);
            this.BackWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.OnTaskCompleted);
            this.BackWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.OnProgressChanged);
            // 
            // Timer
            // 
            this.Timer.Interval = 500;
            this.Timer.Tick += new System.EventHandler(this.OnTimerTick);
            // 
            // Remain
            // 
            this.Remain.Location = new System.Drawing.Point(9, 116);
            this.Remain.Name = "Remain";
            this.Remain.Size = new System.Drawing.Size(288, 13);
            this.Remain.TabIndex = 2;
            // 
            // FileName
            // 
            this.FileName.Location = new System.Drawing.Point(9, 60);
            this.FileName.Name = "FileName";
            this.FileName.Size = new System.Drawing.Size(354, 13);
            this.FileName.TabIndex = 2;
            // 
            // FileOperation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(374, 135);
            this.Controls.Add(this.Progress);
            this.Controls.Add(this.MovieCtrl);
            this.Controls.Add(this.Remain);
            this.Controls.Add(this.FileName);
            this.Controls.Add(this.Status);
            this.Controls.Add(this.Cancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FileOperation";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
