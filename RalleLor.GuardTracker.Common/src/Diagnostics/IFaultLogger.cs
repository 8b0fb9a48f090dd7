/*
 * Contract for recording an exception. Implementations choose where and how it is logged.
 */
using System;

namespace RalleLor.GuardTracker.Common.Diagnostics
{
    public interface IFaultLogger
    {
        void LogFault(Exception ex);
    }
}
