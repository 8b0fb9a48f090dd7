/*
 * Holds one unit's alarms sorted newest-first by ReceiveTime, stamping each alarm with that unit.
 * Load replaces the whole list, and InsertAlarm binary-searches the insert position, so the order
 * is kept without re-sorting. The list is capped at 150 entries, and the oldest ones are dropped
 * from the end.
 */
using System.Collections.Generic;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.Client.UnitAlarms
{
	public class OrderedAlarmList
	{
		private readonly IUnit _unit;
		private readonly List<IAlarm> _innerList = new List<IAlarm>();

		
		// Constructor

		public OrderedAlarmList(IUnit unit)
		{
			_unit = unit;
		}


		// Properties

		public IReadOnlyList<IAlarm> InnerList => _innerList;


		// Methods

		public void Load(IAlarm[] alarms)
		{
			_innerList.Clear();

			if (alarms.IsArrayNullOrEmpty())
				return;

			foreach (IAlarm alarm in alarms)
				alarm.Unit = _unit;

			_innerList.AddRange(alarms);
			_innerList.Sort(AlarmComparer.Instance);
		}

		public void InsertAlarm(IAlarm alarm)
		{
			alarm.Unit = _unit;
			int index = _innerList.BinarySearch(alarm, AlarmComparer.Instance);
			// A negative result is the bitwise complement of the insertion point, so ~index gives
			// the slot that keeps the order. A match is inserted at the found index.
			index = index < 0 ? ~index : index;
			_innerList.Insert(index, alarm);

			Truncate();
		}

		private void Truncate()
		{
			const int maxCount = 150;

			if (_innerList.Count > maxCount)
			{
				int count = _innerList.Count - maxCount;
				// With 152 items, count is 2 and the last two items are removed. Because the list
				// is newest-first, these are the oldest alarms.
				_innerList.RemoveRange(_innerList.Count - count, count);
			}
		}

		
		// Inner class

		private class AlarmComparer : IComparer<IAlarm>
		{
			public static AlarmComparer Instance = new AlarmComparer();
			
			private AlarmComparer()
			{}

			int IComparer<IAlarm>.Compare(IAlarm x, IAlarm y)
			{
				// The arguments are compared as y to x, which reverses the order so that later
				// ReceiveTime values sort first.
				return y.ReceiveTime.CompareTo(x.ReceiveTime);
			}
		}
	}
}
