/*
 * Message transports SMS (0) through Udp (9), shown through LocalizedEnumTypeConverter.
 */
using System.ComponentModel;

using RalleLor.GuardTracker.Common.DataEditor.TypeConverters;

using RalleLor.GuardTracker.Common.Localization;

namespace RalleLor.GuardTracker.Common
{
    [TypeConverter(typeof(LocalizedEnumTypeConverter))]
    public enum Transport
    {
        SMS, CSD, VoiceCall, TCP, Modbus,
        Email,
        FastSms,
        Gsm,
        Push,
        Udp,
        /// <summary>
        /// Uppercase GSM aliases SMS (0), while Gsm is its own value (7), and GPRS aliases CSD (1).
        /// </summary>
        CLIP = VoiceCall,
        Csd = CSD,
        CsdCall = CSD,
        GPRS = CSD,
        GSM = SMS,
        MODBUS = Modbus,
        ModbusRelays = Modbus,
        ModbusSerial = Modbus,
        Sms = SMS,
        Tcp = TCP
    }
}
