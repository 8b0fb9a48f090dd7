/*
 * Turns device status readings and stored event records into the Info objects that the HTTP JSON
 * layer serializes. The section factories take nullable inputs and return null when the state is
 * unknown, so a missing reading yields no object rather than a default one. The event factories
 * each build an EventInfo with a fixed or enum-derived Type string and a timestamp from the shared
 * ConvertTime helper. Enum-to-string mappings live in local functions and throw InternalException
 * for any value they do not list. All members are static and keep no state, so calls may come in
 * any order.
 */
using System;
using System.Globalization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.Parsing;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Communications.Http.Json.Info;

namespace RalleLor.GuardTracker.Server.Communications.Http.Json
{
    //------------------------------------------------------------------------------
    internal sealed class InfoFactory
    {
        //-----------------------------------------------------
        public static StatusInfo CreateStatusInfo( int code, string description, string exception )
        {
            // Each argument is copied straight into the result, so null description or exception
            // values stay null.
            return new StatusInfo
            {
                Code = code,
                Description = description,
                Exception = exception,
            };
        }

        #region Root sections
        //-----------------------------------------------------
        public static InputInfo CreateInputInfo( bool? state, double? voltage )
        {
            // A null state means the input is not reported; returning null lets the serializer
            // omit it.
            if( !state.HasValue )
                return null;

            // Voltage is rounded to three decimals, so 12.3456 becomes 12.346; a missing voltage
            // stays null while Active is still set.
            return new InputInfo
            {
                Active = state.Value ? 1 : 0,
                Voltage = voltage.HasValue
                    ? (double?)Math.Round( voltage.Value, 3 ) //  3  
                    : null,
            };
        }

        //-----------------------------------------------------
        public static int? CreateOutputInfo( bool? state )
        {
            // Same null-in, null-out rule as the other section factories, but the result is a bare
            // int? rather than a wrapper object.
            if( !state.HasValue )
                return null;

            // True maps to 1 and false to 0.
            return state.Value ? 1 : 0;
        }

        //-----------------------------------------------------
        public static string CreatePartitionInfo( bool? state )
        {
            // An unknown partition state gives null, not a string.
            if( !state.HasValue )
                return null;

            // These are the same words that CreateArmDisarmEventInfo emits for ArmState.Arm and
            // ArmState.Disarm.
            return state.Value ? "Arm" : "Disarm";
        }

        //-----------------------------------------------------
        public static int? CreateCaseInfo( bool? state )
        {
            // Mirrors CreateOutputInfo: null stays null.
            if( !state.HasValue )
                return null;

            // True maps to 1 and false to 0.
            return state.Value ? 1 : 0;
        }

        //-----------------------------------------------------
        public static object CreatePowerInfo( bool? state, double? voltage )
        {
            // Returns null, "Off", "On" or a number, so Power is typed object and its JSON type
            // varies.
            if( !state.HasValue )
                return null;

            // A false state gives "Off" even when a voltage is supplied; the voltage is ignored.
            if( !state.Value )
                return "Off";

            // "On" appears only when the power is on but the voltage is unknown; otherwise the
            // rounded number replaces it.
            if( !voltage.HasValue )
                return "On";

            // One decimal place, e.g. 13.76 becomes 13.8.
            return Math.Round( voltage.Value, 1 );
        }

        //-----------------------------------------------------
        public static BatteryInfo CreateBatteryInfo( BatteryState? state, int? charge )
        {
            // This guard is what lets the local function below read state.Value.
            if( !state.HasValue )
                return null;

            // The local function captures state and runs only from the initializer below, after
            // the null check.
            string GetBatteryStateStr()
            {
                // Each listed BatteryState has its own string; any other value reaches the default
                // branch.
                switch( state.Value )
                {
                case BatteryState.NotUsed:
                    return "NotUsed";
                case BatteryState.Disconnected:
                    // This spelling is part of the emitted JSON; changing it changes the output
                    // consumers receive.
                    return "Diconnected";
                case BatteryState.Low2:
                    return "Low2";
                case BatteryState.Low1:
                    return "Low1";
                case BatteryState.OK:
                    return "OK";
                default:
                    // Unmapped enum values throw rather than emit an unknown string.
                    throw new InternalException();
                }
            }

            // Charge is passed through unchanged and may be null even when the state is known.
            return new BatteryInfo
            {
                State = GetBatteryStateStr(),
                Charge = charge,
            };
        }

        //-----------------------------------------------------
        public static object CreateTempInfo( bool? state, int? value )
        {
            // A false state yields the string "NotValid", so the JSON value is either an int or
            // that string, for example 25 or "NotValid".
            if( !state.HasValue )
                return null;

            // A true state with a null value throws InvalidOperationException; the caller must
            // supply a value whenever state is true.
            return state.Value
                ? (object)value.Value
                : "NotValid";
        }

