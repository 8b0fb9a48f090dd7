/*
 * Runs the supplied command and sends its outcome to one place: a normal result goes to the
 * success callback, an XPO SQL execution error wrapping an OutOfMemoryException calls the
 * out-of-memory callback, and any other exception is thrown again.
 */
using DevExpress.Xpo.DB.Exceptions;
using RalleLor.GuardTracker.Common.ObjectFactory;
using System;

namespace RalleLor.GuardTracker.Data.ObjectFactory
{
    /// <summary>
    /// Big data loader.
    /// </summary>
    public class BigDataLoader : IBigDataLoader
    {
        void IBigDataLoader.LoadData<T>(Func<T> command, Action outOfMemoryCallback, Action<T> successCallback)
        {
            T result = default(T);
            Exception exception = null;
            try
            {
                result = command.Invoke();
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            finally
            {
                if (exception == null)
                {
                    // This runs after the catch block, so an exception thrown by the success
                    // callback reaches the caller.
                    successCallback.Invoke(result);
                }
                else if (exception is SqlExecutionErrorException && exception.InnerException is OutOfMemoryException)
                {
                    outOfMemoryCallback.Invoke();
                }
                else
                {
                    throw exception;
                }
            }
        }
    }
}
