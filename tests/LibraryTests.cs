/*
 * Checks the table layout that printing splits across pages, and the XML property helpers used to
 * read settings and traces. Each table is measured on a graphics object drawn from a small bitmap
 * and has one text column with numbered rows.
 */
using System.Drawing;
using System.Xml;
using ObroTo.Xml;
using Ralroro.NetFxLib.Drawing;
using Xunit;

namespace SystemEditor.Tests
{
	// Ralroro.NetFxLib's table layout, which SystemEditor.SystemFile's printing splits across pages, and ObroTo's XML helpers, which
	// the trace and settings loading rest on.
	public class LibraryTests
	{
		/// <summary>
		/// Builds a one-column table whose rows read "Row 0" upward, with text measured by g.
		/// </summary>
		private static TableElement Table(Graphics g, int rows)
		{
			TableElement table = new TableElement();
			table.AddColumn(new TableTextColumn("Channel", 80, g));
			for (int i = 0; i < rows; i++)
			{
				TableRow row = new TableRow();
				row.AddCell(new TableTextCell(g, "Row " + i));
				table.AddRow(row);
			}
			return table;
		}

		[Fact]
		public void TableSplitKeepsTheRowsThatFitAndMovesTheRestBelow()
		{
			using (Bitmap bmp = new Bitmap(10, 10))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				TableElement table = Table(g, 5);
				float rowHeight = table.Rows[0].Height;
				// The header plus two and a half rows, so with five rows the cut falls inside the
				// third row.
				float distance = table.Header.Height + rowHeight * 2.5f;

				// The third row is cut through, so it moves whole to the second part: two rows
				// stay above and three go below.
				SplitResult r = table.Split(distance, SplitMode.AtMargin);

				Assert.Equal(2, ((TableElement)r.Item1).Rows.Count);
				Assert.Equal(3, ((TableElement)r.Item2).Rows.Count);
			}
		}

		[Fact]
		public void AColumnAddedAfterTheRowsGivesEachRowACellOfItsWidth()
		{
			using (Bitmap bmp = new Bitmap(10, 10))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				TableElement table = Table(g, 2);
				// Adding a column after the rows exist gives each row its own new cell of width
				// 60.
				table.AddColumn(new TableTextColumn("Label", 60, g));

				Assert.All(table.Rows, row => Assert.Equal(60, row.Cells[1].Width));
				Assert.NotSame(table.Rows[0].Cells[1], table.Rows[1].Cells[1]);
			}
		}

		[Fact]
		public void ReloadingASettingsFileReadsWhatChangedOnDisk()
		{
			string path = System.IO.Path.GetTempFileName();
			try
			{
				System.IO.File.WriteAllText(path, "<Settings><Theme>Light</Theme></Settings>");
				ObroTo.ApplicationDataFile file = new ObroTo.ApplicationDataFile(path);
				// The file is rewritten after the constructor has read it, so only a fresh Load
				// can see Dark.
				System.IO.File.WriteAllText(path, "<Settings><Theme>Dark</Theme></Settings>");

				file.Load(path);

				Assert.Equal("Dark", file.GetPropertyString("Theme", ""));
			}
			finally
			{
				System.IO.File.Delete(path);
			}
		}

		[Fact]
		public void XmlPropertiesRoundTripAndFallBackToTheDefault()
		{
			XmlDocument doc = new XmlDocument();
			XmlNode root = doc.AppendChild(doc.CreateElement("Settings"));

			ElneZo.SetNodePropertyString(root, "Theme", "Dark");
			ElneZo.SetNodePropertyInt(root, "Count", 42);

			Assert.Equal("Dark", ElneZo.GetNodePropertyString(root, "Theme", "Light"));
			Assert.Equal(42, ElneZo.GetNodePropertyInt(root, "Count", 0));
			Assert.Equal("Light", ElneZo.GetNodePropertyString(root, "Missing", "Light"));
			// Theme holds "Dark", which is not a number, so the int read returns its default of 7.
			// A missing bool returns its default, true.
			Assert.Equal(7, ElneZo.GetNodePropertyInt(root, "Theme", 7));
			Assert.True(ElneZo.GetNodePropertyBool(root, "Missing", true));
		}
	}
}
