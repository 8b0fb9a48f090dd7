/*
 * Keeps a client-side copy of the UDP notifier state. The constructor fetches it from the server
 * with a direct call. Each OnUdpNotifierStateChanged notification refetches it through
 * ProcessCallback, replaces the copy and then raises UdpNotifierStateChanged.
 */
using RalleLor.GuardTracker.Common.Communications.Http;
using RalleLor.GuardTracker.Common.ServiceModel;
using System;

namespace RalleLor.GuardTracker.Client.Communications.Http
{
	#region Classes

	internal class UdpNotifierCallback : IUdpNotifierCallback
	{
		#region Fields

		private UdpNotifierStateInfo udpNotifierStateInfo;

		#endregion

		#region Construction

		public UdpNotifierCallback()
		{
			udpNotifierStateInfo = GTClient.Instance.ConnectionManager.InvokeCall(server => server.UdpNotifierService.GetUdpNotifierStateInfo());
		}

		#endregion

		#region Properties

		public UdpNotifierStateInfo UdpNotifierStateInfo => udpNotifierStateInfo;

		#endregion

		#region Events

		public event EventHandler UdpNotifierStateChanged;
		private void RaiseUdpNotifierStateChanged()
		{
			UdpNotifierStateChanged?.Invoke(this, EventArgs.Empty);
		}

		#endregion

		#region IUdpNotifierCallback Members

		void IUdpNotifierCallback.OnUdpNotifierStateChanged()
		{
			GTClient.Instance.ConnectionManager.ProcessCallback(
				server => server.UdpNotifierService.GetUdpNotifierStateInfo(),
				info =>
				{
					// The field is replaced before the event is raised, so handlers reading
					// UdpNotifierStateInfo get the new value.
					udpNotifierStateInfo = info;
					RaiseUdpNotifierStateChanged();
				});
		}

		#endregion
	}

	#endregion
}
