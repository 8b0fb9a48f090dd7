/*
 * Plugins get an IServiceContainer on Initialize, through which they can add or look up services.
 */
using System.ComponentModel.Design;

namespace RalleLor.GuardTracker.Common.Maps
{
    public interface IGuardTrackerPlugin
    {
        void Initialize(IServiceContainer services);
    }
}
