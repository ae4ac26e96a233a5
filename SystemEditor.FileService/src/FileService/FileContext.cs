/*
 * Carries one FileActions value, defaulting to FileActions.None when built without arguments.
 */
using System;

namespace SystemEditor.FileService{
	public class FileContext 
	{
		public FileActions Action;
		
		public FileContext()
		{
			Action = FileActions.None;
		}
		
		public FileContext(FileActions act)
		{
			this.Action = act;
		}
	}
}
