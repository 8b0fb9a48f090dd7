/*
 * Applies one parsed incoming message to an already loaded unit, inside a session the caller
 * supplies. A real message may clear the invalid-license flag, then feeds each event through one
 * event syncer, then syncs unit state. An invalid-license message marks the license invalid for
 * the reported IMEI. Any other message kind is ignored.
 */
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events;
using RalleLor.GuardTracker.Server.UnitAlarms;

namespace RalleLor.GuardTracker.Server.UnitSyncing;

internal class UnitSyncer
{
    private readonly IElementSession session;
    private readonly IUnit unit;
    private readonly UnitSyncerServices svcs;

    public static UnitSyncer Create(IElementSession session, IUnit unit, UnitSyncerServices unitSyncerServices)
    {
        return new UnitSyncer(session, unit, unitSyncerServices);
    }
        
    private UnitSyncer(IElementSession session, IUnit unit, UnitSyncerServices unitSyncerServices)
    {
        this.session = session;
        this.unit = unit;
        svcs = unitSyncerServices;
    }

    public void Sync(IncomingInfoBase info)
    {
        if (info is RealIncomingInfo realInfo)
            SyncRealIncomingInfo(realInfo);

        if (info is InvalidLicenseIncomingInfo licenseInfo)
            UnitStateSyncer.Create(session, unit, svcs.UnitStateSyncerServices).SetInvalidLicense(licenseInfo.Imei);
    }

    private void SyncRealIncomingInfo(RealIncomingInfo realInfo)
    {
        // An encrypted real message clears an invalid-license flag set earlier by
        // SetInvalidLicense, and this happens before events and state are processed.
        if (realInfo.Encrypted && unit.Device.State.InvalidLicense)
            UnitStateSyncer.Create(session, unit, svcs.UnitStateSyncerServices).ResetInvalidLicense();

        if (realInfo.Events.Count > 0)
        {
            // A single event syncer handles all events, visiting them in the order the message
            // lists them.
            var eventsIncomingInfoExtractor = UnitEventSyncer.Create(session, unit, svcs.UnitEventSyncerServices);
            foreach (var eventInfo in realInfo.Events)
                eventInfo.Visit(eventsIncomingInfoExtractor);
        }

        // State is synced for every real message, even one with no events, and always after event
        // handling.
        UnitStateSyncer.Create(session, unit, svcs.UnitStateSyncerServices).Sync(realInfo);
    }
}
