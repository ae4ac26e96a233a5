/*
 * Formats a Boolean as one of two texts: either a custom pair given to the constructor, or a pair
 * looked up as resource strings for a DefaultBooleanFormats value. GetFormattedValue picks
 * TrueText or FalseText by the value and rejects other types.
 */
using System;

namespace ObroTo.Attributes
{
	public class BooleanCustomFormatAttribute : FormatAttribute
	{
		private BooleanCustomFormatAttribute.DefaultBooleanFormats mBooleanFormat;
		/// <summary>
		/// These defaults stay in effect for Custom passed to the enum constructor, which has no
		/// case in LoadDefaultFormat.
		/// </summary>
		private string mTrueText = "True";
		private string mFalseText = "False";

		public BooleanCustomFormatAttribute( string trueText, string falseText )
		{
			// Marks the pair as custom, so BooleanFormat reports Custom.
			mBooleanFormat = DefaultBooleanFormats.Custom;
			mTrueText = trueText;
			mFalseText = falseText;
		}

		public BooleanCustomFormatAttribute(BooleanCustomFormatAttribute.DefaultBooleanFormats defaultFormat)
		{
			LoadDefaultFormat(defaultFormat);
		}

		public BooleanCustomFormatAttribute.DefaultBooleanFormats BooleanFormat
		{
			get {return mBooleanFormat;}
		}

		public string TrueText
		{
			get{ return mTrueText; }
		}

		public string FalseText
		{
			get{ return mFalseText; }
		}

		private void LoadDefaultFormat(BooleanCustomFormatAttribute.DefaultBooleanFormats defaultFormat)
		{
			// Recorded before the lookup, so BooleanFormat keeps the requested value even when the
			// lookup fails.
			mBooleanFormat = defaultFormat;

			try
			{
				NordeBex nordeBex = new NordeBex(null);

				// For example, YesNo looks up the "Yes" and "No" keys; a Hidden pair shares its
				// "Hidden" key with another format.
				switch (defaultFormat)
				{
					case DefaultBooleanFormats.None:
						mTrueText = nordeBex.InstMgr.GetString("True");
						mFalseText = nordeBex.InstMgr.GetString("False");
					break;
					case DefaultBooleanFormats.YesNo:
						mTrueText = nordeBex.InstMgr.GetString("Yes");
						mFalseText = nordeBex.InstMgr.GetString("No");
					break;
					case DefaultBooleanFormats.VisibleHidden:
						mTrueText = nordeBex.InstMgr.GetString("Visible");
						mFalseText = nordeBex.InstMgr.GetString("Hidden");
					break;
					case DefaultBooleanFormats.ShownHidden:
						mTrueText = nordeBex.InstMgr.GetString("Shown");
						mFalseText = nordeBex.InstMgr.GetString("Hidden");
					break;
					case DefaultBooleanFormats.VisibleInvisible:
						mTrueText = nordeBex.InstMgr.GetString("Visible");
						mFalseText = nordeBex.InstMgr.GetString("Invisible");
					break;
					case DefaultBooleanFormats.ActiveInactive:
						mTrueText = nordeBex.InstMgr.GetString("Active");
						mFalseText = nordeBex.InstMgr.GetString("Inactive");
						break;
					case DefaultBooleanFormats.CompletedNotCompleted:
						mTrueText = nordeBex.InstMgr.GetString("Completed");
						mFalseText = nordeBex.InstMgr.GetString("NotCompleted");
					break;
					case DefaultBooleanFormats.PendingDone:
						mTrueText = nordeBex.InstMgr.GetString("Pending");
						mFalseText = nordeBex.InstMgr.GetString("Done");
					break;
					case DefaultBooleanFormats.CompletedPending:
						mTrueText = nordeBex.InstMgr.GetString("Completed");
						mFalseText = nordeBex.InstMgr.GetString("Pending");
					break;
				}
			}
			catch (Exception)
			{
				// Any exception from creating nordeBex or looking up a string leaves both texts as
				// this fixed text instead of failing the attribute's construction.
				mTrueText = "Resource error";
				mFalseText = "Resource error";
			}
		}

		public override string GetFormattedValue(object value)
		{
			string formatted = string.Empty;

			// A null value throws NullReferenceException here, before any check.
			if (value.GetType().IsAssignableFrom(typeof(Boolean)))
			{
				bool objValue = (bool)value;
				if (objValue == true)
				{				
					formatted = TrueText;
				}
				else
				{
					formatted = FalseText;
				}
			}
			else
			{
				// Types other than Boolean are refused rather than formatted by ToString.
				throw new ArgumentException("BooleanCustomFormatAttribute can only format a Boolean value");
			}

			return formatted;
		}

		/// <summary>
		/// Custom marks a pair given by the constructor; the other members each pick a resource-key
		/// pair.
		/// </summary>
		public enum DefaultBooleanFormats
		{
			None,
			Custom,
			YesNo,
			VisibleHidden,
			ShownHidden,
			VisibleInvisible,
			ActiveInactive,
			CompletedNotCompleted,
			PendingDone,
			CompletedPending
		}
	}
}
