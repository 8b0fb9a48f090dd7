/*
 * Declares a single flat enumeration whose 745 members carry no explicit values, so C# numbers
 * them from 0 upward in declaration order: the first member is 0 and the last,
 * Caption_PasswordConfirmation, is 744. Blank lines and the two inline comment lines group members
 * for readers but have no effect on numbering; two members sit on unnumbered lines and still take
 * a value each. Naming prefixes such as Caption_, CaptionFormat_, Msg_, MsgFmt_, LogFmt_, Phrase_
 * and CaptionPi_ separate names only, and the enum attaches no data to any member.
 */
namespace RalleLor.GuardTracker.Common.Localization
{
    /// <summary>
    /// The underlying type is int because none is given, so default(GTStringId), an unassigned
    /// field of this type, or a cast from 0 all equal Caption_RemoteCommand_Arm rather than a
    /// distinct "none" value. A cast from any int outside 0 to 744 compiles and runs without error,
    /// yields a value that Enum.IsDefined reports as undefined, and formats with ToString as the
    /// bare number. Adding or removing a member anywhere except after the last one renumbers every
    /// member that follows. That matters wherever these numbers are stored or compared outside this
    /// build.
    /// </summary>
    public enum GTStringId
    {
        /// <summary>
        /// Value 0, and therefore also the value any unassigned GTStringId holds. Moving another
        /// member above this one would change what a zero-initialised value means.
        /// </summary>
        Caption_RemoteCommand_Arm,
        Caption_RemoteCommand_Disarm,
        Caption_RemoteCommand_ArmDisarmPartitions,
        Caption_RemoteCommand_RequestState,
        Caption_RemoteCommand_RequestLocation,
        Caption_RemoteCommand_RequestTrack,
        Caption_RemoteCommand_ControlOutputs,
        Caption_RemoteCommand_RadioSilence,
        Caption_RemoteCommand_TestVoiceCall,
        Caption_RemoteCommand_EnableAutotracking,
        Caption_RemoteCommand_EnableAutotrackingBySms,
        Caption_RemoteCommand_EnableAutotrackingByCsd,
        Caption_RemoteCommand_DisableAutotracking,
        Caption_RemoteCommand_SetAutotrackingPeriod,
        Caption_RemoteCommand_SetAutotrackingPeriodBySms,
        Caption_RemoteCommand_SetAutotrackingPeriodByCsd,
        Caption_RemoteCommand_SetRegistratorPeriod,
        Caption_RemoteCommand_DisableRegistrator,
        Caption_RemoteCommand_SyncTime,
        Caption_RemoteCommand_UpdateFirmware,
        Caption_RemoteCommand_DownloadConfiguration,
        Caption_RemoteCommand_UpdateConfiguration,
        Caption_RemoteCommand_LockInputs,
        Caption_RemoteCommand_RequestInputsState,
        Caption_RemoteCommand_SendNotificationSms,
        Caption_RemoteCommand_RequestConfiguratorAccess,
        Caption_RemoteCommand_OpenConfigurator,
        Caption_RemoteCommand_AutopollRequestTrack,
        Caption_RemoteCommand_AutopollRequestLocation,
        Caption_RemoteCommand_AutopollRequestState,
        Caption_RemoteCommand_AutopollTestVoiceCall,
        Caption_RemoteCommand_AutopollSyncTime,
        /// <summary>
        /// These two RequestTrackDescription members are 32 and 33, closing the run of 34 members
        /// that starts at 0. A member inserted anywhere in this run pushes all of these up by one,
        /// along with every member below.
        /// </summary>
        Caption_RemoteCommandRequestTrackDescription_NotMoreThanLast,
        Caption_RemoteCommandRequestTrackDescription_LocationAfter,

        Caption_MenuCmd_CancelCommand,
        Caption_MenuCmd_CancelAllCommands,
        Caption_MenuCmd_ExecuteCommand,
        Caption_MenuCmd_DeleteCommand,
        Caption_MenuCmd_DeleteAllCommands,

        /// <summary>
        /// The seven per-command state captions take the contiguous values 39 through 45, Waiting
        /// through Online, in the order shown. Nothing in the enum ties these to any other state
        /// type; their adjacency comes only from declaration order.
        /// </summary>
        Caption_RemoteCommandState_Waiting,
        Caption_RemoteCommandState_Executing,
        Caption_RemoteCommandState_Cancelling,
        Caption_RemoteCommandState_Completed,
        Caption_RemoteCommandState_Cancelled,
        Caption_RemoteCommandState_Failed,
        Caption_RemoteCommandState_Online,

        /// <summary>
        /// Value 46. Whether a member's text expects arguments is not recorded by the enum, since
        /// every member is a plain int value; the Format or Fmt part of a name is the only marker.
        /// </summary>
        CaptionFormat_RemoteCommand_Progress,

        Caption_InfoSourceDevice,
        Caption_InfoSourceFileNotOpened,

        Caption_FirmwareFilesFilter,
        Caption_FileOpenError,
        Caption_InvalidFileFormat,

        Caption_Lock,
        Caption_Unlock,

