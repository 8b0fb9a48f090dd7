using System.Net;

namespace RalleLor.GuardTracker.Server.Communications.Http
{
    // Обработчик запросов Http.
    internal interface IRequestHandler
    {
        /// <summary>
        /// The returned bytes are the response body.
        /// </summary>
        byte[] HandleRequest(HttpListenerRequest request);  // Обработать запрос Http.

        /// <summary>
        /// Lets a caller learn whether records remain that were not yet sent.
        /// </summary>
        bool AreExtUnreadRecordsExists();  // Наличие "недослианных" пакетов.
    }
}
