/*
 * Sends search, download, upload and login requests to a server and turns its replies into typed
 * results, running each request through the inherited asynchronous Transaction machinery. Each
 * Begin method joins ServerUrl with a service path, builds form data that starts with the current
 * session token, and passes it to an inherited BeginSearch, BeginDownload or BeginUpload, together
 * with an optional completion callback. On a worker thread TransactionProc sends the request; if
 * the server reports an expired session, it logs in, stores the new token in the form data and
 * retries once. The search handlers parse comma-separated reply lines into info arrays that the
 * End methods cast back. Server URL, credentials and session live behind one shared lock.
 */
using System;

using System.Collections;


using System.Text;
using System.Security.Cryptography;

namespace RalroRo.Dalbevik
{
	/// <summary>
	/// Holds the server address, user name, password digest and session token, each read and
	/// written under _FieldsLock, so worker threads running TransactionProc and callers on other
	/// threads never see a half-updated value.
	/// </summary>
	public class EditorTransaction : Transaction
	{
		#region Properties
			public string ServerUrl
			{
				get	{ lock (_FieldsLock) return _ServerUrl; }
				set	{ lock (_FieldsLock) _ServerUrl = value.EndsWith("/") ? value : (value + "/"); }
			}
		
		
			public string UserName
			{
				get	{ lock (_FieldsLock) return _UserName; }
				set	{ lock (_FieldsLock) _UserName = value; }
			}

			/// <summary>
			/// Write-only: the plain text is never kept; only its MD5 hex digest is stored, and
			/// LoginImpl sends that digest.
			/// </summary>
			public string Password
			{
				set { lock (_FieldsLock) _Md5Password = GetMd5(value); }
			}

			/// <summary>
			/// Lets a caller store or read the digest directly, for example one saved earlier from
			/// a Password assignment.
			/// </summary>
			public string Md5Password
			{
				get { lock (_FieldsLock) return _Md5Password; }				
				set	{ lock (_FieldsLock) _Md5Password = value; }
			}
		
			/// <summary>
			/// Token sent as the "session" field of every request; TransactionProc replaces it
			/// after a successful relogin.
			/// </summary>
			protected string Session
			{
				get	{ lock (_FieldsLock) return _Session; }
				set	{ lock (_FieldsLock) _Session = value; }
			}

		#endregion


		#region Methods

		/// <summary>
		/// Empties the token, so requests built afterwards send an empty "session" field until a
		/// relogin stores a new one.
		/// </summary>
		public void _ResetSession()
		{
			Session = string.Empty;
		}

		#endregion

		#region BeginSearchXxx, EndSearchXxx
			public InvokeHandle BeginSearch(SearchOptions.SystemFile condition, object state)
				{ return BeginSearch(condition, state, false); }
			
			/// <summary>
			/// The condition's UploadTime may begin with a comparison operator, which is moved into
			/// "datemode", e.g. "&gt;= 2020-01-01" is sent as date "2020-01-01" with datemode
			/// "&gt;=".
			/// </summary>
			public InvokeHandle BeginSearch(SearchOptions.SystemFile condition, object state, bool queued)
			{
				// Prepare URL and OutData
				string				url					 = ServerUrl + "services/search/sysfile";
				string				updMode				 = null;
				// If UploadTime is empty or has no leading operator, it is sent unchanged and
				// updMode stays null.
				FormatComparable(ref condition.UploadTime, ref updMode);

				HttpFormData		outData				 = new UrlEncodedFormData();
									outData.SetField("session",   Session);
									outData.SetField("filename",  condition.FileName);
									outData.SetField("comment",   condition.Comment);
									outData.SetField("wkgroup",   condition.WorkGroup);
									outData.SetField("date",      condition.UploadTime);
									outData.SetField("datemode",  updMode);
									outData.SetField("login",     condition.UserId);
									outData.SetField("ismatching",condition.CaseSensitive);

				// Call overloaded member-function
				ResponseCallback	result				 = new ResponseCallback(SystemFileSearchHandler);
				// SystemFileSearchHandler runs only on a successful reply and leaves a
				// SystemFileInfo[] in the invoker's result for EndSearchSystemFile.
				return BeginSearch(result, url, outData, state, queued);
			}


