/*
 * Receives modem-pool notifications from the server through IModemPoolCallback and turns them into
 * client-side events or a sound. Each handler passes its work to
 * ConnectionManager.ProcessCallback. It passes either a plain action or a server query plus a
 * second lambda that takes the value the query returns. Before acting, the handler looks the modem
 * or unit up in the client's object manager and drops the notification if it is not found. The
 * event argument classes carry the modem id, and also the debug text or the fetched state, to
 * subscribers.
 */
using RalleLor.GuardTracker.Client.Extensions;
using RalleLor.GuardTracker.Client.ObjectModel;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Client.ObjectModel;
using RalleLor.GuardTracker.Common.Communications.Gsm;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ServiceModel;
using System;

namespace RalleLor.GuardTracker.Client.Communications.Gsm
{
	#region Data

	public class ModemDebugLogEventArgs : ModemEventArgs
	{
		#region Fields

		private readonly string text;
		private readonly bool isComments;

		#endregion

		#region Construction

		public ModemDebugLogEventArgs(ObjectId modemId, string text, bool isComments) : base(modemId)
		{
			this.text = text;
			this.isComments = isComments;
		}

		#endregion

		#region Properties

		public string Text
		{
			get { return text; }
		}

		public bool IsComments
		{
			get { return isComments; }
		}

		#endregion
	}

	/// <summary>
	/// Base for the modem event arguments; it holds only the id of the modem the event concerns.
	/// </summary>
	public class ModemEventArgs : EventArgs
	{
		#region Fields

		private readonly ObjectId modemId;

		#endregion

		#region Construction

		public ModemEventArgs(ObjectId modemId)
		{
			this.modemId = modemId;
		}

		#endregion

		#region Properties

		public ObjectId ModemId
		{
			get { return modemId; }
		}

		#endregion
	}

	public class ModemStateEventArgs : ModemEventArgs
	{
		#region Fields

		private readonly ModemStateInfo modemState;

		#endregion

		#region Construction

		public ModemStateEventArgs(ObjectId modemId, ModemStateInfo modemState) : base(modemId)
		{
			this.modemState = modemState;
		}

		#endregion

		#region Properties

		public ModemStateInfo ModemState
		{
			get { return modemState; }
		}

		#endregion
	}

	#endregion

	#region Classes

	internal class ModemPoolCallback : IModemPoolCallback
	{
		#region Construction

		public ModemPoolCallback()
		{
		}

		#endregion

		#region Events

		public event EventHandler<ModemDebugLogEventArgs> DebugLog;
		private void RaiseDebugLog(ModemDebugLogEventArgs args)
		{
			// The null check skips raising when no handler is subscribed.
			if (DebugLog != null)
				DebugLog(this, args);
		}

		public event EventHandler<ModemStateEventArgs> ModemStateChanged;
		private void RaiseModemStateChanged(ModemStateEventArgs args)
		{
			if (ModemStateChanged != null)
				ModemStateChanged(this, args);
		}

		public event EventHandler<UnitEventArgs> UnitCsdConnectionChanged;
		private void RaiseUnitCsdConnectionChanged(UnitEventArgs args)
		{
			if (UnitCsdConnectionChanged != null)
				UnitCsdConnectionChanged(this, args);
		}

		#endregion

		#region IModemPoolCallback Members

		/// <summary>
		/// A pool-wide state change is accepted here but does nothing on the client.
		/// </summary>
		void IModemPoolCallback.OnModemPoolStateChanged()
		{
		}

		void IModemPoolCallback.OnModemDebugLog(ObjectId modemId, string text, bool isComments)
		{
			GTClient.Instance.ConnectionManager.ProcessCallback(() =>
			{
				IModem modem = GTClient.Instance.ObjectManager.Modems.GetModemById(modemId);
				// Notifications for modems the client's object manager does not know are dropped
				// without any event.
				if (modem == null) return;

				// The id is taken from the looked-up modem rather than the raw id received from
				// the server.
				RaiseDebugLog(new ModemDebugLogEventArgs(modem.Id, text, isComments));
			});
		}

		void IModemPoolCallback.OnModemStateChanged(ObjectId modemId)
		{
			// The server is asked for the modem's current state, and the second lambda handles the
			// value this query returns.
			GTClient.Instance.ConnectionManager.ProcessCallback(
				server => server.ModemPoolService.GetModemState(modemId),
				modemState =>
				{
					// A null state from the server means no event is raised.
					if (modemState == null) return;

					IModem modem = GTClient.Instance.ObjectManager.Modems.GetModemById(modemId);
					if (modem == null) return;

					RaiseModemStateChanged(new ModemStateEventArgs(modem.Id, modemState));
				});
		}

		void IModemPoolCallback.OnModemFailed(ObjectId modemId)
		{
			GTClient.Instance.ConnectionManager.ProcessCallback(() =>
			{
				IModem modem = GTClient.Instance.ObjectManager.Modems.GetModemById(modemId);
				if (modem == null) return;

				// A failed modem only plays the fail sound; no event is raised for it.
				Utils.SoundUtils.Play(Config.SoundId.ModemFail);
			});
		}

		void IModemPoolCallback.OnUnitCsdConnectionChanged(ObjectId unitId)
		{
			GTClient.Instance.ConnectionManager.ProcessCallback(
				server => server.ModemPoolService.GetUnitCsdConnectionDirection(unitId),
				csdConnected =>
				{
					IUnit unit = GTClient.Instance.ObjectManager.GetUnitById(unitId);
					if (unit == null) return;

					// The fetched connection direction is stored on the unit's data before the
					// event is raised, so subscribers reading UnitData see the new value.
					UnitData unitData = GTClient.Instance.ObjectManager.GetUnitData(unit);
					unitData.CsdConnected = csdConnected;

					RaiseUnitCsdConnectionChanged(new UnitEventArgs(unit.Id));
				});
		}

		#endregion
	}

	#endregion
}
