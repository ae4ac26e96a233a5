using System;
using System.IO;
using System.Linq;
using System.Threading;
using SystemEditor.ActiveSync;
using SystemEditor.FileService;
using Xunit;

namespace SystemEditor.Tests
{
	// The Windows CE device (SystemEditor.ActiveSync) as the ActiveSync file service, over the RAPI stand-in whose
	// device is a local folder (SYSTEMEDITOR_CE_DEVICE).
	public class ActiveSyncTests : IDisposable
	{
		/// <summary>
		/// A fresh folder per test instance keeps tests from sharing device contents.
		/// </summary>
		readonly string device = Path.Combine(Path.GetTempPath(), "ce-" + Guid.NewGuid());
		readonly string workspace = Path.Combine(Path.GetTempPath(), "ws-" + Guid.NewGuid());
		readonly CeFileService service = new CeFileService();

		public ActiveSyncTests()
		{
			Directory.CreateDirectory(Path.Combine(device, "Test Results"));
			File.WriteAllText(Path.Combine(device, "Test Results", "r1.T41"), "first");
			File.WriteAllText(Path.Combine(device, "Test Results", "r2.T44"), "second");
			Directory.CreateDirectory(workspace);
			// The service finds the device folder through this process-wide variable, so it has to
			// be set before the first Connect.
			Environment.SetEnvironmentVariable("SYSTEMEDITOR_CE_DEVICE", device);
		}

		public void Dispose()
		{
			// Cleared before the folders go, so no later test sees a device that no longer exists.
			Environment.SetEnvironmentVariable("SYSTEMEDITOR_CE_DEVICE", null);
			Directory.Delete(device, true);
			Directory.Delete(workspace, true);
		}

		IFolderItem Root()
		{
			ManualResetEvent connected = new ManualResetEvent(false);
			// Subscribed before Connect so a Connected status raised during the call is not
			// missed.
			service.StatusChanged += (sender, e) => { if (e.Status == ServiceStatus.Connected) connected.Set(); };
			((IFileService)service).Connect();
			// Connecting completes through the status event; five seconds is the most the test
			// waits.
			Assert.True(connected.WaitOne(5000));
			return ((IFileService)service).SystemRoot;
		}

		static IFolderItem Folder(IFolderItem parent, string name)
		{
			return (IFolderItem)parent.EnumItems().Single(item => item.Name == name);
		}

		[Fact]
		public void BrowsesRenamesDeletesAndCopiesOnTheDevice()
		{
			IFolderItem root = Root();
			Assert.Equal(new[] { "Test Results" }, root.EnumItems().Select(item => item.Name));
			Assert.True(root.HasChild);
			IFolderItem results = Folder(root, "Test Results");
			// Sorted because the test does not rely on the order the device lists files in.
			Assert.Equal(new[] { "r1.T41", "r2.T44" }, results.EnumItems().Select(item => item.Name).OrderBy(n => n));

			IFileItem first = results.EnumItems().Single(item => item.Name == "r1.T41");
			using (StreamReader reader = new StreamReader(first.Open(AccessMode.Read)))
				Assert.Equal("first", reader.ReadToEnd());
			// A name holding a path separator is refused and the file keeps its name.
			Assert.False(first.Rename("a/b.T41"));
			Assert.True(first.Rename("renamed.T41"));
			Assert.True(File.Exists(Path.Combine(device, "Test Results", "renamed.T41")));
			Assert.True(first.Delete());
			Assert.False(File.Exists(Path.Combine(device, "Test Results", "renamed.T41")));

			IFolderItem local = LocalFileSystem.GetFolder(workspace);
			FileOperation.CopyFiles(results.EnumItems(), local, new FileTests.Indicator());
			Assert.Equal("second", File.ReadAllText(Path.Combine(workspace, "r2.T44")));

			File.WriteAllText(Path.Combine(workspace, "plan.bin"), "plan");
			IFolderItem folder = root.CreateFolder("System Files");
			FileOperation.CopyFiles(new FileItems { LocalFileSystem.GetFile(Path.Combine(workspace, "plan.bin")) }, folder, new FileTests.Indicator());
			Assert.Equal("plan", File.ReadAllText(Path.Combine(device, "System Files", "plan.bin")));
			Assert.True(folder.Exists("plan.bin"));
		}

		// The device listing's "." and ".." are no items; attributes tell folders from files.
		[Fact]
		public void ListsNeitherDotEntryAndTellsFoldersByTheirAttribute()
		{
			IFolderItem root = Root();
			// Four entries: the two result files plus "." and "..", which EnumFiles passes on and
			// EnumItems drops.
			Assert.Equal(4, service.EnumFiles(Path.Combine(Path.DirectorySeparatorChar.ToString(), "Test Results", "*.*")).Count);
			IFolderItem results = Folder(root, "Test Results");
			Assert.True(results.IsFolder);
			Assert.All(results.EnumItems(), item => Assert.False(item.IsFolder));
			Assert.Equal("T41 File", results.EnumItems().Single(item => item.Name == "r1.T41").Type);
			// The folder is emptied after the item was taken, so HasChild has to ask the device
			// again rather than use the earlier listing.
			Directory.Delete(Path.Combine(device, "Test Results"), true);
			Directory.CreateDirectory(Path.Combine(device, "Test Results"));
			Assert.False(results.HasChild);
		}

		// The sidebar keeps the selection while a modal dialog (such as the delete confirmation)
		// disables and enables the window.
		[Fact]
		public void TheSidebarKeepsItsSelectionAcrossADialog()
		{
			TestHost.Start();
			using (SystemEditor.Sidebar.FolderBrowser browser = new SystemEditor.Sidebar.FolderBrowser())
			{
				browser.CreateControl();
				browser.Navigate(Folder(Root(), "Test Results"));
				System.Windows.Forms.ListView list = browser.Controls.OfType<System.Windows.Forms.ListView>().Single();
				list.Items[0].Selected = true;
				// Disabling and enabling is what a modal dialog does to the window behind it.
				browser.Enabled = false;
				browser.Enabled = true;
				Assert.Equal(1, list.SelectedItems.Count);
			}
		}

		[Fact]
		public void WithoutADeviceTheServiceStaysDisconnected()
		{
			// A device folder that does not exist counts as no device.
			Environment.SetEnvironmentVariable("SYSTEMEDITOR_CE_DEVICE", Path.Combine(device, "missing"));
			Assert.False(service.DevicePresent);
			// Through the interface a failed connect is a false result, while the direct Connect
			// throws.
			Assert.False(((IFileService)service).Connect());
			Assert.Equal(ServiceStatus.Disconnected, ((IFileService)service).Status);
			Assert.Null(((IFileService)service).SystemRoot);
			Assert.Throws<IOException>(() => service.Connect());
		}
	}
}
