// Replacement of XPO's data exceptions (DevExpress.Xpo.DB.Exceptions: LockingException,
// SqlExecutionErrorException), written for this tree.
using System;

namespace DevExpress.Xpo.DB.Exceptions
{
    /// <summary>
    /// A commit found a row changed or deleted by another unit of work since this one loaded it.
    /// </summary>
    public class LockingException : Exception
    {
        public LockingException()
            : base("Cannot persist the object. It was modified or deleted (purged) by another application.")
        {
        }
    }

    /// <summary>A statement failed while it ran or while its rows were read.</summary>
    public class SqlExecutionErrorException : Exception
    {
        public SqlExecutionErrorException(string sql, string parameters, Exception innerException)
            : base(string.Format("Executing Sql '{0}' with parameters '{1}' exception '{2}'", sql, parameters, innerException.Message), innerException)
        {
        }
    }
}