			public InvokeHandle BeginSearch(SearchOptions.Firmware condition, object state)
				{ return BeginSearch(condition, state, false); }
			
			/// <summary>
			/// Both Version and UploadTime may carry an operator, e.g. Version "&gt; 2.1" is sent
			/// as version "2.1" with vermode "&gt;"; "username" is always sent empty.
			/// </summary>
			public InvokeHandle BeginSearch(SearchOptions.Firmware condition, object state, bool queued)
			{
				// Prepare URL and OutData
				string				url					 = ServerUrl + "services/search/firmware";
				string				verMode				 = null;
				string				updMode				 = null;
				FormatComparable(ref condition.Version,    ref verMode);
				FormatComparable(ref condition.UploadTime, ref updMode);

				HttpFormData		outData				 = new UrlEncodedFormData();
									outData.AddTextFields("session",   Session,
														  "type",      condition.Type,
														  "username",  "");
									outData.AddTextFields("vermode",   verMode,
														  "version",   condition.Version);
									outData.AddTextFields("datemode",  updMode,
														  "date",      condition.UploadTime);
									outData.SetField("ismatching",condition.CaseSensitive);

				// Call overloaded member-function
				ResponseCallback	result				 = new ResponseCallback(FirmwareSearchHandler);
				return BeginSearch(result, url, outData, state, queued);
			}


			public InvokeHandle BeginSearch(SearchOptions.TestResult option, object state)
				{ return BeginSearch(option, state, false); }
			
			/// <summary>
			/// TestDate and UploadTime are split separately, and their operators go into "datemode"
			/// and "updatemode" respectively.
			/// </summary>
			public InvokeHandle BeginSearch(SearchOptions.TestResult option, object state, bool queued)
			{
				// Prepare URL and OutData
				string				url					 = ServerUrl + "services/search/testresult";
				string				testMode			 = null;
				string				updMode				 = null;
				FormatComparable(ref option.TestDate,   ref testMode);
				FormatComparable(ref option.UploadTime, ref updMode);

				HttpFormData		outData				 = new UrlEncodedFormData();
									outData.AddTextFields("session",   Session,
														  "workorder", option.WorkOrder);
									outData.AddTextFields("login",     option.UserName,
														  "location",  option.Location);
									outData.AddTextFields("serial",    option.SerialNumber);
									outData.AddTextFields("devtype",   option.DeviceType,
														  "guid",      option.Guid);
									outData.AddTextFields("sysfile",   option.SystemFile);
									outData.AddTextFields("sitename",  option.SiteName,
														  "siteaddr",  option.SiteAddress);
									outData.AddTextFields("testdate",  option.TestDate,
														  "datemode",  testMode);
									outData.AddTextFields("updated",   option.UploadTime,
														  "updatemode",updMode);
									outData.SetField("ismatching",option.CaseSensitive);

				// Call overloaded member-function
				ResponseCallback	result				 = new ResponseCallback(TestResultSearchHandler);
				return BeginSearch(result, url, outData, state, queued);
			}


			public InvokeHandle BeginSearch(SearchOptions.SiteFile option, object state)
				{ return BeginSearch(option, state, false); }
			
