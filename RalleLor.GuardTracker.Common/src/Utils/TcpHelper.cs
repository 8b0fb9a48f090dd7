/*
 * Checks that a port lies in 0..65535 and that an address is non-null IPv4.
 */
using System.Net;
using System.Net.Sockets;
namespace RalleLor.GuardTracker.Common.Utils
{
	public static class TcpHelper
	{
		public static bool IsPortValid(int port)
		{
			return port >= 0 && port <= 0xFFFF;
		}
		public static bool IsAddressCompatible(IPAddress address) {
			return address != null && address.AddressFamily == AddressFamily.InterNetwork;
		}
	}
}
