using System.Resources;
using System.Reflection;

namespace QuareLix
{
	/// <summary>
	/// Summary description for NordeBexs.
	/// </summary>
	public class NordeBex
	{
		public NordeBex() 
		{
			// Create the Resource Manager for QuareLix Resources, if they do not exist already
			if (mResMgr == null)
			{
				// Created only once and shared by every instance through the static field, so the
				// first construction decides the manager used by all.
				mResMgr = new ResourceManager("QuareLix.QuareLix", Assembly.GetExecutingAssembly());
			}
		}

		public ResourceManager Mgr
		{
			get { return mResMgr; }
		}

		static private ResourceManager mResMgr;
	}
}
