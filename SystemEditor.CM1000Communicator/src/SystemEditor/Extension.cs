/*
 * Plug-in entry point: Init stores the framework, registers an option page and creates one
 * Communicator that both device menu entries share; Term closes that Communicator.
 */
namespace SystemEditor
{
    using System.Windows.Forms;
    using SystemEditor.CM1000Communicator;

	public class Extension : IExtension
	{
        SystemEditor.CM1000Communicator.Communicator _communicator;

		#region IExtension Members

        /// <summary>
        /// Static so other classes, such as DownloadManager, can reach settings and the main window
        /// through Extension.Framework; it holds whatever Init last received.
        /// </summary>
        internal static ISystemEditor Framework;

		public string Description
		{
			get { return "CM1000 Communicator"; }
		}

		public string Company
		{
			get { return Application.CompanyName; }
		}

		public string Version
		{
			get { return Application.ProductVersion; }
		}

		public string Name
		{
			get { return Application.ProductName; }
		}

		public bool Init( ISystemEditor framework )
		{
            Framework = framework;

            IOptionPage page = new SystemEditor.CM1000Communicator.OptionPage();
            framework.RegisterOptionPage( page );
            _communicator = new SystemEditor.CM1000Communicator.Communicator( framework );

            ImportMenu importDeviceMenu = new ImportMenu( _communicator );
            framework.RegisterMenuItem( importDeviceMenu );

            ExportMenu exportDeviceMenu = new ExportMenu( _communicator );
            framework.RegisterMenuItem( exportDeviceMenu );

			return true;
		}

		/// <summary>
		/// Must follow Init, since _communicator is only created there.
		/// </summary>
		public bool Term()
		{
            _communicator.Close();
			return true;
		}

		#endregion
	}
}
