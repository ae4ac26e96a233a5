/*
 * Copies a local file into a remote folder in 64 KiB blocks and raises progress, error and
 * completion events on the thread that created the object. CopyFileItem opens the source and asks
 * an IWebFolderItem folder for a new file item of the same length. It then opens that item for
 * writing and loops read then write until the source is exhausted. The shared status object
 * carries the running byte count for listeners and a CancelUploading flag that is checked after
 * every block. On cancel or on a read or write error, the destination item is deleted. The ref
 * Finished argument carries the byte count across calls, so one status can track a batch of files.
 */
using System;
using System.Windows.Forms;
using SystemEditor;

namespace UploadFirmware
{
    /// <summary>
    /// Progress record handed to listeners; transfered and total are byte counts, and
    /// CancelUploading is the only field the copy loop reads back.
    /// </summary>
    internal class FileUploadStatus
    {
        public long transfered;
        public long total;
        public String unit;
        public bool CancelUploading;

        public FileUploadStatus(long transfered, long total, string unit)
        {
            this.transfered = transfered;
            this.total = total;
            this.unit = unit;
            this.CancelUploading = false;
        }
    }
    internal class UploadFiles
    {
        public delegate void FileUploadEventHandler(FileUploadStatus status);
        public event FileUploadEventHandler FileStatusChanged;

        public delegate void ErrorEventHandler(string message);
        public event ErrorEventHandler ErrorOccured;

        public event Action FileUploadCompleted;

        /// <summary>
        /// One status object is reused for every call and passed to listeners by reference, and
        /// CancelUploading is never reset here.
        /// </summary>
        public FileUploadStatus status = new FileUploadStatus(0, 0, "bytes");

        private Control m_UIThreadControl;

        public UploadFiles()
        {
            // Creating the handle binds the control to the constructing thread, which is where
            // every event below is raised.
            m_UIThreadControl = new Control();
            m_UIThreadControl.CreateControl();
        }

        private void OnErrorOccured(string message)
        {
            if (ErrorOccured != null)
            {
                if (m_UIThreadControl.InvokeRequired)
                {
                    // Invoke blocks the copying thread until the handler returns.
                    m_UIThreadControl.Invoke(ErrorOccured, new object[] { message });
                }
                else
                {
                    ErrorOccured(message);
                }
            }
        }

        private void OnFileUploadChanged(FileUploadStatus status)
        {
            if (FileStatusChanged != null)
            {
                if (m_UIThreadControl.InvokeRequired)
                {
                    m_UIThreadControl.Invoke(FileStatusChanged, new object[] { status });
                }
                else
                {
                    FileStatusChanged(status);
                }
            }
        }

        private void OnFileUploadCompleted()
        {
            if (FileUploadCompleted != null)
            {
                if (m_UIThreadControl.InvokeRequired)
                {
                    m_UIThreadControl.Invoke(FileUploadCompleted);
                }
                else
                {
                    FileUploadCompleted();
                }
            }
        }

        /// <summary>
        /// TotalSize is the total the completion check compares against, and Finished is the
        /// running count carried between calls. E.g. for files of 100 and 50 bytes with TotalSize
        /// 150, the first call leaves Finished at 100 with no completion, and the second brings it
        /// to 150 and raises FileUploadCompleted. Returns false on any failure or cancel.
        /// </summary>
        public bool CopyFileItem(string filePath, IFolderItem Folder, long TotalSize, ref long Finished)
        {
            // A zero or negative total is refused before any file is opened.
            if (TotalSize <= 0) return false;

            status.total = TotalSize;

            string assetName = System.IO.Path.GetFileName(filePath);

            // Get the asset itself
            System.IO.Stream SourceStream = null;
            try
            {
                // A source that cannot be opened is reported only by the false return; no error
                // event is raised.
                SourceStream = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            }
            catch (Exception)
            {
            }

            if (SourceStream == null) return false;

            IFileItem destinationAsset = null;
            System.IO.Stream DestinationStream = null;


            // Only IWebFolderItem folders can create the destination; for any other folder
            // destinationAsset stays null and the method returns false below.
            if (Folder is IWebFolderItem)
            {
                destinationAsset = (Folder as IWebFolderItem).UploadFile(assetName, SourceStream.Length);
            }
            if ((destinationAsset != null))
            {
                try
                {
                    DestinationStream = destinationAsset.Open(AccessMode.Write);
                }
                catch (Exception ex)
                {
                    // The source is closed before returning because nothing else holds it.
                    SourceStream.Close();
                    OnErrorOccured(ex.Message);
                    return false;
                }
            }
            if (DestinationStream == null)
            {
                SourceStream.Close();
                return false;
            }

            // Write the source result into the new asset
            byte[] Data = new byte[65536];

            bool copyError = false;
            int ByteReadCount = 0;
            while (true)
            {
                try
                {
                    ByteReadCount = SourceStream.Read(Data, 0, 65536);

                    // Read returns 0 at end of file, the only normal way out of the loop.
                    if (ByteReadCount <= 0)
                        break;
                }
                catch (Exception ex)
                {
                    OnErrorOccured(ex.Message);
                    copyError = true;
                }

                try
                {
                    DestinationStream.Write(Data, 0, ByteReadCount);
                }

                catch (Exception)
                {
                    OnErrorOccured("Can not write data to target.Operation is aborted");
                    copyError = true;
                }

                // Cancellation is only noticed here, after a block is written, so one more block
                // can go out after the flag is set.
                if (copyError || status.CancelUploading)
                {
                    try
                    {
                        // Close the source and destination stream to commit all write
                        SourceStream.Close();
                        // Both streams are closed before the partly written destination is
                        // deleted; any exception during this cleanup is swallowed and false is
                        // still returned.
                        DestinationStream.Close();

                        // Abort Copy, Delete the destination asset because of an error or cancelation during copy
                        destinationAsset.Delete();
                    }
                    catch (Exception)
                    {
                    }


                    return false;
                }
                // Finished grows only after a block has been written, so a failed block is never
                // counted.
                Finished = Finished + ByteReadCount;

                status.transfered = Finished;
                OnFileUploadChanged(status);
            }

            // Close the source and destination stream to commit all write
            SourceStream.Close();
            DestinationStream.Close();

            // Completion fires only when the running total across calls equals TotalSize, so for a
            // batch it fires after the last file.
            if (status.transfered == status.total)
            {
                OnFileUploadCompleted();
            }

            return true;
        }
    }
}
