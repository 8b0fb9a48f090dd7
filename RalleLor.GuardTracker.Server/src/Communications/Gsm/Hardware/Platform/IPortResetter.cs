using System.Threading;
using System.Threading.Tasks;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Hardware.Platform
{
    // Сброса питания виртуальных COM-портов
    internal interface IPortResetter
    {
        // сброс питания всех виртуальных COM-портов.
        Task ResetAsync(CancellationToken ct);
    }
}
