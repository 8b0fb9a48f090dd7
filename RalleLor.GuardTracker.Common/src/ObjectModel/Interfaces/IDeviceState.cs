/*
 * The live state of one device. Arm status, balance, case, temperature, power and battery readings
 * are nullable. Each periodic mode pairs an enable flag with a period and TimeUnits.
 */
using System;
using RalleLor.GuardTracker.Common.Parsing;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface IDeviceState : IElement, ICopyable
    {
        bool? Arm { get; set; }
        bool? BalanceState { get; set; }
        double? Balance { get; set; }

        bool? RegistratorEnabled { get; set; }
        int RegistratorPeriod { get; set; }
        TimeUnits RegistratorTimeUnits { get; set; }

        /// <summary>
        /// Autotracking adds a Transport to its period and units. RegistratorEnabled and
        /// AutotrackingEnabled are nullable, but AutopollEnabled is not.
        /// </summary>
        bool? AutotrackingEnabled { get; set; }
        int AutotrackingPeriod { get; set; }
        TimeUnits AutotrackingTimeUnits { get; set; }
        Transport AutotrackingTransport { get; set; }

        bool AutopollEnabled { get; set; }
        DateTime AutopollTime { get; set; }

        IDevice Device { get; set; }

        /// <summary>
        /// InvalidLicense carries its own IMEI string, separate from IDevice.Imei.
        /// </summary>
        bool InvalidLicense { get; set; }
        string InvalidLicenseImei { get;  set; }

        bool? CaseState { get; set; }
        bool? TemperatureState { get; set; }
        int? Temperature { get; set; }
        bool? PowerState { get; set; }
        double? Power { get; set; }

        BatteryState? BatteryState { get; set; }  
        int? BatteryCharge { get; set; }
    }
}