        /// <summary>
        /// The nine mismatch captions, DeviceType through ConfigurationVersion, run 54 to 62.
        /// Caption_ConfigurationFilesFilter at 62 ends the group even though its name belongs to
        /// the file-filter family.
        /// </summary>
        Caption_DeviceTypeMismatch,
        Caption_DeviceModificationMismatch,
        Caption_HardwareVersionMismatch,
        Caption_FirmwareVersionMismatch,
        Caption_BootLoaderVersionMismatch,
        Caption_CountryCodeMismatch,
        Caption_SerialNumberMismatch,
        Caption_ConfigurationVersionMismatch,
        Caption_ConfigurationFilesFilter,

        Caption_QueuedCommands,
        Caption_FailedCommands,

        /// <summary>
        /// Plural RemoteCommandsState members (65 to 68) are separate from the singular
        /// RemoteCommandState members at 39 to 45. The names differ by one letter, so picking the
        /// wrong one still compiles.
        /// </summary>
        Caption_RemoteCommandsState_Empty,
        Caption_RemoteCommandsState_Waiting,
        Caption_RemoteCommandsState_Running,
        Caption_RemoteCommandsState_Failed,

        Caption_MovableObject,
        Caption_MovableObjectInvalidLicense,
        Caption_MovableObjectBlocked,
        Caption_StationaryObject,
        Caption_StationaryObjectInvalidLicense,
        Caption_StationaryObjectBlocked,
        Caption_Ungrouped,

        Tip_InputNState,
        Tip_OutputNState,

        /// <summary>
        /// Eighteen consecutive tooltip and modem-mode members, 78 through 95, with no blank line
        /// between the headers and the values that follow them.
        /// </summary>
        Caption_TooltipModemFsmStateHeader,
        Caption_TooltipNetStateHeader,
        Caption_TooltipSignalLevelHeader,
        Caption_TooltipPortNameHeader,
        Caption_TooltipModemNameHeader,
        Caption_TooltipVoiceModeHeader,
        Caption_TooltipCsdModeHeader,
        Caption_TooltipSmsModeHeader,
        Caption_TooltipUnitBindingsModeHeader,
        Caption_SignalLevel_NotDetectable,
        Caption_CsdModeIncoming,
        Caption_CsdModeOutgoing,
        Caption_CsdModeDisabled,
        Caption_SmsModeIncoming,
        Caption_SmsModeOutgoing,
        Caption_UnitBindingsModeEnabled,
        Caption_UnitBindingsModeDisabled,
        Caption_TooltipModemDeleteSms,

        Msg_InvalidSensorName,
        Msg_InvalidSensorExpression,
        Msg_ExpressionCalculationError,

        Msg_PasswordEmpty,
        Msg_LoginEmpty,
        Msg_DuplicateLogin,
        Msg_InvalidLastName,

        Msg_InvalidTouchKeyCode,
        /// <summary>
        /// MsgFmt_DuplicateTouchKeyCode (104) sits between two Msg_ members. Prefixes are mixed
        /// within groups, so a member's kind cannot be inferred from its position.
        /// </summary>
        MsgFmt_DuplicateTouchKeyCode,
        Msg_InvalidTouchKeyName,

        Caption_Inputs,
        Caption_Input,
        Caption_InputActiveStateDescription,
        Caption_InputPassiveStateDescription,

        Caption_Outputs,
        Caption_Output,
        Caption_OutputActiveStateDescription,
        Caption_OutputPassiveStateDescription,
        Caption_OutputActionOn,
        Caption_OutputActionOff,

        Caption_Relay,
        Caption_RelayActiveStateDescription,
        Caption_RelayPassiveStateDescription,
        Caption_RelayActionOn,
        Caption_RelayActionOff,

        /// <summary>
        /// Names here and elsewhere are used exactly as declared, spelling included. Any reference
        /// must match the declared identifier, and renaming one changes what ToString returns and
        /// what Enum.Parse accepts.
        /// </summary>
        Caption_OugoingModbusConnection,
        Caption_IncomingTcpConnection,
        Caption_RelayConnection,
        Caption_IncomingCsdConnection,
        Caption_OutgoingCsdConnection,
        Caption_NoConnection,

        Caption_ConnectionNotSupported,

        Caption_ArmedStateDescription,
        Caption_PartiallyArmedStateDescription,
        Caption_DisarmedStateDescription,

        Caption_GpsReceiverNotSupported,
        Caption_AutotrackingNotSupported,
        Caption_AutotrackingOnStateDescription,
        Caption_AutotrackingOffStateDescription,
        Caption_AutotrackingPeriod,
        Caption_AutotrackingTransport,
        Caption_RegistratorStateDescriptionOn,
        Caption_RegistratorStateDescriptionOff,
        Caption_RegistratorPeriod,
        Caption_RegistratorNotSupported,

        Caption_AutopollEnabled,
        Caption_AutopollDisabled,

        Caption_ExistsOnSelectedMap,
        Caption_DoesNotExistOnSelectedMap,

        /// <summary>
        /// Sixteen alarm captions, 145 to 160, mostly in No/Has pairs. Caption_GpsReceiverFail
        /// (154) sits between the GpsReceiverAlarms pair and the InputsAlarmsAndAlarmCalls pair
        /// without a partner of its own.
        /// </summary>
        Caption_NoTestVoiceCallFailAlarms,
        Caption_CaseOpenSensorNotSupported,
        Caption_NoCaseOpenAlarms,
        Caption_NoExternalPowerAlarms,
        Caption_ExternalPowerAlarms,
        Caption_NoBatteryAlarms,
        Caption_BatteryAlarms,
        Caption_NoGpsReceiverAlarms,
        Caption_GpsReceiverAlarms,
        Caption_GpsReceiverFail,
        Caption_NoInputsAlarmsAndAlarmCalls,
        Caption_InputsAlarmsAndAlarmCalls,
        Caption_NoPartitionAlarms,
        Caption_PartitionAlarms,
        Caption_NoInputAlarms,
        Caption_InputAlarms,

