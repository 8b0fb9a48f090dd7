/*
 * Defines a background worker that has a kind and can be started, stopped, restarted and closed.
 * Start returns at once, while the other three return tasks to await. The enums below list worker
 * kinds, states and stop reasons. Many enum members are aliases that share an earlier member's
 * value, so comparisons treat them as the same case.
 */
using System.Threading.Tasks;

namespace RalleLor.GuardTracker.Common.WorkerServices
{
    public interface IWorkerService
    {
        WorkerServiceKind Kind { get; }

        void Start();
        Task StopAsync();
        Task RestartAsync();

        Task CloseAsync();
    }

    public enum WorkerServiceKind
    {
        HttpServer,
        UdpNotifier,
        PortDataReader,
        Modem,
        ModemPool,
        ModbusNet,
        ModbusNetPool,
        DatabaseBackup,
        DatabasePurge,
        UnitAlarmPurger,
        AutopollManager,
        TcpChannel,
        TcpChannelTask,
        TcpServer,
        /// <summary>
        /// Aliases start here, so a switch cannot label both of a pair. For example, Queued equals
        /// UdpNotifier, and TaskProcessing equals Modem.
        /// </summary>
        DatabaseBackuper = DatabaseBackup,
        DatabasePurger = DatabasePurge,
        DataReceiver = PortDataReader,
        HTTP_SERVER = HttpServer,
        NetTask = TcpChannelTask,
        Queued = UdpNotifier,
        TaskProcessing = Modem,
    }

    public enum WorkerServiceState
    {
        Starting,
        Started,
        Stopping,
        Stopped,
        Running = Started,
    }

    public enum WorkerServiceStopReason
    {
        None,
        Completed,
        Disable,
        Cancel,
        Error,
        DISABLED = Disable,
        Disabled = Disable,
        Disposing = Cancel,
        Explicitly = Disable,
        NONE = None,
        NoRightsToStart = Disable,
        NoStopReason = None,
        NotStopped = None,
        StartFailed = Error,
        Unknown = None,
    }
}
