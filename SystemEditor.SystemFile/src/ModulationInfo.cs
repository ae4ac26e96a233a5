namespace SystemEditor.SystemFile {
	/// <summary>
	/// An object to hold modulation mapping data.
	/// </summary>
	public class ModulationInfo {
		/// <summary>
		/// Value to use on elements that define a Modulation Id.
		/// </summary>
		public int Id;

		/// <summary>
		/// Character used to denote this type of QAM modulation.
		/// </summary>
		public char Annex;

		/// <summary>
		/// Bandwidth element for modulation.
		/// </summary>
		public string DefBandwidth;

		/// <summary>
		/// Symbol element for modulation.
		/// </summary>
		public string DefSymbolRate;

		/// <summary>
		/// Default J.83 Polarity for modulation.
		/// </summary>
		public string DefPolarity;

		/// <summary>
		/// Default Va1 for modulation. 
		/// </summary>
		public string DefVa1;

		/// <summary>
		/// Default Va2 for modulation.
		/// </summary>
		public string DefVa2;

	}
}
