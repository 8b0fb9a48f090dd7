/*
 * Turns a service alarm command into a simulated incoming report for a unit and feeds it to the
 * normal incoming-info handling. With no input entries it builds a voice-call report carrying one
 * alarm-call event. Otherwise it builds a CSD report with one input-front event per entry, each
 * carrying that entry's partition numbers. The report is then handled in the context of the unit's
 * own session.
 */
using System.Collections.Generic;
using RalleLor.GuardTracker.Common.Commands.Service;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Server.Bll;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events;

namespace RalleLor.GuardTracker.Server.Commands.Service
{
    internal class ServiceAlarmTask : ServiceTask
    {
        public ServiceAlarmTask(ServiceAlarmCommand command)
            : base(command)
        {
        }

        /// <summary>
        /// Command is cast to ServiceAlarmCommand, so this task must only be built from that
        /// command type.
        /// </summary>
        protected override void DoActionInternal(IUnit unit)
        {
            var cmd = (ServiceAlarmCommand)Command;

            IncomingInfoBase incomingInfo;

            // A null list and an empty list are handled the same way, so callers may omit the list
            // entirely to request a plain alarm call.
            if (cmd.InputInfoList == null || cmd.InputInfoList.Length == 0)
            {
                var callInfo = new VoiceCallIncomingInfo()
                    {
                        Events =
                                {
                                    new AlarmCallEvent(),
                                }
                    };

                incomingInfo = callInfo;
            }
            else
            {
                var smsInfo = new CsdIncomingInfo(string.Empty, true);
                
                // Events follow list order, one per entry; two entries, for example, yield a
                // single CSD report holding two events.
                foreach (var inputInfo in cmd.InputInfoList)
                {
                    var smsEvent = InputFrontEvent.CreateInstance(inputInfo.Key, true); 

                    // A null Value still adds the event, just with no partition numbers attached.
                    if (inputInfo.Value != null)
                    {
                        smsEvent.PartitionNumbers.AddRange(inputInfo.Value);
                    }

                    smsInfo.Events.Add(smsEvent);
                }

                incomingInfo = smsInfo;

            } // if

            // Both the synthesized report and the unit's session go to the shared handler, so the
            // alarm is processed like one the unit actually sent.
            IncomingInfoHandler.HandleIncomingInfo(unit.Session, unit, null, incomingInfo, null);
        }
    } // ServiceAlarmTask
} // namespace
