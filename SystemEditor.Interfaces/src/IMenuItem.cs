/*
 * Describes a menu entry and its nested sub-items; OnInvoke has the EventHandler signature, so it
 * can be attached directly to a click event.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
namespace SystemEditor
{
    public enum MenuItemType
    {
        FileSubMenuItem = 0x0010,
        EditSubMenuItem = 0x0020,
        ViewSubMenuItem = 0x0030,
        ToolSubMenuItem = 0x0040,
        HelpSubMenuItem = 0x0050,
        /// <summary>
        /// ImportSubMenuItem 0x11 and ExportSubMenuItem 0x12 share the upper digit of
        /// FileSubMenuItem 0x10, and the values from MenuStrip 0x100 upward are distinct single
        /// bits.
        /// </summary>
        ImportSubMenuItem = 0x0011,
        ExportSubMenuItem = 0x0012,
        MenuStrip = 0x0100,
        Persistent = 0x0200,
        DocumentMenu = 0x0400,
        DebugMenuItem = 0x0800,
        ContexMenuItem = 0x1000,
    }

    public interface IMenuItem
    {
        string Command { get; }
        Image Icon { get; }
        bool Visible { get; }
        bool Enabled { get; }
        MenuItemType Type { get; }
        List<IMenuItem> SubItems { get; }
        void OnInvoke(object sender, EventArgs e);
    }
}