        Caption_GeoData,
        Caption_Address,
        Caption_ArmState,
        Caption_Balans,
        Caption_Alarms,
        Caption_NoActiveInputs,
        Caption_HasActiveInputs,
        Caption_Comments,
        Caption_ObjectBlocked,

        MenuCmd_EnableAutopoll,
        MenuCmd_DisableAutopoll,

        MenuCmd_TrackingCommands,

        MenuCmd_ShowOnMap,

        Caption_CloseTcpConnection,

        MenuCmd_ShowResponsibles,

        Caption_CopyImeiForLicense,

        Caption_AlarmCall,

        Caption_ExternalPowerOff,
        Caption_ExternalPowerOn,

        Caption_BatteryLow,
        Caption_BatteryLowLevel1,
        Caption_BatteryLowLevel2,

        Caption_CaseOpen,

        Caption_TestMessageReceived,

        Caption_InfoMessageReceived,

        Caption_PlateTemperatureLow,
        Caption_PlateTemperatureHigh,
        Caption_PlateTemperatureNorm,

        Caption_BalansLow,

        CaptionFormat_ProfileActive,

        Caption_TestVoiceCallFail,

        Caption_FirmwareUpdated,

        /// <summary>
        /// The Armed block has 13 members, 193 to 205. The Disarmed block below also has 13, in the
        /// same order, so each Armed member is exactly 13 below its Disarmed counterpart. For
        /// example, Caption_ArmedBySms is 199 and Caption_DisarmedBySms is 212. Adding to only one
        /// block breaks that parallel and renumbers everything after it.
        /// </summary>
        Caption_Armed,
        Caption_ArmedByTouchKey,
        Caption_ArmedByDtmf,
        CaptionFormat_ArmedByDtmfFromNumber,
        Caption_ArmedByDtmfOrConsoleCsd,
        CaptionFormat_ArmedByDtmfOrConsoleCsdFromNumber,
        Caption_ArmedBySms,
        Caption_ArmedByButton,
        Caption_ArmedByConsoleCsd,
        Caption_ArmedByDeviceScheduler,
        Caption_ArmedByConnectionLessUserCall,
        CaptionFormat_ArmedByConnectionLessUserCallFromNumber,
        Caption_ArmedByConfigurator,

        Caption_Disarmed,
        Caption_DisarmedByTouchKey,
        Caption_DisarmedByDtmf,
        CaptionFormat_DisarmedByDtmfFromNumber,
        Caption_DisarmedByDtmfOrConsoleCsd,
        CaptionFormat_DisarmedByDtmfOrConsoleCsdFromNumber,
        Caption_DisarmedBySms,
        Caption_DisarmedByButton,
        Caption_DisarmedByConsoleCsd,
        Caption_DisarmedByDeviceScheduler,
        Caption_DisarmedByConnectionLessUserCall,
        CaptionFormat_DisarmedByConnectionLessUserCallFromNumber,
        Caption_DisarmedByConfigurator,

        /// <summary>
        /// Value 219, standing alone between the Disarmed block ending at 218 and the three
        /// state-format members at 220 to 222.
        /// </summary>
        Caption_InputLockedDuringArmSession,

        CaptionFormat_InputsState,
        CaptionFormat_OutputsState,
        CaptionFormat_UnitState,

        Caption_ExternalPowerStateOn,
        Caption_ExternalPowerStateOff,
        CaptionFormat_ExternalPowerVoltage,
        CaptionFormat_BatteryCharge,

        Caption_CaseOpened,
        Caption_CaseClosed,

        CaptionFormat_PlateTemperature,

        Caption_BalansNotDefined,
        CaptionFormat_Balans,

        /// <summary>
        /// Eight command-lifecycle members, 232 through 239. CaptionFormat_RemoteCommandAction
        /// comes first, followed by Running, Queued, QueuedAgain, Completed, Cancelled, Dequeued
        /// and Failed in that order.
        /// </summary>
        CaptionFormat_RemoteCommandAction,
        Caption_RemoteCommand_Running,
        Caption_RemoteCommand_Queued,
        Caption_RemoteCommand_QueuedAgain,
        Caption_RemoteCommand_Completed,
        Caption_RemoteCommand_Cancelled,
        Caption_RemoteCommand_Dequeued,
        Caption_RemoteCommand_Failed,

        /// <summary>
        /// Seventeen members from 240 to 256 covering calls, SMS, parsing and licensing. The
        /// "WithMode" and "WithImei" members are distinct values from the similarly named members
        /// without those suffixes.
        /// </summary>
        Caption_PointsRecieved,
        CaptionFormat_CallFromUnknownNumberWithMode,
        CaptionFormat_CallFromBlockedUnitWithMode,
        CaptionFormat_IncompatibleIncomingCallMode,
        CaptionFormat_IncomingCallNotAccepted,
        Caption_IncomingCsdCallsDisabledOnModem,
        Caption_PduDecompressError,
        CaptionFormat_SmsFromUnknownNumber,
        CaptionFormat_SmsFromBlockedUnit,
        CaptionFormat_CallFromUnknownUnitWithImei,
        Caption_CallFromBlockedUnit,
        CaptionFormat_InvalidLicenseWithImei,
        Caption_ParseError,
        CaptionFormat_UnrecognizedSms,
        Caption_UnrecognizedPacket,
        Caption_UnrecognizedMessage,
        Caption_InvalidLicense,

