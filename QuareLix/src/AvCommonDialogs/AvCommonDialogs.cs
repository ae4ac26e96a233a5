/*
 * Two settings dialogs that apply each change as it is made. The colour editor finds its colours
 * by reflection: each RalroroSystemColors member with a public static property of the same name on
 * RalroroColors becomes a row, drawn with a swatch read from that property. The units dialog is a
 * PropertyGrid over the shared settings instance.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ObroTo;

namespace AvCommonDialogs
{
	/// <summary>
	/// Edits the colour scheme of the displays (RalroroColors): the theme, and under the Custom
	/// theme each colour. RalroroColors stores every change in the application settings at once.
	/// </summary>
	public class RalroroColorEditorForm : Form
	{
		ComboBox theme = new ComboBox();
		ListBox colors = new ListBox();

		public RalroroColorEditorForm()
		{
			Text = "Colors";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(320, 330);

			theme.DropDownStyle = ComboBoxStyle.DropDownList;
			theme.Items.AddRange(new object[] { RalroroColors.DefaultTheme, RalroroColors.BlackOnWhiteTheme, RalroroColors.WhiteOnBlackTheme, RalroroColors.CustomTheme });
			// Set before SelectedIndexChanged is hooked, so showing the current theme does not
			// write it back.
			theme.SelectedItem = RalroroColors.Theme;
			theme.SetBounds(10, 10, 300, 21);
			// The list is invalidated so every swatch is read again from its property under the
			// new theme.
			theme.SelectedIndexChanged += delegate { RalroroColors.Theme = (string)theme.SelectedItem; colors.Invalidate(); };

			// ColorProperty matches by member name, so a member with no such property is not
			// listed, and a renamed property drops its row without error.
			foreach (RalroroColors.RalroroSystemColors id in Enum.GetValues(typeof(RalroroColors.RalroroSystemColors)))
				if (ColorProperty(id) != null)
					colors.Items.Add(id);
			colors.DrawMode = DrawMode.OwnerDrawFixed;
			colors.DrawItem += DrawColor;
			colors.DoubleClick += delegate { EditColor(); };
			colors.SetBounds(10, 40, 300, 240);

			Button change = new Button();
			change.Text = "Change...";
			change.SetBounds(10, 295, 90, 25);
			change.Click += delegate { EditColor(); };
			Button close = new Button();
			close.Text = "Close";
			close.DialogResult = DialogResult.OK;
			close.SetBounds(220, 295, 90, 25);
			Controls.AddRange(new Control[] { theme, colors, change, close });
			// Close is both accept and cancel, so Enter and Esc both close with OK; there is
			// nothing left to undo.
			AcceptButton = CancelButton = close;
		}

		/// <summary>
		/// The open windows are repainted in the colours chosen.
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
			foreach (Form form in Application.OpenForms)
				form.Invalidate(true);
		}

		static PropertyInfo ColorProperty(RalroroColors.RalroroSystemColors id)
		{
			// Null when RalroroColors has no public static property named like the member; only
			// members that have one reach DrawColor and EditColor.
			return typeof(RalroroColors).GetProperty(id.ToString(), BindingFlags.Public | BindingFlags.Static);
		}

		void DrawColor(object sender, DrawItemEventArgs e)
		{
			if (e.Index < 0) return;
			RalroroColors.RalroroSystemColors id = (RalroroColors.RalroroSystemColors)colors.Items[e.Index];
			e.DrawBackground();
			// Read at every paint, so a theme change or an edit shows once the list is
			// invalidated.
			using (Brush swatch = new SolidBrush((Color)ColorProperty(id).GetValue(null, null)))
				e.Graphics.FillRectangle(swatch, e.Bounds.Left + 2, e.Bounds.Top + 2, 24, e.Bounds.Height - 4);
			using (Brush text = new SolidBrush(e.ForeColor))
				e.Graphics.DrawString(id.ToString(), e.Font, text, e.Bounds.Left + 32, e.Bounds.Top);
		}

		/// <summary>
		/// A chosen colour switches the scheme to Custom, where it shows.
		/// </summary>
		void EditColor()
		{
			if (colors.SelectedItem == null) return;
			PropertyInfo property = ColorProperty((RalroroColors.RalroroSystemColors)colors.SelectedItem);
			ColorDialog dialog = new ColorDialog();
			dialog.Color = (Color)property.GetValue(null, null);
			if (dialog.ShowDialog(this) != DialogResult.OK) return;
			property.SetValue(null, dialog.Color, null);
			// When the theme was not already Custom, this raises SelectedIndexChanged, which
			// stores Custom in RalroroColors.Theme; when it already was, nothing fires.
			theme.SelectedItem = RalroroColors.CustomTheme;
			colors.Invalidate();
		}
	}

	/// <summary>
	/// Chooses the units levels and temperatures are displayed in (UnitsDisplayGlobalSettings,
	/// which stores them in the application settings).
	/// </summary>
	public class DisplayUnitsConfigForm : Form
	{
		public DisplayUnitsConfigForm()
		{
			Text = "Units";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(320, 160);
			PropertyGrid grid = new PropertyGrid();
			grid.ToolbarVisible = false;
			grid.HelpVisible = false;
			// The grid writes to the shared instance itself, so each edit applies at once, with no
			// copy to commit.
			grid.SelectedObject = UnitsDisplayGlobalSettings.Instance;
			grid.SetBounds(10, 10, 300, 105);
			Button close = new Button();
			close.Text = "Close";
			close.DialogResult = DialogResult.OK;
			close.SetBounds(220, 125, 90, 25);
			Controls.AddRange(new Control[] { grid, close });
			AcceptButton = CancelButton = close;
		}
	}
}
