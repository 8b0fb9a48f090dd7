/*
 * Hands out server sessions, with an optional optimistic flag, and a raw SQLite connection
 * wrapper. Both are IDisposable, so a using block releases them.
 */
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.ObjectFactory
{
	public interface IDataSessionProvider
	{
        IElementSession CreateServerSession();
		IElementSession CreateServerSession(bool optimistic);
        
        ISQLiteConnectionWrapper GetServerSQLiteConnectionWrapper();
        
        void DropRequestsCache();
	}
}