        Caption_ServerStartup,
        Caption_ServerShutdown,
        LogFmt_Login,
        LogFmt_AutoLogin,

        Caption_DataModelUpdated,
        CaptionFormat_ModemFailure,
        LogMsgFmt_ModbusNetFailure,
        Msg_ConnectionEstablished,
        MsgFmt_Reason,
        LogMsgFmt_UserAcceptedAlarm,
        LogMsgFmt_UserResetAlarm,
        LogMsgFmt_TimerResetAlarm,
        Msg_HandshakeFailed,
        Msg_ConnectionClosed,

        Caption_ConnectionRequested,
        Caption_ConnectionRequestRejected,
        LogFmt_Duration,

        /// <summary>
        /// Fourteen Modbus phrase members, 274 to 287, in three name families: DisconnectReason,
        /// WriteReadRC and ErrorReason. Similar words appear in the Caption_DisconnectReason_ and
        /// Caption_TaskFailedReason_ members further down, which are unrelated values.
        /// </summary>
        Phrase_ModbusDisconnectReason_TaskDemand,
        Phrase_ModbusDisconnectReason_TaskError,
        Phrase_ModbusWriteReadRC_ModbusNetError,
        Phrase_ModbusWriteReadRC_WriteReadError,
        Phrase_ModbusWriteReadRC_TimeoutExpired,
        Phrase_ModbusWriteReadRC_InvalidData,
        Phrase_ModbusWriteReadRC_UnpackDataError,
        Phrase_ModbusErrorReason_InvalidResponse,
        Phrase_ModbusErrorReason_AuthorizationError,
        Phrase_ModbusErrorReason_UnhandledException,
        Phrase_ModbusErrorReason_MessagesLimitExceeded,
        Phrase_ModbusErrorReason_ParseMessageError,
        Phrase_ModbusErrorReason_IncompatibleDevice,
        Phrase_ModbusErrorReason_DataVerificationFailed,

        /// <summary>
        /// Thirteen backup, purge and vacuum members, 288 to 300. Log_ and LogFmt_ members
        /// interleave within each operation.
        /// </summary>
        Log_DatabaseBackupStartedByUser,
        Log_DatabaseBackupStartedByTimer,
        Log_DatabaseBackupStopped,
        LogFmt_DatabaseBackupSuccess,
        LogFmt_DatabaseBackupFailed,
        Log_DatabasePurgeStartedByUser,
        Log_DatabasePurgeStartedByTimer,
        Log_DatabasePurgeStopped,
        Log_DatabasePurgeSuccess,
        LogFmt_DatabasePurgeFailed,
        LogFmt_RecordsDeleted,
        LogFmt_DatabaseVacuumed,
        LogFmt_DatabaseVacuumScheduled,

        Phrase_ResponsibleNotFoundInDb,
        Phrase_ResponsibleMobileInvalid,

        Phrase_ModemFailedReason_CsdConnectFailed,
        Phrase_ModemFailedReason_CsdExchangeFailed,
        Phrase_ModemFailedReason_SmsSendFailed,

        Caption_IncomingConnection,

        Caption_OutgoingConnection,

        Caption_Title_InputsEventsAndAlarmCalls,
        Caption_Contents_InputsEventsAndAlarmCalls,

        Caption_Title_ExternalPowerEvents,
        Caption_Contents_ExternalPowerEvents,

        Caption_Title_BatteryAlarms,
        Caption_Contents_BatteryAlarms,

        Caption_Title_UnitState,
        Caption_Contents_UnitState,

        Caption_Title_TestVoiceCallAlarms,

        Caption_Title_GeoReceiverAlarms,

        Caption_Title_CaseOpenAlarms,

        Caption_Title_Internal,

        Caption_Title_ArmDisarm,

        /// <summary>
        /// Value 321. The member on the unnumbered line after the Filter comment takes 322, so
        /// Fmt_LogHeader below is 323. Deleting the grouping comment would change nothing; deleting
        /// the member would shift everything after it.
        /// </summary>
        Caption_Title_Points,

        // Filter

        Caption_FilterPrefix,
        Fmt_LogHeader,

        Caption_LogUnitFilter_ByAllUnits,
        Fmt_LogUnitFilter_ByUnit,

        Msg_LogBck_InsufficientMemory,
        Msg_LogBck_NoData,

        Msg_InvalidKey,
        Msg_LicenseExpired,

        Msg_DemoReasonNoLicense,
        Msg_DemoReasonLicenseExpired,
        Msg_DemoReasonUnitsLimitExceeded,

