/*
 * Serializable autopoll settings: an enable flag, a polling period and an array of remote
 * commands. Defaults come from the SetDefaultValues override of ConfigBase.
 */
using System;
using System.Runtime.Serialization;

using RalleLor.GuardTracker.Common.Commands.Remote;

namespace RalleLor.GuardTracker.Common.Config
{
	[DataContract]
	public class AutopollConfig : ConfigBase
	{
		public AutopollConfig() {}

		[DataMember]
		public bool AutopollEnabled { get; set; }

		[DataMember]
		public TimeSpan AutopollPeriod { get; set; }

		[DataMember]
		public RemoteCommand[] PatternCommands { get; set; }

		protected override void SetDefaultValues()
		{
			AutopollEnabled = false;
			// Defaults are disabled with a five-minute period; PatternCommands is not assigned
			// here.
			AutopollPeriod = TimeSpan.FromMinutes(5);
		}
	}
}
