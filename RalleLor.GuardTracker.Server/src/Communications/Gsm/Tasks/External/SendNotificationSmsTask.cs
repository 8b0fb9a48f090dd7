/*
 * Sends a free-text SMS to the mobile of a responsible person. It overrides the whole action, so
 * the per-channel payload builders are never used and all of them throw. The responsible is looked
 * up in a short-lived server session, the number is validated, and the text is packed into one or
 * more PDUs that are sent in order. The first problem found ends the task with a localized failure
 * reason.
 */
using System.Threading;
using System.Threading.Tasks;

using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Commands.Remote;
using RalleLor.GuardTracker.Server.Parsing.SmsEncoding;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.External
{
    internal class SendNotificationSmsTask : ExternalTask<SendNotificationSmsCommand>
    {
        public SendNotificationSmsTask(ITaskRemoteCommandData commandData, ITaskModem modem)
            : base(commandData, modem)
        {
        }

        protected override async Task<TaskResult> DoActionCoreAsync(CancellationToken ct)
        {
            string mobile;

            // The session is disposed before sending, so only the mobile string is carried out of
            // the using block.
            using (IElementSession session = this.Modem.DataSessionProvider.CreateServerSession())
            {
                IResponsible responsible = session.GetElement<IResponsible>(Command.ResponsibleId);
                // A missing responsible and an invalid mobile are reported with different
                // localized reasons.
                if (responsible == null)
                    return TaskResult.GetFailed(GTLocalizer.GetString(GTStringId.TR_NoMobileSelected));

                if (!DataValidator.IsMobileValid(responsible.Person.Mobile))
                    return TaskResult.GetFailed(GTLocalizer.GetString(GTStringId.Phrase_ResponsibleMobileInvalid));

                mobile = responsible.Person.Mobile;
            }

            // PackPduEx returns an array, so a long text may be split into several PDUs, each sent
            // separately.
            string[] pduList = SmsEncoder.PackPduEx(mobile, Command.Text);
            foreach (string pdu in pduList)
            {
                // PDUs go out one at a time and the loop stops at the first failed send, so
                // earlier parts may already have been sent when a failure is reported.
                bool success = await this.Modem.SendSmsAsync(pdu, ct);
                if (!success)
                    return TaskResult.GetFailed(GTLocalizer.GetString(GTStringId.Phrase_ModemFailedReason_SmsSendFailed));
            }

            return TaskResult.GetSuccess();
        }

        #region Implementation of ExternalTask

        protected override string GetCsdDataLegacy(out bool checksum)
        {
            throw new InternalException();
        }

        protected override byte[] GetCsdDataBinary()
        {
            throw new InternalException();
        }

        protected override string GetSmsDataLegacy()
        {
            throw new InternalException();
        }

        protected override byte[] GetSmsDataBinary()
        {
            throw new InternalException();
        }

        protected override Task<TaskResult> DoActionVoiceCallAsync(CancellationToken ct)
        {
            throw new InternalException();
        }

        #endregion
    }
}
