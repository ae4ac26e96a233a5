using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SystemEditor;
using SystemEditor.SystemFile;
using SystemEditor.SystemFile.Views;
using Xunit;

namespace SystemEditor.Tests
{
	// The pages of the system-file window (SystemEditor.SystemFile Views) on a document built from the shipped
	// configuration, opened as the window opens them: by selecting their section in the tree.
	public class PageTests
	{
		static SystemConfiguration Configuration;

		static PageTests()
		{
			TestHost.Start();
			if (!DocumentManager.Factories.OfType<SystemConfiguration>().Any())
				new SystemEditor.SystemFile.Extension().Init(Program.Instance);
			Configuration = DocumentManager.Factories.OfType<SystemConfiguration>().First();
		}

		static SystemDocument Load(string path)
		{
			SystemDocument doc = (SystemDocument)Configuration.CreateDocument();
			doc.Load(path, path.Length == 0 ? OpenDocFlags.Template : OpenDocFlags.Normal);
			doc.View.Update();
			doc.View.Show();
			return doc;
		}

		static SystemView View(SystemDocument doc)
		{
			return (SystemView)doc.View;
		}

		static T Field<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}

		static void Call(object target, string name)
		{
			target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { null, EventArgs.Empty });
		}

		// Selects the tree node of a section, as a click on it does, and returns its page.
		static SectionPage Open(SystemDocument doc, string id, int nth = 0)
		{
			TreeView tree = Field<TreeView>(View(doc), "SectionTree");
			TreeNode node = All(tree.Nodes).Where(n => ((SectionNode)n.Tag).Section.Id == id).ElementAt(nth);
			tree.SelectedNode = node;
			Assert.Equal(id, View(doc).ActivePage.SectionInfo.Id);
			return View(doc).ActivePage;
		}

		static System.Collections.Generic.IEnumerable<TreeNode> All(TreeNodeCollection nodes)
		{
			foreach (TreeNode n in nodes)
			{
				yield return n;
				foreach (TreeNode c in All(n.Nodes)) yield return c;
			}
		}

		static string Temp()
		{
			return Path.Combine(Path.GetTempPath(), "page-" + Guid.NewGuid() + ".bin");
		}

		[Fact]
		public void TheSectionTreeGoesBackAndForwardThroughTheVisitedPages()
		{
			SystemDocument doc = Load(string.Empty);
			Assert.Equal("DFCH", View(doc).ActivePage.SectionInfo.Id);
			Open(doc, "PILT");
			Open(doc, "GNRL");

			View(doc).Navigate(NavigateDirection.Back);
			Assert.Equal("PILT", View(doc).ActivePage.SectionInfo.Id);
			View(doc).Navigate(NavigateDirection.Back);
			Assert.Equal("DFCH", View(doc).ActivePage.SectionInfo.Id);
			View(doc).Navigate(NavigateDirection.Forward);
			Assert.Equal("PILT", View(doc).ActivePage.SectionInfo.Id);
			View(doc).Navigate(NavigateDirection.Up);
			Assert.Equal("CHPL", View(doc).ActivePage.SectionInfo.Id);
			doc.View.Close();
		}

		[Fact]
		public void TheChannelTableRefusesValuesOutsideTheirConstraints()
		{
			SystemDocument doc = Load(string.Empty);
			ChannelTable table = Field<ChannelTable>(View(doc).ActivePage, "ChannelTable");
			string msg;

			Assert.True(table.CheckValue(0, "12", out msg));
			Assert.False(table.CheckValue(0, "123456", out msg));
			Assert.Equal("The text is beyond the maximum length 5.", msg);
			Assert.True(table.CheckValue(3, "55.25", out msg));
			Assert.False(table.CheckValue(3, "1200", out msg));
			Assert.False(table.CheckValue(3, "abc", out msg));
			doc.View.Close();
		}

		// The QAM-only fields of the channel panel follow the modulation of each channel shown.
		[Fact]
		public void TheChannelPanelEnablesTheQamFieldsOfTheChannelShown()
		{
			SystemDocument doc = Load(string.Empty);
			DataGridView grid = Field<DataGridView>(Field<ChannelTable>(View(doc).ActivePage, "ChannelTable"), "_DataGridView");
			ChannelDetails details = Field<ChannelDetails>(View(doc).ActivePage, "ChannelDetails");
			Control symbolRate = Field<System.Collections.Generic.List<TabPage>>(details, "_DigitalPages").SelectMany(p => p.Controls.Cast<Control>())
				.Select(c => c.Tag).OfType<Widget>().First(w => w.Field.Id == "DC04").Control;
			DataGridViewRow[] qam = grid.Rows.Cast<DataGridViewRow>().Where(r => ((ChannelInfo)r.Tag).Channel.IsQAMs).ToArray();
			((ChannelInfo)qam[0].Tag).Channel.Modulation = 0;
			grid.ClearSelection();
			qam[0].Selected = true;
			Assert.False(symbolRate.Enabled);
			qam[0].Selected = false;
			qam[1].Selected = true;
			Assert.True(symbolRate.Enabled);
			doc.View.Close();
		}

		// The edit dialog with several channels leaves the number empty; OK keeps it open while a box
		// holds no number, then gives each channel the dialog's values and lets it keep its own
		// number and name. A deleted channel leaves the
		// plan's channel count in step.
		[Fact]
		public void SeveralChannelsAreEditedTogether()
		{
			SystemDocument doc = Load(string.Empty);
			ChannelTable table = Field<ChannelTable>(View(doc).ActivePage, "ChannelTable");
			var channels = doc.Channels.Take(3).ToList();
			string[] names = channels.Select(c => c.Number + c.Name).ToArray();

			EditChannelDialog dialog = new EditChannelDialog(table, Field<Section>(table, "_SectionInfo"), channels);
			Field<CheckBox>(dialog, "checkBoxMiniScan").Checked = true;
			TextBox bandwidth = Field<TextBox>(dialog, "textBoxBandwidth");
			string typed = bandwidth.Text;
			bandwidth.Text = "wide";
			Call(dialog, "okButton_Click");
			Assert.Equal(DialogResult.None, dialog.DialogResult);
			bandwidth.Text = typed;
			Call(dialog, "okButton_Click");
			Assert.Equal(DialogResult.OK, dialog.DialogResult);
			Assert.All(channels, c => Assert.True(c.MiniScan));
			Assert.Equal(names, channels.Select(c => c.Number + c.Name));

			DataGridView grid = Field<DataGridView>(table, "_DataGridView");
			grid.ClearSelection();
			grid.Rows[0].Selected = true;
			table.DeleteChannel();
			Assert.Equal(doc.Channels.Count, doc.ChannelPlan.NumChannels);
			doc.View.Close();
		}

		// A location's channel selection shows what the document holds (as the bool values Mono
		// paints), and a checkbox change, alone or on all selected rows, is written back.
		[Fact]
		public void ALocationsChannelSelectionShowsAndStoresTheTests()
		{
			SystemDocument doc = Load(string.Empty);
			ChannelTestBlock test = doc.Locations[doc._LocationIds[0]].ChannelTests.Values.First(t => doc.Channels.GetChannel(t.Channel).IsAnalog);
			test.Enable = 1;
			DataGridView grid = Field<DataGridView>(Open(doc, "CHSL"), "AnalogGrid");
			DataGridViewCell cell = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Tag == test.Channel)
				.Cells.Cast<DataGridViewCell>().Single(c => (string)c.OwningColumn.Tag == test.TestType.ToString());

			Assert.Equal(true, cell.Value);
			cell.Value = bool.FalseString;
			Assert.Equal(0, test.Enable);

			// With MultiEdit on, a click on a checkbox of the selected rows sets them all.
			((ChannelSelectGrid)grid).MultiEdit = true;
			foreach (DataGridViewRow row in grid.Rows) row.Selected = true;
			System.Drawing.Rectangle bounds = grid.GetCellDisplayRectangle(cell.ColumnIndex, cell.RowIndex, false);
			System.Drawing.Point at = bounds.Location + (System.Drawing.Size)cell.ContentBounds.Location + new System.Drawing.Size(2, 2);
			MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0);
			foreach (string handler in new[] { "OnMouseDown", "OnMouseClick", "OnMouseUp" })
				typeof(DataGridView).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { click });
			Assert.All(grid.Rows.Cast<DataGridViewRow>(), r => Assert.Equal(true, r.Cells[cell.ColumnIndex].Value));
			Assert.Equal(1, test.Enable);
			doc.View.Close();
		}

		// A limit typed into a location's system tests page is stored in its system test once the
		// box is left.
		[Fact]
		public void ALimitIsStoredInTheLocationsSystemTest()
		{
			SystemDocument doc = Load(string.Empty);
			doc.Locations[doc._LocationIds[0]].SystemTests["101"].MaxValue = 2.5f;
			SectionPage page = Open(doc, "LMTS");
			object setup = All(page).Select(c => c.Tag).First(t => t != null && t.GetType().Name == "ComplexSetup" && (string)t.GetType().GetField("Id").GetValue(t) == "101");
			Widget max = (Widget)setup.GetType().GetProperty("MaxWidget").GetValue(setup);
			// The limit units give one decimal.
			Assert.Equal("2.5", max.Control.Text);
			max.Control.Text = "25";
			max.GetType().GetMethod("OnTextChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(max, new object[] { max.Control, EventArgs.Empty });

			Assert.Equal(25f, doc.Locations[doc._LocationIds[0]].SystemTests["101"].MaxValue);
			doc.View.Close();
		}

		static System.Collections.Generic.IEnumerable<Control> All(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				yield return c;
				foreach (Control d in All(c)) yield return d;
			}
		}

		[Fact]
		public void ACopiedLocationIsPastedWithItsTestsAndKeptThroughASave()
		{
			SystemDocument doc = Load(string.Empty);
			doc.Locations[1].SystemTests["112"].Enable = 1;
			SectionPage page = Open(doc, "SMRT");
			ListView list = Field<ListView>(page, "ListView");
			list.Items[1].Selected = true;
			Call(page, "OnCopyItems");
			Call(page, "OnPasteItems");

			Assert.Equal(4, doc.Locations.Count);
			Assert.Equal("Copy of Node", list.Items[3].Text);
			string path = Temp();
			try
			{
				Assert.True(doc.Save(path));
				SystemDocument again = Load(path);
				Assert.Equal(4, again._LocationIds.Count);
				LocationSetup copy = again.Locations[again._LocationIds[3]];
				Assert.Equal("Copy of Node", copy.HeaderInfo.Name);
				Assert.Equal(1, copy.SystemTests["112"].Enable);
				Assert.Equal(doc.Locations[1].ChannelTests.Count, copy.ChannelTests.Count);
				again.View.Close();
			}
			finally
			{
				File.Delete(path);
			}
			doc.View.Close();
		}

		// SystemView lets only the shown page store its edits at a save: the location rows must
		// reach the document as they change.
		[Fact]
		public void LocationsAddedAndDeletedAreSavedFromAnotherPage()
		{
			SystemDocument doc = Load(string.Empty);
			SectionPage page = Open(doc, "SMRT");
			ListView list = Field<ListView>(page, "ListView");
			Call(page, "OnInsertItem");
			list.SelectedItems.Clear();
			list.Items[0].Selected = true;
			Call(page, "OnDeleteItem");
			Open(doc, "GNRL");
			string path = Temp();
			try
			{
				Assert.True(doc.Save(path));
				SystemDocument again = Load(path);
				Assert.Equal(new[] { "Node", "Tap", list.Items[2].Text }, again._LocationIds.Select(id => again.Locations[id].HeaderInfo.Name));
				again.View.Close();
			}
			finally
			{
				File.Delete(path);
			}
			doc.View.Close();
		}

		// Each cell of an edited row goes to its own entry (addresses as numbers), a row added from
		// the menu gets entries too, and both are saved from another page.
		[Fact]
		public void TheRealViewRowsKeepEachCellAndAnAddedRow()
		{
			SystemDocument doc = Load(string.Empty);
			SectionPage page = Open(doc, "RLVW");
			DataGridView grid = Field<DataGridView>(page, "Grid");
			grid.Rows[0].Cells[1].Value = "1.2.3.4";
			grid.Rows[0].Cells[2].Value = "56";
			page.GetType().GetMethod("Grid_CellEndEdit", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { grid, new DataGridViewCellEventArgs(2, 0) });
			ToolStripItem add = grid.ContextMenuStrip.Items[0];
			page.GetType().GetMethod("Menu_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { add, EventArgs.Empty });
			Open(doc, "GNRL");
			string path = Temp();
			try
			{
				Assert.True(doc.Save(path));
				SystemDocument again = Load(path);
				Assert.Equal(2, again.Setups.ItemCount("5123"));
				Assert.Equal("16909060", again.Setups["5122", 0].Value);
				Assert.Equal("56", again.Setups["5123", 0].Value);
				Assert.Equal("0", again.Setups["5122", 1].Value);
				again.View.Close();
			}
			finally
			{
				File.Delete(path);
			}
			doc.View.Close();
		}

		// Under Mono the TreeView expands and collapses in its own mouse-down handling.
		[Fact]
		public void AClickOnASectionsPlusBoxExpandsIt()
		{
			SystemDocument doc = Load(string.Empty);
			TreeView tree = Field<TreeView>(View(doc), "SectionTree");
			TreeNode node = All(tree.Nodes).First(n => n.Nodes.Count > 0 && !n.IsExpanded);
			int x = Enumerable.Range(0, node.Bounds.Left).First(i => tree.HitTest(i, node.Bounds.Top + 4).Location == TreeViewHitTestLocations.PlusMinus);
			typeof(TreeView).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, node.Bounds.Top + 4, 0) });
			Assert.True(node.IsExpanded);
			doc.View.Close();
		}

		// A click on the check box of a DOCSIS group (here the current row, where Mono begins a
		// second edit) makes it bonded and shows its bonded rows.
		[Fact]
		public void ADocsisGroupBecomesBondedOnAClickOfItsCheckBox()
		{
			SystemDocument doc = Load(string.Empty);
			DataGridView grid = Field<DataGridView>(Open(doc, "DCSS"), "_DataGridView");
			DataGridViewCell cell = grid.Rows[0].Cells[0];
			System.Drawing.Point at = grid.GetCellDisplayRectangle(0, 0, false).Location + (System.Drawing.Size)cell.ContentBounds.Location + new System.Drawing.Size(2, 2);
			MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0);
			foreach (string handler in new[] { "OnMouseDown", "OnMouseClick", "OnMouseUp" })
				typeof(DataGridView).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { click });
			Assert.Equal(true, grid.Rows[0].Cells[0].Value);
			Assert.True(grid.Rows[1].Visible);
			doc.View.Close();
		}

		[Fact]
		public void TheRealViewTableKeepsItsRowsThroughASave()
		{
			SystemDocument doc = Load(string.Empty);
			doc.Setups.Add("5122", new RealView(doc) { SetupType = 5122, DataType = 5, Value = "8", Index = 1 });
			doc.Setups.Add("5123", new RealView(doc) { SetupType = 5123, DataType = 4, Value = "2", Index = 1 });
			doc.Setups.Add("5124", new RealView(doc) { SetupType = 5124, DataType = 8, Value = "on", Index = 1 });
			Open(doc, "RLVW");
			string path = Temp();
			try
			{
				Assert.True(doc.Save(path));
				SystemDocument again = Load(path);
				Assert.Equal(2, again.Setups.ItemCount("5122"));
				Assert.Equal("8", again.Setups["5122", 1].Value);
				Assert.Equal("on", again.Setups["5124", 1].Value);
				again.View.Close();
			}
			finally
			{
				File.Delete(path);
			}
			doc.View.Close();
		}
	}
}