			/// <summary>
			/// Only LastEditTime is checked for a leading operator, and its operator is sent as
			/// "datemode"; LastUploadded and all other fields go out exactly as given.
			/// </summary>
			public InvokeHandle BeginSearch(SearchOptions.SiteFile option, object state, bool queued)
			{
				// Prepare URL and OutData
				string				url					 = ServerUrl + "services/search/sitefile";
				string				updMode				 = null;
				FormatComparable(ref option.LastEditTime, ref updMode);

				HttpFormData		outData				 = new UrlEncodedFormData();
									outData.AddTextFields("session",         Session,
														  "site_name",       option.SiteName);
									outData.AddTextFields("site_ident",      option.SiteIdent,
														  "address",         option.Address);
									outData.AddTextFields("last_edit_time",  option.LastEditTime,
														  "last_edit_user",  option.LastEditUser);
									outData.AddTextFields("last_uploaded",   option.LastUploadded,
														  "structure_type",  option.StructureType);
									outData.AddTextFields("longitude",       option.Longitude,
														  "latitude",        option.Latitude);
									outData.AddTextFields("map_number",      option.MapNumber,
														  "pole_ped_number", option.PolePedNumber);
									outData.AddTextFields("rack_number",     option.RackNumber,
														  "rack_space",      option.RackSpace);
									outData.AddTextFields("manufaturer_id",  option.ManufactureId,
														  "device_id",       option.DeviceId);
									outData.AddTextFields("device_type",     option.DeviceType,
														  "signal_source_site",  option.SignalSrcSite);
									outData.AddTextFields("power_supply",    option.PowerSupply,
														  "safety_notes",    option.SaftyNotes);
									outData.AddTextFields("comments",        option.Comments,
														  "datemode",        updMode);
									outData.SetField("ismatching",option.CaseSensitive);

				// Call overloaded member-function
				ResponseCallback	result				 = new ResponseCallback(SiteFileSearchHandler);
				return BeginSearch(result, url, outData, state, queued);
			}
			

			/// <summary>
			/// The cast uses "as", so this returns null rather than throwing when the value
			/// EndSearch hands back is not a SystemFileInfo[].
			/// </summary>
			public SystemFileInfo[] EndSearchSystemFile(InvokeHandle handle)
				{ return EndSearch(handle) as SystemFileInfo[]; }

			public FirmwareInfo[] EndSearchFirmware(InvokeHandle handle)
				{ return EndSearch(handle) as FirmwareInfo[]; }

			/// <summary>
			/// Same null-on-mismatch cast as the other End methods, for TestResultInfo[].
			/// </summary>
			public TestResultInfo[] EndSeachTestResult(InvokeHandle handle)
				{ return EndSearch(handle) as TestResultInfo[]; }

			public SiteFileInfo[] EndSearchSiteFile(InvokeHandle handle)
				{ return EndSearch(handle) as SiteFileInfo[]; }
		#endregion
		#region BeginDownloadXxx
			public InvokeHandle BeginDownloadSystemFile(string fid, string filename, object state)
				{ return BeginDownloadSystemFile(fid, filename, state, false); }
			
			public InvokeHandle BeginDownloadSystemFile(string fid, string filename, object state, bool queued)
				{ return BeginDownloadHelper("services/download/sysfile", fid, filename, state, queued); }
			

			public InvokeHandle BeginDownloadFirmware(string fid, string filename, object state)
				{ return BeginDownloadFirmware(fid, filename, state, false); }
			
			public InvokeHandle BeginDownloadFirmware(string fid, string filename, object state, bool queued)
				{ return BeginDownloadHelper("services/download/firmware", fid, filename, state, queued); }
			

			public InvokeHandle BeginDownloadTestResult(string fid, string filename, object state)
				{ return BeginDownloadTestResult(fid, filename, state, false); }
			
			public InvokeHandle BeginDownloadTestResult(string fid, string filename, object state, bool queued)
				{ return BeginDownloadHelper("services/download/testresult", fid, filename, state, queued); }
			

			public InvokeHandle BeginDownloadSiteFile(string fid, string filename, object state)
				{ return BeginDownloadSiteFile(fid, filename, state, false); }
			
			public InvokeHandle BeginDownloadSiteFile(string fid, string filename, object state, bool queued)
				{ return BeginDownloadHelper("services/download/sitefile", fid, filename, state, queued); }
			

			/// <summary>
			/// url is a service path relative to ServerUrl; the request carries only the session
			/// and the file id, and filename is passed on unchanged to the inherited BeginDownload.
			/// </summary>
			private InvokeHandle BeginDownloadHelper(string url, string fid, string filename, object state, bool queued)
			{
				url = ServerUrl + url;
				
				HttpFormData	portait		= new UrlEncodedFormData();
								portait.AddTextFields("session", Session,
													  "id",      fid);
				
				return BeginDownload(url, portait, filename, state, queued);
			}
		#endregion
		#region BeginUploadSystemFile
			public InvokeHandle BeginUploadSystemFile(string filename,string rename, bool overwrite, object state)
				{ return BeginUploadSystemFile(filename, rename, overwrite, state, false); }