        //-----------------------------------------------------
        public static object CreateBalanceInfo( bool? state, double? value )
        {
            // Same contract as CreateTempInfo: a true state needs a non-null value, or value.Value
            // throws.
            if( !state.HasValue )
                return null;

            // Two decimals, so 10.456 becomes 10.46; a false state gives "NotValid" instead of a
            // number.
            return state.Value
                ? (object)Math.Round( value.Value, 2 ) //  2  
                : "NotValid";
        }
        #endregion

        #region Event types
        //-----------------------------------------------------
        public static EventInfo CreateAlarmCallEventInfo( int id, DateTime time )
        {
            // Events without a payload set only ID, Time and Type; every other EventInfo property
            // keeps its default.
            return new EventInfo
            {
                ID = id,
                Time = ConvertTime( time ),
                Type = "AlarmCall",
            };
        }

        //-----------------------------------------------------
        public static EventInfo CreateInputEventInfo( int id, DateTime time,
            bool state, int number, int[] partitions )
        {
            // The state picks between "InputActive" and "InputPassive". Both a null and an empty
            // partitions array become null, so an empty list is never emitted.
            return new EventInfo
            {
                ID = id,
                Time = ConvertTime( time ),
                Type = state ? "InputActive" : "InputPassive",
                Number = number,
                Partitions = MiscUtils.IsArrayNullOrEmpty( partitions )
                    ? null
                    : partitions,
            };
        }

        //-----------------------------------------------------
        public static EventInfo CreatePowerEventInfo( int id, DateTime time, PowerEvent evnt )
        {
            // The local function captures evnt. An unmapped value throws before the EventInfo is
            // built, so no partial event is returned.
            string GetTypeStr()
            {
                switch( evnt )
                {
                case PowerEvent.Recovery:
                    return "PowerRecovery";
                case PowerEvent.Fault:
                    return "PowerFault";
                default:
                    throw new InternalException();
                }
            }

            // Type is the only field that varies with the event kind here.
            return new EventInfo
            {
                ID = id,
                Time = ConvertTime( time ),
                Type = GetTypeStr(),
            };
        }

        //-----------------------------------------------------
        public static EventInfo CreateBatteryEventInfo( int id, DateTime time, BatteryEvent evnt )
        {
            // The Low, Low1 and Low2 values each get a "Battery" prefix, unlike the bare "Low1"
            // and "Low2" strings in CreateBatteryInfo.
            string GetTypeStr()
            {
                switch( evnt )
                {
                case BatteryEvent.Low:
                    return "BatteryLow";
                case BatteryEvent.Low1:
                    return "BatteryLow1";
                case BatteryEvent.Low2:
                    return "BatteryLow2";

                default:
                    throw new InternalException();
                }
            }

            // Built the same way as the power event, with the battery type string.
            return new EventInfo
            {
                ID = id,
                Time = ConvertTime( time ),
                Type = GetTypeStr(),
            };
        }

        //-----------------------------------------------------
        public static EventInfo CreateBalanceLowEventInfo( int id, DateTime time )
        {
            // A fixed-type event like the alarm call, with no extra fields.
            return new EventInfo
            {
                ID = id,
                Time = ConvertTime( time ),
                Type = "BalanceLow",
            };
        }

        //-----------------------------------------------------
        public static EventInfo CreateTempEventInfo( int id, DateTime time, TemperatureEvent evnt )
        {
            // There are three temperature levels, each with a "Temp" prefix; any other value
            // throws InternalException.
            string GetTypeStr()
            {
                switch( evnt )
                {
                case TemperatureEvent.Low:
                    return "TempLow";
                case TemperatureEvent.Normal:
                    return "TempNormal";
                case TemperatureEvent.High:
                    return "TempHigh";
                default:
                    throw new InternalException();
                }
            }

            // Only the Type string differs from the other single-enum events.
            return new EventInfo
            {
                ID = id,
                Time = ConvertTime( time ),
                Type = GetTypeStr(),
            };
        }

        //-----------------------------------------------------
        public static EventInfo CreateCaseOpenEventInfo( int id, DateTime time )
        {
            // A fixed-type event with no extra fields.
            return new EventInfo
            {
                ID = id,
                Time = ConvertTime( time ),
                Type = "CaseOpen",
            };
        }

        //-----------------------------------------------------
        public static EventInfo CreateTestEventInfo( int id, DateTime time )
        {
            // A fixed-type event with no extra fields.
            return new EventInfo
            {
                ID = id,
                Time = ConvertTime( time ),
                Type = "Test",
            };
        }

        //-----------------------------------------------------
        public static EventInfo CreateInfoEventInfo( int id, DateTime time )
        {
            // A fixed-type event with no extra fields.
            return new EventInfo
            {
                ID = id,
                Time = ConvertTime( time ),
                Type = "Info",
            };
        }

