/*
 * Exercises the system-file document type through one shared configuration, which the static
 * constructor finds after initialising the plug-in. Every document comes from Load, which creates
 * the document, loads it, then updates its view. Round trips save to unique temp files, reopen
 * them and compare fields and bytes, and finally blocks delete the files. Templates go through
 * SaveAsTemplate and come back with the Template flag. Foreign files are checked against the
 * header reader, Load and the file handler.
 */
using System;
using System.IO;
using System.Linq;
using SystemEditor;
using SystemEditor.SystemFile;
using SystemEditor.FileService;
using Xunit;

namespace SystemEditor.Tests
{
	// System files (SystemEditor.SystemFile) as the plug-in registers them: the shipped configuration, SystemDocument's
	// load and save, templates, and the file handler.
	public class SystemFileTests
	{
		/// <summary>
		/// The shared factory that every document here is created from; it is set once, in the
		/// static constructor.
		/// </summary>
		static SystemConfiguration Configuration;

		static SystemFileTests()
		{
			TestHost.Start();
			new SystemEditor.SystemFile.Extension().Init(Program.Instance);
			// First() throws if initialising the extension registered no SystemConfiguration, so
			// every test fails at once.
			Configuration = DocumentManager.Factories.OfType<SystemConfiguration>().First();
		}

		// As DocumentManager does: create, load, then fill the view with its pages.
		static SystemDocument Load(string path, OpenDocFlags flags)
		{
			SystemDocument doc = (SystemDocument)Configuration.CreateDocument();
			// A false result from Load fails the test here, so callers only ever receive loaded
			// documents.
			Assert.True(doc.Load(path, flags));
			doc.View.Update();
			return doc;
		}

		static SystemDocument NewDocument()
		{
			// An empty path with the Template flag gives a blank, untitled document; the first
			// test checks that Filename stays empty.
			return Load(string.Empty, OpenDocFlags.Template);
		}

		static SystemDocument Open(string path)
		{
			return Load(path, OpenDocFlags.Normal);
		}

		static string TempFile()
		{
			// The GUID keeps repeated or parallel runs apart; callers delete the file themselves.
			// The .bin name is shared by text and system files alike.
			return Path.Combine(Path.GetTempPath(), "system-" + Guid.NewGuid() + ".bin");
		}

		[Fact]
		public void ABlankDocumentIsBuiltFromTheShippedConfiguration()
		{
			Assert.Equal("CM2000 System File", Configuration.Name);
			SystemDocument doc = NewDocument();

			Assert.Equal(string.Empty, doc.Filename);
			Assert.False(doc.Modified);
			Assert.Equal(6, doc.Channels.Count);
			Assert.Equal(3, doc.Channels.GetCount(ChannelType.Analog));
			Assert.Equal(4, doc.PilotChannels.Count);
			Assert.Equal(50, doc.DocsisChannels.Count);
			Assert.Equal(new ushort[] { 0, 1, 2 }, doc._LocationIds);
			Assert.Equal("Node", doc.Locations[1].HeaderInfo.Name);
			// 54 is written as 6 × 9, with 6 being the channel count asserted above.
			Assert.Equal(6 * 9, doc.Locations[1].ChannelTests.Count);
			Assert.Equal("CM2000", doc.Setups["5000"].Value);
			// The +2 means the blank document holds one item under key 5122; the round-trip test
			// adds one more and expects two after reopening.
			Assert.Equal(3, doc.Setups.ItemCount("5122") + 2);

			// A number field given text that is no number keeps its value.
			Channel channel = doc.Channels[0];
			channel.SetField("CH07", "1");
			// "on" is not a number, so Active stays true from the "1" before it.
			channel.SetField("CH07", "on");
			Assert.True(channel.Active);
		}

