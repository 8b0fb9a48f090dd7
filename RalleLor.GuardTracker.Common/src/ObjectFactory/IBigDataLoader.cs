/*
 * Pairs a command that produces a T with callbacks for its result or for running out of memory.
 */
using System;

namespace RalleLor.GuardTracker.Common.ObjectFactory
{
    public interface IBigDataLoader
    {
        void LoadData<T>(Func<T> command, Action outOfMemoryCallback, Action<T> successCallback);
    }
}