        //-----------------------------------------------------
        public static EventInfo CreateArmDisarmEventInfo( int id, DateTime time, ArmState state,
            int? partition, ArmDisarmSource? source, string touchKeyCode, string touchKeyName,
            string phone )
        {
            // The ArmState names map to identical strings, so the Type value matches the enum
            // member name.
            string GetTypeStr()
            {
                switch( state )
                {
                case ArmState.Arm:
                    return "Arm";
                case ArmState.Protect:
                    return "Protect";
                case ArmState.Disarm:
                    return "Disarm";
                default:
                    throw new InternalException();
                }
            }

            // The result is read only inside the non-null branch of the Source initializer, so
            // source.Value is never read when source is null.
            string GetSourceTypeStr()
            {
                // Most members map to their own names; the default branch throws for anything not
                // listed.
                switch( source.Value )
                {
                case ArmDisarmSource.TouchMemory:
                // TouchOrPhone is reported the same as TouchMemory.
                case ArmDisarmSource.TouchOrPhone:
                    return "TouchMemory";
                case ArmDisarmSource.Button:
                    return "Button";
                case ArmDisarmSource.DTMF:
                    return "DTMF";
                case ArmDisarmSource.DTMFOrCSD:
                    return "DTMFOrCSD";
                case ArmDisarmSource.SMS:
                    return "SMS";
                case ArmDisarmSource.CSD:
                    return "CSD";
                case ArmDisarmSource.Scheduler:
                    return "Scheduler";
                case ArmDisarmSource.Call:
                    return "Call";
                case ArmDisarmSource.Shell:
                    return "Shell";
                case ArmDisarmSource.Logic:
                    return "Logic";
                case ArmDisarmSource.USBStick:
                    return "USBStick";
                case ArmDisarmSource.SMSAlchemy:
                    return "SMSAlchemy";
                case ArmDisarmSource.SMSGuardTracker:
                    return "SMSGuardTracker";
                case ArmDisarmSource.Keypad:
                    return "Keypad";
                case ArmDisarmSource.Voice:
                    return "Voice";
                case ArmDisarmSource.Phone:
                    return "Phone";
                case ArmDisarmSource.Key:
                    return "Key";
                case ArmDisarmSource.Command:
                    return "Command";
                case ArmDisarmSource.Touchpad:
                    return "Touchpad";
                case ArmDisarmSource.CallRequest:
                    return "CallRequest";
                case ArmDisarmSource.Pult:
                    return "Pult";
                case ArmDisarmSource.Application:
                    return "Application";
                case ArmDisarmSource.Schedule:
                    return "Schedule";
                case ArmDisarmSource.Ign:
                    return "Ign";
                case ArmDisarmSource.InternalComputer:
                    return "InternalComputer";
                case ArmDisarmSource.IButton:
                    return "IButton";
                case ArmDisarmSource.Rss:
                    return "Rss";
                case ArmDisarmSource.RfSignal:
                    return "RfSignal";
                case ArmDisarmSource.MobilePhone:
                    return "MobilePhone";
                case ArmDisarmSource.Token:
                    return "Token";
                default:
                    throw new InternalException();
                }
            }

            // Partition is passed through and may be null. Source is built only when a source is
            // given. Key, KeyName and Phone are each set on their own, with an empty string
            // treated like null. For example, source Button with touchKeyCode "" gives Type
            // "Button" and Key null.
            return new EventInfo
            {
                ID = id,
                Time = ConvertTime( time ),
                Type = GetTypeStr(),
                Partition = partition,

                Source = !source.HasValue
                    ? null
                    : new ArmSourceInfo
                    {
                        Type = GetSourceTypeStr(),

                        Key = string.IsNullOrEmpty( touchKeyCode )
                            ? null
                            : touchKeyCode,

                        KeyName = string.IsNullOrEmpty( touchKeyName )
                            ? null
                            : touchKeyName,

                        Phone = string.IsNullOrEmpty( phone )
                            ? null
                            : phone,
                    }
            };
        }

        //-----------------------------------------------------
        public static EventInfo CreateProfileAppliedEventInfo( int id, DateTime time, int profile )
        {
            // The profile number goes into Number, the same property that input events use for the
            // input number.
            return new EventInfo
            {
                ID = id,
                Time = ConvertTime( time ),
                Type = "ProfileApplied",
                Number = profile,
            };
        }
        #endregion

        //-----------------------------------------------------
        private static string ConvertTime( DateTime time )
        {
            // Sortable "s" pattern, e.g. 2020-01-02T03:04:05, with no offset or fractional
            // seconds; the DateTime kind is not recorded.
            return time.ToString( "s", CultureInfo.InvariantCulture ); // -    `.Net`
        }
    }
}
