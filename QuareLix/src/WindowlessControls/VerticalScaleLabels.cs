/*
 * Lays out a column of numeric labels for a vertical scale, one per division boundary, from
 * TopValue at the top to BottomValue at the bottom. The labels are child Label controls kept in
 * mLabelList and also registered in ChildControls. Each property change, size change, parent
 * change or move or resize of the reference grid calls AdjustScaleLabels. AdjustScaleLabels first
 * matches the label count to DivisionCount + 1, then sets each label's text and position. When a
 * reference grid is set, the labels line up with the grid's vertical extent instead of this
 * control's own client area.
 */
using System;
using System.Collections;
using System.Drawing;

using ObroTo.Attributes;

namespace QuareLix.WindowlessControls
{
	/// <summary>
	/// Summary description for VerticalScaleLabels.
	/// </summary>
	public class VerticalScaleLabels : WindowlessControl
	{
		#region Events

		public event System.EventHandler LimitsChanged;

		public event System.EventHandler DivisionCountChanged;

		public event System.EventHandler LabelFormatChanged;

		public event System.EventHandler UnitsChanged;

		public event System.EventHandler ReferenceGridChanged;

		#endregion

		#region Private Members
		
		/// <summary>
		/// There are always DivisionCount + 1 labels; the setter rejects zero.
		/// </summary>
		private int							mDivisionCount = 1;
		private float						mTopValue;
		private float						mBottomValue;
		private Grid						mGridReference;

		private FormatAttribute				mLabelFormat;
		private UnitsAttribute				mUnits;

		private ArrayList					mLabelList = new ArrayList();

		private Label						mUnitsLabel;

		/// <summary>
		/// The same delegate instance is attached to and detached from each reference grid's
		/// SizeChanged and LocationChanged events.
		/// </summary>
		private System.EventHandler			mReferenceGridChanged;

		#endregion
		
		#region Constructor
		public VerticalScaleLabels() : base()
		{
			this.ForeColor = ObroTo.RalroroColors.ScaleTextColor;
			InitializeComponents();
			mReferenceGridChanged = new EventHandler(ReferenceGrid_Changed);
		}
		#endregion
		
		#region Public Properties
		public float TopValue
		{
			get
			{
				return mTopValue;
			}
			set
			{
				if (this.TopValue != value)
				{
					this.mTopValue = value;
					this.AdjustScaleLabels();
					this.OnLimitsChanged(EventArgs.Empty);
					this.Refresh();
				}
			}
		}

		public float BottomValue
		{
			get
			{
				return mBottomValue;
			}
			set
			{
				if (this.BottomValue != value)
				{
					this.mBottomValue = value;
					this.AdjustScaleLabels();
					this.OnLimitsChanged(EventArgs.Empty);
					this.Refresh();
				}
			}
		}

		public int DivisionCount
		{
			get
			{
				return mDivisionCount;
			}
			set
			{
				// Zero throws before any state changes; the int is compared against 0f.
				if (value == 0f)
					throw new ArgumentException("There must be at least one division");
				if (mDivisionCount != value)
				{
					mDivisionCount = value;
					this.AdjustScaleLabels();
					this.OnDivisionCountChanged(EventArgs.Empty);
					this.Refresh();
				}
			}
		}

		public FormatAttribute LabelFormat
		{
			get
			{
				return mLabelFormat;
			}
			set
			{
				if (this.LabelFormat != value)
				{
					mLabelFormat = value;
					this.AdjustScaleLabels();
					this.OnLabelFormatChanged(EventArgs.Empty);
					this.Refresh();
				}
			}
		}

		public UnitsAttribute Units
		{
			get
			{
				return mUnits;
			}
			set
			{
				if (this.Units != value)
				{
					mUnits = value;
					// The abbreviation is copied only for a non-null unit; with a null unit,
					// AdjustScaleLabels hides the units label.
					if (mUnits != null)
						mUnitsLabel.Text = mUnits.Abbreviation;
					this.AdjustScaleLabels();
					this.OnUnitsChanged(EventArgs.Empty);
					this.Refresh();
				}
			}
		}

		public Grid ReferenceGrid
		{
			get
			{
				return mGridReference;
			}
			set
			{
				if (this.ReferenceGrid != value)
				{
					// The old grid is unhooked first, so its later moves or resizes no longer
					// re-layout these labels.
					if (mGridReference != null)
					{
						mGridReference.SizeChanged     -= mReferenceGridChanged;
						mGridReference.LocationChanged -= mReferenceGridChanged;
					}
					mGridReference = value;
					if (mGridReference != null)
					{
						mGridReference.SizeChanged += mReferenceGridChanged;
						mGridReference.LocationChanged += mReferenceGridChanged;
					}
					this.AdjustScaleLabels();
					this.OnReferenceGridChanged(EventArgs.Empty);
					this.Refresh();
				}
			}
		}
		#endregion
		
		#region Private properties

