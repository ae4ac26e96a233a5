using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
namespace SystemEditor.SystemFile {

	/// <summary>
	/// A class to use Reflection to bind fields to properties.
	/// </summary>
	/// <remarks>
	/// This class is static. It uses property names to identify properties for fields.
	/// </remarks>
	internal static class FieldMapping {
		//================================================================================
		// Members
		//================================================================================	                

		/// <summary>
		/// A dictionary object to hold a mapping of object paths and properties. This speeds up the 
		/// process of fetching data back and forth to controls.
		/// </summary>
		private static Dictionary<string, PropertyInfo> Dict;

		//================================================================================
		// Constructors
		//================================================================================


		/// <summary>
		/// Static constructor.
		/// </summary>
		/// <remarks>
		/// Ok, some assumptions here. We don't know what the mapping of Property names might be.
		/// The lazy way to do this is to scan our object model and do some basic reflection exclusively.
		/// This works as long as there are no duplicate IdentifierAttributes, as we don't care 
		/// necessarily what type the property is. We then check for an exact match in the 
		/// Get/Set property method.
		/// </remarks>
		static FieldMapping() {
			// Every identifier must be unique across all the listed types, because Dictionary.Add
			// throws on a duplicate key and the type initializer then fails for every later use of
			// this class.
			Dict = new Dictionary<string, PropertyInfo>();
            Add(typeof(SystemHeader));
            Add(typeof(ChannelPlanHeader));
            Add(typeof(ChannelHeaderBlock));
            Add(typeof(DigitalChannelBlock));
            Add(typeof(AnalogChannelBlock));
            Add(typeof(OtherChannelBlock));
            Add(typeof(LocationBlock));
            Add(typeof(DeviceSetupBlock));
            Add(typeof(Channel));
        }


		//================================================================================
		// Methods
		//================================================================================


		/// <summary>
		/// Finds and adds any matches in the type object to our mapping.
		/// </summary>
		/// <param name="t">The type with which to do a matching search.</param>
		private static void Add(Type t) {
			// Only public properties are returned by GetProperties(), so a tag on a non-public
			// property is never mapped.
			PropertyInfo[] prop = t.GetProperties();
			foreach (PropertyInfo p in prop) {
				object[] attr = p.GetCustomAttributes(true);
				foreach (object o in attr) {
					if (o is IdentifierAttribute) {
						IdentifierAttribute ia = (IdentifierAttribute)o;
						Dict.Add(ia.Identifier, p);
						// Only the first IdentifierAttribute on a property is used.
						break;
					}
				}
			}
		}

		/// <summary>
		/// Can be used to get property type information for a field.
		/// </summary>
		/// <param name="id">The string id to look up.</param>
		/// <returns>A type object.</returns>
		/// <remarks>
		/// In theory this is an expensive look up. It does a dictionary match.
		/// </remarks>
		public static PropertyInfo Map(string id) {
			// Returns null for an unknown id rather than throwing.
			return Dict.ContainsKey(id) ? Dict[id] : null;
		}

		/// <summary>
		/// Can be used to get property type information for a field.
		/// </summary>
		/// <param name="id">The string id to look up.</param>
		/// <param name="type">Type type to use to verify match.</param>
		/// <returns>A type object.</returns>
		/// <remarks>
		/// In theory this is an expensive look up. It does a dictionary match.
		/// </remarks>
		public static PropertyInfo Map(string id, Type type) {
			PropertyInfo pi = Dict.ContainsKey(id) ? Dict[id] : null;
			if (pi != null) {
				// An exact DeclaringType match is required, so a property inherited from a base
				// type is rejected when a derived type is passed.
				if (!pi.DeclaringType.Equals(type)) {
					pi = null;
				}
			}
			return pi;
		}

