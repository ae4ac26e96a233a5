using System;
using System.IO;
using System.Text;
using System.Collections;

namespace RalroRo.Dalbevik
{
	/// <summary>
	/// Implementes the content type for application/x-www-form-urlencoded, i.e. 
	/// the old CGI data request form. It does not provide any file transfer functions
	/// and will and should not be used with any data files exceeding the scope of a
	/// reasonable command.
	/// </summary>
	class UrlEncodedFormData : HttpFormData
	{
		private Hashtable Fields = new Hashtable();

		/// <summary>
		/// Get the content type of this data containing object. 
		/// </summary>
		override public string ContentType
		{
			get
			{
				return "application/x-www-form-urlencoded";
			}
		}

		/// <summary>
		/// Return the total data length for this content.
		/// </summary>
		override public long ContentLength
		{
			// Sums the UTF-8 byte counts of each stored "name=escaped" pair and adds one ampersand
			// between each pair, so three fields add two bytes.
			get
			{
				int length = 0;
				foreach(string field in Fields.Values)
				{
					length += Encoding.UTF8.GetByteCount(field);
				}

				// With no fields the length stays zero rather than becoming minus one.
				if (Fields.Count > 0)
					length += Fields.Count - 1;

				return length;
			}
		}

		public UrlEncodedFormData()
		{
		}

		/// <summary>
		/// Set a text field in the content.
		/// The operation will override the previous field with
		/// the same name.
		/// </summary>
		/// <param name="name">the text field name.</param>
		/// <param name="value">The value to set the field. The
		/// field is deleted if the value is null.</param>
		override public void SetField(string name, string value)
		{
			// Keys are lower-cased, so "Name" and "name" replace each other, while the original
			// casing is still what gets written.
			string key = name.ToLower();
			
			// Null removes an existing field; null for an absent field is ignored.
			if (Fields.Contains(key) && value == null)
			{
				Fields.Remove(key);
				return;
			}

			if (value != null)
				Fields[key] = String.Format("{0}={1}", name, this.UrlEscape(value));
		}

		/// <summary>
		/// File fields are not supported by this content type.
		/// </summary>
		/// <param name="name">the file field name.</param>
		/// <param name="file">The FileInfo object to set the field.</param>
		override public void SetField(string name, FileInfo file)
		{
		   throw new NotSupportedException("Url encoded form data does not support file fields.");
		}

		/// <summary>
		/// Write the content data to the destination output. 
		/// </summary>
		/// <param name="output">The output stream to write to.</param>
		override public void WriteTo(Stream output, AsyncInvoker invoker)
		{
			// The Hashtable gives no fixed field order, so the written order can differ from the
			// order the fields were set.
			bool written = false;
			byte[] bytes = null;
			byte[] ANDS = {(byte) '&'};

			try
			{
				foreach(string field in Fields.Values)
				{
					// write a single ampersand before the next field
					if (written)
						output.Write(ANDS, 0, 1);

					bytes = Encoding.UTF8.GetBytes(field);
					output.Write(bytes, 0, bytes.Length);

					if (!written)
						written = true;
				}
			}
			catch (Exception e)
			{
				throw new TransportException(e.Message, e);
			}
		}

		/// <summary>
		/// Return the string representation of the content's byte contents. THIS PROPERTY
		/// SHOULD BE USED ONLY DURING DEBUGGING.
		/// </summary>
		public string DebugContent
		{
			get
			{
				MemoryStream buffer = new MemoryStream();
				this.WriteTo(buffer, null);
				byte[] b = buffer.ToArray();
				return Encoding.UTF8.GetString(b, 0, b.Length);
			}
		}

		/// <summary>
		/// Leaves letters, digits and - _ . ! ~ * ' ( ) as they are and writes every other UTF-8
		/// byte as %XX, so a space becomes %20 and "é" becomes %C3%A9.
		/// </summary>
		private string UrlEscape(string fragment)
		{
			string newString = String.Empty;
			if (fragment == null)
				return newString;

			byte[] bytes = Encoding.UTF8.GetBytes(fragment);
			foreach(byte b in bytes)
			{
				if ( b>96 && b<123 ||
					b>64 && b<91 ||
					b>47 && b<58 ||
					b==45 || b==95 || b==46 || b==33 || b==126 ||
					b==42 || b==39 || b==40 || b==41)
				{ 
					newString = newString + Convert.ToChar(b);
				}
				else
				{ 
					newString = newString + String.Format("%{0:X2}", b); 
				}
			}
			return newString;
		}
	}
}
