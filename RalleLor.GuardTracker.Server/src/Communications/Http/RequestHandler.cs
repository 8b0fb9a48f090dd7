/*
 * Turns an HTTP request into a JSON reply in UTF-8 bytes. HandleRequest first checks the license,
 * then takes the command JSON from the cmd query parameter for GET or from the body for POST. The
 * JSON is parsed into a CommandInfo and dispatched by name to one of three commands: list the
 * numbers of units with unread records, return one unit's state together with its unread events,
 * or acknowledge events by id. Every path produces a RootInfo. Failures become a status carrying
 * an RC code, its text and any exception message. The record-type filter from GetRecordTypes is
 * shared by the listing, events and existence queries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Text;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Communications.Http.Json;
using RalleLor.GuardTracker.Server.Communications.Http.Json.Info;

namespace RalleLor.GuardTracker.Server.Communications.Http
{
    internal sealed partial class RequestHandler : IRequestHandler
    {
        public RequestHandler(RequestHandlerServices svcs)
        {
            _svcs = svcs;
        }

        private RootInfo HandleGetRequest(HttpListenerRequest request)
        {
            // The whole command JSON travels URL-encoded in the cmd parameter; a missing or empty
            // value yields NO_QUERY.
            var json = request.QueryString["cmd"];
            if (string.IsNullOrEmpty(json))
                return GetStatus(RC.NO_QUERY, null);

            return HandleJsonRequest(json);
        }

        private RootInfo HandlePostRequest(HttpListenerRequest request)
        {
            string json;
            try
            {
                // The body is decoded with the request's declared content encoding. Read failures
                // become SYSTEM_ERROR carrying the exception message.
                using (var streamReader = new StreamReader(request.InputStream, request.ContentEncoding))
                {
                    json = streamReader.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                return GetStatus(RC.SYSTEM_ERROR, e);
            }

            return HandleJsonRequest(json);
        }

        private RootInfo HandleJsonRequest(string json)
        {
            CommandInfo commandInfo;
            // The text is re-encoded as UTF-8 so the serializer reads it from a stream no matter
            // how the request was encoded.
            var jsonBytes = Encoding.UTF8.GetBytes(json);
            using (var stream = new MemoryStream(jsonBytes))
            {
                var serializer = new DataContractJsonSerializer(typeof (CommandInfo));
                try
                {
                    commandInfo = (CommandInfo) serializer.ReadObject(stream);
                }
                catch (Exception e)
                {
                    // Malformed JSON, including an empty POST body, is reported as
                    // JSON_FORMAT_ERROR with the parser's message.
                    return GetStatus(RC.JSON_FORMAT_ERROR, e);
                }
            }

            try
            {
                // Command names must match exactly, case included. A null or unlisted name falls
                // through to UNKNOWN_COMMAND.
                switch (commandInfo.Command)
                {
                    case "GetUnitsUnread":
                        return HandleGetUnitsUnread();

                    case "GetStateAndEvents":
                        // Without a unit number the command is rejected as COMMAND_FORMAT_ERROR
                        // before any database access.
                        if (!commandInfo.Number.HasValue)
                            return GetStatus(RC.COMMAND_FORMAT_ERROR, null);

                        return HandleGetStateAndEvents(commandInfo.Number.Value);

                    case "AckEvents":
                        // A null or empty IDs array is rejected the same way, so HandleAckEvents
                        // always receives at least one id.
                        if (MiscUtils.IsArrayNullOrEmpty(commandInfo.IDs))
                            return GetStatus(RC.COMMAND_FORMAT_ERROR, null);

                        return HandleAckEvents(commandInfo.IDs);
                }

                // Any exception thrown by the command handlers, including InternalException from
                // an unmapped record type, becomes SYSTEM_ERROR.
                return GetStatus(RC.UNKNOWN_COMMAND, null);
            }
            catch (Exception e)
            {
                return GetStatus(RC.SYSTEM_ERROR, e);
            }
        }

        /// <summary>
        /// A successful reply carries only Numbers. Status stays unset, unlike the error and
        /// acknowledge replies.
        /// </summary>
        private RootInfo HandleGetUnitsUnread()
        {
            var rootInfo = new RootInfo();
            using (var connection = _svcs.DataSessionProvider.GetServerSQLiteConnectionWrapper())
            {
                rootInfo.Numbers = _svcs.ServerObjectFactory.GetExtUnreadUnitNumbers(connection, GetRecordTypes());
            }
            return rootInfo;
        }

        private RootInfo HandleGetStateAndEvents(int unitNumber)
        {
            var rootInfo = new RootInfo();
            // The session is disposed in finally, which also covers the early NO_UNIT return and
            // any exception.
            var session = _svcs.DataSessionProvider.CreateServerSession();
            try
            {
                var unit = _svcs.ServerObjectFactory.GetUnitByNumber(session, unitNumber);
                if (unit == null)
                    return GetStatus(RC.NO_UNIT, null);

                // Each input gets one slot, with null for a hidden input, so positions follow the
                // editor order: three inputs with the second hidden give [info, null, info].
                rootInfo.Inputs = unit.Device.EditorInputs
                    .Select(input => input.Hidden ? null : InfoFactory.CreateInputInfo(input.State.Active, input.State.Voltage))
                    .ToArray();
                rootInfo.Outputs = unit.Device.EditorOutputs
                    .Select(output => output.Hidden ? (int?) null : InfoFactory.CreateOutputInfo(output.State.Active))
                    .ToArray();
                // With partition support, each editor partition gets a slot, with null when
                // hidden. Without it, a single entry holds the device-level arm state.
                rootInfo.Partitions = unit.Device.GetFeatures().Partitions
                    ? unit.Device.EditorPartitions.Select(partition => partition.Hidden ? null : InfoFactory.CreatePartitionInfo(partition.State.Arm)).ToArray()
                    : new[] { InfoFactory.CreatePartitionInfo(unit.Device.State.Arm) };
                // Case stays null on devices without a case-open sensor.
                rootInfo.Case = unit.Device.GetFeatures().CaseOpenSensor ? InfoFactory.CreateCaseInfo(unit.Device.State.CaseState) : (int?) null;
                rootInfo.Power = InfoFactory.CreatePowerInfo(unit.Device.State.PowerState, unit.Device.State.Power);
                rootInfo.Battery = InfoFactory.CreateBatteryInfo(unit.Device.State.BatteryState, unit.Device.State.BatteryCharge);
                rootInfo.Temp = InfoFactory.CreateTempInfo(unit.Device.State.TemperatureState, unit.Device.State.Temperature);
                rootInfo.Balance = InfoFactory.CreateBalanceInfo(unit.Device.State.BalanceState, unit.Device.State.Balance);

                // The unit state is already filled in. With no unread records the reply is
                // returned without Events.
                var records = _svcs.ServerObjectFactory.GetSortedExtUnreadRecords(session, unit.Id, GetRecordTypes());
                if (MiscUtils.IsArrayNullOrEmpty(records))
                    return rootInfo;

                var eventInfos = new List<EventInfo>();

                foreach (var record in records)
                {
                    // Each record type maps to one event info, with the record id cast to int to
                    // match the int IDs that AckEvents accepts.
                    switch (record.RecordType)
                    {
                        case RecordType.AlarmCall:
                            eventInfos.Add(InfoFactory.CreateAlarmCallEventInfo((int) record.Id, record.TimeStamp));
                            break;
                        case RecordType.InputAlarm:
                        case RecordType.InputReserveAlarm:
                            // InputNumber.Value throws when the record has no input number, and
                            // that surfaces as SYSTEM_ERROR for the whole reply.
                            eventInfos.Add(InfoFactory.CreateInputEventInfo((int) record.Id, record.TimeStamp, true, record.InputNumber.Value, record.PartitionNumbers));
                            break;
                        case RecordType.InputAlarmReset:
                            eventInfos.Add(InfoFactory.CreateInputEventInfo((int) record.Id, record.TimeStamp, false, record.InputNumber.Value, record.PartitionNumbers));
                            break;
                        case RecordType.PowerFault:
                            eventInfos.Add(InfoFactory.CreatePowerEventInfo((int) record.Id, record.TimeStamp, PowerEvent.Fault));
                            break;
                        case RecordType.PowerRecovery:
                            eventInfos.Add(InfoFactory.CreatePowerEventInfo((int) record.Id, record.TimeStamp, PowerEvent.Recovery));
                            break;
                        case RecordType.BatteryLow:
                            eventInfos.Add(InfoFactory.CreateBatteryEventInfo((int) record.Id, record.TimeStamp, BatteryEvent.Low));
                            break;
                        case RecordType.BatteryLow1:
                            eventInfos.Add(InfoFactory.CreateBatteryEventInfo((int) record.Id, record.TimeStamp, BatteryEvent.Low1));
                            break;
                        case RecordType.BatteryLow2:
                            eventInfos.Add(InfoFactory.CreateBatteryEventInfo((int) record.Id, record.TimeStamp, BatteryEvent.Low2));
                            break;
                        case RecordType.BalanceLow:
                            eventInfos.Add(InfoFactory.CreateBalanceLowEventInfo((int) record.Id, record.TimeStamp));
                            break;
                        case RecordType.TempLow:
                            eventInfos.Add(InfoFactory.CreateTempEventInfo((int) record.Id, record.TimeStamp, TemperatureEvent.Low));
                            break;
                        case RecordType.TempHigh:
                            eventInfos.Add(InfoFactory.CreateTempEventInfo((int) record.Id, record.TimeStamp, TemperatureEvent.High));
                            break;
                        case RecordType.TempNormal:
                            eventInfos.Add(InfoFactory.CreateTempEventInfo((int) record.Id, record.TimeStamp, TemperatureEvent.Normal));
                            break;
                        case RecordType.CaseOpen:
                            eventInfos.Add(InfoFactory.CreateCaseOpenEventInfo((int) record.Id, record.TimeStamp));
                            break;
                        case RecordType.Test:
                            eventInfos.Add(InfoFactory.CreateTestEventInfo((int) record.Id, record.TimeStamp));
                            break;
                        case RecordType.Info:
                            eventInfos.Add(InfoFactory.CreateInfoEventInfo((int) record.Id, record.TimeStamp));
                            break;
                        case RecordType.Arm:
                            // Arm, Protect and Disarm share one constructor and differ only in the
                            // ArmState passed.
                            eventInfos.Add(InfoFactory.CreateArmDisarmEventInfo((int) record.Id, record.TimeStamp, ArmState.Arm, record.PartitionNumber, record.ArmDisarmSource, record.TouchKeyCode, record.TouchKeyName, record.Phone));
                            break;
                        case RecordType.Protect:
                            eventInfos.Add(InfoFactory.CreateArmDisarmEventInfo((int) record.Id, record.TimeStamp, ArmState.Protect, record.PartitionNumber, record.ArmDisarmSource, record.TouchKeyCode, record.TouchKeyName, record.Phone));
                            break;
                        case RecordType.Disarm:
                            eventInfos.Add(InfoFactory.CreateArmDisarmEventInfo((int) record.Id, record.TimeStamp, ArmState.Disarm, record.PartitionNumber, record.ArmDisarmSource, record.TouchKeyCode, record.TouchKeyName, record.Phone));
                            break;
                        case RecordType.ProfileApplied:
                            eventInfos.Add(InfoFactory.CreateProfileAppliedEventInfo((int) record.Id, record.TimeStamp, record.ProfileNumber.Value));
                            break;
                        default:
                            // A single unmapped record type fails the entire reply, not just that
                            // event.
                            throw new InternalException();
                    }
                }

                // Every record either adds an event or throws, so a non-empty record set always
                // yields a non-empty list here.
                if (!MiscUtils.IsListNullOrEmpty(eventInfos))
                    rootInfo.Events = eventInfos.ToArray();
            }
            finally
            {
                session?.Dispose();
            }
            return rootInfo;
        }

        private RootInfo HandleAckEvents(int[] ids)
        {
            using (var connection = _svcs.DataSessionProvider.GetServerSQLiteConnectionWrapper())
            {
                // The reply is OK whenever ResetExtUnreadRecords returns without throwing.
                _svcs.ServerObjectFactory.ResetExtUnreadRecords(connection, ids);
            }
            return GetStatus(RC.OK, null);
        }

        private static RootInfo GetStatus(RC rc, Exception exception)
        {
            // Builds a status-only reply. The exception text is null when no exception is given.
            return new RootInfo
            {
                Status = InfoFactory.CreateStatusInfo((int) rc, FormatRC(rc), FormatException(exception))
            };
        }

        private static string FormatRC(RC rc)
        {
            switch (rc)
            {
                case RC.OK:
                    return "ok";
                case RC.NO_QUERY:
                    return "no query";
                case RC.JSON_FORMAT_ERROR:
                    return "json format error";
                case RC.UNKNOWN_COMMAND:
                    return "unknown command";
                case RC.COMMAND_FORMAT_ERROR:
                    return "command format error";
                case RC.NO_UNIT:
                    return "no unit";
                case RC.UNSUPPORTED_HTTP_METHOD:
                    return "unsupported http method";
                case RC.SYSTEM_ERROR:
                    return "system error";
                case RC.LICENSE_RESTRICTIONS:
                    return "license restrictions";
            }
            // Codes without a case here are reported as "unknown code".
            return "unknown code";
        }

        private static string FormatException(Exception exception)
        {
            return exception?.Message;
        }

        bool IRequestHandler.AreExtUnreadRecordsExists()
        {
            // Uses the same record-type filter as the listing and events commands, so its answer
            // agrees with theirs.
            using (var connection = _svcs.DataSessionProvider.GetServerSQLiteConnectionWrapper())
            {
                return _svcs.ServerObjectFactory.AreExtUnreadRecordsExists(connection, GetRecordTypes());
            }
        }

        byte[] IRequestHandler.HandleRequest(HttpListenerRequest request)
        {
            RootInfo rootInfo;
            // The license is checked first: in demo mode or without integration, every method gets
            // LICENSE_RESTRICTIONS and the body is never read.
            if (_svcs.LicenseManager.IsDemoModeEnabled() || !_svcs.LicenseManager.License.IsIntegrationEnabled)
            {
                rootInfo = GetStatus(RC.LICENSE_RESTRICTIONS, null);
            }
            else
            {
                // The method name is compared exactly, so only uppercase GET and POST are
                // accepted.
                switch (request.HttpMethod)
                {
                    case "GET":
                        rootInfo = HandleGetRequest(request);
                        break;
                    case "POST":
                        rootInfo = HandlePostRequest(request);
                        break;
                    default:
                        rootInfo = GetStatus(RC.UNSUPPORTED_HTTP_METHOD, null);
                        break;
                }
            }

            using (var stream = new MemoryStream())
            {
                var serializer = new DataContractJsonSerializer(typeof (RootInfo));
                try
                {
                    serializer.WriteObject(stream, rootInfo);
                }
                catch (Exception)
                {
                    // A serialization failure yields an empty array, which the server sends as an
                    // empty response.
                    return new byte[0];
                }
                return stream.ToArray();
            }
        }

        private readonly RequestHandlerServices _svcs;
    }
}
