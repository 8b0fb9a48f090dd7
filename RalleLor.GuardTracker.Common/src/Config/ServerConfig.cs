/*
 * Root server configuration that holds the language, timing and logging options and one nested
 * config per subsystem. Defaults come from ConfigBase on construction and before deserialization.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Common.Config
{
	[DataContract]
	public class ServerConfig : ConfigBase
	{
		[DataMember]
		public string LanguageId { get; set; }

		[DataMember]
		public TimeSpan TestVoiceCallAlertingDuration { get; set; }

		[DataMember]
		public TimeSpan AlarmHoldDuration { get; set; }

		[DataMember]
		public bool DiscardClosePoints { get; set; }

		[DataMember]
		public int ClosePointsDistance { get; set; }

		[DataMember]
		public bool LogTcpConnStatuses { get; set; }

		[DataMember]
		public bool LogAutoCmdStatuses { get; set; }

		[DataMember]
		public DatabaseSrvConfig DatabaseSrvConfig { get; set; }

		[DataMember]
		public AutopollConfig AutopollConfig { get; set; }

		[DataMember]
		public TcpServerConfig TcpServerConfig { get; set; }

		[DataMember]
		public HttpServerConfig HttpServerConfig { get; set; }

		[DataMember]
		public ModemPoolConfig ModemPoolConfig { get; set; }

		[DataMember]
		public ModbusNetPoolConfig ModbusNetPoolConfig { get; set; }

		
		// Methods

		protected override void SetDefaultValues()
		{
			// The default language comes from the current UI culture's two-letter ISO name, so it
			// depends on the machine it runs on.
			LanguageId = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
			TestVoiceCallAlertingDuration = TimeSpan.FromSeconds(5);
			AlarmHoldDuration = TimeSpan.FromDays(10);
			DiscardClosePoints = true;
			// This value only takes effect together with DiscardClosePoints, and its unit is not
			// stated here.
			ClosePointsDistance = 5;
			LogTcpConnStatuses = false;
			LogAutoCmdStatuses = false;
			// Each nested config is created fresh, so it runs its own defaults and is never null
			// after construction or deserialization, unless the stored data sets it to null
			// explicitly.
			DatabaseSrvConfig = new DatabaseSrvConfig();
			AutopollConfig = new AutopollConfig();
			TcpServerConfig = new TcpServerConfig();
			HttpServerConfig = new HttpServerConfig();
			ModemPoolConfig = new ModemPoolConfig();
			ModbusNetPoolConfig = new ModbusNetPoolConfig();
		}
	}
}
