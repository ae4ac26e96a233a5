/*
 * Exercises the local file service the way the sidebar uses it: copying, moving, creating,
 * renaming and deleting items, plus the USB export and import paths, the import dialog's filter,
 * the channel plan's CSV export and the tree's refresh after a file change. The constructor gives
 * each test a fresh folder under the temp path, with subfolders a and b and a four-byte file
 * a/plan.bin. Dispose removes that folder and everything below it. Private fields and methods of
 * the forms and operations are reached by reflection, so renaming them breaks these tests only
 * when they run.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SystemEditor;
using SystemEditor.Controls;
using SystemEditor.FileService;
using SystemEditor.Sidebar;
using Xunit;

namespace SystemEditor.Tests
{
	// The file sidebar's jobs on the local file service (SystemEditor.FileService) as the tree and list call it.
	public class FileTests : IDisposable
	{
		// Answers every question with Yes, as a user confirming an overwrite does.
		internal class Indicator : IOperationIndicator
		{
			/// <summary>
			/// Counts every notification the operation raises, which here means overwrite
			/// questions. The copy test expects zero questions for an empty target and one when the
			/// file already exists.
			/// </summary>
			public int Questions;
			public bool CancelPending { get { return false; } }
			public void ReportProgress(int percent, long finished, long total) { }
			public void ReportProgress(int percent) { }
			public void ReportStatus(string status) { }
			public void ReportStatus(OperStatus oper) { }
			public void ReportStatus(string filename, string from, string to) { }
			public MsgBoxResult ReportNotify(FileMsgs message, params string[] args) { Questions++; return MsgBoxResult.Yes; }
			public MsgBoxResult ReportNotify(string text, string caption, MsgBoxButtons button, MsgBoxIcon icon) { Questions++; return MsgBoxResult.Yes; }
		}

		/// <summary>
		/// The GUID in the name keeps each test instance's folder apart from the others and from
		/// earlier runs.
		/// </summary>
		readonly string root = Path.Combine(Path.GetTempPath(), "files-" + Guid.NewGuid());

		public FileTests()
		{
			// Settings and Program.Instance must exist before any sidebar control is built. Start
			// returns at once after its first call.
			TestHost.Start();
			Directory.CreateDirectory(Path.Combine(root, "a"));
			Directory.CreateDirectory(Path.Combine(root, "b"));
			// Four characters long, which the folder test later reads back as Size 4.
			File.WriteAllText(Path.Combine(root, "a", "plan.bin"), "plan");
		}

		public void Dispose()
		{
			Directory.Delete(root, true);
		}

		/// <summary>
		/// Wraps each path in a file item for the operations' item list. The move step passes a
		/// folder path through it as well.
		/// </summary>
		static FileItems Items(params string[] paths)
		{
			FileItems items = new FileItems();
			foreach (string p in paths) items.Add(LocalFileSystem.GetFile(p));
			return items;
		}

		[Fact]
		public void CopyAsksBeforeOverwritingAndMoveLeavesNothingBehind()
		{
			string source = Path.Combine(root, "a", "plan.bin");
			IFolderItem b = LocalFileSystem.GetFolder(Path.Combine(root, "b"));
			Indicator indicator = new Indicator();

			// The first copy lands in an empty b, so no question is raised.
			FileOperation.CopyFiles(Items(source), b, indicator);
			Assert.Equal("plan", File.ReadAllText(Path.Combine(root, "b", "plan.bin")));
			Assert.Equal(0, indicator.Questions);

			File.WriteAllText(source, "newer");
			// This copy meets the existing b/plan.bin. The indicator answers Yes to the single
			// question, so the newer text replaces the old file.
			FileOperation.CopyFiles(Items(source), b, indicator);
			Assert.Equal(1, indicator.Questions);
			Assert.Equal("newer", File.ReadAllText(Path.Combine(root, "b", "plan.bin")));

			// Moving folder a carries its file along as b/a/plan.bin and removes a from its old
			// place.
			FileOperation.MoveFiles(Items(Path.Combine(root, "a")), b, indicator);
			Assert.False(Directory.Exists(Path.Combine(root, "a")));
			Assert.True(File.Exists(Path.Combine(root, "b", "a", "plan.bin")));
		}

		[Fact]
		public void FoldersAreMadeRenamedAndDeletedAndBadNamesRefused()
		{
			IFolderItem a = LocalFileSystem.GetFolder(Path.Combine(root, "a"));
			IFolderItem made = a.CreateFolder("New Folder");
			Assert.True(Directory.Exists(Path.Combine(root, "a", "New Folder")));

			// A name holding ? is refused, and the folder keeps its old name.
			Assert.False(made.Rename("bad?name"));
			// " .hidden" gives null. " name. " comes back as "name", without its outer spaces or
			// trailing dot.
			Assert.Null(LocalFileSystem.NormalizeFileName(" .hidden"));
			Assert.Equal("name", LocalFileSystem.NormalizeFileName(" name. "));

			Assert.True(made.Rename("Plans"));
			Assert.True(Directory.Exists(Path.Combine(root, "a", "Plans")));
			// A successful rename also updates the item's Path, so the same object can then be
			// deleted.
			Assert.Equal(Path.Combine(root, "a", "Plans"), made.Path);

			IFileItem file = LocalFileSystem.GetFile(Path.Combine(root, "a", "plan.bin"));
			Assert.Equal(4, file.Size);
			Assert.True(file.Delete());
			Assert.True(made.Delete());
			Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(root, "a")));
		}

		[Fact]
		public void UsbExportCopiesIntoTheDownloadFolderAndChecksTheLastEightBytes()
		{
			string usb = Path.Combine(root, "usb");
			Directory.CreateDirectory(usb);
			// With the variable set, RemovableDrives returns exactly this folder. Clearing it in
			// finally keeps the setting from reaching later tests.
			Environment.SetEnvironmentVariable("SYSTEMEDITOR_REMOVABLE_DRIVES", usb);
			try
			{
				Assert.Equal(new[] { usb }, ExportToUsb.RemovableDrives());
			}
			finally
			{
				Environment.SetEnvironmentVariable("SYSTEMEDITOR_REMOVABLE_DRIVES", null);
			}

			string good = Path.Combine(root, "good.bin");
			File.WriteAllBytes(good, new byte[] { 1, 2, 3, 0xFF, 0xFF, 0, 0, 0, 0, 0, 0 });
			// The test calls the copy step directly, so it creates the export's fixed target
			// folder below the drive itself.
			string download = Path.Combine(usb, "BrasaTor", "CM2000", "System", "Download");
			Directory.CreateDirectory(download);
			ExportToUsb export = new ExportToUsb(good);
			// CopyHereImpl and ValidateSystemFile are private, so both are invoked by reflection
			// with an item list, a target folder and an indicator, or with a path.
			MethodInfo copy = typeof(ExportToUsb).GetMethod("CopyHereImpl", BindingFlags.Instance | BindingFlags.NonPublic);
			copy.Invoke(export, new object[] { Items(good), LocalFileSystem.GetFolder(download), new Indicator() });
			string copied = Path.Combine(download, "good.bin");
			Assert.Equal(File.ReadAllBytes(good), File.ReadAllBytes(copied));

			MethodInfo validate = typeof(ExportToUsb).GetMethod("ValidateSystemFile", BindingFlags.Instance | BindingFlags.NonPublic);
			// The copied eleven-byte file passes the check. An eight-byte file that matches the
			// good file's last eight bytes except for a final 1 in place of 0 fails it.
			Assert.True((bool)validate.Invoke(export, new object[] { copied }));
			File.WriteAllBytes(copied, new byte[] { 0xFF, 0xFF, 0, 0, 0, 0, 0, 1 });
			Assert.False((bool)validate.Invoke(export, new object[] { copied }));
		}

		[Fact]
		public void UsbImportIsOfferedOnTheWorkspaceFoldersAndTargetsThem()
		{
			// The tree is built from the workspace path, so the path must point at the test folder
			// before the TreeBrowser is created.
			Settings.WorkspacePath = root;
			TreeBrowser tree = new TreeBrowser();
			TreeView view = (TreeView)typeof(TreeBrowser).GetField("TreeCtrl", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tree);
			ContextMenuStrip menu = (ContextMenuStrip)typeof(TreeBrowser).GetField("NodeContext", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tree);
			TreeNode results = view.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "Test Results");

			// Builds the node's extra context-menu entries, as a right-click would. Exactly one
			// CustomMenuItem is expected, and its Tag holds the import entry.
			typeof(TreeBrowser).GetMethod("AppendExtendMenuItems", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { results });

			IMenuItem import = menu.Items.OfType<CustomMenuItem>().Select(i => (IMenuItem)i.Tag).Single();
			Assert.Equal("Import from &USB ...", import.Command);
			// The import entry's destination is the folder behind the clicked node.
			Assert.Equal(Path.Combine(root, "Test Results"),
				typeof(SystemEditor.FileService.ImportFromUsb.ExtendMenu).GetField("_DestPath", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(import));
		}

		// The import dialog lists the folders and only the files its Filter names.
		[Fact]
		public void ImportListsOnlyTheFilesItsFilterNames()
		{
			File.WriteAllText(Path.Combine(root, "R0001.T41"), "result");
			File.WriteAllText(Path.Combine(root, "notes.txt"), "notes");
			// The filter names two patterns separated by a semicolon. notes.txt matches neither,
			// while folders a and b are listed whatever the filter says.
			ImportFileDialog dialog = new ImportFileDialog { RootFolder = LocalFileSystem.GetFolder(root), Filter = "*.T41;*.T44" };

			typeof(ImportFileDialog).GetMethod("DisplayFolder", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { dialog.RootFolder });

			ListView list = (ListView)typeof(ImportFileDialog).GetField("FileListView", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
			// The names are sorted ordinally before the comparison, so the list's own order does
			// not matter; uppercase R sorts before a and b.
			Assert.Equal(new[] { "R0001.T41", "a", "b" }, list.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t, StringComparer.Ordinal));
		}

		// The channel plan's CSV export: a label holding a comma or quotes stays one cell.
		[Fact]
		public void ChannelTableExportQuotesALabelHoldingACommaOrQuotes()
		{
			string path = Path.Combine(root, "plan.csv");
			VesionDataTable table = new VesionDataTable(path, 1);
			table.SetRow(new VesionRow { isActive = true, channelNumber = "5", channelName = "News, \"HD\"" }, 0);
			table.SaveTable();

			Assert.Equal("True,5,\"News, \"\"HD\"\"\",,,,,No,,,No,,No,No,No,No,", File.ReadAllLines(path)[1]);
		}

		[Fact]
		public void ASubFolderMadeInAnEmptyFolderShowsAfterAFileChange()
		{
			Settings.WorkspacePath = root;
			TreeBrowser tree = new TreeBrowser();
			TreeView view = (TreeView)typeof(TreeBrowser).GetField("TreeCtrl", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tree);
			TreeNode results = view.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "Test Results");
			// The folder has no subfolders yet, so its node starts with no children.
			Assert.Equal(0, results.Nodes.Count);

			Directory.CreateDirectory(Path.Combine(root, "Test Results", "run1"));
			// The new folder should appear after the host's file-change notice, once the node is
			// expanded.
			Program.Instance.OnFileChanged();
			if (!results.IsExpanded)
				results.Expand();

			Assert.Equal(new[] { "run1" }, results.Nodes.Cast<TreeNode>().Select(n => n.Text));
		}
	}
}
