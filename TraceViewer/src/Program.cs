using System;
using System.IO;
using System.Windows.Forms;
using AvSettings;

namespace TraceViewer
{
	/// <summary>
	/// Shows the AT test result named by the one argument (the test result plug-in starts it so).
	/// </summary>
	public static class Program
	{
		public const string Title = "Trace Viewer";

		[STAThread]
		static int Main(string[] args)
		{
			Application.EnableVisualStyles();
			// As SystemEditor does, an error in a command is reported and the viewer goes on (Mono
			// would end the program).
			Application.ThreadException += delegate(object sender, System.Threading.ThreadExceptionEventArgs e)
			{
				MessageBox.Show(e.Exception.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
			};
			// The units chosen in Options > Units, as the colours are loaded with RalroroColors.
			ObroTo.UnitsDisplayGlobalSettings.LoadUnitsDisplayPreferences();
			if (args.Length != 1)
				return Refuse("Usage: TraceViewer <test result file>");
			AT2000Trace trace;
			try
			{
				trace = new AT2000Trace(Path.GetFullPath(args[0]));
			}
			catch (Exception e)
			{
				return Refuse(string.Format("{0} cannot be shown: {1}", args[0], e.Message));
			}
			TraceViewerForm form = new TraceViewerForm(trace);
			form.AboutHandler = delegate(Form parent)
			{
				MessageBox.Show(parent, Title + " " + Application.ProductVersion, Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
			};
			while (true)
			{
				try
				{
					Application.Run(form);
					break;
				}
				catch (Exception e)
				{
					// Under Mono a command chosen with keys runs outside the window procedure that
					// raises ThreadException, and its error leaves Run: it is reported the same way
					// and Run goes on.
					Application.OnThreadException(e);
				}
			}
			return 0;
		}

		static int Refuse(string message)
		{
			MessageBox.Show(message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
			return 1;
		}
	}
}
