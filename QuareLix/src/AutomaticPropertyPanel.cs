using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObroTo.Attributes;

namespace QuareLix
{
	/// <summary>
	/// Lists the browsable properties of an object, one row each: the caption, the value as its
	/// Format and Units attributes show it, and its units. Rows follow Order,
	/// under category headings when ShowCategories is set. A writable value is edited in place by
	/// clicking it (a boolean is toggled). The values are read again on every paint, so the owner
	/// of the object refreshes the list by invalidating the panel.
	/// </summary>
	public class AutomaticPropertyPanel : Panel
	{
		object mSelectedObject;
		bool mShowCategories = true;
		bool mRefreshOnGlobalUnitsChange;
		readonly ArrayList mRows = new ArrayList();
		TextBox mEditor;
		PropertyDescriptor mEdited;

		public AutomaticPropertyPanel()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			BackColor = SystemColors.Window;
		}

		public object SelectedObject
		{
			get { return mSelectedObject; }
			set
			{
				mSelectedObject = value;
				BuildRows();
			}
		}

		public bool ShowCategories
		{
			get { return mShowCategories; }
			set
			{
				mShowCategories = value;
				BuildRows();
			}
		}

		public bool RefreshOnGlobalUnitsChange
		{
			get { return mRefreshOnGlobalUnitsChange; }
			set
			{
				if (mRefreshOnGlobalUnitsChange == value) return;
				mRefreshOnGlobalUnitsChange = value;
				if (value)
					ObroTo.UnitsDisplayGlobalSettings.DisplayUnitsChanged += OnDisplayUnitsChanged;
				else
					ObroTo.UnitsDisplayGlobalSettings.DisplayUnitsChanged -= OnDisplayUnitsChanged;
			}
		}

		void OnDisplayUnitsChanged(object sender, EventArgs e)
		{
			Invalidate();
		}

		int RowHeight
		{
			get { return Font.Height + 6; }
		}

		/// <summary>
		/// The rows: the properties (PropertyDescriptor) by their Order; when categories are shown,
		/// grouped under their category name (string), the categories by the CategoryOrder of
		/// their first property.
		/// </summary>
		void BuildRows()
		{
			mRows.Clear();
			if (mSelectedObject != null)
			{
				List<PropertyDescriptor> props = TypeDescriptor.GetProperties(mSelectedObject).Cast<PropertyDescriptor>()
					.Where(p => p.IsBrowsable).OrderBy(p => OrderAttribute.GetPositionOfProperty(p)).ThenBy(p => p.Name).ToList();
				if (!mShowCategories)
					mRows.AddRange(props);
				else
					foreach (string category in props.Select(p => p.Category).Distinct()
						.OrderBy(c => CategoryOrderAttribute.GetPositionOfProperty(props.First(p => p.Category == c))))
					{
						mRows.Add(category);
						mRows.AddRange(props.Where(p => p.Category == category).ToList());
					}
			}
			AutoScrollMinSize = new Size(0, mRows.Count * RowHeight);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int y = AutoScrollPosition.Y;
			int split = Width * 11 / 20;
			using (Font bold = new Font(Font, FontStyle.Bold))
			using (Brush text = new SolidBrush(ForeColor))
			using (Brush heading = new SolidBrush(SystemColors.Control))
			{
				foreach (object row in mRows)
				{
					PropertyDescriptor prop = row as PropertyDescriptor;
					if (prop == null)
					{
						e.Graphics.FillRectangle(heading, 0, y, Width, RowHeight);
						e.Graphics.DrawString((string)row, bold, text, 2, y + 3);
					}
					else
					{
						e.Graphics.DrawString(CaptionAttribute.GetStandardLabelCaption(prop, string.Empty), Font, text, 4, y + 3);
						string value = FormatAttribute.GetPropertyFormattedValue(prop, mSelectedObject);
						string units = UnitsAttribute.GetUnitsAbbreviationOfProperty(prop);
						if (!string.IsNullOrEmpty(units))
							value += " " + units;
						e.Graphics.DrawString(value, prop.IsReadOnly ? Font : bold, text, split, y + 3);
					}
					y += RowHeight;
				}
			}
		}

		/// <summary>
		/// A click on a writable value edits it; a boolean is toggled at once.
		/// </summary>
		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			int index = (e.Y - AutoScrollPosition.Y) / RowHeight;
			if (index < 0 || index >= mRows.Count) return;
			PropertyDescriptor prop = mRows[index] as PropertyDescriptor;
			if (prop == null || prop.IsReadOnly) return;
			if (prop.PropertyType == typeof(bool))
			{
				prop.SetValue(mSelectedObject, !(bool)prop.GetValue(mSelectedObject));
				Invalidate();
				return;
			}
			EndEdit();
			mEdited = prop;
			mEditor = new TextBox();
			mEditor.Text = Convert.ToString(UnitsAttribute.GetOutputConvertedValue(prop, prop.GetValue(mSelectedObject)));
			mEditor.SetBounds(Width * 11 / 20, index * RowHeight + AutoScrollPosition.Y, Width - Width * 11 / 20 - 4, RowHeight);
			mEditor.KeyDown += delegate(object sender, KeyEventArgs k)
			{
				if (k.KeyCode == Keys.Enter) EndEdit();
				if (k.KeyCode == Keys.Escape) { mEdited = null; EndEdit(); }
			};
			mEditor.LostFocus += delegate { EndEdit(); };
			Controls.Add(mEditor);
			mEditor.Focus();
			mEditor.SelectAll();
		}

		/// <summary>
		/// Stores the edited text, converted from the displayed units; text that does not convert
		/// leaves the value as it was.
		/// </summary>
		void EndEdit()
		{
			if (mEditor == null) return;
			TextBox editor = mEditor;
			mEditor = null;
			if (mEdited != null)
			{
				try
				{
					object value = mEdited.Converter.ConvertFromString(editor.Text);
					mEdited.SetValue(mSelectedObject, UnitsAttribute.GetInputConvertedValue(mEdited, value));
				}
				catch (Exception)
				{
				}
			}
			mEdited = null;
			Controls.Remove(editor);
			editor.Dispose();
			Invalidate();
		}
	}
}