        /// <summary>
        /// Sixteen licence-description members, 333 to 348. Type, limit, date and count captions
        /// are interleaved with the two licence-type values MovingAndStationary and Stationary.
        /// </summary>
        Caption_LicenseExpirationStatusBarFormat,
        Caption_RunningInDemoMode,
        Caption_DemoMode,
        Caption_LicenseDescriptionNumber,
        Caption_LicenseDescriptionCustomer,
        Caption_LicenseDescriptionType,
        Caption_LicenseDescriptionTotalObjectsLimit,
        Caption_LicenseDescriptionVehiclesLimit,
        Caption_LicenseDescriptionIssueDate,
        Caption_LicenseDescriptionExpiryDate,
        Caption_LicenseDescriptionImeiCount,
        Caption_LicenseDescriptionExpired,
        Caption_LicenseDescriptionEmpty,
        Caption_LicenseDescriptionTypeMovingAndStationary,
        Caption_LicenseDescriptionTypeStationary,
        Caption_LicenseDescriptionIntegration,

        Msg_LoginErrorInvalidLogin,
        Msg_LoginErrorInvalidPassword,

        /// <summary>
        /// Alarm sound captions 351 to 356, then failure sounds 357 to 360, then arm and disarm
        /// sounds 361 and 362. These are three blank-line groups with one continuous numbering.
        /// </summary>
        Caption_SoundInputsAlarm,
        Caption_SoundGeoRecieverAlarm,
        Caption_SoundExternalPowerOffAlarm,
        Caption_SoundBatteryLowAlarm,
        Caption_SoundTestVoiceCallFailAlarm,
        Caption_SoundCaseOpenAlarm,

        Caption_SoundModemFail,
        Caption_SoundModbusNetFail,
        Caption_SoundModbusConnectionLost,
        Caption_SoundCommandFail,

        Caption_SoundArm,
        Caption_SoundDisarm,

        /// <summary>
        /// Eight colour captions from 363 to 370, with the plain set (Point, Line, Arrow) and the
        /// Selected set in the same order, so each Selected member is three above its plain
        /// counterpart.
        /// </summary>
        Caption_ColorPoint,
        Caption_ColorLine,
        Caption_ColorArrow,

        Caption_ColorSelectedPoint,
        Caption_ColorSelectedLine,
        Caption_ColorSelectedArrow,

        Caption_ColorMeasurerPoint,
        Caption_ColorMeasurerLine,

        Caption_ColorUnitMarker,
        Caption_ColorSelectedUnitMarker,
        Caption_ColorOutsideUnitMarker,

        Caption_LoginStatusBarFormat,
        Caption_LogShownRecordsCountFormat,

        Caption_CleanupStatusBarFormat,
        CaptionFormat_DatabaseBackupProgress,

        CaptionFmt_TcpServer,
        CaptionFmt_TcpServerUnitsCount,
        CaptionFmt_HttpServer,
        CaptionFmt_UdpNotifier,

        /// <summary>
        /// Eight status phrases and field formats, 382 to 389. Phr_StartFault and Phr_Disabled come
        /// before the IP and Port formats, and the four lifecycle phrases Starting, Started,
        /// Stopping and Stopped follow them.
        /// </summary>
        Phr_StartFault,
        Phr_Disabled,
        CaptionFmt_IP,
        CaptionFmt_Port,
        Phr_Starting,
        Phr_Started,
        Phr_Stopping,
        Phr_Stopped,

        Caption_GuardMdbFilesFilter,
        Caption_GuardTrackerMdbFilesFilter,
        SentenceFormat_ImportDatabaseError,

        Caption_TrcFilesFilter,
        Msg_TrackFileLoadError,
        MsgFmt_TrackFileZeroPoints,
        MsgFmt_TrackFileLoadFail,
        MsgFmt_TrackFileLoadedWithoutUnit,
        MsgFmt_TrackFileLoadedForUnit,
        MsgFmt_TrackFileLoadedByUser,

        Caption_Units_Degrees,
        Caption_Units_DegreesMinutesSeconds,
        Caption_Units_DegreesShort,
        /// <summary>
        /// Value 403. This identifier must be referenced with exactly the characters it is declared
        /// with; a visually identical spelling typed with different letters is a different name and
        /// will not resolve.
        /// </summary>
        Caption_Units_DegreesСelsius,
        Caption_Units_KmPerHour,
        Caption_Units_Km,
        Caption_Units_Meter,
        Caption_Units_VoltShort,
        Caption_Units_PointsShort,
        Caption_Units_Minutes,
        Caption_Units_PercentShort,
        Caption_Units_dBm,

        /// <summary>
        /// Seven capacity members in ascending order of magnitude: B is 412, KB 413, MB 414, GB
        /// 415, TB 416, PB 417 and EB 418. Step k above B is Caption_Capacity_B plus k as long as
        /// this block stays contiguous and ordered.
        /// </summary>
        Caption_Capacity_B,
        Caption_Capacity_KB,
        Caption_Capacity_MB,
        Caption_Capacity_GB,
        Caption_Capacity_TB,
        Caption_Capacity_PB,
        Caption_Capacity_EB,

        Caption_No,

        Caption_UnableToConnectToServer,
        Caption_SameCommandAlreadyAdded,
        CaptionFormat_DefaultPartitionSmsIdentifier,
        CaptionFormat_DefaultPartitionName,

