using RalleLor.GuardTracker.Common.ObjectModel;

namespace RalleLor.GuardTracker.Server;

/// <summary>
/// GT Server startup options.
/// </summary>
public record GTServerStartupOptions(bool LogToDb, bool EnableGeoPointRegistrator, AlarmType[] LogToDbAlarmTypes, int MaxFailedCommands);