		/// <summary>
		/// Gets the property value.
		/// </summary>
		/// <param name="obj">The object from which to get a value.</param>
		/// <param name="id">The Property name.</param>
		/// <returns>A value.</returns>
		/// <exception cref="System.Exception"></exception>
		/// <remarks>
		/// This is an expensive prodcedure. It looks for the Property by name.
		/// </remarks>
		public static string GetField(object obj, string id) {
			PropertyInfo pi = Dict.ContainsKey(id) ? Dict[id] : null;
			if (pi != null) {
				// Throws if the property's current value is null.
				return pi.GetValue(obj, null).ToString();
			}
			// An id with no mapping throws a bare Exception rather than returning an empty value.
			throw new System.Exception();
		}

		/// <summary>
		/// Sets the property value.
		/// </summary>
		/// <param name="obj">The object to set.</param>
		/// <param name="id">The path to use to set the value.</param>
		/// <param name="value">The value to set it to.</param>
		/// <remarks>
		/// This is an expensive operation. It requires a lot of object bootom before settings.
		/// Luckily this action is not heavily used....
		/// </remarks>
		public static void SetField(object obj, string id, string value) {
			// Map returns null for an unknown id, so pi.PropertyType then throws
			// NullReferenceException.
			PropertyInfo pi = Map(id);
			object val = null;
			Type type = pi.PropertyType;
			if (type == typeof(UInt16)) {
				UInt16 n = 0;
				try {
				  // Text that does not convert, including text out of range, leaves the property
				  // as it was. Example: "70000" into a UInt16 property stores nothing. The
				  // branches below work the same way.
				  n = Convert.ToUInt16(value);
				}
				catch (Exception e) {
				  return;
				}
				 finally {
				  val = n;
				}
			}
			else if (type == typeof(UInt32)) {
				UInt32 n = 0;
				try {
				  n = Convert.ToUInt32(value);
				}
				catch(Exception ex) {
				  return;
				}
				 finally {
				  val = n;
				}
			}
			else if (type == typeof(UInt64)) {
				UInt64 n = 0;
				try {
				  n = Convert.ToUInt64(value);
				}
				catch (Exception e) {
				  return;
				}
				 finally {
				  val = n;
				}
			}
			else if (type == typeof(Int16)) {
				Int16 n = 0;
				try {
				  n = Convert.ToInt16(value);
				}
				catch (Exception e) {
				  return;
				}
				 finally {
				  val = n;
				}
			}
			else if (type == typeof(Int32)) {
				Int32 n = 0;
				try {
				  n = Convert.ToInt32(value);
				}
				catch (Exception e) {
				  return;
				}
				 finally {
				  val = n;
				}
			}
			else if (type == typeof(Int64)) {
				Int64 n = 0;
				try {
				  n = Convert.ToInt64(value);
				}
				catch (Exception e) {
				  return;
				}
				 finally {
				  val = n;
				}
			}
			else if (type == typeof(float)) {
				float n = 0;
				try {
				  n = Convert.ToSingle(value);
				}
				catch (Exception e) {
				  return;
				}
				 finally {
				  val = n;
				}
			}
			else if (type == typeof(double)) {
				double n = 0;
				try {
				  n = Convert.ToDouble(value);
				}
				catch (Exception e) {
				  return;
				}
				 finally {
				  val = n;
				}
			}
			else if (type == typeof(byte)) {
				byte n = 0;
				try {
				  n = Convert.ToByte(value);
				}
				catch (Exception e) {
				  return;
				}
				 finally {
				  val = n;
				}
			}
			else if (type == typeof(bool)) {
				bool n = false;
				try {
				  // Convert.ToBoolean accepts only "True" or "False", ignoring case, so "1"
				  // leaves the property as it was.
				  n = Convert.ToBoolean(value);
				}
				catch (Exception e) {
				  return;
				}
				 finally {
				  val = n;
				}
			}
			else {
				// Types without a branch, such as string, get the raw text. SetValue fails if the
				// property has some other type.
				val = value;
			}
            // A setter that throws is reported in a message box and not passed to the caller.
            try { pi.SetValue(obj, val, null); }
            catch (Exception ex) {
               MessageBox.Show(ex.Message,SystemEditor.SystemFile.Properties.Resources.Error);
            }
		}
	}
}