        /// <summary>
        /// Nine validation messages, 424 to 432. Sentence_, Msg_ and MsgFmt_ prefixes mix within
        /// the same group.
        /// </summary>
        Sentence_InvalidSmsPassword,
        Sentence_InvalidImei,
        Sentence_DuplicateImei,
        Sentence_InvalidSmsIdentifier,
        Msg_InvalidPortName,
        Msg_PortNameAlreadyAssigned,
        Msg_ModbusNetAddressEmpty,
        MsgFmt_ModbusNetAddressInvalid,
        Msg_DuplicateModbusNetAddress,

        Caption_On,
        Caption_Off,
        Caption_NotChange,

        Caption_SwitchedOn,
        Caption_SwitchedOff,

        /// <summary>
        /// Twenty-eight members, 438 to 465. After the two questions come Assign, NotAssigned and
        /// Assigned triples for each kind of item. Caption_Squads and Caption_Notifications each
        /// add a fourth, bare member, so those two triples are not evenly spaced with the others.
        /// </summary>
        Question_CommitChanges,
        Question_DiscardChangesAndCloseDataEditor,
        Caption_AssignResponsibles,
        Caption_NotAssignedResponsibles,
        Caption_AssignedResponsibles,
        Caption_AssignDevices,
        Caption_NotAssignedDevices,
        Caption_AssignedDevices,
        Caption_AssignUnits,
        Caption_NotAssignedUnits,
        Caption_AssignedUnits,
        Caption_AssignBuildings,
        Caption_NotAssignedBuildings,
        Caption_AssignedBuildings,
        Caption_AssignDesktops,
        Caption_NotAssignedDesktops,
        Caption_AssignedDesktops,
        Caption_AssignGroups,
        Caption_NotAssignedGroups,
        Caption_AssignedGroups,
        Caption_Squads,
        Caption_AssignSquads,
        Caption_NotAssignedSquads,
        Caption_AssignedSquads,
        Caption_Notifications,
        Caption_AssignNotifications,
        Caption_NotAssignedNotifications,
        Caption_AssignedNotifications,

        CaptionFormat_AlarmOnUnit,

        Caption_DisconnectReason_Forced,
        Caption_DisconnectReason_TaskDemand,
        Caption_DisconnectReason_KeepAliveTimeoutExpired,
        Caption_DisconnectReason_UnhandledException,

        /// <summary>
        /// Sixteen task-failure reasons, 471 to 486. They are separate values from the
        /// Phrase_ModbusErrorReason_ members at 274 to 287, even where the trailing word matches,
        /// for example ParseMessageError.
        /// </summary>
        Caption_TaskFailedReason_UnexpectedMessage,
        Caption_TaskFailedReason_ParseMessageError,
        Caption_TaskFailedReason_IncompatibleDevice,
        Caption_TaskFailedReason_DeviceReturnError,
        Caption_TaskFailedReason_ParseDataError,
        Caption_TaskFailedReason_DisconnectForced,
        Caption_TaskFailedReason_ReceiveInvalidData,
        Caption_TaskFailedReason_ReceiveDataFaulted,
        Caption_TaskFailedReason_WaitingDataTimeoutExpired,
        Caption_TaskFailedReason_RemoteSocketClosed,
        Caption_TaskFailedReason_UnpackDataError,
        Caption_TaskFailedReason_TransmitDataFaulted,
        Caption_TaskFailedReason_DataVerificationFailed,
        Caption_TaskFailedReason_RegistratorError,
        Caption_TaskFailedReason_NoEventsEndMarkReceived,
        Caption_TaskFailedReason_UnhandledException,

        /// <summary>
        /// Fifty-seven consecutive members, 487 to 543, with no blank-line breaks. Voice modes, CSD
        /// protocols, device types, transports, time units, call modes, receiver and data statuses,
        /// input modes, modem and network states, stop reasons, filters and point fields all run
        /// together, so inserting into any sub-list renumbers the ones after it.
        /// </summary>
        Caption_ModemVoiceMode_None,
        Caption_ModemVoiceMode_Arm,
        Caption_ModemVoiceMode_Disarm,
        Caption_ModemVoiceMode_Alarm,
        Caption_ModemVoiceMode_Test,
        Caption_CsdProtocol_V110,
        Caption_CsdProtocol_V32,
        Caption_DeviceType_CCU6225,
        Caption_DeviceType_CCU825,
        Caption_DeviceType_CCU422,
        Caption_DeviceType_CCU706,
        Caption_Transport_SMS,
        Caption_Transport_CSD,
        Caption_Transport_VoiceCall,
        Caption_Transport_TCP,
        Caption_Transport_Modbus,
        Caption_TimeUnits_Hour,
        Caption_TimeUnits_Min,
        Caption_TimeUnits_Sec,
        Caption_CallMode_Data,
        Caption_CallMode_Fax,
        Caption_CallMode_Unknown,
        Caption_CallMode_Voice,
        Caption_GeoReceiverStatus_Lost,
        Caption_GeoReceiverStatus_Off,
        Caption_GeoReceiverStatus_No,
        Caption_GeoReceiverStatus_On,
        Caption_GeoDataStatus_LastValid,
        Caption_GeoDataStatus_No,
        Caption_GeoDataStatus_Valid,
        Caption_InputEventMode_Alarm,
        Caption_InputEventMode_Info,
        Caption_ModemFsmState_Fail,
        Caption_ModemFsmState_Init,
        Caption_ModemFsmState_Offline,
        Caption_ModemFsmState_Online,
        Caption_NetState_Denied,
        Caption_NetState_NotRegisteredNotSearching,
        Caption_NetState_NotRegisteredSearching,
        Caption_NetState_RegisteredHome,
        Caption_NetState_RegisteredRoaming,
        Caption_NetState_Unknown,
        Caption_ServiceStopReason_Completed,
        Caption_ServiceStopReason_Disable,
        Caption_ServiceStopReason_Cancel,
        Caption_ServiceStopReason_Error,
        Caption_FilterAll,
        Caption_FilterLastN,
        Caption_FilterFrom,
        Caption_FilterTo,
        Caption_Time,
        Caption_Latitude,
        Caption_Longitude,
        Caption_Direction,
        Caption_Speed,
        Caption_Altitude,
        Caption_Distance,