		[Fact]
		public void ASavedDocumentOpensAgainWithTheSameContent()
		{
			SystemDocument doc = NewDocument();
			bool beforeSave = false;
			doc.BeforeSave += delegate(BeforeSaveCancelArgs e) { beforeSave = true; };
			doc.ChannelPlan.Name = "Plan A";
			doc.ChannelPlan.Author = "Tester";
			doc.Channels[3].Name = "QAM 95";
			doc.Channels[3].Digital.CenterFreq = 603000000;
			doc.Channels[3].Digital.Docsis = 2;
			doc.PilotChannels[1].Frequency = 61250000;
			doc.DocsisChannels[10].Frequency = 603000000;
			doc.Setups["5000"].Value = "Truck 7";
			doc.Locations[2].SystemTests["111"].MinValue = 33;
			doc.Locations[2].ChannelTests["4,12"].Enable = 1;
			// A second 5122 entry at index 1, so the reopened file must keep both the item count
			// and the RealView type.
			doc.Setups.Add("5122", new SystemEditor.SystemFile.Views.RealView(doc) { SetupType = 5122, DataType = 5, Value = "9", Index = 1 });

			string path = TempFile();
			try
			{
				Assert.True(doc.Save(path));
				Assert.True(beforeSave);
				byte[] bytes = File.ReadAllBytes(path);
				// Only the last eight bytes are checked: a saved file ends with two 0xFF bytes
				// followed by six zeros.
				Assert.Equal(new byte[] { 0xFF, 0xFF, 0, 0, 0, 0, 0, 0 }, bytes.Skip(bytes.Length - 8));
				Assert.Equal(path, doc.Filename);
				Assert.False(doc.Modified);

				SystemDocument again = Open(path);
				Assert.Equal("Plan A", again.ChannelPlan.Name);
				Assert.Equal("Tester", again.ChannelPlan.Author);
				Assert.Equal(doc.ChannelPlan.GUID, again.ChannelPlan.GUID);
				// Number, name, type and centre frequency are joined per channel, so all four and
				// the channel order must survive the round trip.
				Assert.Equal(doc.Channels.Select(c => c.Number + c.Name + c.Type + c.GetCenterFrequency()),
					again.Channels.Select(c => c.Number + c.Name + c.Type + c.GetCenterFrequency()));
				Assert.Equal(2, again.Channels[3].Digital.Docsis);
				Assert.Equal(61250000u, again.PilotChannels[1].Frequency);
				Assert.Equal(603000000u, again.DocsisChannels[10].Frequency);
				Assert.True(again.HasDocsisChannel);
				Assert.Equal("Truck 7", again.Setups["5000"].Value);
				Assert.Equal(2, again.Setups.ItemCount("5122"));
				Assert.Equal("9", again.Setups["5122", 1].Value);
				Assert.IsType<SystemEditor.SystemFile.Views.RealView>(again.Setups["5122", 1]);
				Assert.Equal(doc._LocationIds, again._LocationIds);
				Assert.Equal(33f, again.Locations[2].SystemTests["111"].MinValue);
				Assert.Equal(1, again.Locations[2].ChannelTests["4,12"].Enable);
				Assert.Equal(doc.Locations[0].ChannelTests.Count, again.Locations[0].ChannelTests.Count);
				// Saving the reopened document must give the same bytes as the first save.
				Assert.Equal(File.ReadAllBytes(path), Resave(again));
			}
			finally
			{
				File.Delete(path);
			}
		}

		static byte[] Resave(SystemDocument doc)
		{
			string copy = TempFile();
			// Save's result isn't checked; a failed save shows up as a missing file or differing
			// bytes.
			doc.Save(copy);
			byte[] bytes = File.ReadAllBytes(copy);
			File.Delete(copy);
			return bytes;
		}

