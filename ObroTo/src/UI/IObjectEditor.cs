namespace ObroTo.UI 
{
	/// <summary>
	/// Summary description for IObjectEditor.
	/// </summary>
	public interface IObjectEditor
	{
		/// <summary>
		/// The object the editor currently displays and changes.
		/// </summary>
		object EditedItem{get; set;}
	}
}
