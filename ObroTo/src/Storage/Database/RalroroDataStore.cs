/*
 * Serves file operations under a root directory and hands out per-thread Jet OLE DB connections
 * for queued asynchronous requests. Requests go to an AsyncRequestProcessorPool, which calls
 * CreateNewProcessor to build BelneLioConnection processors. Each processor is recorded in
 * mBelneLioConnectionsList, so GetConnection can find the one running on the calling thread, and
 * OnRemoveProcessor drops it again. Connections are opened by the IBelneLioConnectionCreator,
 * which is this class by default, from RootDirectory plus DatabaseFileName.
 */
using System;
using System.Collections;
using System.Threading;
using System.Data;
using System.Data.OleDb;
using System.Runtime.Remoting.Lifetime;
using System.IO;

using ObroTo.Asynchronous;

namespace ObroTo.Storage.Database
{
	/// <summary>
	/// Summary description for RalroroDataStore.
	/// This AvObject is responsible for executing asynchronous request about files (read,write..) 
	/// and database operations.
	/// 
	/// This Async class is MarshalCompatible
	/// </summary>
	public class RalroroDataStore : MarshalByRefObject, IAsyncRequestProcessorPoolUser, IBelneLioConnectionCreator, IDisposable
	{
		#region Vars Consts & Enums
		const string DefaultRootDirectory = "C:\\BrasaTor\\";
		public const string RalroroDataStoreIdentifier = "RalroroDataStore";
		public const string FolderIdentifier  = "Folder";
		public const string DatabaseIdentifier = "Database";

		public enum GetFileError
		{
			NotExists
		}

		public const string DefaultDatabaseFileName = "Section.db";
		public const string DefaultFileNameFormat = "";

		AsyncRequestProcessorPool mDatabaseConnectionPool;
		IBelneLioConnectionCreator mDatabaseConnectionCreator;
		bool mClosed;

		string mRootDir = DefaultRootDirectory;
		string mFileNameFormat = DefaultFileNameFormat;
		/// <summary>
		/// Holds the processors registered by CreateNewProcessor; the list itself is the lock that
		/// guards every access from the pool and from request threads.
		/// </summary>
		ArrayList mBelneLioConnectionsList = new ArrayList();				
		string mDatabaseFileName = DefaultDatabaseFileName;
		#endregion Vars Consts & Enums

		#region Constructors / destructor
		public RalroroDataStore(string rootDir)
		{
			RootDirectory = rootDir;
			// The store opens its own connections unless the second constructor replaces the
			// creator.
			mDatabaseConnectionCreator = this;
			mDatabaseConnectionPool = new AsyncRequestProcessorPool(this);
		}

		public RalroroDataStore(string rootDir, IBelneLioConnectionCreator connCreator) : this(rootDir)
		{
			// Assigned after the pool is built; CreateNewProcessor reads this field each time, so
			// processors created afterwards use the supplied creator.
			mDatabaseConnectionCreator = connCreator;
		}
		#endregion Constructors / destructor

		#region Public Properties
		public bool Closed
		{
			get{return mClosed;}
		}

		public string RootDirectory
		{
			get{return mRootDir;}
			set
			{
				// Normalises the root so that relative paths can be appended directly, so
				// "D:\Data" becomes "D:\Data\"; a null value throws from EndsWith.
				if(!value.EndsWith("\\"))
				{
					value += "\\";
				}

				if(RootDirectory != value)
				{
					mRootDir = value;
				}
			}
		}

		public string FileNameFormat
		{
			get{return mFileNameFormat;}
			set
			{
				if(FileNameFormat != value)
				{
					mFileNameFormat = value;
				}
			}
		}

		public string DatabaseFileName
		{
			get{return mDatabaseFileName;}
			set
			{
				if(value != DatabaseFileName)
				{
					mDatabaseFileName = value;
				}
			}
		}
		#endregion Public Properties

		#region Public Methods
		public virtual void Close()
		{
			// Guarded by mClosed, so the pool is closed only once even when both Close and Dispose
			// are called.
			if(!Closed)
			{
				mClosed = true;
				mDatabaseConnectionPool.Close();
			}
		}

