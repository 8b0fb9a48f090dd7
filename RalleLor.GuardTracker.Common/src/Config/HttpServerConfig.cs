/*
 * HTTP server listen address and port, plus a separate notify address and port, disabled by
 * default.
 */
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Common.Config
{
	[DataContract]
	public class HttpServerConfig : ConfigBase
	{
		public HttpServerConfig() {}

		[DataMember]
		public bool Enabled { get; set; }

		[DataMember]
		public string IP { get; set; }

		[DataMember]
		public int Port { get; set; }

		[DataMember]
		public string NotifyIP { get; set; }

		[DataMember]
		public int NotifyPort { get; set; }

		/// <summary>
		/// Only the flag and the two ports get defaults; IP and NotifyIP are not assigned here.
		/// </summary>
		protected override void SetDefaultValues()
		{
			Enabled = false;
			Port = 60001;
			NotifyPort = 60010;
		}
	}
}
