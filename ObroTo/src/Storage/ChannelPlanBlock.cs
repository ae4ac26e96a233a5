using ObroTo.Storage;

 #pragma warning disable 162

namespace ObroTo.Storage
{
	public enum ChannelPlanBlockTypes : ushort
	{
		ChannelPlanList	= 1,
		ChannelPlan		= 2,
		Channel			= 3,
		OtherChannel	= 4,
		DigitalChannel	= 5,
		AnalogChannel	= 6,
	}

	/// <summary>
	/// Offsets that begin after the 4-byte block header.
	/// </summary>
	public enum ChannelPlanListValuesOffset : long
	{
		ChannelPlanCount			= 4,
		DefaultChannelPlanName		= 6,
	}

	public enum ChannelPlanValuesOffset : long
	{
		Name						= 4,
		/// <summary>
		/// Fixed-width null-terminated text fields: Description sits at offset 25, Author at 126,
		/// CountryCode at 157 and ChannelCount at 161.
		/// </summary>
		Description					= Name + 21,		// name is 20 + trailing null character
		Author						= Description + 101,	// description is 100 + trailing null character
		CountryCode					= Author + 31,		// author is 30 + trailing null character
		ChannelCount				= CountryCode + 4,	// country code is 3 + trailing null character
	}
}
