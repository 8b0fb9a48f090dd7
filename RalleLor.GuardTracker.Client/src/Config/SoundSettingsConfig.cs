/*
 * Persisted alarm and event sounds: one SoundConfig per event, each holding a sound file path and
 * an enabled flag. The defaults point to wave files in a sounds folder under the application's
 * startup directory, most of them in a ru subfolder. GetSoundConfig turns a SoundId into the
 * matching entry.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Forms;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.Config
{
	[DataContract]
	public class SoundSettingsConfig : ConfigBase
	{
		public SoundSettingsConfig()
		{
		}

		[DataMember]
		public SoundConfig InputsAlarm { get; set; }
		[DataMember]
		public SoundConfig GeoReceiverAlarm { get; set; }
		[DataMember]
		public SoundConfig ExternalPowerOffAlarm { get; set; }
		[DataMember]
		public SoundConfig BatteryLowAlarm { get; set; }
		[DataMember]
		public SoundConfig TestVoiceCallFailAlarm { get; set; }
		[DataMember]
		public SoundConfig CaseOpenAlarm { get; set; }
		[DataMember]
		public SoundConfig ModemFail { get; set; }
		[DataMember]
		public SoundConfig ModbusNetFail { get; set; }
		[DataMember]
		public SoundConfig CommandFail { get; set; }
		[DataMember]
		public SoundConfig Arm { get; set; }
		[DataMember]
		public SoundConfig Disarm { get; set; }
		[DataMember]
		public SoundConfig ModbusConnectionLost { get; set; }

		protected override void SetDefaultValues()
		{
			// Every default path is combined with Application.StartupPath, so it follows the
			// executable's folder; a startup path of C:\App gives C:\App\sounds\missile
			// attack.wav.
			InputsAlarm =
				new SoundConfig(Path.Combine(Application.StartupPath, @"sounds\missile attack.wav"));
			GeoReceiverAlarm =
				new SoundConfig(Path.Combine(Application.StartupPath, @"sounds\ru\тревога по GPS приемнику.wav"));
			ExternalPowerOffAlarm =
				new SoundConfig(Path.Combine(Application.StartupPath, @"sounds\ru\отключение внешнего питания.wav"));
			BatteryLowAlarm =
				new SoundConfig(Path.Combine(Application.StartupPath, @"sounds\ru\разряд батареи.wav"));
			TestVoiceCallFailAlarm =
				new SoundConfig(Path.Combine(Application.StartupPath,
											 @"sounds\ru\объект не ответил на голосовой тестовый вызов.wav"));
			CaseOpenAlarm =
				new SoundConfig(Path.Combine(Application.StartupPath,
											 @"sounds\ru\вскрытие корпуса контроллера.wav"));
			ModemFail =
				new SoundConfig(Path.Combine(Application.StartupPath, @"sounds\ru\неисправность модема.wav"));
			CommandFail =
				new SoundConfig(Path.Combine(Application.StartupPath, @"sounds\ru\команда завершена неудачно.wav"));
			ModbusNetFail =
				new SoundConfig(Path.Combine(Application.StartupPath,
											 @"sounds\ru\неисправность modbus сети.wav"));
			Arm = new SoundConfig(Path.Combine(Application.StartupPath, @"sounds\ru\взят под охрану.wav"));
			Disarm = new SoundConfig(Path.Combine(Application.StartupPath, @"sounds\ru\снят с охраны.wav"));
			ModbusConnectionLost =
				new SoundConfig(Path.Combine(Application.StartupPath,
											 @"sounds\ru\modbus соединение с контроллером потеряно.wav"));
		}

		/// <summary>
		/// Maps each SoundId to its property. An id without a case throws InternalException, so a
		/// new SoundId member also needs a property, a default in SetDefaultValues and a case here.
		/// </summary>
		public SoundConfig GetSoundConfig(SoundId soundId)
		{
			switch (soundId)
			{
				case SoundId.InputsAlarm:
					return InputsAlarm;
				case SoundId.GeoReceiverAlarm:
					return GeoReceiverAlarm;
				case SoundId.ExternalPowerOffAlarm:
					return ExternalPowerOffAlarm;
				case SoundId.BatteryLowAlarm:
					return BatteryLowAlarm;
				case SoundId.TestVoiceCallFailAlarm:
					return TestVoiceCallFailAlarm;
				case SoundId.CaseOpenAlarm:
					return CaseOpenAlarm;
				case SoundId.ModemFail:
					return ModemFail;
				case SoundId.ModbusNetFail:
					return ModbusNetFail;
				case SoundId.CommandFail:
					return CommandFail;
				case SoundId.Arm:
					return Arm;
				case SoundId.Disarm:
					return Disarm;
				case SoundId.ModbusConnectionLost:
					return ModbusConnectionLost;
				default:
					throw new InternalException();
			}
		}
	}

	/// <summary>
	/// Settings for one sound: the file path and an enabled flag. Instances sit inside
	/// SoundSettingsConfig and are serialized as part of it.
	/// </summary>
	[DataContract]
	public class SoundConfig : ConfigBase
	{
		public SoundConfig()
		{
		}

		/// <summary>
		/// The chained parameterless constructor, and through it the base setup, runs before the
		/// body, so the given path is assigned last.
		/// </summary>
		public SoundConfig(string path)
			: this()
		{
			Path = path;
		}

		[DataMember]
		public string Path { get; set; }
		[DataMember]
		public bool Enabled { get; set; }

		protected override void SetDefaultValues()
		{
			// Only Enabled gets a default here; Path comes from the path constructor or from
			// deserialized data.
			Enabled = true;
		}
	}
}
