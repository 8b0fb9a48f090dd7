/*
 * Plain state holder for the UDP notifier worker: its state, its stop reason and its endpoint. It
 * has no data-contract attributes.
 */
using RalleLor.GuardTracker.Common.Communications.Tcp;
using RalleLor.GuardTracker.Common.WorkerServices;

namespace RalleLor.GuardTracker.Common.Communications.Http
{
	public class UdpNotifierStateInfo
	{
		public WorkerServiceState State { get; set; }

		public WorkerServiceStopReason StopReason { get; set; }

		public IPEndPointInfo EndPointInfo { get; set; }
	}
}
