/*
 * Generic contract for looking up, listing and creating elements of one IElement type by ObjectId.
 * Its list variants derive from a base list, sort ascending by named properties, or read within
 * the current transaction.
 */
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common;

namespace RalleLor.GuardTracker.Data.ObjectFactory;

internal interface IElementFactory<T> where T : IElement
{
    T FindElementInTransaction(ObjectId objectId);

    T GetElement(ObjectId objectId);

    T[] GetElements();

    IElementList<T> GetElementList();

    IElementList<T> GetElementList(IElementList<T> baseList);

    IElementList<T> GetElementListSortedAsc(IElementList<T> baseList, string[] propertyNames);

    IElementList<T> GetElementListInTransaction();

    IElementList<T> GetElementListInTransactionSortedAsc(string[] propertyNames);

    T CreateElement();
}