			public InvokeHandle BeginUploadLegacySystemFile(string filename, int format, int planid, string rename, bool overwrite, 
				object state)
				{ return BeginUploadLegacySystemFile(filename, format, planid, rename, overwrite, state, false); }

			/// <summary>
			/// Multipart upload of a file under "sysfile"; format and planid are sent as decimal
			/// text, and overwrite as "1" when true or an empty string when false.
			/// </summary>
			public InvokeHandle BeginUploadLegacySystemFile(string filename, int format, int planid, string rename, bool overwrite, 
				object state, bool queued)
			{
				string		url		= this.ServerUrl + "services/upload/sysfile/legacy";
				HttpFormData data	= new MultiPartFormData();
							data.AddFileFields("sysfile",     filename);
							data.AddTextFields("session",     this.Session,
											   "filename",    rename);
							data.AddTextFields("format",      format.ToString(),
											   "planid",      planid.ToString());
							data.AddTextFields("overwrite",   overwrite ? "1" : "");

				// No completion callback is given, so on success TransactionProc runs no handler
				// and the invoker's result stays the raw ServerResponse.
				return BeginUpload(null, url, data, state, queued);
			}


			/// <summary>
			/// Same request as the legacy upload without the format and planid fields, sent to a
			/// different service path.
			/// </summary>
			public InvokeHandle BeginUploadSystemFile(string filename, string rename, bool overwrite,
													object state, bool queued)
			{
				string		url		= this.ServerUrl + "services/upload/sysfile";
				HttpFormData data	= new MultiPartFormData();
							data.AddFileFields("sysfile",     filename);
							data.AddTextFields("session",     this.Session,
											   "filename",    rename, 
											   "overwrite",   overwrite ? "1" : "");

				return BeginUpload(null, url, data, state, queued);
			}
		#endregion
		#region BeginUploadFirmware
			public InvokeHandle BeginUploadFirmware(string filename, 
						string type, string version, object state)
				{ return BeginUploadFirmware(filename, type, version, state, false); }
			
			/// <summary>
			/// Firmware type and version travel as text fields beside the file; no overwrite field
			/// is sent.
			/// </summary>
			public InvokeHandle BeginUploadFirmware(string filename, 
						string type, string version, object state, bool queued)
			{
				string		url     = this.ServerUrl + "services/upload/firmware";
				HttpFormData data	= new MultiPartFormData();
							data.AddFileFields("firmware",  filename);
							data.AddTextFields("session",   this.Session,
											   "type",      type,
											   "version",   version);

				return BeginUpload(null, url, data, state, queued);
			}
		#endregion
		#region BeginUploadTestResult
			public InvokeHandle BeginUploadTestResult(string filename, string rename, object state)
				{ return BeginUploadTestResult(filename, rename, state, false); }

			public InvokeHandle BeginUploadLegacyTestResult(string filename, string rename, object state)
				{ return BeginUploadLegacyTestResult(filename, rename, state, false); }

			/// <summary>
			/// The file goes under "testresult", with the name to store it as sent in "filename".
			/// </summary>
			public InvokeHandle BeginUploadTestResult(string filename, string rename, object state, bool queued)
			{
				string		url		= this.ServerUrl + "services/upload/testresult";
				HttpFormData data	= new MultiPartFormData();
							data.AddFileFields("testresult",   filename);
							data.AddTextFields("session",      this.Session,
											   "filename",     rename);

				return BeginUpload(null, url, data, state, queued);
			}

