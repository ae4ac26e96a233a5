using System;
using System.IO;
using System.Text;
using System.Collections;

namespace RalroRo.Dalbevik
{
	/// <summary>
	/// Implementes the content type for multipart/form-data, i.e. file uploads.
	/// </summary>
	class MultiPartFormData : HttpFormData
	{
		private string Boundary = String.Empty;
		private Hashtable Fields = new Hashtable();

		/// <summary>
		/// Get the content type of this data containing object. 
		/// </summary>
		override public string ContentType
		{
			get
			{
				return "multipart/form-data; boundary=" + Boundary;
			}
		}

		/// <summary>
		/// Return the total data length for this content.
		/// </summary>
		override public long ContentLength
		{
			get
			{
				long length = 0;
				foreach(object field in Fields.Values)
				{
					if (field is TextField)
						length += ((TextField) field).Data.Length;
					else if (field is FileField)
					{
						FileField ff = (FileField) field;
						// Covers the part header, the file bytes, and the CRLF written after them;
						// the file length is taken at this moment, so a file that changes before
						// upload makes the total wrong.
						length += ff.Data.Length + ff.File.Length + 2; // length of the field headers and the line ending.
					}
				}

				// Adds the closing "--" + boundary + "--" marker, four bytes longer than the
				// boundary itself.
				return length + Boundary.Length + 4; // length of content boundary
			}
		}

		public MultiPartFormData()
		{
			// One boundary per instance; every part built later embeds it, so it must be set
			// before any SetField call.
			Boundary = this.CreateBoundary();
		}

		/// <summary>
		/// Set a text field in the content.
		/// 
		/// The operation will override the previous field with
		/// the same name.
		/// </summary>
		/// <param name="name">the text field name.</param>
		/// <param name="value">The value to set the field. The
		/// field is deleted if the value is null.</param>
		override public void SetField(string name, string value)
		{
			string key = name.ToLower();
			if (Fields.Contains(key) && value == null)
			{
				Fields.Remove(key);
				return;
			}

			// Unlike the URL-encoded form, a null value for an absent key stores a part with an
			// empty value rather than being ignored.
			Fields[key] = new TextField(name, value, Boundary);
		}

		/// <summary>
		/// Set a file field in the content.
		/// 
		/// The operation will override the previous field with
		/// the same name.
		/// </summary>
		/// <param name="name">the file field name.</param>
		/// <param name="file">The FileInfo object to set the field. The
		/// field is deleted if the file is null.</param>
		/// <seealso cref="FileInfo">File Input Stream Class</seealso>
		override public void SetField(string name, FileInfo file)
		{
			string key = name.ToLower();
			if (Fields.Contains(key) && file == null)
			{
				Fields.Remove(key);
				return;
			}

			// A null file for an absent key reaches the FileField constructor and fails on
			// file.FullName.
			Fields[key] = new FileField(name, file, Boundary);
		}


		/// <summary>
		/// Write the content data to the destination output. 
		/// </summary>
		/// <param name="output">The output stream to write to.</param>
		override public void WriteTo(Stream output, AsyncInvoker invoker)
		{
			// The total is computed up front, so progress is reported against the same figure as
			// the declared content length.
			long totalBytes = this.ContentLength;
			byte[] buffer = null;
			Stream srcFile = null;
			TransferStatus status = new TransferStatus(totalBytes, 0);

			// The invoker is used here without a null check, even though the later calls test it
			// for null.
			if (invoker.Tag != null)
				status.IsUploadTestResult = invoker.Tag.ToString() == "UploadTestResult";

			try
			{
				foreach (object field in Fields.Values)
				{
					// Cancellation is checked before each field and before every file chunk, so a
					// large upload stops within one 4096-byte block.
					if (invoker.Canceling)
						throw new AbortedException("The operation is aborted.");

					if (field is TextField)
					{
						TextField tf = (TextField) field;
						output.Write(tf.Data, 0, tf.Data.Length);

						status.Finished += tf.Data.Length;
						if (invoker != null)
							invoker.Progress = status;
					}
					else if (field is FileField)
					{
						FileField ff = (FileField) field;

						// create the file stream
						srcFile = FileIo.Open(ff.File);
						NetIo.Write(output, ff.Data);

						status.Finished += ff.Data.Length;

						buffer = new byte[4096];

						int count = 1;
						while (true)
						{
							if (invoker.Canceling)
								throw new AbortedException("The operation is aborted.");

							// read from file
							count = FileIo.Read(srcFile, buffer);
							if (count < 1)
								break;

							// write buffer to output
							NetIo.Write(output, buffer, count);

							status.Finished += count;
							if (invoker != null)
								invoker.Progress = status;
						}

						// srcFile is reset after closing so the finally block does not close it a
						// second time.
						FileIo.Close(srcFile);
						srcFile = null;

						// A file part has no CRLF in its header template, so it is written here
						// after the file bytes.
						NetIo.Write(output, new byte[]{13,10});
						status.Finished += 2;
					}
				}

				buffer = Encoding.UTF8.GetBytes("--" + Boundary + "--");
				NetIo.Write(output, buffer);

				status.Finished += buffer.Length;
				if (invoker != null)
					invoker.Progress = status;
			}
			catch (DalbevikException e)
			{
				// Library exceptions such as AbortedException pass through unchanged instead of
				// being wrapped as transport errors.
				throw e;
			}
			catch (Exception e)
			{
				throw new TransportException(e.Message, e);
			}
			finally
			{
				if (srcFile != null)
					srcFile.Close();
			}
		}

		/// <summary>
		/// Each byte is formatted as hex with no padding, so the suffix is 8 to 16 characters long;
		/// for example bytes 0x0A and 0xFF give "aff".
		/// </summary>
		private string CreateBoundary()
		{
			Random random = new Random();
			byte[] bytes = new byte[8];
			random.NextBytes(bytes);

			string numbers = String.Format("{0:x}{1:x}{2:x}{3:x}{4:x}{5:x}{6:x}{7:x}", 
				bytes[0], bytes[1], bytes[2], bytes[3], bytes[4], bytes[5], bytes[6], bytes[7]);
			return "------------------------------" + numbers;
		}

		private class TextField
		{
			private const string FORMAT = "--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}\r\n";
			public byte[] Data;

			public TextField(string name, string value, string boundary) 
			{
				string HEAD = String.Format(FORMAT, boundary, name, value);
				Data = Encoding.UTF8.GetBytes(HEAD);
			}

			private string DebugString
			{
				get
				{
					return Encoding.UTF8.GetString(Data, 0, Data.Length);
				}
			}
		}

		private class FileField
		{
			private const string FORMAT = "--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: application/octet-stream\r\n\r\n";
			public FileInfo File;
			public byte[] Data;

			public FileField(string name, FileInfo file, string boundary)
			{
				File = file;

				string HEAD = String.Format(FORMAT, boundary, name, file.FullName);
				Data = Encoding.UTF8.GetBytes(HEAD);
			}

			private string DebugString
			{
				get
				{
					return Encoding.UTF8.GetString(Data, 0, Data.Length);
				}
			}
		}
	}
}
