/*
 * Plain holder of the TCP server's state, start failure flag and endpoint.
 */
namespace RalleLor.GuardTracker.Common.Communications.Tcp
{
	public class TcpServerStateInfo
	{
		// Properties

		public TcpServerState State { get; set; }

		public bool StartFault { get; set; }

		public IPEndPointInfo EndPointInfo { get; set; }
	}
}
