/*
 * Owns the HTTP server and its UDP notifier, and creates, replaces or tears them down to match the
 * server config. All changes and reads happen under serverLocker. InitHttpServer calls the dispose
 * helpers, which take the lock again; this works because a C# lock is reentrant on the same
 * thread. When the server is disposed or raises StateChanged, a callback is invoked on the
 * connected clients. Notify and TryNotify ask the notifier to send its datagram, and TryNotify
 * does so only when unread external records exist.
 */
using System;
using System.Net;
using RalleLor.GuardTracker.Common.Communications.Http;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Communications.Http.Notifications;

namespace RalleLor.GuardTracker.Server.Communications.Http
{
	internal class HttpServerManager : IDisposable, IHttpServerService
	{
		private readonly object serverLocker = new object();
		
		private HttpServer httpServer;
		private UdpNotificator udpNotificator;

		#region IDisposable members

		public void Dispose()
		{
			DisposeWholeServer();
			GC.SuppressFinalize(this);
		}

		#endregion

		public void TryNotify()
		{
			lock (serverLocker)
			{
				// With no notifier, because the server is disabled or the notify settings were
				// rejected, there is nothing to send.
				if (udpNotificator == null) return;
				if (RequestHandler.AreExtUnreadRecordsExists()) udpNotificator.NotifyAsync();
			}
		}

		private void DisposeWholeServer()
		{
			lock (serverLocker)
			{
				DisposeHttpServer();
				DisposeUdpNotificator();
			}
		}

		private void DisposeHttpServer()
		{
			lock (serverLocker)
			{
				// Events are unsubscribed before Dispose, and clients are told about the change
				// explicitly once the field is null.
				if (httpServer != null)
				{
					httpServer.Stop();
					UnsubscribeServerEvents();
					httpServer.Dispose();
					httpServer = null;
					OnHttpServerStateChanged();
				}
			}
		}

		private void DisposeUdpNotificator()
		{
			lock (serverLocker)
			{
				if (udpNotificator != null)
				{
					udpNotificator.Stop();
					udpNotificator.Dispose();
					udpNotificator = null;
				}
			}
		}

		private void SubscribeServerEvents()
		{
			httpServer.StateChanged += OnHttpServerStateChanged;
		}

		private void UnsubscribeServerEvents()
		{
			httpServer.StateChanged -= OnHttpServerStateChanged;
		}

		private void OnHttpServerStateChanged(object sender, EventArgs e)
		{
			OnHttpServerStateChanged();
		}

		private void InitUdpNotificator(HttpServerConfig config)
		{
			DisposeUdpNotificator();
			IPAddress address;
			try
			{
				// IPAddress.Parse throws for text that is not an address. Any failure here
				// disposes the whole server, so bad notify settings also shut down HTTP.
				address = IPAddress.Parse(config.NotifyIP);
			}
			catch
			{
				DisposeWholeServer();
				return;
			}

			// An invalid notify port or an incompatible address likewise disables both the server
			// and the notifier.
			if (!TcpHelper.IsPortValid(config.NotifyPort) || !TcpHelper.IsAddressCompatible(address))
			{
				DisposeWholeServer();
				return;
			}

			udpNotificator = new UdpNotificator(address, config.NotifyPort);
		}

		private void OnHttpServerStateChanged()
		{
			GuardTrackerServer.Instance.InvokeClientCallback((IRootCallback client) => ((IHttpServerCallback)client).OnHttpServerStateChanged());
		}

		#region IHttpServerService members

		public HttpServerStateInfo GetHttpServerStateInfo()
		{
			lock (serverLocker)
			{
				// Null means no server exists, for example because it is disabled in the config.
				if (httpServer == null) return null;
				HttpServerStateInfo info = httpServer.GetStateInfo();
				info.NotifyIP = udpNotificator.Address.ToString();
				info.NotifyPort = udpNotificator.Port;
				return info;
			}
		}

		public void InitHttpServer()
		{
			lock (serverLocker)
			{
				HttpServerConfig serverConfig = GuardTrackerServer.Instance.ConfigManager.GetServerConfig().HttpServerConfig;
				if (!serverConfig.Enabled)
				{
					DisposeWholeServer();
					return;
				}

				// On the same port the running server is kept and only the notifier is rebuilt, so
				// a new notify IP or port takes effect without a restart. A different port
				// replaces the server.
				if (httpServer != null)
				{
					HttpServerStateInfo info = httpServer.GetStateInfo();
					if (info.Port == serverConfig.Port)
					{
						InitUdpNotificator(serverConfig);
						return;
					}
					DisposeHttpServer();
				}

				if (!TcpHelper.IsPortValid(serverConfig.Port))
				{
					DisposeWholeServer();
					return;
				}

				// Subscribing before Start means any StateChanged raised while starting is already
				// forwarded to clients.
				httpServer = new HttpServer(serverConfig.Port);
				SubscribeServerEvents();
				httpServer.Start();
				InitUdpNotificator(serverConfig);
			}
		}

		public void StartHttpServer()
		{
			lock (serverLocker)
			{
				if (httpServer == null) return;
				httpServer.Start();
			}
		}

		public void StopHttpServer()
		{
			lock (serverLocker)
			{
				if (httpServer != null)
				{
					httpServer.Stop();
					udpNotificator.Stop();
				}
			}
		}

		#endregion

		/// <summary>
		/// Unlike TryNotify, this sends without checking for unread records.
		/// </summary>
		public void Notify()
		{
			lock (serverLocker)
			{
				if (udpNotificator != null) udpNotificator.NotifyAsync();
			}
		}
	}
}
