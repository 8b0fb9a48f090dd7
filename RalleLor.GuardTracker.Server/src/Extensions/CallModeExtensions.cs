/*
 * Gives the localized caption of a GSM call mode.
 */
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Communications.Gsm.Hardware;

namespace RalleLor.GuardTracker.Server.Extensions
{
    internal static class CallModeExtensions
    {
        public static string ConvertToString(this CallMode mode)
        {
            switch (mode)
            {
                case CallMode.Voice:
                    return GTLocalizer.GetString(GTStringId.Caption_CallMode_Voice);
                case CallMode.Data:
                    return GTLocalizer.GetString(GTStringId.Caption_CallMode_Data);
                case CallMode.Fax:
                    return GTLocalizer.GetString(GTStringId.Caption_CallMode_Fax);
                case CallMode.Unknown:
                    return GTLocalizer.GetString(GTStringId.Caption_CallMode_Unknown);
            }
            // Voice, Data, Fax and Unknown each have a caption; any other value, such as an
            // integer cast to CallMode, throws InternalException rather than returning an empty
            // caption.
            throw new InternalException();
        }
    }
}
