/*
 * Runs one Modem worker for each modem record stored in the database and relays the modems' events
 * outward. State changes, failures and CSD connection changes go to connected clients through the
 * client invoker, and some are also written to the server log. Received SMS, calls, test voice
 * call results and CSD packets are passed to the incoming-info handler. The IModemPoolService
 * methods query or change single modems, and each one that reads the child list does so while
 * holding the inherited Semaphore, which it releases in a finally block.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.WorkerServices;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Communications.Gsm;
using RalleLor.GuardTracker.Server.Parsing;
using RalleLor.GuardTracker.Server.Maps;

namespace RalleLor.GuardTracker.Server.Communications.Gsm
{
	internal class ModemPool : WorkerServiceContainer<Modem>, IModemListener, IModemPoolService
	{
		private readonly ModemPoolServices svcs;
		private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

		public ModemPool(ModemPoolServices modemPoolServices) : base(modemPoolServices.FaultLogger)
		{
			svcs = modemPoolServices;
		}

		protected override Logger Logger => _logger;

		public override WorkerServiceKind Kind => WorkerServiceKind.ModemPool;

		/// <summary>
		/// Returns null when the pool config is disabled. Otherwise it builds one Modem for each
		/// stored IModem, giving each its own debug logger keyed by the modem id and this pool as
		/// its listener. ToArray runs inside the using block so that every modem is created before
		/// the data session is disposed.
		/// </summary>
		protected override Modem[] CreateChildServices()
		{
			ModemPoolConfig modemPoolConfig = svcs.ServerConfigProvider.GetServerConfig().ModemPoolConfig;
			if (!modemPoolConfig.Enabled)
				return null;

			using (IElementSession session = svcs.DataSessionProvider.CreateServerSession())
			{
				IModem[] dbModems = session.GetElements<IModem>();

				return (from dbModem in dbModems
						let cdpwriter = new ModemDebugLogger(dbModem.Id, svcs.ClientInvoker)
						select new Modem(dbModem.Id, dbModem.PortName, cdpwriter, this, svcs.ModemServices)).ToArray();
			}
		}

		protected override void OnStateChanged()
		{
			svcs.ClientInvoker.InvokeCall(client => client.ModemPoolCallback.OnModemPoolStateChanged());
		}

		/// <summary>
		/// Linear search over the children that returns null when no modem has the id. Its callers
		/// hold Semaphore while calling it.
		/// </summary>
		private Modem GetModemById(ObjectId modemId)
		{
			return ChildServices.FirstOrDefault(modem => modem.ModemId == modemId);
		}

		#region IModemListener interface implementation

		void IModemListener.OnModemStateChanged(ObjectId modemId)
		{
			svcs.ClientInvoker.InvokeCall(client => client.ModemPoolCallback.OnModemStateChanged(modemId));
		}

		/// <summary>
		/// Only the Failed and Idle states produce output, and every other state is ignored. On
		/// Failed, the modem's record is reloaded by id to build a caption, a localized failure
		/// message is logged, and then clients are notified.
		/// </summary>
		void IModemListener.OnModemFsmStateChanged(Modem modem)
		{
			switch (modem.FsmState)
			{
				case ModemFsmState.Failed:
				{
					string modemCaption;
					using (IElementSession session = svcs.DataSessionProvider.CreateServerSession())
					{
						IModem dbModem = session.GetElement<IModem>(modem.ModemId);
						modemCaption = TextHelper.GetModemCaption(dbModem);
					}
					string message = string.Format(GTLocalizer.GetString(GTStringId.CaptionFormat_ModemFailure), modemCaption);
					svcs.ServerLogger.AddRecord(message, RecordType.Normal);
		
					svcs.ClientInvoker.InvokeCall(client => client.ModemPoolCallback.OnModemFailed(modem.ModemId));
					break;
				}

				case ModemFsmState.Idle:
				{
					// The connection info is read once into a local so that the null check and the
					// later uses see the same object. An Idle modem with no connection info logs
					// nothing, and no client callback is made in this branch.
					CsdConnectionInfo csdConnectionInfo = modem.CsdConnectionInfo;
					if (csdConnectionInfo == null) break;
					string message = GTLocalizer.GetString(GTStringId.Msg_ConnectionClosed);
					svcs.ServerLogger.AddRecord(csdConnectionInfo.UnitId, ObjectId.DontCare, csdConnectionInfo.Direction,
						Transport.Csd, message, RecordType.Normal);
		
					break;
				}
			}
		}

		void IModemListener.OnUnitCsdConnectionChanged(ObjectId unitId)
		{
			svcs.ClientInvoker.InvokeCall(client => client.ModemPoolCallback.OnUnitCsdConnectionChanged(unitId));
		}

		/// <summary>
		/// This callback and the three after it pass straight through to the incoming-info handler
		/// and return its task unchanged.
		/// </summary>
		Task IModemListener.OnModemSmsReceivedAsync(IncomingSms sms, CancellationToken ct)
		{
			return svcs.ModemIncomigInfoHandler.HandleIncomingSmsAsync(sms, ct);
		}

		Task IModemListener.OnModemTestVoiceCallEndedAsync(ObjectId unitId, bool success, CancellationToken ct)
		{
			return svcs.ModemIncomigInfoHandler.HandleTestVoiceCallResultAsync(unitId, success, ct);
		}

		Task<InternalTaskInfo> IModemListener.OnModemCallReceivedAsync(ObjectId modemId, Hardware.CallInfo callInfo, CancellationToken ct)
		{
			return svcs.ModemIncomigInfoHandler.HandleIncomingCallAsync(modemId, callInfo, ct);
		}

		Task IModemListener.OnModemCsdPacketReceivedAsync(ObjectId unitId, GeoPointCollector geoPointCollector, string packet,
			CsdParser[] csdParsers, Direction connectionDirection, CancellationToken ct)
		{
			return svcs.ModemIncomigInfoHandler.HandleIncomingCsdPacketAsync(unitId, geoPointCollector, packet, csdParsers,
				connectionDirection, ct);
		}

		#endregion

		#region IModemPoolService interface implementation

		IModem[] IModemPoolService.GetModems()
		{
			return svcs.ClientObjectFactory.GetDtoModems(svcs.DataSessionProvider);
		}

		bool IModemPoolService.GetModemPoolStarted()
		{
			return GetStarted();
		}

		ModemStateInfo IModemPoolService.GetModemState(ObjectId modemId)
		{
			// DontCare returns null without taking the semaphore. An unknown id also yields null
			// through the null-conditional.
			if (modemId == ObjectId.DontCare)
				return null;

			Semaphore.Wait();
			try
			{
				return GetModemById(modemId)?.GetModemStateInfo();
			}
			finally
			{
				Semaphore.Release();
			}
		}

		/// <summary>
		/// DontCare and unknown ids are silently ignored.
		/// </summary>
		void IModemPoolService.SetModemDeleteSmsEnabled(ObjectId modemId, bool value)
		{
			if (modemId == ObjectId.DontCare)
				return;

			Semaphore.Wait();
			try
			{
				Modem modem = GetModemById(modemId);
				if (modem != null)
					modem.DeleteSmsEnabled = value;
			}
			finally
			{
				Semaphore.Release();
			}
		}

		/// <summary>
		/// Returns the direction of the first modem whose current CSD connection belongs to the
		/// unit. It returns null when no modem holds one, or for DontCare.
		/// </summary>
		Direction? IModemPoolService.GetUnitCsdConnectionDirection(ObjectId unitId)
		{
			if (unitId == ObjectId.DontCare)
				return null;

			Semaphore.Wait();
			try
			{
				foreach (Modem modem in ChildServices)
				{
					CsdConnectionInfo csdConnectionInfo = modem.CsdConnectionInfo;
					if (csdConnectionInfo != null && csdConnectionInfo.UnitId == unitId)
						return csdConnectionInfo.Direction;
				}
			}
			finally
			{
				Semaphore.Release();
			}

			return null;
		}

		/// <summary>
		/// Resets only the matching modem, and does nothing for DontCare or an unknown id.
		/// </summary>
		void IModemPoolService.ResetModem(ObjectId modemId)
		{
			if (modemId == ObjectId.DontCare)
				return;

			Semaphore.Wait();
			try
			{
				Modem modem = GetModemById(modemId);
				modem?.Reset();
			}
			finally
			{
				Semaphore.Release();
			}
		}

		#endregion
	}
}
