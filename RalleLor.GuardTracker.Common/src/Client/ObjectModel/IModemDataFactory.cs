/*
 * Factory contract that builds a modem data object of type T from an IModem.
 */
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.Client.ObjectModel
{
    public interface IModemDataFactory<T> where T : IModemData
    {
        T CreateModemData(IModem modem);
    }
}