		// As DocumentManager opens a file: tracking starts once the view is shown, filling the view
		// (the channel blocks a file leaves out) marks nothing, and an edit does.
		[Fact]
		public void AnOpenedFileIsModifiedOnlyOnceItIsEdited()
		{
			string path = TempFile();
			NewDocument().Save(path);
			try
			{
				SystemDocument doc = Open(path);
				doc.View.Text = Path.GetFileName(path);
				doc.View.Show();
				// Tracking starts only after Show; DoEvents then runs pending form messages before
				// Modified is read.
				doc.TrackChanges = true;
				System.Windows.Forms.Application.DoEvents();
				Assert.False(doc.Modified);
				// Selecting a row fills the channel details, which is no edit either.
				object page = ((SystemEditor.SystemFile.Views.SystemView)doc.View).ActivePage;
				// The private fields are reached by reflection, so renaming ChannelTable or
				// _DataGridView breaks this test at run time, not at compile time.
				object table = page.GetType().GetField("ChannelTable", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(page);
				var grid = (System.Windows.Forms.DataGridView)table.GetType().GetField("_DataGridView", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(table);
				grid.Rows[0].Selected = false;
				grid.Rows[4].Selected = true;
				Assert.False(doc.Modified);
				doc.Channels[0].Name = "Edited";
				// An edit marks the title with a trailing asterisk.
				Assert.Equal(Path.GetFileName(path) + "*", doc.View.Text);
				doc.View.Close();
			}
			finally
			{
				File.Delete(path);
			}
		}

		[Fact]
		public void ATemplateSavedFromADocumentIsOfferedAndOpensUntitled()
		{
			SystemDocument doc = NewDocument();
			doc.ChannelPlan.Description = "For the north hub";
			// A six-hex-digit suffix keeps names apart across runs, which Single below relies on.
			string name = "Template " + Guid.NewGuid().ToString("N").Substring(0, 6);
			Assert.True(Configuration.SaveAsTemplate(name, doc));
			TemplateInfo template = Configuration.Templates.Single(t => t.Name == name);
			try
			{
				Assert.Equal("For the north hub", template.Description);
				// Templates[0] has an empty path, so opening it gives the blank document.
				Assert.Equal(string.Empty, Configuration.Templates[0].Path);

				SystemDocument fromTemplate = Load(template.Path, OpenDocFlags.Template);
				Assert.Equal(string.Empty, fromTemplate.Filename);
				Assert.Equal("For the north hub", fromTemplate.ChannelPlan.Description);
			}
			finally
			{
				File.Delete(template.Path);
			}
		}

		[Fact]
		public void OtherFilesAreRefusedAndSystemFilesGetTheirPropertyPage()
		{
			string text = TempFile();
			string system = TempFile();
			try
			{
				File.WriteAllText(text, "not a system file");
				// For a non-system file the header reader returns null, while Load throws with the
				// message checked below.
				Assert.Null(SystemDocument.GetSystemFileHeader(text));
				SystemDocument doc = (SystemDocument)Configuration.CreateDocument();
				Exception error = Assert.ThrowsAny<Exception>(() => doc.Load(text, OpenDocFlags.Normal));
				Assert.Equal("The file is not a valid system file.", error.Message);

				SystemDocument plan = NewDocument();
				plan.ChannelPlan.Name = "Hub";
				plan.Save(system);
				Assert.Equal("Hub", SystemDocument.GetSystemFileHeader(system).Name);

				IFileHandler handler = new SystemFileHandler();
				// Both files end in .bin, so the handler must be telling them apart by content
				// rather than by extension.
				Assert.False(handler.Handled(LocalFileSystem.GetFile(text)));
				IFileItem item = LocalFileSystem.GetFile(system);
				Assert.True(handler.Handled(item));
				IPropertyPage page = handler.GetPropPages(item).Single();
				Assert.Equal("System File", page.PageCaption);
				Assert.Contains(page.GetPropPage().Controls.OfType<System.Windows.Forms.TextBox>(), t => t.Text == "Hub");
			}
			finally
			{
				File.Delete(text);
				File.Delete(system);
			}
		}
	}
}
