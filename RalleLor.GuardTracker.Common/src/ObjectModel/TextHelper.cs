/*
 * Builds user-facing text for events, durations and port captions, mostly by fetching localized
 * strings through GTLocalizer and joining parts with StringUtils.ConcatStrings. GetSimpleAlarmText
 * sends each alarm type to its matching event-text method or localized string. Input alarms throw
 * there, while GetInputFrontEventText builds text from an input, its state and its partitions.
 */
namespace RalleLor.GuardTracker.Common.ObjectModel
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using RalleLor.GuardTracker.Common.Communications.Gsm;
	using RalleLor.GuardTracker.Common.Extensions;
	using RalleLor.GuardTracker.Common.Localization;
	using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
	using RalleLor.GuardTracker.Common.Utils;

	public static class TextHelper
	{
		public static string GetAlarmCallEventText()
		{
			return GTLocalizer.GetString(GTStringId.Caption_AlarmCall);
		}


		public static string GetInputFrontEventText(IInput input, IEnumerable<IPartition> partitions, bool active)
		{
			var state = active ? input.ActiveStateDescription : input.PassiveStateDescription;
			var baseText = StringUtils.ConcatStrings(" ", input.Name, state);

			// Partition names are folded into one comma-joined string starting from empty. That
			// string is wrapped in parentheses only when it is non-empty, so an input with no
			// partitions gets no brackets.
			var partitionsText = partitions.Aggregate(string.Empty,
				(result, partition) => StringUtils.ConcatStrings(", ", result, partition.Name));
			if(!string.IsNullOrEmpty(partitionsText)) partitionsText = string.Format("({0})", partitionsText);

			return StringUtils.ConcatStrings(" ", baseText, partitionsText);
		}


		public static string GetExternalPowerOffEventText()
		{
			return GTLocalizer.GetString(GTStringId.Caption_ExternalPowerOff);
		}


		public static string GetExternalPowerOnEventText()
		{
			return GTLocalizer.GetString(GTStringId.Caption_ExternalPowerOn);
		}


		public static string GetBatteryLowEventText()
		{
			return GTLocalizer.GetString(GTStringId.Caption_BatteryLow);
		}


		public static string GetBatteryLowLevel1EventText()
		{
			return GTLocalizer.GetString(GTStringId.Caption_BatteryLowLevel1);
		}


		public static string GetBatteryLowLevel2EventText()
		{
			return GTLocalizer.GetString(GTStringId.Caption_BatteryLowLevel2);
		}


		public static string GetCaseOpenEventText()
		{
			return GTLocalizer.GetString(GTStringId.Caption_CaseOpen);
		}


		public static string GetTestVoiceCallFailEventText()
		{
			return GTLocalizer.GetString(GTStringId.Caption_TestVoiceCallFail);
		}


		public static string GetDurationText(TimeSpan duration)
		{
			// The seconds keep their fraction: 5 s 250 ms gives 5.25, which the format below
			// prints as 05.250.
			var seconds = duration.Seconds + (duration.Milliseconds/1000.0);
			// Days are folded into hours, so the hours can exceed 23: 1 day 2 h 3 min 4.5 s
			// becomes 26:03:04.500.
			var time = string.Format("{0:D2}:{1:D2}:{2:00.000}", 
				duration.Hours + duration.Days*24, duration.Minutes, seconds);

			return string.Format(GTLocalizer.GetString(GTStringId.LogFmt_Duration), time);
		}
		
		
		public static string GetSimpleAlarmText(AlarmType alarmType)
		{
			switch(alarmType)
			{
				case AlarmType.AlarmCall: return GetAlarmCallEventText();
				// Input alarms have no fixed text here and throw the exception that
				// GuardEx.GetUnexpectedValue returns.
				case AlarmType.Input: throw GuardEx.GetUnexpectedValue(alarmType, "alarmType");
				case AlarmType.ExternalPowerOff: return GetExternalPowerOffEventText();
				case AlarmType.BatteryLow: return GetBatteryLowEventText();
				case AlarmType.BatteryLowLevel1: return GetBatteryLowLevel1EventText();
				case AlarmType.BatteryLowLevel2: return GetBatteryLowLevel2EventText();
				case AlarmType.GeoReceiver: return GTLocalizer.GetString(GTStringId.Caption_GpsReceiverFail);
				case AlarmType.TestVoiceCallFail: return GetTestVoiceCallFailEventText();
				case AlarmType.CaseOpen: return GetCaseOpenEventText();

				default: throw GuardEx.GetDefaultSwitchEnum(alarmType);
			}
		}


		public static string GetModemCaption(IModem modem)
		{
			// Without a voice mode, the modem's own name follows the port name; otherwise the
			// voice mode's string form takes its place.
			var modeStr = modem.VoiceMode == ModemVoiceMode.None ? modem.Name : modem.VoiceMode.ConvertToString();
			return StringUtils.ConcatStrings(": ", modem.PortName, modeStr);
		}


		/// <summary>
		/// Declared as an extension method on IModbusNet, so it can be called as
		/// net.GetModbusNetCaption().
		/// </summary>
		public static string GetModbusNetCaption(this IModbusNet net)
		{
			return StringUtils.ConcatStrings(": ", net.PortName, net.Name);
		}
	}
}
