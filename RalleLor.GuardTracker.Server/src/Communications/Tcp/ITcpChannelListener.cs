using RalleLor.GuardTracker.Server.Maps;
using System.Threading;
using System.Threading.Tasks;

namespace RalleLor.GuardTracker.Server.Communications.Tcp
{
    // Слушатель событий менеджера каналов.
    internal interface ITcpChannelListener
    {
        // Получено входящее tcp-сообщение и обработано (hello).
        Task OnHelloReceivedAsync(TcpChannel channel, TcpMessage tcpMessage, CancellationToken ct);
        
        // Получено входящее tcp-сообщение и обработано (auth).
        Task OnAuthReceivedAsync(TcpChannel channel, TcpMessage tcpMessage, CancellationToken ct);
        
        // Получено входящее tcp-сообщение и обработано.
        Task OnMessageReceivedAsync(TcpChannel channel, TcpMessage tcpMessage, GeoPointCollector? geoPointCollector, CancellationToken ct);

        // Получено входящее tcp-сообщение и обработано (configuration).
        Task OnConfigurationReceivedAsync(TcpChannel channel, TcpMessage tcpMessage, CancellationToken ct);

        // Канал закрыт.
        void OnChannelStopped(TcpChannel channel);
    }
}
