/*
 * Sends a single "NewEvents" UDP datagram asynchronously to the configured address and port, only
 * when demo mode is off and the license enables integration. A three-state field guarded by
 * stateLocker allows one send in flight. NotifyAsync returns at once unless the state is Stopped.
 * OnStopped is reached from every completion and failure path; it closes the client, sets Stopped
 * and wakes threads blocked in Stop. Stop also signals stopAccepting, so a send callback that has
 * not run yet skips EndSend.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace RalleLor.GuardTracker.Server.Communications.Http.Notifications
{
	internal class UdpNotificator : IDisposable
	{
		private static readonly byte[] message = Encoding.ASCII.GetBytes("NewEvents");

		private readonly IPAddress address;
		private readonly int port;
		private UdpClient client;
		private readonly object stateLocker = new object();
		/// <summary>
		/// Signaled by Stop and reset by each new send; the send callback checks it with a zero
		/// timeout.
		/// </summary>
		private readonly ManualResetEvent stopAccepting = new ManualResetEvent(false);
		private UdpNotificatorState state = UdpNotificatorState.Stopped;

		public UdpNotificator(IPAddress address, int port)
		{
			this.address = address;
			this.port = port;
		}

		public IPAddress Address
		{
			get { return address; }
		}

		public int Port
		{
			get { return port; }
		}

		public void NotifyAsync()
		{
			if (GuardTrackerServer.Instance.LicenseManager.IsDemoModeEnabled()) return;
			if (!GuardTrackerServer.Instance.LicenseManager.License.IsIntegrationEnabled) return;
			lock (stateLocker)
			{
				// A call made while a datagram is pending is dropped rather than queued, so
				// overlapping notifications collapse into one.
				if (state != UdpNotificatorState.Stopped) return;
				stopAccepting.Reset();
				state = UdpNotificatorState.Started;
			}

			try
			{
				client = new UdpClient();
				client.Connect(address, port);
			}
			catch (SocketException)
			{
				OnStopped();
				return;
			}
			try
			{
				client.BeginSend(message, message.Length, BeginSendEnded, null);
			}
			catch (SocketException)
			{
				OnStopped();
			}
		}

		public void Stop()
		{
			lock (stateLocker)
			{
				if (state == UdpNotificatorState.Stopped) return;
				// Another thread is already stopping; this one just waits for the same Stopped
				// state.
				if (state == UdpNotificatorState.Stopping)
				{
					while (state != UdpNotificatorState.Stopped) Monitor.Wait(stateLocker);
					return;
				}

				state = UdpNotificatorState.Stopping;
				// Monitor.Wait releases stateLocker while it waits, which lets OnStopped take the
				// lock, set Stopped and pulse.
				stopAccepting.Set();
				while (state != UdpNotificatorState.Stopped) Monitor.Wait(stateLocker);
			}
		}

		private void BeginSendEnded(IAsyncResult result)
		{
			if (stopAccepting.WaitOne(TimeSpan.Zero))
			{
				OnStopped();
				return;
			}

			try
			{
				// A socket error here is ignored; the state still returns to Stopped below.
				client.EndSend(result);
			}
			catch (SocketException)
			{
			}
			OnStopped();
		}

		private void OnStopped()
		{
			// Null when the client was never created or an earlier call already closed it.
			if (client != null)
			{
				try
				{
					client.Close();
				}
				catch
				{
				}
				client = null;
			}
			lock (stateLocker)
			{
				state = UdpNotificatorState.Stopped;
				Monitor.PulseAll(stateLocker);
			}
		}

		public void Dispose()
		{
			Stop();
			stopAccepting.Close();
			GC.SuppressFinalize(this);
		}
	}
}
