/*
 * Modal channel pickers. The base form fills a details list with one row per channel, keeps the
 * Channel object in each row's Tag and exposes the selected one. The pilot and DOCSIS pickers only
 * add a title or a frequency text on top. The first row is selected up front, so OK returns a
 * channel whenever the list is non-empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SystemEditor.SystemFile.Properties;

namespace SystemEditor.SystemFile.GUI_Views.Pages.Components
{
	/// <summary>
	/// Lists channels (number, name, frequency in MHz, modulation) to pick one from.
	/// </summary>
	public class ChannelPicker : Form
	{
		protected ListView List = new ListView();

		public ChannelPicker(ChannelList channels, List<EnumItem> modulations, string title)
		{
			Text = title;
			ClientSize = new Size(420, 300);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			List.View = View.Details;
			List.FullRowSelect = true;
			List.MultiSelect = false;
			List.HideSelection = false;
			List.SetBounds(8, 8, 404, 248);
			List.Columns.Add(Resources.Channel_Name, 110);
			List.Columns.Add(Resources.Name, 110);
			List.Columns.Add(Resources.Frequency, 80);
			List.Columns.Add(Resources.Modulation, 90);
			// A null list gives an empty picker, whose SelectedChannel stays null.
			if (channels != null)
			{
				foreach (Channel channel in channels)
				{
					ListViewItem item = List.Items.Add(channel.Number);
					item.SubItems.Add(channel.Name);
					// Hz shown as MHz with four decimals, e.g. 603000000 gives "603.0000", using
					// the current culture's decimal separator.
					item.SubItems.Add((Frequency(channel) / 1000000.0).ToString("f4"));
					item.SubItems.Add(ModulationText(channel.Modulation, modulations));
					item.Tag = channel;
				}
			}
			// Double-click closes with OK only when a row is selected.
			List.DoubleClick += delegate { if (SelectedChannel != null) DialogResult = DialogResult.OK; };
			Controls.Add(List);

			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(256, 266, 75, 23);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(337, 266, 75, 23);
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
			if (List.Items.Count > 0) List.Items[0].Selected = true;
		}

		/// <summary>
		/// The picture carrier of an analog channel, else the center frequency, in Hz.
		/// </summary>
		protected static uint Frequency(Channel channel)
		{
			return channel.IsAnalog ? channel.GetVideoFrequency() : channel.GetCenterFrequency();
		}

		static string ModulationText(ushort modulation, List<EnumItem> modulations)
		{
			if (modulations != null)
				foreach (EnumItem item in modulations)
					if (item.Value == modulation) return item.Text;
			// Codes not in the list, or a null list, show as the bare number, e.g. 7 gives "7".
			return modulation.ToString();
		}

		public Channel SelectedChannel
		{
			// Null when nothing is selected, so callers must check it before use.
			get { return List.SelectedItems.Count > 0 ? List.SelectedItems[0].Tag as Channel : null; }
		}
	}

	/// <summary>
	/// Picks the channel whose frequency a pilot takes; SelectFreq is that frequency in MHz.
	/// </summary>
	public class EditPilotDialog : ChannelPicker
	{
		public EditPilotDialog(ChannelList source, List<EnumItem> modulations, string title)
			: base(source, modulations, title)
		{
		}

		public string SelectFreq
		{
			// Uses the same conversion as the list column, so the text matches what the user saw;
			// it is empty when nothing is picked.
			get { return SelectedChannel == null ? string.Empty : (Frequency(SelectedChannel) / 1000000.0).ToString("f4"); }
		}
	}

	/// <summary>
	/// Picks the digital channel for a DOCSIS slot.
	/// </summary>
	public class SelectDocsis : ChannelPicker
	{
		public SelectDocsis(ChannelList channels, List<EnumItem> modulations)
			: base(channels, modulations, Resources.Docsis)
		{
		}
	}
}
