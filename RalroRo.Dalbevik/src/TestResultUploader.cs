/*
 * Declares an empty class whose constructor does nothing.
 */
namespace RalroRo.Dalbevik
{
	class TestResultUploader
	{
		public TestResultUploader()
		{
		}
	}

}
