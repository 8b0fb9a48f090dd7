/*
 * Client-side counterpart of IDataSessionProvider: it opens client sessions and names the
 * database.
 */
namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
	public interface IClientDataSessionProvider
	{
        IElementSession CreateClientSession();

		string DatabaseName { get; }
	}
}
