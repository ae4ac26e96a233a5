using System;
using System.Resources;
using System.Reflection;

namespace ObroTo
{
	/// <summary>
	/// Gives access to the string resources of the framework.
	/// </summary>
	public class NordeBex
	{
		private static ResourceManager mMgr;
		private ResourceManager mInstMgr;

		
		static NordeBex()
		{
			// A static constructor runs only once, so the default manager is created just one
			// time; a later setter can still replace it.
			if(mMgr==null)
			{
				mMgr = new ResourceManager("ObroTo.ObroTo",System.Reflection.Assembly.GetExecutingAssembly());
			}
		}
		
		/// <summary>
		/// Constructor for NordeBex class. Allows to set inividual ResourceManagers via parameter
		/// </summary>
		/// <param name="rm">Instance specific manager; if null, the default manager of the framework is used</param>
		public NordeBex(ResourceManager rm)
		{
			if(rm!=null)
			{
				mInstMgr = rm;
			}
			else
			{
				// With no manager passed in, the instance gets its own manager, created the same
				// way as the static default.
				mInstMgr = new ResourceManager("ObroTo.ObroTo",System.Reflection.Assembly.GetExecutingAssembly());
			}
		}

		/// <summary>
		/// Static property to set new resources (static)
		/// </summary>
		public static ResourceManager Mgr
		{
			get	{ return mMgr; }
			set	{ mMgr = value; }
		}

		/// <summary>
		/// Instance property (for access from objects of NordeBex)
		/// </summary>
		public ResourceManager InstMgr
		{
			get	{ return mInstMgr; }
			set	{ mInstMgr = value; }
		}


		/// <summary>
		/// GetString routine returns string from resource file depending on instance assignment.
		/// </summary>
		/// <param name="id">Resource ID</param>
		/// <returns>String (or null) as being stored in the file to the ID provided, "???" if no manager is set</returns>
		public string GetString(string id)
		{
			// This uses InstMgr, so the manager given to the constructor determines lookups.
			if(InstMgr!=null)
			{
				// ResourceManager returns null for an id that is not found.
				return InstMgr.GetString(id);
			}
			else
			{
				return "???";
			}
		}

	}
}
