/*
 * Defines the contract for a file system source, plus a list type that holds several of them.
 */
using System.Collections.Generic;
using System.Windows.Forms;
namespace SystemEditor
{
    public class FileServices : List<IFileService>
    {
        public FileServices() : base() { }
    }

    public interface IFileService
    {
        /// <summary>
        /// StatusChanged carries the new Status, Connected or Disconnected, in ServiceStatusArgs,
        /// while the three item events pass the affected IFileItem.
        /// </summary>
        event ServiceStatusHandler StatusChanged;
        event FileItemEventHandler ItemRemoved;
        event FileItemEventHandler ItemCreated;
        event FileItemEventHandler ItemChanged;
        string Name { get; }
        string DisplayName { get; }
        bool HasAbout { get; }
        bool IsInternetFileSystem { get; }
        ServiceStatus Status { get; }
        bool Connect();
        void Disconnect();
        void About();
        /// <summary>
        /// Top-level folder of the service, through which its items are reached.
        /// </summary>
        IFolderItem SystemRoot { get; }

    }
}
