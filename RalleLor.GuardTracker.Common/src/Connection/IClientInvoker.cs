/*
 * Contract that runs a caller-supplied action against an IClient, leaving dispatch to the
 * implementation.
 */
using System;

using RalleLor.GuardTracker.Common.ServiceModel;

namespace RalleLor.GuardTracker.Common.Connection
{
    public interface IClientInvoker
    {
        void InvokeCall(Action<IClient> action);
    }
}
