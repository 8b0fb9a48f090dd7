/*
 * Runs raw SQL statements over SQLite and backs up the database in steps of stepPages pages.
 * ReadColumn0 returns only the first column of each row, as T.
 */
using System;

namespace RalleLor.GuardTracker.Common.ObjectFactory
{
    public interface ISQLiteConnectionWrapper : IDisposable
    {
        T[] ReadColumn0<T>(string statement);
        
        object ExecuteScalar(string statement);
        void ExecuteNonQuery(string statement);

        void BackupDatabase(string dstFilePath, int stepPages, Func<int, int, bool> stepCallback);
    }
}