			/// <summary>
			/// Differs from BeginUploadTestResult only in the service path.
			/// </summary>
			public InvokeHandle BeginUploadLegacyTestResult(string filename, string rename, object state, bool queued)
			{
				string		url		= this.ServerUrl + "services/upload/testresult/legacy";
				HttpFormData data	= new MultiPartFormData();
							data.AddFileFields("testresult",   filename);
				 		    data.AddTextFields("session",      this.Session,
											   "filename",     rename);

				return BeginUpload(null, url, data, state, queued);
			}
		#endregion
		#region BeginUploadSiteFile
			public InvokeHandle BeginUploadSiteFile(string filename, string rename, object state)
				{ return BeginUploadSiteFile(filename, rename, state, false); }

			/// <summary>
			/// "overwrite" is always "1" here; the caller has no option to turn it off.
			/// </summary>
			public InvokeHandle BeginUploadSiteFile(string filename, string rename, object state, bool queued)
			{
				string		url		= this.ServerUrl + "services/upload/sitefile";
				HttpFormData data	= new MultiPartFormData();
							data.AddFileFields("sitefile",   filename);
							data.AddTextFields("session",    this.Session,
											   "overwrite",  "1");

				return BeginUpload(null, url, data, state, queued);
			}
		#endregion

		#region TransactionProc
			// NOTE: This method run in a working thread.
			internal override void TransactionProc(AsyncInvoker invoker, object[] args)
			{
				// args must hold the completion callback, URL and form data in this order; a
				// missing or wrong-typed entry becomes null through the "as" casts.
				ResponseCallback	completion	= args[0] as ResponseCallback;
				string				url			= args[1] as string;
				HttpFormData		outData		= args[2] as HttpFormData;

				// Do the request, and parse the response and output the results.
				ServerResponse		response	 = GetServerResponse(url, outData, invoker);
				// The invoker's result is updated after each round trip, so it holds the latest
				// server response even when one of the exceptions below is thrown.
				invoker.Result = response;

				// Login and retry if the session is expired.
				if (response.Code == ResultCode.Expired)
				{
					// LoginImpl is virtual, so a DeviceTransaction login also sends its device
					// details.
					invoker.Result		= response = LoginImpl(invoker);

					// Renew the session and retry if succeeded.
					if (response.Code == ResultCode.Success)
					{
						// Update session data.
						Session			= response.Message;
						// The already built form data still carries the expired token, so it is
						// rewritten before the retry. Only one retry is made: a second Expired
						// reply falls to the SessionException branch below.
						UpdateSessionData(outData, response.Message);

						// Retry the request.
						invoker.Result	= response = GetServerResponse(url, outData, invoker);
					}
					else
						throw new SessionException(response.Code, response.Error, response.Message);
				}

				// Call the completion handler, or throw an exception on Error.
				if (response.Code == ResultCode.Success)
				{
					// Upload requests pass a null callback, so for them a success needs no further
					// work.
					if (completion != null)
						completion(invoker, response);
				}
				else if (response.Code == ResultCode.Expired)
					throw new SessionException(response.Code, response.Error, response.Message);
				else
					throw new ResultException (response.Code, response.Error, response.Message);
			}

			// NOTE: This method run in a working thread.
			internal virtual ServerResponse LoginImpl(AsyncInvoker invoker)
			{
				// Sends the user name and the MD5 digest, never the plain password.
				string	url		= this.ServerUrl + "services/login";
				HttpFormData data	= new UrlEncodedFormData();
							data.AddTextFields("login",    this.UserName,
											   "password", this.Md5Password);
									  
				return GetServerResponse(url, data, null);
			}

			/// <summary>
			/// Overridable hook that puts a new session token into request data before the retry.
			/// </summary>
			internal virtual void UpdateSessionData(HttpFormData data, string session)
				{ data.SetField("session", session); }

			internal void SystemFileSearchHandler(AsyncInvoker invoker, ServerResponse response)
			{
				// The array has one slot per reply line; a line with fewer than 5 fields leaves
				// its slot null, and fields past the fifth are ignored. E.g.
				// "12,a\,b.txt,u1,2020,300" fills FileName with "a,b.txt".
				string[]			results		 = response.DataLines;
				int					count		 = (results != null ? results.Length : 0);
				SystemFileInfo[]	infos		 = new SystemFileInfo[count];
				
				for (int i = 0; i < count; ++i)
				{
					string[]		parms		 = SplitResultLine(results[i]);
					if (parms.Length >= 5)
					{
						infos[i]				 = new SystemFileInfo();
						infos[i].FileId			 = parms[0];
						infos[i].FileName		 = parms[1];
						infos[i].UserId			 = parms[2];
						infos[i].PublishDate	 = parms[3];
						infos[i].FileSize		 = parms[4];
					}
				}
				invoker.Result = infos;
			}

