using System;
using System.Collections.Generic;
using System.Drawing;
using SystemEditor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SystemEditor.Tests
{
	// Settings and the host as Program.Main sets them up before the main window.
	public static class TestHost
	{
		public static void Start()
		{
			if (Program.Instance != null) return;
			Settings.Init();
			Program.Instance = new Framework();
		}
	}

	// A document type and a menu entry as a plug-in would register them.
	public class FakeFactory : IDocumentFactory
	{
		public string Name { get { return "Fake"; } }
		public string Description { get { return "Fake documents"; } }
		public bool CanCreate { get { return true; } }
		public bool CanSave { get { return true; } }
		public TemplateInfo[] Templates { get { return new TemplateInfo[0]; } }
		public string OpenFilters { get { return "Fake (*.fake)|*.fake"; } }
		public string SaveFilters { get { return OpenFilters; } }
		public bool IsSupported(string extension) { return extension == ".fake"; }
		public IDocument CreateDocument() { return null; }
		public bool SaveAsTemplate(string name, IDocument doc) { return false; }
	}

	public class FakeMenuItem : IMenuItem
	{
		public MenuItemType ItemType = MenuItemType.ToolSubMenuItem;
		public int Invoked;
		public string Command { get { return "Fake command"; } }
		public Image Icon { get { return null; } }
		public bool Visible { get { return true; } }
		public bool Enabled { get { return true; } }
		public MenuItemType Type { get { return ItemType; } }
		public List<IMenuItem> SubItems { get { return null; } }
		public void OnInvoke(object sender, EventArgs e) { Invoked++; }
	}

	// Found by the plug-in loader in the test folder, as a plug-in beside the exe would be.
	public class ProbeExtension : IExtension
	{
		public static ISystemEditor Host;
		public string Name { get { return "Probe"; } }
		public string Description { get { return "Test plug-in"; } }
		public string Company { get { return "Tests"; } }
		public string Version { get { return "1.0"; } }
		public bool Init(ISystemEditor framework) { Host = framework; return true; }
		public bool Term() { return true; }
	}
}