        /// <summary>
        /// SuperTip_ members at 544 and 545 begin another prefix family. Members with this prefix
        /// appear nowhere else in the enum.
        /// </summary>
        SuperTip_Contents_Measurer,
        SuperTip_Contents_FastDrawing,

        Caption_ZoomLevel_Country,
        Caption_ZoomLevel_City,
        Caption_ZoomLevel_Street,
        Caption_ZoomLevel_Building,

        Msg_AppLoading,
        Msg_DBConverting,
        Msg_DBVacuuming,
        Msg_ChangesSaving,

        Caption_Add,

        Phrase_ErrorCode,
        PhraseFmt_ErrorText,

        Caption_DeviceErrorCode_PasswordMismatch,

        MsgFmt_CantRunSecondApplicationInstance,
        MsgFmt_CrashReportSendFailed,
        Msg_NoDefaultCompatibleBrowser,

        Caption_Copyright,
        Caption_PoweredBy,
        Caption_OK,
        Caption_Msg,
        Caption_ErrorMsg,
        Caption_Apply,
        Caption_Cancel,

        Caption_OpenLicenseFile,
        Caption_SelectLicenseFile,
        Msg_LicenseFilesNotFound,

        Caption_Object,
        Caption_Responsible,

        Caption_NotSet,

        Caption_ElapsedTime,

        /// <summary>
        /// Nine device-identity captions, 575 to 583. They mirror, in the same order, the first
        /// eight mismatch captions at 54 to 61, followed by Caption_Imei, which has no mismatch
        /// counterpart.
        /// </summary>
        Caption_DeviceType,
        Caption_DeviceModification,
        Caption_HardwareVersion,
        Caption_FirmwareVersion,
        Caption_BootLoaderVersion,
        Caption_FirmwareBuildDate,
        Caption_LanguageCode,
        Caption_SerialNumber,
        Caption_Imei,

        Caption_StatusConnectionLAN,
        Caption_StatusConnectionRS485,

        Caption_ParamFire,
        Caption_ParamNoVoltage,
        Caption_ParamCoDetected,
        Caption_ParamCh4Detected,
        Caption_ParamEquipmentFailure,
        Caption_ParamGasValveClosed,
        Caption_ParamUnauthorizedEntry,

        Caption_SettingModem,
        Caption_SettingModbusRTU,
        Caption_SettingTCP,

        /// <summary>
        /// Twelve CaptionPi_ members, 596 to 607: ten modem statuses followed by two menu entries.
        /// They are distinct from the ModemFsmState and NetState members in the 487 to 543 block.
        /// </summary>
        CaptionPi_ModemNoData,
        CaptionPi_ModemFail,
        CaptionPi_ModemInit,
        CaptionPi_ModemDenied,
        CaptionPi_ModemNoSearch,
        CaptionPi_ModemSearching,
        CaptionPi_ModemRoaming,
        CaptionPi_ModemOk,
        CaptionPi_ModemUnknown,
        CaptionPi_ModemNoSignal,
        CaptionPi_MenuStopSound,
        CaptionPi_MenuResetAlarms,

        FileFilterDescription_AllFiles,
        FileFilterDescription_AllSupportedFiles,
        Msg_UnsupportedFormatException,

        Msg_QuitProgramQuestion,
        Msg_RestartApplicationToApplyLanguageSettings,

        Msg_CompactRepairDatabaseQuestion,
        Msg_CompactRepairDatabaseAfterPurgeQuestion,
        Msg_CompactRepairDatabaseCompleted,
        Msg_UnableToCompactRepairDatabase,

        Caption_AlarmNone,

        /// <summary>
        /// Eleven validation messages, 618 to 628. MsgFmt_DuplicateMobile (625) is the only Fmt
        /// member in the run.
        /// </summary>
        Msg_InvalidBuildingName,
        Msg_InvalidCarName,
        Msg_InvalidSquadName,
        Msg_InvalidDesktopName,
        Msg_InvalidGroupName,
        Msg_PasswordsDontMatch,
        Msg_InvalidMobile,
        MsgFmt_DuplicateMobile,
        Msg_DuplicateUnitNumber,
        Msg_InvalidModemProtocol,
        Msg_InvalidFirmware,

        Caption_NullInput,
        Caption_None,

        Caption_FilterTypeAll,
        Caption_FilterTypeLastN,
        Caption_FilterTimeInterval,

