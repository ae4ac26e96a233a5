/*
 * Lets callers obtain a System.Data connection without knowing how it is built.
 */
using System.Data;

namespace ObroTo.Storage.Database
{
	public interface IBelneLioConnectionCreator
	{
		IDbConnection CreateDatabaseConnection();
	}
}