			internal void FirmwareSearchHandler(AsyncInvoker invoker, ServerResponse response)
			{
				// Needs at least 7 fields per line; shorter lines leave a null slot in the array.
				string[]			results		 = response.DataLines;
				int					count		 = (results != null ? results.Length : 0);
				FirmwareInfo[]		infos		 = new FirmwareInfo[count];
				
				for (int i = 0; i < count; ++i)
				{
					string[]		parms		 = SplitResultLine(results[i]);
					if (parms.Length >= 7)
					{
						infos[i]				 =  new FirmwareInfo();
						infos[i].FileId			 = parms[0];
						infos[i].Version		 = parms[1];
						infos[i].Type			 = parms[2];
						infos[i].UserId			 = parms[3];
						infos[i].PublishDate	 = parms[4];
						infos[i].FileSize		 = parms[5];
						infos[i].FileExt		 = parms[6];
					}
				}
				invoker.Result = infos;
			}

			internal void TestResultSearchHandler(AsyncInvoker invoker, ServerResponse response)
			{
				// Needs at least 16 fields per line; fields are taken in the fixed order below,
				// and shorter lines give a null entry.
				string[]			results		 = response.DataLines;
				int					count		 = (results != null ? results.Length : 0);
				TestResultInfo[]	infos		 = new TestResultInfo[count];
				
				for (int i = 0; i < count; ++i)
				{
					string[]		parms		 = SplitResultLine(results[i]);
					if (parms.Length >= 16)
					{
						infos[i]				 = new TestResultInfo();
						infos[i].FileId			 = parms[0];
						infos[i].FileName		 = parms[1];
						infos[i].WorkOrder		 = parms[2];
						infos[i].UserName		 = parms[3];
						infos[i].SystemFile		 = parms[4];
						infos[i].DeviceType		 = parms[5];
						infos[i].SerialNumber	 = parms[6];
						infos[i].FirmwareVersion = parms[7];
						infos[i].Location		 = parms[8];
						infos[i].SiteName		 = parms[9];
						infos[i].SiteAddress	 = parms[10];
						infos[i].CalibrationSite = parms[11];
						infos[i].CalibrationDate = parms[12];
						infos[i].Temperature	 = parms[13];
						infos[i].FileSize		 = parms[14];
						infos[i].TestDate		 = parms[15];
					}
				}
				invoker.Result = infos;
			}

			internal void SiteFileSearchHandler(AsyncInvoker invoker, ServerResponse response)
			{
				// Needs at least 21 fields per line. The field order here differs from the order
				// the search request sends, e.g. LastUploadded comes before LastEditTime.
				string[]			results		 = response.DataLines;
				int					count		 = (results != null ? results.Length : 0);
				SiteFileInfo[]		infos		 = new SiteFileInfo[count];
				
				for (int i = 0; i < count; ++i)
				{
					string[]		parms		 = SplitResultLine(results[i]);
					if (parms.Length >= 21)
					{
						infos[i]				 = new SiteFileInfo();
						infos[i].FileId			 = parms[ 0];
						infos[i].SiteName		 = parms[ 1];
						infos[i].SiteIdent		 = parms[ 2];
						infos[i].Address		 = parms[ 3];
						infos[i].LastUploadded	 = parms[ 4];
						infos[i].LastEditTime	 = parms[ 5];
						infos[i].LastEditUser	 = parms[ 6];
						infos[i].StructureType	 = parms[ 7];
						infos[i].Longitude		 = parms[ 8];
						infos[i].Latitude		 = parms[ 9];
						infos[i].MapNumber		 = parms[10];
						infos[i].PolePedNumber	 = parms[11];
						infos[i].RackNumber		 = parms[12];
						infos[i].RackSpace		 = parms[13];
						infos[i].ManufactureId	 = parms[14];
						infos[i].DeviceId		 = parms[15];
						infos[i].DeviceType		 = parms[16];
						infos[i].PowerSupply	 = parms[17];
						infos[i].SignalSrcSite	 = parms[18];
						infos[i].SaftyNotes		 = parms[19];
						infos[i].Comments		 = parms[20];
					}
				}
				invoker.Result = infos;
			}
		#endregion

