/*
 * Wraps a bare ObjectId in an IElement, so an Id can serve as the key wherever elements are
 * compared. Only Id carries data: Session is null and every other member throws
 * NotSupportedException, so an instance must not reach code that visits, reloads, deletes, assigns
 * or clones it.
 */
using System;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.Client.ObjectModel
{
    /// <summary>
    /// An element that carries only an Id: the value searched for in Array.BinarySearch with ElementComparer.
    /// </summary>
    public class DumbElementForBinarySearch : IElement
    {
        private DumbElementForBinarySearch(ObjectId id)
        {
            Id = id;
        }

        /// <summary>
        /// Each call makes a new instance.
        /// </summary>
        public static DumbElementForBinarySearch GetInstance(ObjectId id)
        {
            return new DumbElementForBinarySearch(id);
        }

        public ObjectId Id { get; set; }

        public IElementSession Session => null;

        public void Visit(IElementVisitor visitor) => throw new NotSupportedException();

        public void Reload() => throw new NotSupportedException();

        public void Delete() => throw new NotSupportedException();

        public void Assign(IElement element) => throw new NotSupportedException();

        public object Clone() => throw new NotSupportedException();
    }
}
