/*
 * Narrows an editable combo box's items to those containing the typed text, ignoring case, and
 * restores the full list once an item is committed. Unless suppressed, each text change runs
 * ApplyFilter, which calls ReduceList to remove nonmatching items while remembering their original
 * indices, then reopens the drop-down and puts back the typed text and caret. A flag cleared by
 * index changes and navigation keys skips the next filtering, so text written by choosing an item
 * does not shrink the list.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace QuareLix
{
	/// <summary>
	/// Summary description for FilteredComboBox.
	/// </summary>
	public class FilteredComboBox : System.Windows.Forms.ComboBox
	{
		/// <summary>
		/// Records a removed item and the index it had in the full list, so it can be reinserted at
		/// the same place.
		/// </summary>
		private class FilteredOutItem
		{
			public int		IndexInList;
			public object	Item;

			public FilteredOutItem()
			{
				this.IndexInList = -1;
				this.Item = null;
			}

			public FilteredOutItem(int indexInList, object item) : this()
			{
				this.IndexInList = indexInList;
				this.Item = item;
			}

			public override string ToString()
			{
				return this.Item.ToString ();
			}
		}

		private const string NoMatch = "No match found";

		private bool		mFilteringInProcess = false;
		/// <summary>
		/// While true the Text setter ignores assignments, so list edits during filtering cannot
		/// overwrite the typed text.
		/// </summary>
		private bool		mLockText = false;

		private ArrayList	mFilteredOutItems = new ArrayList();


		private bool		mShowNoMatch = true;
		/// <summary>
		/// Cleared by selection changes and navigation keys; OnTextChanged then skips one filtering
		/// pass and sets it back to true.
		/// </summary>
		private bool		mDoNextFiltering = true;


		public FilteredComboBox()
		{
			this.DropDownStyle = ComboBoxStyle.DropDown;
		}


		#region Properties
		public bool TextLocked
		{
			get { return mLockText; }
		}

		public bool ShowNoMatch
		{
			get { return this.mShowNoMatch; }
			set
			{
				if(this.ShowNoMatch != value)
				{
					this.mShowNoMatch = value;
				}
			}
		}
		#endregion

		#region Criteria
		/// <summary>
		/// Reinserts in the order items were recorded, which is ascending original index, so each
		/// index is valid when used: from A,B,C,D with B and D removed, B goes back at 1 giving
		/// A,B,C, then D at 3.
		/// </summary>
		private void RestoreOriginalList()
		{
			this.Items.Remove(NoMatch);

			if(mFilteredOutItems.Count > 0)
			{
				foreach(FilteredOutItem item in mFilteredOutItems)
				{
					this.Items.Insert(item.IndexInList, item.Item);
				}

				mFilteredOutItems.Clear();
			}
		}

		private void ReduceList(string filter)
		{
			this.RestoreOriginalList();

			object currentItem = null;

			for(int i = 0; i < this.Items.Count; i++)
			{
				currentItem = this.Items[i];

				// A lower-case substring test, so an empty filter keeps every item.
				if(currentItem.ToString().ToLower().IndexOf(filter.ToLower()) < 0)
				{
					mFilteredOutItems.Add(new FilteredOutItem(i, currentItem));
				}
			}

			// Removal happens after the scan so the recorded indices refer to the full list.
			foreach(FilteredOutItem item in mFilteredOutItems)
			{
				if(this.Items.Contains(item.Item))
				{
					this.Items.Remove(item.Item);
				}
			}

			if(this.Items.Count == 0 && this.ShowNoMatch == true)
			{
				this.Items.Add(NoMatch);
			}
		}

		private void SelectCloserItem()
		{
			int minIndex = 0;
			int bestMatchIndex = -1;
			int tempIndex = -1;

			string itemString;

			for(int i = 0; i < this.Items.Count; i++)
			{
				itemString = this.Items[i].ToString();

				tempIndex = itemString.IndexOf(this.Text);

				if(tempIndex >= 0 && tempIndex < minIndex)
				{
					minIndex = tempIndex;
					bestMatchIndex = i;
				}
			}

			if(bestMatchIndex >=0)
			{
				this.SelectedIndex = bestMatchIndex;
			}
		}
		#endregion

		
		#region FilteringContext

		private void ApplyFilter(string filter)
		{
			if(this.mFilteringInProcess == false)
			{
				this.mFilteringInProcess = true;

                // Text and caret position are saved so they can be written back after the list is
                // rebuilt and the drop-down reopened.
                this.mLockText = true;
                string text = this.Text;
                int currentSelectionStart = SelectionStart;

                this.BeginUpdate();

				ReduceList(filter);

				if(this.DroppedDown == true)
				{
					this.DroppedDown = false;
				}

				this.DroppedDown = true;

				this.mLockText = false;
				
                this.Text = text;

                Select(currentSelectionStart, 0);

				this.EndUpdate();

				mFilteringInProcess = false;
			}
		}

		#endregion

		#region Events
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				if(this.TextLocked == false)
				{
					base.Text = value;
				}
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			if(this.mDoNextFiltering == true)
			{
				this.ApplyFilter(this.Text.ToLower());
			}
			else
			{
				this.mDoNextFiltering = true;
			}

			base.OnTextChanged (e);
		}

		protected override void OnSelectionChangeCommitted(EventArgs e)
		{
			base.OnSelectionChangeCommitted (e);

			this.mDoNextFiltering = false;
			this.RestoreOriginalList();
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			this.mDoNextFiltering = false;

			base.OnSelectedIndexChanged (e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if(this.DroppedDown == true)
			{
				if( e.KeyCode == Keys.Down || e.KeyCode == Keys.Up	||
					e.KeyCode == Keys.Next || e.KeyCode == Keys.Prior ||
					e.KeyCode == Keys.Home || e.KeyCode == Keys.End)
				{
					this.mDoNextFiltering = false;
				}
				else
				{
					this.mDoNextFiltering = true;
				}
			}
			else
			{
				this.mDoNextFiltering = true;
			}

			base.OnKeyDown (e);
		}
		#endregion
	}
}
