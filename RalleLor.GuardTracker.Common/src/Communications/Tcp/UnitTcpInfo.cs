/*
 * Data contract for a unit's TCP connection flag and optional connect time.
 */
using System;
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Common.Communications.Tcp
{
	[DataContract]
	public class UnitTcpInfo
	{
		[DataMember]
		public bool Connected { get; set; }

		[DataMember]
		public DateTime? ConnectTime { get; set; }
	}
}