		#region Helper Functions
			/// <summary>
			/// Checks the operators in this list order, so two-character forms win over their
			/// one-character prefixes: "&gt;=5" yields mode "&gt;=" and field "5", not mode "&gt;"
			/// and field "=5". A null or empty field is left alone and mode is not touched.
			/// </summary>
			private static void FormatComparable(ref string field, ref string mode)
			{
				if (field != null && field.Length > 0)
				{
					string[]		modes		 = new string[]{">=", ">", "<=", "<>", "<", "!=", "==", "="};
					foreach(string tmp in modes)
					{
						if (field.StartsWith(tmp))
						{
							// The operator is cut off and surrounding spaces are trimmed only when
							// an operator matched; e.g. "<> abc" becomes "abc" with mode "<>".
							field = field.Substring(tmp.Length).Trim();
							mode  = tmp;
							return;
						}
					}
				}
			}

			/// <summary>
			/// Splits a reply line on unescaped commas. A backslash escapes the next character: \r,
			/// \n and \t become control characters, and any other character is kept literally, so
			/// "\," is a comma inside a field and "\\" a backslash.
			/// </summary>
			private static string[] SplitResultLine(string line)
			{
				string				buf		 = string.Empty;
				ArrayList			arry	 = new ArrayList();
			
				// Unescape, and split line.
				for (int i = 0; i < line.Length; ++i)
				{				
					char		ch			= line[i];
					if (ch == '\\')
					{
						ch					= line[i + 1];
						if      (ch == 'r') buf += '\r';
						else if (ch == 'n') buf += '\n';
						else if (ch == 't') buf += '\t';
						else				buf += ch;
						// Skips the escaped character so it is not read again as a separator.
						i++;
					}
					else if (ch == ',')
					{
						arry.Add(buf);
						buf = string.Empty;
					}
					else
						buf += ch;
				}
				// The last field is always added, so an empty line gives one empty field and "a,"
				// gives two fields, "a" and "".
				arry.Add(buf);

				// Copy result to string array
				string[]			parms	 = new string[arry.Count];
				for (int i = 0; i < arry.Count; i++)
				{
					// Every field is trimmed, which also strips escaped tabs or newlines at its
					// edges.
					parms[i] = (arry[i] as string).Trim();
				}
				return parms;
			}



			/// <summary>
			/// Hashes the ASCII bytes of value, so any non-ASCII character is encoded as "?" before
			/// hashing; the 16-byte hash becomes 32 lowercase hex characters.
			/// </summary>
			private static string GetMd5(string value)
			{
				MD5					md5	 = MD5.Create();
				byte[]				from = Encoding.ASCII.GetBytes(value);
				byte[]				to;
				
				// Compute the hash and fill to string.
				to							 = md5.ComputeHash (from);
				string				result	 = String.Empty;
				for (int i = 0; i < to.Length; i++)
				{
					// Format "x" gives a single digit for bytes below 16, e.g. 0x0A becomes "a",
					// which the padding turns into "0a".
					result					+= to[i].ToString("x").PadLeft(2, '0');
				}
				return result;
			}
		#endregion

		#region Fields
		private string				_ServerUrl	 = string.Empty;
		private string				_Session	 = string.Empty;

		private string				_UserName	 = string.Empty;
		/// <summary>
		/// The digest is filled at construction, so Md5Password is never null before either setter
		/// is used.
		/// </summary>
		private string				_Md5Password = GetMd5(string.Empty);

