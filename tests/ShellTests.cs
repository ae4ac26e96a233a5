/*
 * Drives the editor shell through Program and MainForm, often by reflection: plug-in loading,
 * registration through Program.Instance, the tools menu, Settings persistence and the general
 * option page. The static constructor runs TestHost.Start once before any test in the class. The
 * tests share static state in Program, DocumentManager, OptionSheet and Settings, so some of them
 * put back what they change, such as the option page and the settings handler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SystemEditor;
using Xunit;

namespace SystemEditor.Tests
{
	// The editor as Program joins it: settings, the host, the plug-ins, the main window.
	public class ShellTests
	{
		static ShellTests()
		{
			TestHost.Start();
		}

		/// <summary>
		/// Finds the method by name among static and instance, public and non-public members; pass
		/// null as target for a static method. An overloaded name makes GetMethod throw
		/// AmbiguousMatchException.
		/// </summary>
		static T Call<T>(Type type, object target, string method, params object[] args)
		{
			return (T)type.GetMethod(method, BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
		}

		/// <summary>
		/// Walks the tree depth first, each control before its children; the parent itself is not
		/// returned.
		/// </summary>
		static IEnumerable<Control> All(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				yield return c;
				foreach (Control d in All(c)) yield return d;
			}
		}

		[Fact]
		public void PluginsBesideTheExeAreInitialisedWithTheHost()
		{
			string folder = Path.GetDirectoryName(typeof(ShellTests).Assembly.Location);
			// Scans the test assembly's folder; the asserts below expect ProbeExtension to be
			// found there and handed Program.Instance.
			Call<object>(typeof(Program), null, "LoadExtensions", folder);

			Assert.Same(Program.Instance, ProbeExtension.Host);
			FieldInfo field = typeof(Program).GetField("Extensions", BindingFlags.Static | BindingFlags.NonPublic);
			Assert.Contains(((List<IExtension>)field.GetValue(null)), e => e is ProbeExtension);
		}

		[Fact]
		public void HostHandsRegistrationsToTheEditorRegistries()
		{
			FakeFactory factory = new FakeFactory();
			Assert.True(Program.Instance.RegisterDocumentFactory(factory));
			Assert.Contains(factory, DocumentManager.Factories);
			Assert.Same(factory, DocumentManager.GetDocumentHandler("plan.fake"));
			// A file name the fake factory does not claim gets no handler.
			Assert.Null(DocumentManager.GetDocumentHandler("plan.txt"));

			GenericOption page = new GenericOption();
			Program.Instance.RegisterOptionPage(page);
			using (OptionSheet sheet = new OptionSheet())
			{
				TabControl tabs = All(sheet).OfType<TabControl>().First();
				// The sheet lists the page just registered after a page already named General.
				Assert.Equal(new[] { "General", "General" }, tabs.TabPages.Cast<TabPage>().Select(t => t.Text));
			}
			OptionSheet.UnregisterOptionPage(page);

			string changed = null;
			SettingEventHandler handler = (key, value) => changed = key + "=" + value;
			Program.Instance.SettingsChanged += handler;
			Program.Instance.SetSetting("Test.Key", "42");
			// Unsubscribed before the asserts, so later settings changes do not touch this
			// closure.
			Program.Instance.SettingsChanged -= handler;
			Assert.Equal("Test.Key=42", changed);
			Assert.Equal("42", Program.Instance.GetSetting("Test.Key"));

			int fileChanged = 0;
			Program.Instance.FileChanged += (s, e) => fileChanged++;
			// This handler stays subscribed; the count of one shows a single raise per call.
			Program.Instance.OnFileChanged();
			Assert.Equal(1, fileChanged);
		}

		[Fact]
		public void PluginMenuEntriesAreInsertedOnceOnEachOpening()
		{
			FakeMenuItem item = new FakeMenuItem();
			Program.Instance.RegisterMenuItem(item);
			MainForm main = MainForm.GetInstance();
			ToolStripMenuItem tools = (ToolStripMenuItem)typeof(MainForm).GetField("toolsMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main);

			Call<object>(typeof(MainForm), main, "OnToolMenuOpening", tools, EventArgs.Empty);
			// Opening the menu twice must not add the plug-in entry twice; entries are matched by
			// their Tag.
			Call<object>(typeof(MainForm), main, "OnToolMenuOpening", tools, EventArgs.Empty);

			ToolStripItem[] entries = tools.DropDownItems.Cast<ToolStripItem>().Where(i => i.Tag == item).ToArray();
			Assert.Single(entries);
			Assert.Equal("Fake command", entries[0].Text);
			entries[0].PerformClick();
			Assert.Equal(1, item.Invoked);
		}

		[Fact]
		public void SettingsSurviveAFlushAndRecentFilesPutTheLatestFirst()
		{
			Settings.SetRecentFile("/a.bin");
			Settings.SetRecentFile("/b.bin");
			// Reusing a path moves it to the front without a duplicate: a, b, a gives a then b.
			Settings.SetRecentFile("/a.bin");
			Settings.Set("DockPosition", "Right");
			Settings.Flush();

			// Dropping the in-memory entries makes the next reads go to the registry.
			((System.Collections.IDictionary)typeof(Settings).GetField("Entries", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();

			Assert.Equal(new[] { "/a.bin", "/b.bin" }, Settings.GetRecentFiles().Cast<string>().Take(2));
			Assert.Equal(DockStyle.Right, Settings.DockPosition);
			// Leaves the shared dock setting on Left for later tests.
			Settings.DockPosition = DockStyle.Left;
		}

		[Fact]
		public void GeneralOptionPageSavesTheWorkspaceThatTheTreeFollows()
		{
			GenericOption page = new GenericOption();
			Control control = page.InitOptionPage(Program.Instance);
			bool valid = true;
			page.ValidityChanged += (s, e) => valid = e.Valid;

			TextBox box = All(control).OfType<TextBox>().First();
			// An empty workspace path makes the page report itself invalid.
			box.Text = "";
			Assert.False(valid);

			// A fresh folder name keeps runs from seeing folders made by earlier runs.
			string workspace = Path.Combine(Path.GetTempPath(), "workspace-" + Guid.NewGuid());
			box.Text = workspace;
			Assert.True(valid);
			Assert.True(page.SaveSettings(Program.Instance));

			Assert.Equal(workspace, Settings.WorkspacePath);
			// The tree rebuilds on the change and makes the three workspace folders.
			MainForm.GetInstance();
			Assert.True(Directory.Exists(Path.Combine(workspace, "System Files")));
			Assert.True(Directory.Exists(Path.Combine(workspace, "Test Results")));
		}
	}
}
