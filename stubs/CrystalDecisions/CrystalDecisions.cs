// Stand-in for the Crystal Reports runtime, which cannot be had here. It keeps the members the
// trace viewer (013) calls and renders a report plainly: the title the report file holds, the
// graph image of the data set, and each shown table of the data set as caption and value lines.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using CrystalDecisions.Shared;

namespace CrystalDecisions.Shared
{
	public enum ExportFormatType { NoFormat, CrystalReport, RichText, WordForWindows, PortableDocFormat, HTML32, HTML40, Excel }
	public enum PaperOrientation { DefaultPaperOrientation, Portrait, Landscape }
	public enum PaperSize { DefaultPaperSize, PaperA3, PaperA4, PaperA5, PaperB5, PaperLetter, PaperLegal, PaperExecutive }
	public enum PaperSource { Auto, Manual, Lower, Upper, Envelope, Middle, LargeCapacity }

	public struct PageMargins
	{
		public int leftMargin, topMargin, rightMargin, bottomMargin;
	}
}

namespace CrystalDecisions.CrystalReports.Engine
{
	public class PrintOptions
	{
		PageMargins mMargins;
		public PageMargins PageMargins { get { return mMargins; } }
		public void ApplyPageMargins(PageMargins margins) { mMargins = margins; }
		public string PrinterName { get; set; }
		public PaperOrientation PaperOrientation { get; set; }
		public Shared.PaperSize PaperSize { get; set; }
		public Shared.PaperSource PaperSource { get; set; }
	}

	/// <summary>
	/// A report: the file gives its title (the first line), the data set its content.
	/// </summary>
	public class ReportDocument : IDisposable
	{
		string mTitle = string.Empty;
		DataSet mData;
		readonly PrintOptions mPrintOptions = new PrintOptions();
		internal Image Graph;
		internal readonly List<string> Lines = new List<string>();

		public PrintOptions PrintOptions { get { return mPrintOptions; } }

		public void Load(string fileName)
		{
			using (StreamReader reader = new StreamReader(fileName))
				mTitle = reader.ReadLine() ?? string.Empty;
		}

		public void SetDataSource(DataSet dataSet)
		{
			mData = dataSet;
		}

		/// <summary>
		/// Lays the data set out: its image becomes the graph, every other table whose Show
		/// column is not false gives a line per value, "caption: value".
		/// </summary>
		public void Refresh()
		{
			Lines.Clear();
			Lines.Add(mTitle);
			if (mData == null) return;
			foreach (DataTable table in mData.Tables)
			{
				foreach (DataRow row in table.Rows)
				{
					if (table.Columns.Contains("Image") && row["Image"] is byte[])
					{
						Graph = Image.FromStream(new MemoryStream((byte[])row["Image"]));
						continue;
					}
					if (table.Columns.Contains("Show" + table.TableName) && false.Equals(row["Show" + table.TableName]))
						continue;
					Lines.Add(string.Empty);
					foreach (DataColumn column in table.Columns)
						if (column.ColumnName != "Show" + table.TableName)
							Lines.Add(column.Caption + ": " + row[column]);
				}
			}
		}

		/// <summary>
		/// Rich text and HTML are written as such; every other format as plain text.
		/// </summary>
		public Stream ExportToStream(ExportFormatType format)
		{
			StringBuilder text = new StringBuilder();
			if (format == ExportFormatType.RichText)
			{
				text.Append(@"{\rtf1\ansi ");
				foreach (string line in Lines)
					text.Append(line.Replace(@"\", @"\\").Replace("{", @"\{").Replace("}", @"\}")).Append(@"\par ");
				text.Append("}");
			}
			else if (format == ExportFormatType.HTML32 || format == ExportFormatType.HTML40)
			{
				text.Append("<html><body>");
				foreach (string line in Lines)
					text.Append(System.Net.WebUtility.HtmlEncode(line)).Append("<br>");
				text.Append("</body></html>");
			}
			else
				text.Append(string.Join(Environment.NewLine, Lines.ToArray()));
			return new MemoryStream(Encoding.UTF8.GetBytes(text.ToString()));
		}

		public void ExportToDisk(ExportFormatType format, string fileName)
		{
			using (Stream stream = ExportToStream(format))
			using (FileStream file = File.Create(fileName))
				stream.CopyTo(file);
		}

		/// <summary>
		/// Draws the report from the top of the area down: title, graph scaled to the width, lines.
		/// Returns the height it took.
		/// </summary>
		internal int Draw(Graphics g, Rectangle area)
		{
			int y = area.Top;
			using (Font font = new Font(FontFamily.GenericSansSerif, 9))
			{
				for (int i = 0; i < Lines.Count; i++)
				{
					g.DrawString(Lines[i], font, Brushes.Black, area.Left, y);
					y += font.Height;
					if (i == 0 && Graph != null)
					{
						int height = Graph.Height * area.Width / Math.Max(1, Graph.Width);
						g.DrawImage(Graph, area.Left, y, area.Width, height);
						y += height;
					}
				}
			}
			return y - area.Top;
		}

		public void PrintToPrinter(int nCopies, bool collated, int startPageN, int endPageN)
		{
			PrintDocument document = new PrintDocument();
			if (!string.IsNullOrEmpty(mPrintOptions.PrinterName))
				document.PrinterSettings.PrinterName = mPrintOptions.PrinterName;
			document.PrinterSettings.Copies = (short)Math.Max(1, nCopies);
			document.DefaultPageSettings.Landscape = mPrintOptions.PaperOrientation == PaperOrientation.Landscape;
			document.PrintPage += delegate(object sender, PrintPageEventArgs e) { Draw(e.Graphics, e.MarginBounds); };
			document.Print();
		}

		public void Dispose()
		{
			if (Graph != null) Graph.Dispose();
		}
	}
}

namespace CrystalDecisions.Windows.Forms
{
	/// <summary>
	/// Shows a report as one scrollable page.
	/// </summary>
	public class CrystalReportViewer : Control
	{
		PictureBox mPage = new PictureBox();
		Panel mScroller = new Panel();

		public CrystalReportViewer()
		{
			mScroller.Dock = DockStyle.Fill;
			mScroller.AutoScroll = true;
			mScroller.BackColor = Color.Gray;
			mPage.BackColor = Color.White;
			mScroller.Controls.Add(mPage);
			Controls.Add(mScroller);
		}

		public bool DisplayGroupTree { get; set; }
		public bool EnableDrillDown { get; set; }
		public bool ShowGroupTreeButton { get; set; }
		public bool ShowGotoPageButton { get; set; }
		public bool ShowRefreshButton { get; set; }
		public bool ShowPrintButton { get; set; }
		public object ReportSource { get; set; }

		public void RefreshReport()
		{
			CrystalReports.Engine.ReportDocument report = ReportSource as CrystalReports.Engine.ReportDocument;
			if (report == null) return;
			Bitmap page = new Bitmap(827, 1169);
			using (Graphics g = Graphics.FromImage(page))
			{
				g.Clear(Color.White);
				report.Draw(g, new Rectangle(60, 60, 707, 1049));
			}
			mPage.Image = page;
			mPage.Size = page.Size;
		}
	}
}
