/*
 * Behaves like LongDutyTask except for its task type, its logger and a shorter first wait.
 */
using System;
using RalleLor.GuardTracker.Server.Communications.Tcp.PacketSender;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.Internal
{
    /// <summary>
    /// Short duty task, inherits LongDuty task behavior with shorter wait before first data read
    /// </summary>
    internal class ShortDutyTask : LongDutyTask
    {
        #region Static Fields

        private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        #endregion

        #region Ctors

        public ShortDutyTask(ITaskTcpChannel channel, TcpMessage startTcpMessage)
            : base(channel, startTcpMessage)
        {
        }

        #endregion

        #region Properties & Indexers

        public override TcpTaskType TaskType
        {
            get { return TcpTaskType.ShortDuty; }
        }

        protected override NLog.Logger Logger
        {
            get { return _logger; }
        }


        /// <summary>
        /// PacketReader.MinimalWaitTimeout replaces the 40 s DefaultWaitTimeout, but only for the
        /// first read when no start message was given. When a start message exists, and for every
        /// later read, the timing is the same as LongDutyTask, and silence still ends the task Ok.
        /// </summary>
        protected override TimeSpan StartWaitTimeout
        {
            get { return PacketReader.MinimalWaitTimeout; }
        }

        #endregion
    }   // class ShortDutyTask
}
