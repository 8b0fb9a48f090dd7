/*
 * A bindable element list. Count is redeclared because IList and ICollection<T> both declare one,
 * which would otherwise be ambiguous through this interface.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using RalleLor.GuardTracker.Common.Logging;

namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface IElementList<T> : IList, IList<T>, ICollection<T>, IBindingList where T : IElement
    {
        IElementSession Session { get;}
        int Count { get; }

        void Reload();
    }
}
