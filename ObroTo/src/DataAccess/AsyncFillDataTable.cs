/*
 * Fills a DataTable from an IDataReader in two phases. The constructor builds columns from the
 * reader's schema and loads up to a given number of rows at once. If that many were read, a
 * background thread keeps reading the rest. Rows from that thread are posted to the
 * SynchronizationContext captured in the constructor, or added directly when there is none. Close
 * stops the thread and closes the reader.
 */
using System;
using System.Data;
using System.Threading;

namespace ObroTo.DataAccess
{
	public class AsyncFillDataTable: DataTable
	{
		private IDataReader miReader = null;
		private Thread mThread = null;
		private SynchronizationContext mContext = null;


		public AsyncFillDataTable( IDataReader iReader, int iInitialRecordCount)
		{
			miReader = iReader;
			Initialize(iInitialRecordCount);
			// Reaching exactly the initial count means more rows may remain; fewer means the
			// reader ran out, and no thread is started.
			if (this.Rows.Count == iInitialRecordCount)
			{
				mContext = SynchronizationContext.Current;
				mThread	= new Thread( new ThreadStart( FillingProcess));
				mThread.Start();
			}			
		}

		protected void Initialize( int iInitialRecordCount)
		{
			
			if ( miReader != null && ! miReader.IsClosed)
			{
				DataTable dt = miReader.GetSchemaTable();
				// Columns are cleared before the schema is read, so the table's columns come only
				// from the reader's ColumnName and DataType entries.
				this.Columns.Clear();
				if ( dt != null)
				{
					foreach( DataRow dr in dt.Rows)
					{
						this.Columns.Add( new DataColumn( (string) dr["ColumnName"], (Type) dr["DataType"]));
					}
				}
				int iCount = 0;
				object[] obs = null;
				while ( miReader != null && ! miReader.IsClosed && iCount < iInitialRecordCount && (obs = GetNextRow() ) != null)
				{
					this.Rows.Add(obs);
					iCount++;
				}
			}

		}
		public void Close()
		{
			if ( mThread != null)
			{
				// Acts only when a thread was started. Join waits for the abort to finish before
				// the reader is closed, so the thread is not reading while the reader closes.
				mThread.Abort();
				mThread.Join();
				if (  miReader != null && ! miReader.IsClosed)
				{
					miReader.Close();
				}
			}
		}

		private object[] GetNextRow()
		{
			object[] oResult = null;
			
			if (miReader != null && ! miReader.IsClosed)
			{
				// Returns null when the reader is closed or has no more rows, which ends both
				// reading loops.
				if ( miReader.Read())
				{
					int iFieldCount = miReader.FieldCount;
					oResult = new object [iFieldCount];
					for( int i = 0; i < iFieldCount; i ++)
					{
						oResult[i] = miReader.GetValue(i);
					}
				}
			}
			return oResult;
		}

		private void FillingProcess()
		{
			// The thread pauses 100 ms after every 100 rows it adds, for example at counts 100,
			// 200 and 300, which paces the posts to the owning thread.
			int iPeriod = 100;
			int iSleep  = 100;
			int iCount = 0;
			if (miReader != null)
			{
				object[] obs = null;			
				do
				{
					if ( iPeriod != 0 && iCount != 0 && iCount % iPeriod == 0)
					{
						Thread.Sleep(iSleep);
					}
					if ( (obs = GetNextRow()) != null)
					{
						// A DataTable is not thread-safe: the rows are added on the thread that made
						// the table (the one that binds and reads it) where it has a message loop.
						if (mContext != null)
						{
							mContext.Post(delegate(object row) { Rows.Add((object[]) row); }, obs);
						}
						else
						{
							Rows.Add(obs);
						}
						iCount++;
					}
				}while( obs != null);
			}
		}
	}
}