        /// <summary>
        /// Ten menu and reset members, 634 to 643. The reset entries mix MenuCmd_ and Caption_
        /// prefixes even though they form one list.
        /// </summary>
        MenuCmd_RemoveFromMap,
        MenuCmd_EditObject,
        MenuCmd_LoadTrack,
        MenuCmd_ResetAllAlarms,
        Caption_ResetExternalPowerAlarms,
        Caption_ResetBatteryAlarms,
        Caption_ResetInputsAlarmsAndAlarmCalls,
        MenuCmd_ResetGpsReceiverAlarms,
        MenuCmd_ResetTestVoiceCallFailAlarms,
        MenuCmd_ResetCaseOpenAlarms,

        Caption_Copy,
        Caption_CopyImei,

        Caption_ObjectsLink,
        Caption_LinkedObjects,

        Caption_AddressCityPrefix,
        Caption_AddressStreetPrefix,

        Caption_Partitions,

        // values

        Caption_NotDefined,
        /// <summary>
        /// Value 652, because the unnumbered member after the values comment is 651 and follows
        /// Caption_Partitions at 650. Caption_NoData is 653.
        /// </summary>
        Caption_Empty,
        Caption_NoData,

        Caption_InvalidData,
        Caption_DataValid,

        Caption_NotSupported,
        Caption_Hidden,

        /// <summary>
        /// The final block has 87 unprefixed or loosely prefixed members, 658 to 744. Arm (658) and
        /// Disarm (659) are separate values from Caption_Armed (193), Caption_Disarmed (206),
        /// Command_Value_Arm and Command_Value_Disarm. The MainPageEvent members pair off in the
        /// same order for Arm (668 to 680) and Disarm (681 to 693).
        /// </summary>
        Arm,
        Disarm,
        GpsTrackLoadedFromFile,
        Log_Track,
        GsmUnknownPackage,
        SmsUnknownPackage,
        TcpUnknownPackage,
        UnitErrorResponce,
        ModemSmsIsNull,
        NotificationUnitHeader,
        NotificationResponsibleHeader,
        MainPageEventArm,
        MainPageEventArmAutoForce,
        MainPageEventArmDoor,
        MainPageEventArmInactive,
        MainPageEventArmMenu,
        MainPageEventArmPhone,
        MainPageEventArmPhoneNum,
        MainPageEventArmRemote,
        MainPageEventArmRemoteNum,
        MainPageEventArmResp,
        MainPageEventArmSoft,
        MainPageEventArmSoftNum,
        MainPageEventArmTimer,
        MainPageEventDisarm,
        MainPageEventDisarmAutoForce,
        MainPageEventDisarmDoor,
        MainPageEventDisarmInactive,
        MainPageEventDisarmMenu,
        MainPageEventDisarmPhone,
        MainPageEventDisarmPhoneNum,
        MainPageEventDisarmRemote,
        MainPageEventDisarmRemoteNum,
        MainPageEventDisarmResp,
        MainPageEventDisarmSoft,
        MainPageEventDisarmSoftNum,
        MainPageEventDisarmTimer,
        TcpChannelStarted,
        TR_NoMobileSelected,
        CONNECTION_PROBLEM,
        CONNECTION_PROBLEM_REPEAT,
        TaskErrorCode,
        TaskErrorText,
        MsgTasks_ReturnError,
        MsgTasks_ReturnError_InvalidPassword,
        ALARM_UnitCaption,
        Command_Value_Arm,
        Command_Value_Disarm,
        CommonRequestRealState,
        CreateDataOnServer,
        DeviceInvalidLicenseMessageFormat,
        DialogState_UnitGridCell_Arm_Off,
        DialogState_UnitGridCell_Arm_On,
        FU_FileIsNotValid,
        GRID_Clear,
        GRID_OutOfMem,
        GridViewExplorer_ConfigurationFileFilter,
        GridViewExplorer_UnitInputTooltiip,
        GridViewExplorer_UnitOutputTooltiip,
        InvalidValue,
        LoadDataFromServer,
        MainForm_TcpServerState_Missing,
        /// <summary>
        /// NA, NotAvailable, NotAvailableValue and NotConfigured are four separate values, 719 to
        /// 722, alongside similar members elsewhere such as Caption_NotSet and Caption_NotDefined.
        /// Equality checks must name the exact member.
        /// </summary>
        NA,
        NotAvailable,
        NotAvailableValue,
        NotConfigured,
        ObjectExplorerGridViewCaseOpenAlarmActive,
        ObjectExplorerGridViewInputAlarm,
        ObjectExplorerGridViewIputNoAlarm,
        ObjectExplorerGridViewTestVoiceCallAlarmActive,
        OkValue,
        StartServer,
        Status_ArmedMode,
        Status_DisarmedMode,
        Status_Invalid,
        TestVoiceCallRemoteCommandMessage,
        ToolTip_UnitLocationNotSupported,
        UnkownValue,
        UpdateConfigurationCannotOpenFileErrorFormat,
        UpdateFirmwareBuilderFileOpenFailedMessageFormat,
        UpdateFirmwareBuilderFileParseFailedMessage,
        ValueNotSpecified,
        ValueUnknown,
        VerificationErrorValue,
        Caption_Delete,
        Caption_Password,
        /// <summary>
        /// Value 744, the highest. Appending new members after this one is the only edit that keeps
        /// every existing value unchanged. A duplicate name anywhere in the enum is rejected by the
        /// compiler, and the trailing comma lets the next member be added without touching this
        /// line.
        /// </summary>
        Caption_PasswordConfirmation,
    }
}
