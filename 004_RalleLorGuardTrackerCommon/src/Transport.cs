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
        GPRS,
        GSM,
        Gsm,
        Push,
        Udp,
        CLIP = VoiceCall,
        Csd = CSD,
        CsdCall = CSD,
        MODBUS = Modbus,
        ModbusRelays = Modbus,
        ModbusSerial = Modbus,
        Sms = SMS,
        Tcp = TCP
    }
}
