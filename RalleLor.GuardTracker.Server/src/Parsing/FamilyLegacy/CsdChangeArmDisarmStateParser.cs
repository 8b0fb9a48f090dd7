/*
 * Handles a "CONTROL=" byte that also signals an arm or disarm command. The inherited parse fills
 * the outputs and arm state, the arm state is discarded, and the same byte is read again to add
 * one arm or disarm event.
 */
using System.Collections.Generic;

using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Parsing;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;

namespace RalleLor.GuardTracker.Server.Parsing.FamilyLegacy
{
    class CsdChangeArmDisarmStateParser : CsdControlOutputsParser
    {
        public CsdChangeArmDisarmStateParser()
    	{
		}

		private EventBase[] ParseEvents(byte data)
		{
			List<EventBase> result = new List<EventBase>();
			// Only the top bit decides: 0x81 gives an ArmEvent and 0x7F a DisarmEvent, both marked
			// as coming from a command.
			if ((data & 0x80) > 0)
				result.Add(new ArmEvent { Source = ArmDisarmSource.Command });
			else
				result.Add(new DisarmEvent { Source = ArmDisarmSource.Command });
			return result.ToArray();
		}

		protected override CsdIncomingInfo ParseInternal(string header, string data, string footer, string rawData, IUnit unit, Direction connectionDirection)
		{
			CsdIncomingInfo csdIncomingInfo = base.ParseInternal(header, data, footer, rawData, unit, connectionDirection);

			// Ignore транспортовый ARM флаг байта CONTROL - это дубль информации от GEO (в формате FamilyLegacy)
			csdIncomingInfo.ArmInfo = null;

			byte bytedata = GetByte(data);

			EventBase[] events = ParseEvents(bytedata);
			if (events != null)
				csdIncomingInfo.Events.AddRange(events);

			return csdIncomingInfo;
		}
    }
}