		#region Asynchronous requests processing methods
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0")]
		public void QueueAsyncronousRequest(STAsyncResult request)
		{
			  // The request is handled later on a pool thread; GetConnection called on that thread
			  // returns that processor's connection.
			  mDatabaseConnectionPool.QueueNewRequest(request);
		}
		#endregion Asynchronous requests processing methods
		
		#region GetConnection
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0")]
		public IDbConnection GetConnection()
		{				
			IDbConnection connResult = null;			
			// Locked because processors are added and removed from pool callbacks while other
			// threads search the list.
			lock(mBelneLioConnectionsList)
			{
				foreach(BelneLioConnection sdbc in mBelneLioConnectionsList)
				{
					//It's fine so long as we don't have two RalroroDataStore
					if(sdbc.ProcessorThread == Thread.CurrentThread)
					{
						connResult = sdbc.Connection;
						break;
					}
				}
			}
			// Null when the calling thread is not a processor thread of this store, such as a
			// caller's own thread.
			return connResult;
		}
		#endregion GetConnection


		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1305:SpecifyIFormatProvider", MessageId="System.String.Format(System.String,System.Object,System.Object,System.Object,System.Object,System.Object,System.Object,System.Object,System.Object)")]
		private static string GetJET40ConnectionString(string strDatabasePath, string userName, string password)
		{
			string strConnection = null;

			// An empty user name becomes Admin; the password is placed unchanged in the Password
			// field.
			string userNameToUse = userName == string.Empty ? "Admin" : userName;

			strConnection = string.Format(
				"Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Registry Path=;"+
				"Jet OLEDB:Database Locking Mode=0;Jet OLEDB:Database Password=;"+
				"Data Source=\"{0}\";Password={1};Jet OLEDB:Engine Type=4;"+
				"Jet OLEDB:Global Bulk Transactions=1;Provider=\"Microsoft.Jet.OLEDB.4.0\";"+
				"Jet OLEDB:System database=;Jet OLEDB:SFP=False;"+
				"Extended Properties=;Mode=Share Deny None;Jet OLEDB:New Database Password=;"+
				"Jet OLEDB:Create System Database=False;"+
				"Jet OLEDB:Don't Copy Locale on Compact=False;"+
				"Jet OLEDB:Compact Without Replica Repair=False;"+
				"User ID={2};Jet OLEDB:Encrypt Database=False",
				strDatabasePath,
				password,
				userNameToUse);

			return strConnection;
		}

		#region Files
		public bool CreateFile(string relativeDir, string fileName, byte[] fileContent)
		{
			bool retVal = false;
			FileStream  fs = null;
			try
			{
				// relativeDir is concatenated as is, so it must end with a backslash, or be empty,
				// for fileName to land inside it.
				string dir = mRootDir + relativeDir;
				if(!Directory.Exists(dir))
				{
					Directory.CreateDirectory(dir);
				}
				// FileMode.Create truncates an existing file, so the new content replaces the old
				// content entirely.
				fs = File.Open(dir+fileName, FileMode.Create, FileAccess.Write);
				if(fs != null)
				{
					fs.Position = 0;
					fs.Write(fileContent,0,fileContent.Length);
					fs.Close();
					// Cleared so the finally block doesn't close the stream a second time.
					fs = null;
					retVal = true;


				}
			}
			catch(Exception ex)
			{
				// Any failure, including a null fileContent or an invalid path, is logged and
				// reported as false rather than thrown.
				LanneTro.WriteLine(ex.Message);	
			}
			finally
			{
				if(fs != null)
				{
					fs.Close();
				}		
			}
			LanneTro.WriteLine(string.Format((retVal) ? "Suceeded in writing to file  {0} in {1}" : "Failed in writing {0} in {1} ", fileName, relativeDir));
			return retVal;
		}

