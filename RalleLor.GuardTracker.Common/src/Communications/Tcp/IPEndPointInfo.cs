/*
 * Serializable-friendly copy of an IPEndPoint that holds the address as a string and the port as
 * an int.
 */
using System.Net;

namespace RalleLor.GuardTracker.Common.Communications.Tcp
{
	public class IPEndPointInfo
	{
		public static IPEndPointInfo GetInstance(IPEndPoint endPoint)
		{
			// A null endpoint yields null instead of an empty info object.
			return endPoint != null ? new IPEndPointInfo {IP = endPoint.Address.ToString(), Port = endPoint.Port} : null;
		}
		
		
		// Properties

		public string IP { get; set; }

		public int Port { get; set; }
	}
}
