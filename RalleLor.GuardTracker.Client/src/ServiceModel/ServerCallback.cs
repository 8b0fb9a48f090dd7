/*
 * Implements IServerCallback with a class whose only member is an empty public constructor.
 */
using RalleLor.GuardTracker.Common.ServiceModel;
using System.Resources;

namespace RalleLor.GuardTracker.Client.ServiceModel
{
    internal class ServerCallback : IServerCallback
    {
        public ServerCallback()
        {
        }
    }
}