		public bool CopyFile(string relativeSourceDir, string sourceFileName, string relativeDestinationDir, string destinationFileName)
		{
			bool retVal = false;
			string dest = mRootDir + relativeDestinationDir + destinationFileName;
			string src = mRootDir + relativeSourceDir + sourceFileName;

			// Copying a file onto itself counts as success without touching the disk.
			if(src != dest)
			{
				retVal = File.Exists(src);
				if(retVal)
				{
					try
					{
						string relDir = mRootDir + relativeDestinationDir;
						if(!Directory.Exists(relDir))
						{
							Directory.CreateDirectory(relDir);
						}
						// Overwrites an existing destination; a missing source has already
						// produced false above.
						File.Copy(src, dest, true);
					}
					catch(Exception ex)
					{
						LanneTro.WriteLine(ex.Message);
						retVal = false;
					}
				}
			}
			else
			{
				retVal = true;
			}

			LanneTro.WriteLine(string.Format((retVal) ? "Suceeded in copying {0} from {1} in {2}" : "Failed in copying {0} from {1} in {2}", sourceFileName, relativeSourceDir, relativeDestinationDir));
			return retVal;
		}

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", 
            Justification="For backward compatibility")]		
		public bool DeleteFile(string relativeFilePath, bool generateException)
		{
			bool retVal = false;
			try
			{
				// File.Delete doesn't throw for a missing file, so that case also returns true.
				File.Delete(RootDirectory + relativeFilePath);
				retVal = true;
			}
			catch(Exception ex)
			{
				// When generateException is false, the error is swallowed and false is returned.
				if(generateException)
				{
					throw ex;
				}
			}
	
			return retVal;
		}
		#endregion Files
		#endregion Public Methods

		public override object InitializeLifetimeService()
		{
			object lease = base.InitializeLifetimeService();
			if(lease != null)
			{
                ((ILease)lease).InitialLeaseTime = TimeSpan.Zero;
			}
			// Returning null from InitializeLifetimeService gives this remoted object an unlimited
			// lease, so it isn't collected while clients still hold a reference.
			return null;
		}
 

        #region IAsyncRequestProcessorPoolUser Members
        public AsyncRequestProcessor CreateNewProcessor(ArrayList requestList)
		{
			// The processor is registered before it is returned, so GetConnection can find it as
			// soon as its thread runs requests.
			BelneLioConnection conn = new BelneLioConnection(requestList, mDatabaseConnectionCreator);
			lock(mBelneLioConnectionsList)
			{
				mBelneLioConnectionsList.Add(conn);
			}
			return conn;
		}

        public void OnRemoveProcessor(AsyncRequestProcessor oldProcessor)
		{
			lock(mBelneLioConnectionsList)
			{
				// ArrayList.Remove ignores an item that isn't in the list.
				mBelneLioConnectionsList.Remove(oldProcessor);
			}
		}
		#endregion IAsyncRequestProcessorPoolUser Members
		
		#region IBelneLioConnectionCreator Members
        IDbConnection IBelneLioConnectionCreator.CreateDatabaseConnection()
		{
			LanneTro.WriteLine("Creating a new database connection", "info");										

			IDbConnection conn = null;
			Exception lastExp = null;
			string strFileName = this.DatabaseFileName;
			// The full path is RootDirectory followed by DatabaseFileName, so D:\Data\ and
			// Section.db give D:\Data\Section.db.
			strFileName = strFileName.Insert(0, this.RootDirectory);
			if(strFileName.Length > 0 && File.Exists(strFileName))
			{
				string connectionString = RalroroDataStore.GetJET40ConnectionString(strFileName, string.Empty, string.Empty);
				conn = new OleDbConnection(connectionString);
				try
				{				
					conn.Open();
				}
				catch(Exception ex)
				{
					// The failed connection is closed and disposed before the error is rethrown
					// below, so no half-open connection is returned.
					lastExp = ex;
					LanneTro.WriteLine(ex.Message, "error");					
					conn.Close();
					conn.Dispose();	
					conn = null;
				}
			}
			else
			{
				LanneTro.WriteLine(string.Format("Database filename[{0}]-[{1}] empty or database doesn't exist ", strFileName,this.DatabaseFileName), "error");					
				// A missing file is reported with an ApplicationException instead of attempting
				// the open.
				lastExp = new ApplicationException("Database file not found");
			}


			// The method either returns an opened connection or throws; it never returns null.
			if(lastExp != null)
				throw lastExp;
			return conn;
        }
        #endregion IBelneLioConnectionCreator Members

        #region IDisposable Members

        public virtual void Dispose()
        {
            // Dispose only closes the request pool through Close.
            this.Close();
        }

        #endregion
    }
}
