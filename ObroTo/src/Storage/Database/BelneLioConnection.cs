/*
 * Runs database work on the request processor's worker thread, opening the connection when that
 * thread starts and closing it when it stops.
 */
using System.Collections;
using System.Data;


using ObroTo.Asynchronous;

namespace ObroTo.Storage.Database
{
	/// <summary>
	/// Summary description for BelneLioConnection.
	/// </summary>
	public class BelneLioConnection : AsyncRequestProcessor
	{
		private IDbConnection mDatabaseConnection = null;
        
		private IBelneLioConnectionCreator mConnectionCreator = null;

		/// <summary>
		/// Passes false to the base constructor so the creator is assigned before Start; OnStart
		/// needs it on the new thread.
		/// </summary>
		public BelneLioConnection(ArrayList requestList, IBelneLioConnectionCreator creator) : base(requestList, false)
		{
			mConnectionCreator = creator;
			Start();
		}
		
		public IDbConnection Connection
		{
			get
			{
				return mDatabaseConnection;
			}
		}

		private void OpenDatabaseConnection()
		{
			if (mConnectionCreator != null)
			{
				// Runs on the worker thread; if this throws, the base records the exception and
				// stops before any request.
				mDatabaseConnection =  mConnectionCreator.CreateDatabaseConnection();
			}
			else
			{
				// Connection then stays null, so BeginTransaction and CreateCommand would throw
				// NullReferenceException.
				LanneTro.WriteLine("No DatabaseConnectionCreator specified.", "info");
			}
		}

		private void CloseDatabaseConnection()
		{
			if (mDatabaseConnection != null)
			{
				mDatabaseConnection.Close();
				if (mDatabaseConnection != null)
					mDatabaseConnection.Dispose();
				// Cleared so a later close skips the disposed connection.
				mDatabaseConnection = null;
			}
		}
		
		public IDbTransaction BeginTransaction()
		{
			return Connection.BeginTransaction();
		}

		public IDbCommand CreateCommand()
		{
			IDbCommand command = Connection.CreateCommand();
			command.Connection = Connection;

			return command;
		}


		protected override void OnStart()
		{
			OpenDatabaseConnection();
			LanneTro.WriteLine("BelneLioConnection Started", "thread");
		}
		
		protected override void OnStop()
		{
			CloseDatabaseConnection();
			LanneTro.WriteLine("BelneLioConnection Stopped", "thread");
		}
	}
}
