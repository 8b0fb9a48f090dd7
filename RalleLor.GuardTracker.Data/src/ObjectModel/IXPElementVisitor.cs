/*
 * Visitor over the persisted XP element classes, with one Visit overload per class. The overload
 * is chosen by the argument's static type, so an implementer handles every class in one place. A
 * new XP class that is to be visited needs an overload here, and every implementer must then add
 * it.
 */
namespace RalleLor.GuardTracker.Data.ObjectModel;

internal interface IXPElementVisitor
{
    void Visit(XPBuilding xpElement);
    void Visit(XPVehicle xpElement);
    void Visit(XPResponsible xpElement);
    void Visit(XPNotification xpElement);
    void Visit(XPSquad xpElement);
    void Visit(XPGroup xpElement);
    void Visit(XPModem xpElement);
    void Visit(XPUser xpElement);
    void Visit(XPDevice xpElement);
    void Visit(XPDeviceState xpElement);
    void Visit(XPDeviceInfo xpElement);
    void Visit(XPConfigurationInfo xpElement);
    void Visit(XPInput xpElement);
    void Visit(XPInputState xpElement);
    void Visit(XPOutput xpElement);
    void Visit(XPOutputState xpElement);
    void Visit(XPPartition xpElement);
    void Visit(XPPartitionState xpElement);
    void Visit(XPAddress xpElement);
    void Visit(XPGeoPoint xpElement);
    void Visit(XPPerson xpElement);
    void Visit(XPRecord xpElement);
    void Visit(XPSensor xpElement);
    void Visit(XPLicenseData xpElement);
    void Visit(XPServerConfigData xpElement);
    void Visit(XPModbusNet xpElement);
    void Visit(XPDatabaseFlag xpElement);
}
