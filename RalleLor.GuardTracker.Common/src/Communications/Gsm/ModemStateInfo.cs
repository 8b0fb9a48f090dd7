/*
 * Data contract carrying a modem's FSM state, optional network state and signal level, and whether
 * SMS deletion is enabled.
 */
using System.Runtime.Serialization;
using RalleLor.GuardTracker.Common.Communications.Gsm.Hardware;

namespace RalleLor.GuardTracker.Common.Communications.Gsm
{
	[DataContract]
	public class ModemStateInfo
	{
		[DataMember]
		public ModemFsmState FsmState { get; set; }

		[DataMember]
		public NetState? NetState { get; set; }

		[DataMember]
		public SignalLevel? SignalLevel { get; set; }

		[DataMember]
		public bool DeleteSmsEnabled { get; set; }
	}
}
