/*
 * Log record filter built from ten boolean switches, each tied to a fixed group of RecordType
 * values. GetRecordTypes concatenates the groups whose switch is on. All reads or writes every
 * switch at once. Only the switches are serialized; the groups are static getters that build a new
 * array on each access. The defaults turn All on, so an instance with default values selects every
 * group.
 */
using System.Collections.Generic;

using RalleLor.GuardTracker.Common.Logging;
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Common.Config
{
	/// <summary>
	/// вспомогательный класс, который содержит информацию
	/// о том какие типы записей лога выводить в окне
	/// 
	/// автоматически ставится и человек может только снять но не поставить
	/// </summary>
	[DataContract]
	public class RecordTypeFilterConfigInfo : ConfigBase
	{
		#region Predefined Record Types Lists

		/// <summary>
		/// Each group getter allocates a fresh array per call, so a caller may change the returned
		/// array without affecting later results.
		/// </summary>
		public static RecordType[] InputsEventsAndAlarmCallsTypes
		{
			get
			{
				return new[]
				{
					RecordType.UnitEvent_InputActive,
					RecordType.UnitEvent_InputActive_InfoMode,
					RecordType.UnitEvent_InputPassive,
					RecordType.UnitEvent_AlarmCall
				};
			}
		}

		public static RecordType[] TestVoiceCallAlarmsTypes
		{
			get
			{
				return new[]
				{
					RecordType.TestVoiceCallFail
				};
			}
		}

		public static RecordType[] ExternalPowerEventsTypes
		{
			get
			{
				return new[]
				{
					RecordType.UnitEvent_ExternalPowerOff,
					RecordType.UnitEvent_ExternalPowerOn
				};
			}
		}

		public static RecordType[] BatteryAlarmsTypes
		{
			get
			{
				return new[]
				{
					RecordType.UnitEvent_BatteryLow,
					RecordType.UnitEvent_BatteryLowLevel1,
					RecordType.UnitEvent_BatteryLowLevel2
				};
			}
		}

		public static RecordType[] GeoReceiverAlarmsTypes
		{
			get
			{
				return new[]
				{
					RecordType.UnitEvent_GeoReceiverFail
				};
			}
		}

		public static RecordType[] CaseOpenAlarmsTypes
		{
			get
			{
				return new[]
				{
					RecordType.UnitEvent_CaseOpen
				};
			}
		}

		/// <summary>
		/// This group holds only default(RecordType), the enum's zero value, whichever member that
		/// is.
		/// </summary>
		public static RecordType[] InternalTypes
		{
			get
			{
				return new[]
				{
					default(RecordType)
				};
			}
		}

		public static RecordType[] ArmDisarmTypes
		{
			get
			{
				return new[]
				{
					RecordType.UnitEvent_Arm,
					RecordType.UnitEvent_Disarm
				};
			}
		}

		public static RecordType[] UnitStateTypes
		{
			get
			{
				return new[]
				{
					RecordType.UnitInfo,
					RecordType.UnitEvent_TestMessage,
					RecordType.UnitEvent_InfoMessage,
					RecordType.UnitEvent_PlateTemperatureLow,
					RecordType.UnitEvent_PlateTemperatureHigh,
					RecordType.UnitEvent_PlateTemperatureNorm,
					RecordType.UnitEvent_BalansLow,
					RecordType.UnitEvent_ProfileActive,
					RecordType.UnitEvent_FirmwareUpdated
				};
			}
		}

		public static RecordType[] PointsTypes
		{
			get 
			{
				return new[] { RecordType.GeoPoints };
			}
		}
		#endregion

		[DataMember]
		public bool InputsEventsAndAlarmCalls { get; set; }

		[DataMember]
		public bool TestVoiceCallAlarms { get; set; }

		[DataMember]
		public bool ExternalPowerEvents { get; set; }

		[DataMember]
		public bool BatteryAlarms { get; set; }

		[DataMember]
		public bool GeoReceiverAlarms { get; set; }

		[DataMember]
		public bool CaseOpenAlarms { get; set; }

		[DataMember]
		public bool Internal { get; set; }

		[DataMember]
		public bool ArmDisarm { get; set; }

		[DataMember]
		public bool UnitState { get; set; }

		[DataMember]
		public bool Points { get; set; }

		/// <summary>
		/// возвращает или выставляет значение всех полей сразу
		/// </summary>
		public bool All
		{
			// Returns true only when all ten switches are on; a single cleared switch makes it
			// false.
			get {
				return InputsEventsAndAlarmCalls && TestVoiceCallAlarms && ExternalPowerEvents &&
				       BatteryAlarms && GeoReceiverAlarms && CaseOpenAlarms && Internal && ArmDisarm && UnitState && Points;
			}
			// Overwrites every switch. For example, setting All to false and then turning on
			// Points alone still reads back as false.
			set
			{
				InputsEventsAndAlarmCalls = value;
				TestVoiceCallAlarms = value;
				ExternalPowerEvents = value;
				BatteryAlarms = value;
				GeoReceiverAlarms = value;
				CaseOpenAlarms = value;
				Internal = value;

				ArmDisarm = value;
				UnitState = value;
				Points = value;
			}
		}

		/// <summary>
		/// возвращает массив всех типов записей для фильтрации
		/// </summary>
		public RecordType[] GetRecordTypes()
		{
			// Groups are appended in the order of the if chain. With only ArmDisarm and Points on,
			// the result is UnitEvent_Arm, UnitEvent_Disarm, GeoPoints; with every switch off, it
			// is an empty array.
			List<RecordType> types = new List<RecordType>();

			if (InputsEventsAndAlarmCalls)
				types.AddRange(InputsEventsAndAlarmCallsTypes);
			if (TestVoiceCallAlarms)
				types.AddRange(TestVoiceCallAlarmsTypes);
			if (ExternalPowerEvents)
				types.AddRange(ExternalPowerEventsTypes);
			if (BatteryAlarms)
				types.AddRange(BatteryAlarmsTypes);
			if (GeoReceiverAlarms)
				types.AddRange(GeoReceiverAlarmsTypes);
			if (CaseOpenAlarms)
				types.AddRange(CaseOpenAlarmsTypes);
			if (Internal)
				types.AddRange(InternalTypes);

			if (ArmDisarm)
				types.AddRange(ArmDisarmTypes);
			if (UnitState)
				types.AddRange(UnitStateTypes);
			if (Points)
				types.AddRange(PointsTypes);

			return types.ToArray();
		}

		protected override void SetDefaultValues()
		{
			// Turns on all ten switches through the All setter.
			All = true;
		}
	}
}