		/// <summary>
		/// Shared by all four fields' accessors; each accessor locks only for its own read or
		/// write.
		/// </summary>
		private object				_FieldsLock  = new object();
		#endregion
	}



	/// <summary>
	/// Device flavor of the transaction: it sets its user agent, starts the queued executor when
	/// constructed and sends its device details with every login.
	/// </summary>
	public class DeviceTransaction : EditorTransaction
	{
		public DeviceInfo			DeviceInfo
		{
			get	{ lock (_DevInfoLock) return _DeviceInfo; }
			set	{ lock (_DevInfoLock) _DeviceInfo = value; }
		}

		public DeviceTransaction() : base()
		{
			// Set before the executor starts, so queued requests already go out with this agent.
			UserAgent		= "Device";
			StartupQueuedExecutor();
		}


		#region BeginSearchXxx, EndSearchXxx
			/// <summary>
			/// Starts from SearchOptions.SystemFile.Empty and fills only the name and comment,
			/// leaving every other criterion at its Empty value.
			/// </summary>
			public InvokeHandle BeginSearchSystemFile(
				string filename, string comment, object state, bool queued)
			{
				SearchOptions.SystemFile cond = SearchOptions.SystemFile.Empty;
										 cond.FileName = filename;
										 cond.Comment  = comment;
				return BeginSearch(cond, state, queued);
			}


			public InvokeHandle BeginSearchFirmware(
				string type, string version, object state, bool queued)
			{
				SearchOptions.Firmware cond = SearchOptions.Firmware.Empty;
									   cond.Type    = type;
									   cond.Version = version;
				return BeginSearch(cond, state, queued);
			}


			public InvokeHandle BeginSearchTestResult(TestResultInfo info, 
				object state, bool queued)
			{
				// The search criteria are built from an existing TestResultInfo rather than set
				// one field at a time.
				SearchOptions.TestResult cond = new SearchOptions.TestResult(info);
				return BeginSearch(cond, state, queued);
			}


			public InvokeHandle BeginSearchSiteFile(
				string siteIdent, object state, bool queued)
			{
				SearchOptions.SiteFile cond = SearchOptions.SiteFile.Empty;
									   cond.SiteIdent = siteIdent;
				// Only the site ident is set; all other site criteria keep their Empty values.
				return BeginSearch(cond, state, queued);
			}
		#endregion

		#region BeginDownloadXxx
			/// <summary>
			/// Asks for the newest firmware of the given type, so no file id is sent, only the
			/// session and the type.
			/// </summary>
			public InvokeHandle BeginDownloadLatestFirmware(string type, string filename, object state, bool queued)
			{
				string url = ServerUrl + "services/download/firmware/latest";
				HttpFormData parameter = new UrlEncodedFormData();
							 parameter.AddTextFields("session", Session, "type", type);
				return BeginDownload(url, parameter, filename, state, queued);
			}
		#endregion

		// NOTE: This method run in a working thread.
		internal override ServerResponse LoginImpl(AsyncInvoker invoker)
		{
			// DeviceInfo must be set before any login or relogin, since its members are read here
			// directly.
			string	url		= this.ServerUrl + "services/login";
			HttpFormData data	= new UrlEncodedFormData();
						data.AddTextFields("login",    UserName,
										   "password", Md5Password);
						data.AddTextFields("serial",   DeviceInfo.DeviceSerial,
										   "devtype",  DeviceInfo.DeviceType,
										   "fwver",    DeviceInfo.FirmwareVersion,
										   "hwver",    DeviceInfo.HardwareVersion,
										   "firstname",DeviceInfo.FirstName,
										   "lastname", DeviceInfo.LastName,
										   "sysfile",  DeviceInfo.SystemFile,
										   "caldate",  DeviceInfo.LastCalibration,
										   "options",  DeviceInfo.UserOptions);
			return GetServerResponse(url, data, null);
		}

		// Fields
		private DeviceInfo			_DeviceInfo;
		/// <summary>
		/// Guards only DeviceInfo, separately from the base class's field lock.
		/// </summary>
		private object				_DevInfoLock = new object();
	}
}
