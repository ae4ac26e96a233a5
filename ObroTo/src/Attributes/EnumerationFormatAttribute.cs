using System;
using System.Collections;
using System.Resources;
using System.Reflection;

namespace ObroTo.Attributes
{
	/// <summary>
	/// Summary description for EnumerationFormatAttribute.
	/// </summary>
	public class EnumerationFormatAttribute : FormatAttribute
	{
		/// <summary>
		/// Maps each enum name to the string at the same index. If the lengths differ or either
		/// argument is null, the map stays unset and the format stays None.
		/// </summary>
		public EnumerationFormatAttribute( Enum enumeration, string[] strings )
			: base()
		{
			if( enumeration != null && strings != null )
			{
				string[] names = EnumUtil.GetNames( enumeration.GetType() );
				if( names.Length == strings.Length  )
				{
					mFormat = DefaultEnumerations.Custom;
					mStrings = new Hashtable();

					for( int i = 0; i < names.Length; i++ )
					{
						mStrings.Add( names[i], strings[i] );
					}
				}
			}
		}

		/// <summary>
		/// The dictionary is used as given, keyed by the enum name string.
		/// </summary>
		public EnumerationFormatAttribute( IDictionary strings )
			: base()
		{
			mFormat = DefaultEnumerations.Custom;
			mStrings = strings;
		}

		public EnumerationFormatAttribute( Type enumType )
			: base()
		{
			LoadFromResources( enumType );
		}

		public enum DefaultEnumerations
		{
			None,
			Custom,
		}

		public DefaultEnumerations EnumFormat
		{
			get{ return mFormat; }
		}

		/// <summary>
		/// Looks up each enum name under the key "EnumName.Member" in the assembly's resources. The
		/// results are not stored, so mFormat stays None afterwards.
		/// </summary>
		private void LoadFromResources( Type enumType )
		{
			if( enumType != null )
			{
				Assembly assembly = Assembly.GetAssembly(enumType);
				if(assembly != null)
				{
					ResourceManager rm = new ResourceManager(assembly.GetName().Name, assembly);

					string[] names = Enum.GetNames(enumType);
					string keyRoot = enumType.Name;

					string key;
					foreach(string name in names)
					{
						try
						{
							key = keyRoot + "." + name;
							rm.GetString(key);
						}
						catch(Exception)
						{
							GetDisplayableName( name );
						}
					}
				}
			}
		}

		#region static
		public static string GetDisplayableName( Enum value )
		{
			return GetDisplayableName( value.ToString() );
		}

		/// <summary>
		/// Turns an identifier into readable text: "eMaxValue_2" becomes "Max Value 2", and
		/// "Item2B" becomes "Item 2 B".
		/// </summary>
		public static string GetDisplayableName( string value )
		{
			string dispName = "";
			if( value != null )
			{
				dispName = value;

				// Remove whitespace and '_' from the beginning and end
				dispName = dispName.TrimStart(new char[] { ' ', '_' });
				dispName = dispName.TrimEnd(new char[] { '_' });
				// Change any remaining '_' to ' '
				dispName = dispName.Replace( "_", " " );

				// Drops a leading lowercase 'e' only when an uppercase letter follows it, so
				// "eRed" becomes "Red" but "east" is left as it is.
				if(dispName.Length > 1 && dispName[0] == 'e' && char.IsUpper(dispName[1]))
					dispName = dispName.Remove(0,1);

				// Insert spaces before capital letters that are not the first letter of the 
				// name and that are following a lowercase letter or a whitespace.  Also insert
				// a space before a number if it follows a letter and before a letter if it
				// follows a number.
				Char last = dispName[0];
				for(int i=1; i < dispName.Length; i++)
				{
					if(	char.IsLower(last) && char.IsUpper(dispName[i]) ||
						char.IsNumber(last) && char.IsLetter(dispName[i]) ||
						char.IsLetter(last) && char.IsNumber(dispName[i]) )
					{
						dispName = dispName.Insert(i, " ");
						// Skips the inserted space so the same character is not checked twice.
						i++;
					}

					if(i < dispName.Length)
						last = dispName[i];
				}
			}
			
			return dispName;
		}
		#endregion


		/// <summary>
		/// Tries the formatted text first, then the raw enum name. Returns null when nothing
		/// matches or when the type is not an enum.
		/// </summary>
		public override object Parse( string formattedValue, Type type )
		{
			object ret = null;

			if( type != null && type.IsEnum )
			{
				Array values = Enum.GetValues( type );
				foreach( object val in values )
				{
					if( GetFormattedValue( val ) == formattedValue )
					{
						ret = val;
						break; // should only be one instance
					}
				}

				// else do normal parse
				if(ret == null)
				{
					foreach( object val in values )
					{
						if( val.ToString() == formattedValue )
						{
							ret = val;
							break; // should only be one instance
						}
					}
				}
			}

			return ret;
		}


		public override string GetFormattedValue( object value )
		{
			string ret = string.Empty;

			if( value is Enum )
			{
				if(mError != null)
				{
					ret = mError;
				}
				else if( mFormat == DefaultEnumerations.None || !mStrings.Contains(value.ToString()) )
				{
					ret = GetDisplayableName( (Enum)value );
				}
				else
				{
					ret = (string)mStrings[value.ToString()];
				}
			}
			else
				throw new ArgumentException( "EnumerationFormatAttribute can only format a defined Enum value" );

			return ret;
		}

		DefaultEnumerations mFormat;
		IDictionary mStrings = null;
		String mError;
	}
}
