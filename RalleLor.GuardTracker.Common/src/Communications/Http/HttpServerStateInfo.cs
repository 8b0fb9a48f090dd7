/*
 * Data contract reporting the HTTP server worker's state, its stop reason, whether starting the
 * listener failed, and its port.
 */
using System.Runtime.Serialization;
using RalleLor.GuardTracker.Common.WorkerServices;

namespace RalleLor.GuardTracker.Common.Communications.Http
{
	[DataContract]
	public class HttpServerStateInfo
	{
		[DataMember]
		public WorkerServiceState State { get; set; }

		[DataMember]
		public WorkerServiceStopReason StopReason { get; set; }

		[DataMember]
		public bool StartListenerFault { get; set; }

		[DataMember]
		public int Port { get; set; }
	}
}
