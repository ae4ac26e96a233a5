using System;
namespace SystemEditor.SystemFile {

	/// <summary>
	/// Tag used to identify a property method to reflection.
	/// </summary>
	/// <remarks>
	/// This is used so we can map a Class Property with an XML element tag.
	/// </remarks>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class IdentifierAttribute : Attribute {

		//================================================================================
		// Members
		//================================================================================

		/// <summary>
		/// The element tag this property is mapped to.
		/// </summary>
		private string _identifier;


		//================================================================================
		// Constructors
		//================================================================================

		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="id">Element tag.</param>
		public IdentifierAttribute(string id) { _identifier = id; }


		//================================================================================
		// Properties
		//================================================================================

		/// <summary>
		/// ReadOnly Property.
		/// </summary>
		public string Identifier { get { return _identifier; } }
	}
}
