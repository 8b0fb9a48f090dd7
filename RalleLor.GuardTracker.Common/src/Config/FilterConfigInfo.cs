/*
 * Describes a record filter by count or by time range, with localized descriptions and time-range
 * matching. Enabled time bounds are compared at whole-second precision: the upper bound becomes an
 * exclusive limit one second past TimeMax. Defaults come from the current date, so a fresh or
 * deserialized instance starts out as a "last 300" count filter.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.Config
{
	[DataContract]
	public class FilterConfigInfo : ConfigBase
	{
		/// <summary>
		/// Built once at type initialization from the culture current at that time, so later
		/// culture changes do not affect it.
		/// </summary>
		public static readonly string DateTimeFormatString = string.Format("{0} {1}",
			CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern,
			CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern);


		// Properties

		[DataMember]
		public DateTime TimeMin { get; set; }

		[DataMember]
		public DateTime TimeMax { get; set; }

		[DataMember]
		public bool TimeMinEnabled { get; set; }

		[DataMember]
		public bool TimeMaxEnabled { get; set; }

		[DataMember]
		public int Count { get; set; }

		[DataMember]
		public FilterKind FilterKind { get; set; }


		// Methods

		public string GetFilterDescription()
		{
			string description = string.Empty;

			switch (FilterKind)
			{
				case FilterKind.None:
					description = GTLocalizer.GetString(GTStringId.Caption_FilterAll);
					break;

				case FilterKind.Count:
					// The count is formatted with digit grouping before being placed into the
					// localized "last N" text.
					description = string.Format(GTLocalizer.GetString(GTStringId.Caption_FilterLastN), StringUtils.FormatIntWithGroups(Count));
					break;

				case FilterKind.Time:
					string timeFrom = TimeMinEnabled ? TimeMin.ToString(DateTimeFormatString) : string.Empty;
					string timeTo = TimeMaxEnabled ? TimeMax.ToString(DateTimeFormatString) : string.Empty;

					// Only enabled bounds contribute, giving "from X", "to Y", "from X to Y", or
					// the "all" caption when both are disabled.
					if (timeFrom != string.Empty)
						description = GTLocalizer.GetString(GTStringId.Caption_FilterFrom) + timeFrom;

					if (timeTo != string.Empty)
					{
						if (description != string.Empty)
							description += " ";

						description = description + GTLocalizer.GetString(GTStringId.Caption_FilterTo) + timeTo;
					}

					if (description == string.Empty)
						description = GTLocalizer.GetString(GTStringId.Caption_FilterAll);
					break;

				default:
					throw new NotSupportedException();
			}

			return description;
		}

		/// <summary>
		/// The fractional seconds of TimeMax are dropped and one second is added, to serve as an
		/// exclusive limit: 12:30:15.7 becomes "&lt; 12:30:16", which still includes 12:30:15.9.
		/// </summary>
		public DateTime GetTimeMaxForFilter(out bool inclusive)
		{
			DateTime timeMax = TrimToSeconds(TimeMax);

			// At the maximum DateTime, adding a second would throw, so the maximum itself is
			// returned as an inclusive limit.
			if (timeMax == TrimToSeconds(DateTime.MaxValue))
			{
				inclusive = true;
				return DateTime.MaxValue;
			}

			inclusive = false;
			return timeMax.AddSeconds(1);
		}

		public bool IsVisibleByTime(DateTime time)
		{
			DateTime timeMin = TimeMinEnabled ? TimeMin : DateTime.MinValue;
			bool inclusive;
			DateTime timeMax;

			if (TimeMaxEnabled)
			{
				timeMax = GetTimeMaxForFilter(out inclusive);
			}
			else
			{
				inclusive = true;
				timeMax = DateTime.MaxValue;
			}

			// The lower bound is always inclusive and uses TimeMin with its full precision.
			return inclusive
				? time >= timeMin && time <= timeMax
				: time >= timeMin && time < timeMax;
		}

		protected override void SetDefaultValues()
		{
			DateTime now = DateTime.Now;
			TimeMin = now.Date;
			// 86399 seconds is 23:59:59, so TimeMax defaults to the last whole second of today.
			TimeMax = CeilToMaxSeconds(now);
			Count = 300;
			FilterKind = FilterKind.Count;
			TimeMinEnabled = false;
			TimeMaxEnabled = false;
		}

		public static DateTime CeilToMaxSeconds(DateTime time)
		{
			return time.Date.AddSeconds(86399);
		}

		private static DateTime TrimToSeconds(DateTime time)
		{
			// Subtracting the tick remainder within the current second truncates to a whole second
			// without rounding up.
			return time.AddTicks(-(time.Ticks % TimeSpan.TicksPerSecond));
		}
	}
}
