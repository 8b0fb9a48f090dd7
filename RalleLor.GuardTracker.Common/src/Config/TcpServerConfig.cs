/*
 * TCP server listen settings: an enabled flag, IP and port. The defaults are disabled and port
 * 60000, with no IP assigned.
 */
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Common.Config
{
	[DataContract]
	public class TcpServerConfig : ConfigBase
    {
		public TcpServerConfig() {}

		[DataMember]
		public bool Enabled { get; set; }		

		[DataMember]
		public string IP { get; set; }

		[DataMember]
		public int Port { get; set; }

		protected override void SetDefaultValues()
		{
			Enabled = false;
			Port = 60000;
		}
	}
}
