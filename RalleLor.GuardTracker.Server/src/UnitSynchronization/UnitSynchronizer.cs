/*
 * Routes one parsed incoming message to the unit's synchronizers. A real message may first clear
 * the invalid-license flag, then goes through event sync and then state sync. An invalid-license
 * message marks the unit's license invalid for its IMEI, and other message types are ignored.
 */
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events.Emergency;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events.GeoFence;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Server.UnitSynchronization
{
	class UnitSynchronizer
	{
		private readonly IElementSession session;
		private readonly IUnit unit;

		private UnitSynchronizer(IElementSession session, IUnit unit)
		{
			this.session = session;
			this.unit = unit;
		}

		public static UnitSynchronizer CreateInstance(IElementSession session, IUnit unit)
		{
			return new UnitSynchronizer(session, unit);
		}

		public void Synch(IncomingInfoBase info)
		{
			// The two type checks run independently, so a message that matches neither type
			// changes nothing.
			var realIncomingInfo = info as RealIncomingInfo;
			if (realIncomingInfo != null)
				SynchRealIncomingInfo(realIncomingInfo);
			var invalidLicenseIncomingInfo = info as InvalidLicenseIncomingInfo;
			if (invalidLicenseIncomingInfo != null)
				UnitStateSynchronizer.CreateInstance(session, unit).SetInvalidLicense(invalidLicenseIncomingInfo.Imei);
		}

		private void SynchRealIncomingInfo(RealIncomingInfo info)
		{
			// Only an encrypted message clears the invalid-license state, and only when that state
			// is set.
			if (info.Encrypted && unit.Device.State.InvalidLicense)
				UnitStateSynchronizer.CreateInstance(session, unit).ResetInvalidLicense();
			if (info.Events.Count > 0)
			{
				var eventSyncher = UnitEventSynchronizer.CreateInstance(session, unit);
				foreach (EventBase @event in info.Events)
					@event.Visit(eventSyncher);
			}
			// State sync runs after the events are processed, even when the message has none.
			UnitStateSynchronizer.CreateInstance(session, unit).Sync(info);
		} 
	}
}
