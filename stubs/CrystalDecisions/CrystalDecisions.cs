// Stand-in for the Crystal Reports runtime, which cannot be had here. It keeps the members the
// trace viewer (ModesBLL) calls and renders a report plainly: the title the report file holds, the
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
		/// column is not false gives a line per value, its caption then the value.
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
							Lines.Add(column.Caption + " " + row[column]);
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
				// Characters past ASCII are written as RTF carries them: \uN? (N as a signed 16-bit).
				foreach (string line in Lines)
				{
					foreach (char c in line)
						if (c == '\\' || c == '{' || c == '}') text.Append('\\').Append(c);
						else if (c > 127) text.Append(@"\u").Append((short)c).Append('?');
						else text.Append(c);
					text.Append(@"\par ");
				}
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
		/// Draws the report from a line on, from the top of the area down: on the first page the
		/// title and the graph scaled to the width (at most half the height), then the lines that
		/// fit. Returns the first line left for the next page.
		/// </summary>
		internal int Draw(Graphics g, Rectangle area, int firstLine)
		{
			int y = area.Top;
			int line = firstLine;
			using (Font font = new Font(FontFamily.GenericSansSerif, 9))
			{
				for (; line < Lines.Count && y + font.Height <= area.Bottom; line++)
				{
					g.DrawString(Lines[line], font, Brushes.Black, area.Left, y);
					y += font.Height;
					if (line == 0 && Graph != null)
					{
						int width = Math.Min(area.Width, Graph.Width * area.Height / 2 / Math.Max(1, Graph.Height));
						int height = Graph.Height * width / Math.Max(1, Graph.Width);
						g.DrawImage(Graph, area.Left, y, width, height);
						y += height;
					}
				}
			}
			return line;
		}

		public void PrintToPrinter(int nCopies, bool collated, int startPageN, int endPageN)
		{
			PrintDocument document = new PrintDocument();
			if (!string.IsNullOrEmpty(mPrintOptions.PrinterName))
				document.PrinterSettings.PrinterName = mPrintOptions.PrinterName;
			document.PrinterSettings.Copies = (short)Math.Max(1, nCopies);
			document.DefaultPageSettings.Landscape = mPrintOptions.PaperOrientation == PaperOrientation.Landscape;
			int next = 0;
			document.PrintPage += delegate(object sender, PrintPageEventArgs e)
			{
				// Hundredths of an inch set as points scaled by 0.72: Mono's printer graphics
				// draw text in points under the Display unit.
				e.Graphics.PageUnit = GraphicsUnit.Point;
				e.Graphics.ResetTransform();
				e.Graphics.ScaleTransform(0.72f, 0.72f);
				next = Draw(e.Graphics, e.MarginBounds, next);
				e.HasMorePages = next < Lines.Count;
			};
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
	/// Shows the first page of a report, scrollable.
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
				report.Draw(g, new Rectangle(60, 60, 707, 1049), 0);
			}
			mPage.Image = page;
			mPage.Size = page.Size;
		}
	}
}
