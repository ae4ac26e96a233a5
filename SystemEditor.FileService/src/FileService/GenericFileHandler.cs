
/*
 * Treats every file item as handled, offers no context menu, and gives each item one property page
 * built from GenericProperty.
 */
namespace SystemEditor.FileService
{
	public class GenericFileHandler : IFileHandler
	{
		#region IFileHandler Members

		public bool Handled(IFileItem item)
		{
			return true;
		}

		public IMenuItem GetContexMenu(IFileItem item)
		{
            return null;
		}

		public PropertyPages GetPropPages(IFileItem item)
		{
			PropertyPages pages = new PropertyPages();

			pages.Add(new GenericProperty(item));
			return pages;
		}
		#endregion
	}
}
