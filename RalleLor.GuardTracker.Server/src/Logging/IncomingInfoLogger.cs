/*
 * Turns one parsed incoming message from a unit into log records by visiting it:
 * LogIncomingMessage calls Visit on the message, which dispatches to one of the explicit interface
 * methods below. The voice call, SMS, CSD, TCP and Modbus variants all go through LogInfo, which
 * gathers event records and state records, stamps each with unit, responsible, direction and
 * transport, and passes them to the server logger. The error, invalid and invalid-license variants
 * each write a single control-packet record that carries the raw data. The unit, connection
 * direction, notifier and logger are fixed at construction and shared by every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Communications.Http;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events;

namespace RalleLor.GuardTracker.Server.Logging
{
    internal class IncomingInfoLogger: IIncomingInfoVisitor
    {
        private readonly IUnit unit;
        /// <summary>
        /// Nullable, and copied unchanged into every record, so a null direction is logged as null.
        /// </summary>
        private readonly Direction? connectionDirection;
        private readonly IUdpNotifier udpNotifier;
        private readonly IServerLogger serverLogger;

        /// <summary>
        /// Each call builds a new logger bound to one unit and one direction, because the
        /// constructor is private.
        /// </summary>
        public static IncomingInfoLogger GetInstance(IUnit unit, Direction? connectionDirection,
            IUdpNotifier udpNotifier, IServerLogger serverLogger)
        {
            return new IncomingInfoLogger(unit, connectionDirection, udpNotifier, serverLogger);
        }

        private IncomingInfoLogger(IUnit unit, Direction? connectionDirection, IUdpNotifier udpNotifier,
            IServerLogger serverLogger)
        {
            this.unit = unit;
            this.connectionDirection = connectionDirection;
            this.udpNotifier = udpNotifier;
            this.serverLogger = serverLogger;
        }

        public void LogIncomingMessage(IncomingInfoBase incomingInfo)
        {
            incomingInfo.Visit(this);
        }

        /// <summary>
        /// Event records are added before state records, so the server logger receives them in that
        /// order.
        /// </summary>
        private void LogInfo(RealIncomingInfo info)
        {
            // Each record is paired with the event it came from; state records are paired with
            // null because they have no source event.
            var records = new List<Tuple<RecordInfo, EventBase>>();
            if (info.Events.Count > 0)
            {
                foreach (EventBase evnt in info.Events)
                {
                    // Events for which no log record is produced are skipped, so an empty event
                    // list or all-null results yield no event records.
                    RecordInfo record = UnitEventLogger.GetLogRecord(unit, evnt);
                    if (record != null)
                        records.Add(new Tuple<RecordInfo, EventBase>(record, evnt));
                }
            }

            // Null means state logging was suppressed for this message; an empty array just adds
            // nothing.
            RecordInfo[] stateRecords = UnitStateLogger.GetRecords(unit, info);
            if (stateRecords != null)
            {
                foreach (RecordInfo record in stateRecords)
                {
                    records.Add(new Tuple<RecordInfo, EventBase>(record, null));
                }
            }

            // Returning here means nothing is logged and no UDP notification is sent.
            if (records.Count == 0)
                return;

            foreach (Tuple<RecordInfo, EventBase> recordItem in records)
            {
                // The cast passes the event only when it implements IArmDisarmInfo; other events
                // and all state records pass null.
                IResponsible responsible = UnitEventLoggerHelper.FindResponsible(unit, recordItem.Item2 as IArmDisarmInfo);
                RecordInfo record = recordItem.Item1;
                record.UnitId = unit.Id;
                // Falls back to ObjectId.DontCare when no responsible is found.
                record.ResponsibleId = responsible?.Id ?? ObjectId.DontCare;
                record.ConnectionDirection = connectionDirection;
                record.Transport = info.Transport;
                serverLogger.AddRecord(record);
            }

            // This runs after all records are added and sends at most one notification per
            // message, however many records have ExtUnread set.
            if (records.FirstOrDefault(recordItem => recordItem.Item1.ExtUnread) != null)
                udpNotifier.ForceUdpNotify();
        }

        void IIncomingInfoVisitor.Visit(VoiceCallIncomingInfo info)
        {
            LogInfo(info);
        }

        void IIncomingInfoVisitor.Visit(SmsIncomingInfo info)
        {
            LogInfo(info);
        }

        void IIncomingInfoVisitor.Visit(CsdIncomingInfo info)
        {
            LogInfo(info);
        }

        void IIncomingInfoVisitor.Visit(TcpIncomingInfo info)
        {
            LogInfo(info);
        }

        void IIncomingInfoVisitor.Visit(ModbusIncomingInfo info)
        {
            LogInfo(info);
        }

        void IIncomingInfoVisitor.Visit(ErrorIncomingInfo info)
        {
            // The unit may be null for error messages, so the unit id falls back to DontCare; the
            // responsible id is always DontCare.
            serverLogger.AddRecord(unit?.Id ?? ObjectId.DontCare, ObjectId.DontCare, connectionDirection,
                info.Transport, GTLocalizer.GetString(GTStringId.UnitErrorResponce), RecordType.ControlPacket, info.RawData);
        }

        void IIncomingInfoVisitor.Visit(InvalidIncomingInfo info)
        {
            string recordText;

            // Only Gsm, Sms and Tcp have a text for unknown packages; any other transport throws
            // InternalException before anything is logged.
            switch (info.Transport)
            {
                case Transport.Gsm:
                    // Only the GSM text embeds the raw data in the message itself; all three still
                    // attach RawData to the record.
                    recordText = string.Format(GTLocalizer.GetString(GTStringId.GsmUnknownPackage), info.RawData);
                    break;
                case Transport.Sms:
                    recordText = GTLocalizer.GetString(GTStringId.SmsUnknownPackage);
                    break;
                case Transport.Tcp:
                    recordText = GTLocalizer.GetString(GTStringId.TcpUnknownPackage);
                    break;
                default:
                    throw new InternalException();
            }

            serverLogger.AddRecord(unit?.Id ?? ObjectId.DontCare, ObjectId.DontCare, connectionDirection,
                info.Transport, recordText, RecordType.ControlPacket, info.RawData);
        }
        
        void IIncomingInfoVisitor.Visit(InvalidLicenseIncomingInfo info)
        {
            // Without an IMEI the caption is formatted with the support contact only; with one,
            // the IMEI comes first and the contact second.
            string recordText = string.IsNullOrEmpty(info.Imei)
                ? string.Format(GTLocalizer.GetString(GTStringId.Caption_InvalidLicense), "support@vendor.example")
                : string.Format(GTLocalizer.GetString(GTStringId.CaptionFormat_InvalidLicenseWithImei), info.Imei, "support@vendor.example");
            serverLogger.AddRecord(unit?.Id ?? ObjectId.DontCare, ObjectId.DontCare, connectionDirection,
                info.Transport, recordText, RecordType.ControlPacket, info.RawData);
        }
    }
}
