/*
 * Looks up a modem or Modbus net in a list by ObjectId. Each lookup is a linear scan that returns
 * the first match, or null when none matches.
 */
using System.Collections.Generic;
using System.Linq;

using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.Extensions
{
    static class IModemExtensions
    {
        public static IModem GetModemById(this IList<IModem> modems, ObjectId modemId)
        {
            // Matches by the == operator on ObjectId. With duplicate ids, the earliest entry wins.
            return modems.FirstOrDefault(modem => modem.Id == modemId);
        }

        public static IModbusNet GetModbusNetById(this IList<IModbusNet> modbusNets, ObjectId modbusNetId)
        {
            return modbusNets.FirstOrDefault(modbusNet => modbusNet.Id == modbusNetId);
        }
    }
}
