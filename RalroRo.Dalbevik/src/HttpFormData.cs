using System.IO;

namespace RalroRo.Dalbevik
{
	/// <summary>
	/// An abstract class for the components of an http form data request.
	/// Implementers of this class implements content types for multipart/form-data
	/// and application/x-www-form-url-encoded methods.
	/// </summary>
	abstract class HttpFormData
	{
		abstract public string ContentType {get;}

		abstract public long ContentLength {get;}

		abstract public void SetField(string name, string value);

		abstract public void SetField(string name, FileInfo file);

		abstract public void WriteTo(Stream output, AsyncInvoker invoker);

		/// <summary>
		/// Arguments come in name, value pairs; an odd count throws IndexOutOfRangeException on the
		/// final name.
		/// </summary>
		public void AddTextFields(params string[] fields)
		{
			for (int i=0; i<fields.Length; i+=2)
				SetField(fields[i], fields[i+1]);
		}

		/// <summary>
		/// Arguments come in name, path pairs; each path becomes a FileInfo, which need not exist
		/// until the upload is written.
		/// </summary>
		public void AddFileFields(params string[] fields)
		{
			for (int i=0; i<fields.Length; i+=2)
			{
				FileInfo file = new FileInfo(fields[i+1]);
				SetField(fields[i], file);
			}
		}
	}
}
