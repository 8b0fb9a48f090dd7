/*
 * Keeps the latest HTTP server state on the client. It fetches the state once on construction,
 * fetches it again each time the server signals a change, and then raises HttpServerStateChanged
 * so listeners can read HttpServerStateInfo.
 */
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Communications.Http;
using RalleLor.GuardTracker.Common.ServiceModel;
using System;

namespace RalleLor.GuardTracker.Client.Communications.Http
{
    internal class HttpServerCallback : IHttpServerCallback
    {
        private HttpServerStateInfo httpServerStateInfo;

        public event EventHandler HttpServerStateChanged;

        public HttpServerCallback()
        {
            httpServerStateInfo = GTClient.Instance.ConnectionManager.InvokeCall(server => server.HttpServerService.GetHttpServerStateInfo());
        }

        public HttpServerStateInfo HttpServerStateInfo => httpServerStateInfo;

        void IHttpServerCallback.OnHttpServerStateChanged()
        {
            // The first lambda queries the server; the second stores the result and then notifies
            // listeners.
            GTClient.Instance.ConnectionManager.ProcessCallback(
                server => server.HttpServerService.GetHttpServerStateInfo(),
                info =>
                {
                    httpServerStateInfo = info;
                    RaiseHttpServerStateChanged();
                });
        }

        private void RaiseHttpServerStateChanged()
        {
            HttpServerStateChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
