/*
 * A unit of work over elements. It tracks pending saves and deletes, commits them synchronously or
 * as a Task, and hands out elements by id, as arrays or as lists. InTransaction lookups and nested
 * units of work sit beside the plain lookups, and raw statements can run directly.
 */
using System;
using System.Collections;
using System.Data.Odbc;
using System.Threading.Tasks;

namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface IElementSession : IDisposable
    {
        bool IsClientSession { get; }
        /// <summary>
        /// Exposed beside BeginNestedUnitOfWork, so callers can check for support before nesting.
        /// </summary>
        bool IsNestedSupported { get; }
        object InnerSession { get; }
        bool HasChanges { get; }

        ICollection GetObjectsToSave();
        ICollection GetObjectsToDelete();
        bool IsObjectMarkedDeleted(IElement element);

        void CommitChanges();
        Task CommitChangesAsync();
        void DropIdentityMap();
        void PurgeDeletedObjects();

        T FindElementInTransaction<T>(ObjectId objectId) where T : IElement;
        T GetElement<T>(ObjectId objectId) where T : IElement;
        T[] GetElements<T>() where T : IElement;
        IElementList<T> GetElementList<T>() where T : IElement;
        IElementList<T> GetElementList<T>(IElementList<T> baseList) where T : IElement;
        /// <summary>
        /// Sorting takes property names as strings, so renaming a property means renaming it in
        /// these arguments too.
        /// </summary>
        IElementList<T> GetElementListSortedAsc<T>(IElementList<T> baseList, string[] propertyNames) where T : IElement;
        IElementList<T> GetElementListInTransaction<T>() where T : IElement;
        IElementList<T> GetElementListInTransactionSortedAsc<T>(string[] propertyNames) where T : IElement;

        T CreateElement<T>() where T : IElement;
        T CreateElement<T>(ObjectId objectId) where T : IElement;
        IElement CreateElement(Type objectType);

        IElementSession BeginNestedUnitOfWork();

        void ExecuteNonQuery(string statement);
    }
}
