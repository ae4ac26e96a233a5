using System;
using System.IO;
using System.Net;

namespace RalroRo.Dalbevik
{
	/// <summary>
	/// Implement an encapsulation for the response from the HTTP server. 
	/// </summary>
	class ServerResponse
	{
		private long _ContentLength;
		private ResponseType _Type;
		private ResultCode _Code = ResultCode.Unexpected;
		private int _Error = 0;
		private string _Message = String.Empty;
		private string[] _DataLines = null;
		private WebResponse _Response;
		
		public long ContentLength
		{
			get
			{
				return _ContentLength;
			}
		}
		public ResponseType ContentType 
		{
			get
			{
				return _Type;
			}
		}
		public ResultCode Code
		{
			get
			{
				return _Code;
			}
		}
		public int Error
		{
			get
			{
				return _Error;
			}
		}
		public string Message 
		{
			get
			{
				return _Message;
			}
		}

		public string[] DataLines
		{
			get 
			{
				// Never returns null, so callers can iterate without a check.
				return _DataLines != null ? _DataLines : new string[0];
			}
		}

		public ServerResponse(WebResponse response)
		{
			if (response == null)
				throw new TransportException("Invalid WebResponse");

			_Response = response;
			_ContentLength = response.ContentLength;

			// Only the "text/rcmd" type is parsed as a command reply; an octet-stream body is left
			// unread for GetResponseStream, and any other type is rejected.
			if (Helper.EqualNoCase(response.ContentType, "text/rcmd"))
			{
				_Type = ResponseType.TextCommand;
				Stream input = response.GetResponseStream();
				ResponseReader reader = new ResponseReader(input);
				try
				{
					this.ParseHeader(reader);
					this.ParseBody(reader);
				}
				catch (Exception e)
				{
					throw e;
				}
				finally
				{
					// Closes the stream even if parsing throws, so the connection is released.
					input.Close();
				}
			}
			else if (Helper.EqualNoCase(response.ContentType, "application/octet-stream"))
			{
				_Type = ResponseType.OctetStream;
				_Code = ResultCode.Success;
			}
			else
			{
				throw new ServerException("Bad Server Response: Invalid Content Type.");
			}
		}

		private void ParseHeader(StreamReader reader)
		{
			string line = reader.ReadLine();
			if (line == null)
				throw new ServerException("Bad Server Response");
			
			// check for valid return
			if (line.StartsWith("SUCCESS"))
			{
				_Code = ResultCode.Success;

				// "SUCCESS" plus a separator takes 8 characters; any text after that is the
				// message.
				if(line.Length > 8)
					_Message = line.Substring(8).Trim();
			}

			else if (line.StartsWith("EXPIRED"))
			{
				_Code = ResultCode.Expired;
			}
			else if (line.StartsWith("FAILURE"))
			{
				_Code = ResultCode.Failure;
				try
				{
					// Expected layout is "FAILURE nnn message"; a short or non-numeric line leaves
					// Error 0 and the message empty while still reporting Failure.
					string errAndMsg = line.Substring(8).Trim();
					string errValue = errAndMsg.Substring(0, 3);
					_Error = Convert.ToInt32(errValue);
					_Message = errAndMsg.Substring(3).Trim();
				}
				catch
				{
					// ignore these, they're not needed for proper operation.
				}
			}
			else if (line.StartsWith("<!--"))
				// this is odd, but it applies since HttpServer will		
				// return a comment tag if you're not the proper
				// content type.
				ParseHeader(reader);
			else
				throw new ServerException("Bad Server Response Header", null);
		}

		private void ParseBody(StreamReader reader)
		{
			// Only successful replies carry data lines; other results leave DataLines empty.
			if ( this.Code != ResultCode.Success) return;
			try
			{
				string line = reader.ReadLine();

				if (line == null)
				// this is not really an error because
				// some commands don't have any response.
					return;
		
				System.Collections.ArrayList temp = new System.Collections.ArrayList();

				// read all remaining lines and store them into
				// our output array.
				while (line != null)
				{
					temp.Add(line);
					line = reader.ReadLine(); 
				}

				this._DataLines = new string[temp.Count];
				for (int i=0; i<temp.Count; i++)
					this.DataLines[i] = (string) temp[i];
			}
			catch (Exception)
			{
				throw new ServerException("Bad Server Response Body", null);
			}
		}

		/// <summary>
		/// Meant for octet-stream replies; for text replies the stream has already been read and
		/// closed.
		/// </summary>
		public Stream GetResponseStream()
		{
			return _Response.GetResponseStream();
		}
	}
}
