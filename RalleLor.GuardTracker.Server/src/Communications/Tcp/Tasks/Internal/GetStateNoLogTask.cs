/*
 * Sends the same full-state request as GetStateTask and checks its answer the same way; only the
 * task type, the logger and ShouldLog differ.
 */
using RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.Internal;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.Internal
{
    internal class GetStateNoLogTask : GetStateTask
    {
        #region Static Fields

        private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        #endregion

        #region Ctors
                
        public GetStateNoLogTask(ITaskTcpChannel channel) : base(channel)
        {
        }

        #endregion

        #region Properties & Indexers

        public override TcpTaskType TaskType
        {
            get { return TcpTaskType.GetStateNoLog; }
        }

        protected override NLog.Logger Logger
        {
            get { return _logger; }
        }

        /// <summary>
        /// False makes SimpleSendTask hand the received state to the channel in a TcpMessage built
        /// with logging turned off.
        /// </summary>
        protected override bool ShouldLog
        {
            get { return false; }
        }

        #endregion
    }   // class GetStateNoLogTask
}
