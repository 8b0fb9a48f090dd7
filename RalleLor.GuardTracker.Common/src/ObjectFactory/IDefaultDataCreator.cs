/*
 * Creates default data, given a session provider and the server element factory.
 */
using RalleLor.GuardTracker.Common.ObjectModel;

namespace RalleLor.GuardTracker.Common.ObjectFactory
{
	public interface IDefaultDataCreator
	{
		void Create(IDataSessionProvider dataSessionProvider, IServerObjectFactory serverObjectFactory);
	}
}
