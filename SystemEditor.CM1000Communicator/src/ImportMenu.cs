/*
 * Adds an always-visible, always-enabled entry with the RS232 label and icon to the import
 * submenu; choosing it hands off to the shared Communicator's ImportFromDevice. All IMenuItem
 * members are implemented explicitly, so they are reachable only through the interface.
 */
namespace SystemEditor.CM1000Communicator
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using SystemEditor.CM1000Communicator.Properties;

    public class ImportMenu : IMenuItem
    {
        Communicator _communicator;

        public ImportMenu( Communicator communicator )
        {
            _communicator = communicator;
        }

        #region IMenuItem Members

        string IMenuItem.Command
        {
            get { return Resources.RS232Device; }
        }

        Image IMenuItem.Icon
        {
            get { return Resources.RS232; }
        }

        bool IMenuItem.Visible
        {
            get { return true; }
        }

        bool IMenuItem.Enabled
        {
            get { return true; }
        }

        List<IMenuItem> IMenuItem.SubItems
        {
            // No sub-items: null rather than an empty list.
            get { return null; }
        }

        MenuItemType IMenuItem.Type
        {
            get { return MenuItemType.ImportSubMenuItem; }
        }

        void IMenuItem.OnInvoke( object sender, EventArgs e )
        {
            _communicator.ImportFromDevice();
        }

        #endregion
    }
}