		private int VisibleScaleCount
		{
			get
			{
				return DivisionCount + 1;
			}
		}
		#endregion

		#region Private methods

		private void InitializeComponents()
		{
			mUnitsLabel = new Label();
			mUnitsLabel.Visible = false;
			mUnitsLabel.LocationOrigin = LocationOrigins.TopRight;
			mUnitsLabel.SizeToContent = true;
			this.ChildControls.Add(mUnitsLabel);
		}

		private void AdjustScaleLabels()
		{
			// The count is fixed first, so indexes 0 to DivisionCount are valid for GetScaleText
			// and GetScaleLocation.
			if (mLabelList.Count != this.VisibleScaleCount)
				AdjustScaleLabelCount(VisibleScaleCount);
			Label lb = null;
			for (int i = 0; i < mLabelList.Count; i++)
			{
				Label l = (Label)mLabelList[i];
				// lb ends up as the first label, the top value, and the units label is placed at
				// its bottom-right corner.
				if (lb == null)
					lb = l;
				l.Text = GetScaleText(i);
				l.Location = GetScaleLocation(i);
			}
			if (Units != null && lb != null)
			{
				mUnitsLabel.Location = new Point(lb.Bounds.Right, lb.Bounds.Bottom);
				mUnitsLabel.Visible = true;
			}
			else
				mUnitsLabel.Visible = false;
		}

		private void AdjustScaleLabelCount(int iCount)
		{
			// Surplus labels are taken from the front and new ones appended, each kept in step
			// with ChildControls.
			while (mLabelList.Count > iCount)
			{
				Label l = (Label)mLabelList[0];
				mLabelList.RemoveAt(0);
				ChildControls.Remove(l);
			}
			while (mLabelList.Count < iCount)
			{
				Label l = new Label();
				l.SizeToContent = true;
				l.LocationOrigin = LocationOrigins.CenterRight;
				mLabelList.Add(l);
				ChildControls.Add(l);
			}
		}

		#endregion

		#region Protected methods

		protected virtual void OnLimitsChanged(EventArgs e)
		{
			if (LimitsChanged != null)
				LimitsChanged(this, e);
		}

		protected virtual void OnDivisionCountChanged(EventArgs e)
		{
			if (DivisionCountChanged != null)
				DivisionCountChanged(this, e);
		}

		protected virtual void OnLabelFormatChanged(EventArgs e)
		{
			if (LabelFormatChanged != null)
				LabelFormatChanged(this, e);
		}

		protected virtual void OnUnitsChanged(EventArgs e)
		{
			if (UnitsChanged != null)
				UnitsChanged(this, e);
		}

		protected virtual void OnReferenceGridChanged(EventArgs e)
		{
			if (this.ReferenceGridChanged != null)
				ReferenceGridChanged(this, e);
		}
		#endregion
		
		#region Helper methods

		public float GetScaleValue(int iIndex)
		{
			float fResult = 0.0f;
			if (iIndex <= this.DivisionCount)
			{
				// Linear interpolation from top to bottom, e.g. Top 100, Bottom 0, DivisionCount 4
				// and index 1 give 100 + (-100 * 0.25) = 75.
				float fInterval = BottomValue - TopValue;
				fResult = TopValue + ((float)(fInterval * ((float)iIndex / (float)(DivisionCount))));
			}
			else
				throw new ArgumentException(this.GetType().Name + " : The provided scale index is out of range");
			
			return fResult;

		}

		public string GetScaleText(int iIndex)
		{
			string strResult = string.Empty;
			float dValue = GetScaleValue(iIndex);
			if (this.LabelFormat != null)
				strResult = LabelFormat.GetFormattedValue(dValue) as string;
			else
				strResult = dValue.ToString();
			return strResult;
		}

		public Point GetScaleLocation(int iIndex)
		{
			Rectangle rect = this.ClientRectangle;
			if (ReferenceGrid != null)
				rect = new Rectangle(0, ReferenceGrid.ScreenRectangle.Top - this.ScreenRectangle.Top, Width, ReferenceGrid.Height);
			// X is the right edge, matching the labels' CenterRight origin; e.g. top 10, height
			// 200, DivisionCount 4 and index 1 give Y = ceiling(10 + 50) = 60.
			return new Point(rect.Width, (int)Math.Ceiling(rect.Top + ((float)rect.Height * ((float)iIndex / (float)DivisionCount))));
		}
		#endregion

		protected override void OnSizeChanged(EventArgs e)
		{
			AdjustScaleLabels();
			base.OnSizeChanged (e);
		}

		protected override void OnParentChanged(EventArgs e)
		{
			// All labels are removed and then recreated for the new parent.
			AdjustScaleLabelCount(0);
			AdjustScaleLabels();
			base.OnParentChanged (e);
		}

		private void ReferenceGrid_Changed(object sender, EventArgs e)
		{
			// A moved or resized grid changes where each label belongs, so the layout is
			// recomputed.
			AdjustScaleLabels();
		}
	}
}
