namespace RalleLor.GuardTracker.Common.Localization {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class LocalizationRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LocalizationRes() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("RalleLor.GuardTracker.Common.Localization.LocalizationRes", typeof(LocalizationRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string GTStringId_Caption_Add {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Add", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Address {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Address", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_AddressCityPrefix {
            get {
                return ResourceManager.GetString("GTStringId.Caption_AddressCityPrefix", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_AddressStreetPrefix {
            get {
                return ResourceManager.GetString("GTStringId.Caption_AddressStreetPrefix", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_AlarmCall {
            get {
                return ResourceManager.GetString("GTStringId.Caption_AlarmCall", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_AlarmNone {
            get {
                return ResourceManager.GetString("GTStringId.Caption_AlarmNone", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Alarms {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Alarms", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Altitude {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Altitude", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Apply {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Apply", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Armed {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Armed", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ArmedByButton {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ArmedByButton", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ArmedByConfigurator {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ArmedByConfigurator", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ArmedByConnectionLessUserCall {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ArmedByConnectionLessUserCall", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ArmedByConsoleCsd {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ArmedByConsoleCsd", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ArmedByDeviceScheduler {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ArmedByDeviceScheduler", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ArmedByDtmf {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ArmedByDtmf", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ArmedByDtmfOrConsoleCsd {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ArmedByDtmfOrConsoleCsd", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ArmedBySms {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ArmedBySms", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ArmedByTouchKey {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ArmedByTouchKey", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ArmedStateDescription {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ArmedStateDescription", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ArmState {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ArmState", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_AssignBuildings {
            get {
                return ResourceManager.GetString("GTStringId.Caption_AssignBuildings", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_AssignDesktops {
            get {
                return ResourceManager.GetString("GTStringId.Caption_AssignDesktops", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_AssignDevices {
            get {
                return ResourceManager.GetString("GTStringId.Caption_AssignDevices", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_AssignedBuildings {
            get {
                return ResourceManager.GetString("GTStringId.Caption_AssignedBuildings", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_AssignedDesktops {
            get {
                return ResourceManager.GetString("GTStringId.Caption_AssignedDesktops", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_AssignedDevices {
            get {
                return ResourceManager.GetString("GTStringId.Caption_AssignedDevices", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_AssignedGroups {
            get {
                return ResourceManager.GetString("GTStringId.Caption_AssignedGroups", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_AssignedNotifications {
            get {
                return ResourceManager.GetString("GTStringId.Caption_AssignedNotifications", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_AssignedResponsibles {
            get {
                return ResourceManager.GetString("GTStringId.Caption_AssignedResponsibles", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_AssignedSquads {
            get {
                return ResourceManager.GetString("GTStringId.Caption_AssignedSquads", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_AssignedUnits {
            get {
                return ResourceManager.GetString("GTStringId.Caption_AssignedUnits", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_AssignGroups {
            get {
                return ResourceManager.GetString("GTStringId.Caption_AssignGroups", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_AssignNotifications {
            get {
                return ResourceManager.GetString("GTStringId.Caption_AssignNotifications", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_AssignResponsibles {
            get {
                return ResourceManager.GetString("GTStringId.Caption_AssignResponsibles", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_AssignSquads {
            get {
                return ResourceManager.GetString("GTStringId.Caption_AssignSquads", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_AssignUnits {
            get {
                return ResourceManager.GetString("GTStringId.Caption_AssignUnits", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_AutopollDisabled {
            get {
                return ResourceManager.GetString("GTStringId.Caption_AutopollDisabled", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_AutopollEnabled {
            get {
                return ResourceManager.GetString("GTStringId.Caption_AutopollEnabled", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_AutotrackingNotSupported {
            get {
                return ResourceManager.GetString("GTStringId.Caption_AutotrackingNotSupported", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_AutotrackingOffStateDescription {
            get {
                return ResourceManager.GetString("GTStringId.Caption_AutotrackingOffStateDescription", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_AutotrackingOnStateDescription {
            get {
                return ResourceManager.GetString("GTStringId.Caption_AutotrackingOnStateDescription", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_AutotrackingPeriod {
            get {
                return ResourceManager.GetString("GTStringId.Caption_AutotrackingPeriod", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_AutotrackingTransport {
            get {
                return ResourceManager.GetString("GTStringId.Caption_AutotrackingTransport", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Balans {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Balans", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_BalansLow {
            get {
                return ResourceManager.GetString("GTStringId.Caption_BalansLow", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_BalansNotDefined {
            get {
                return ResourceManager.GetString("GTStringId.Caption_BalansNotDefined", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_BatteryAlarms {
            get {
                return ResourceManager.GetString("GTStringId.Caption_BatteryAlarms", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_BatteryLow {
            get {
                return ResourceManager.GetString("GTStringId.Caption_BatteryLow", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_BatteryLowLevel1 {
            get {
                return ResourceManager.GetString("GTStringId.Caption_BatteryLowLevel1", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_BatteryLowLevel2 {
            get {
                return ResourceManager.GetString("GTStringId.Caption_BatteryLowLevel2", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_BootLoaderVersion {
            get {
                return ResourceManager.GetString("GTStringId.Caption_BootLoaderVersion", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_BootLoaderVersionMismatch {
            get {
                return ResourceManager.GetString("GTStringId.Caption_BootLoaderVersionMismatch", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_CallFromBlockedUnit {
            get {
                return ResourceManager.GetString("GTStringId.Caption_CallFromBlockedUnit", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_CallMode_Data {
            get {
                return ResourceManager.GetString("GTStringId.Caption_CallMode_Data", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_CallMode_Fax {
            get {
                return ResourceManager.GetString("GTStringId.Caption_CallMode_Fax", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_CallMode_Unknown {
            get {
                return ResourceManager.GetString("GTStringId.Caption_CallMode_Unknown", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_CallMode_Voice {
            get {
                return ResourceManager.GetString("GTStringId.Caption_CallMode_Voice", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Cancel {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Cancel", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Capacity_B {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Capacity_B", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Capacity_EB {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Capacity_EB", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Capacity_GB {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Capacity_GB", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Capacity_KB {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Capacity_KB", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Capacity_MB {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Capacity_MB", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Capacity_PB {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Capacity_PB", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Capacity_TB {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Capacity_TB", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_CaseClosed {
            get {
                return ResourceManager.GetString("GTStringId.Caption_CaseClosed", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_CaseOpen {
            get {
                return ResourceManager.GetString("GTStringId.Caption_CaseOpen", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_CaseOpened {
            get {
                return ResourceManager.GetString("GTStringId.Caption_CaseOpened", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_CaseOpenSensorNotSupported {
            get {
                return ResourceManager.GetString("GTStringId.Caption_CaseOpenSensorNotSupported", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_CleanupStatusBarFormat {
            get {
                return ResourceManager.GetString("GTStringId.Caption_CleanupStatusBarFormat", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_CloseTcpConnection {
            get {
                return ResourceManager.GetString("GTStringId.Caption_CloseTcpConnection", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ColorArrow {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ColorArrow", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ColorLine {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ColorLine", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ColorMeasurerLine {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ColorMeasurerLine", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ColorMeasurerPoint {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ColorMeasurerPoint", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ColorOutsideUnitMarker {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ColorOutsideUnitMarker", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ColorPoint {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ColorPoint", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ColorSelectedArrow {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ColorSelectedArrow", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ColorSelectedLine {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ColorSelectedLine", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ColorSelectedPoint {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ColorSelectedPoint", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ColorSelectedUnitMarker {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ColorSelectedUnitMarker", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ColorUnitMarker {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ColorUnitMarker", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Comments {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Comments", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ConfigurationFilesFilter {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ConfigurationFilesFilter", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ConfigurationVersionMismatch {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ConfigurationVersionMismatch", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ConnectionNotSupported {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ConnectionNotSupported", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ConnectionRequested {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ConnectionRequested", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ConnectionRequestRejected {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ConnectionRequestRejected", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Contents_BatteryAlarms {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Contents_BatteryAlarms", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Contents_ExternalPowerEvents {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Contents_ExternalPowerEvents", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Contents_InputsEventsAndAlarmCalls {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Contents_InputsEventsAndAlarmCalls", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Contents_UnitState {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Contents_UnitState", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Copy {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Copy", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_CopyImei {
            get {
                return ResourceManager.GetString("GTStringId.Caption_CopyImei", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_CopyImeiForLicense {
            get {
                return ResourceManager.GetString("GTStringId.Caption_CopyImeiForLicense", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Copyright {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Copyright", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_CountryCodeMismatch {
            get {
                return ResourceManager.GetString("GTStringId.Caption_CountryCodeMismatch", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_CsdModeDisabled {
            get {
                return ResourceManager.GetString("GTStringId.Caption_CsdModeDisabled", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_CsdModeIncoming {
            get {
                return ResourceManager.GetString("GTStringId.Caption_CsdModeIncoming", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_CsdModeOutgoing {
            get {
                return ResourceManager.GetString("GTStringId.Caption_CsdModeOutgoing", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_CsdProtocol_V110 {
            get {
                return ResourceManager.GetString("GTStringId.Caption_CsdProtocol_V110", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_CsdProtocol_V32 {
            get {
                return ResourceManager.GetString("GTStringId.Caption_CsdProtocol_V32", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_DataModelUpdated {
            get {
                return ResourceManager.GetString("GTStringId.Caption_DataModelUpdated", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_DataValid {
            get {
                return ResourceManager.GetString("GTStringId.Caption_DataValid", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_DemoMode {
            get {
                return ResourceManager.GetString("GTStringId.Caption_DemoMode", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_DeviceErrorCode_PasswordMismatch {
            get {
                return ResourceManager.GetString("GTStringId.Caption_DeviceErrorCode_PasswordMismatch", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_DeviceModification {
            get {
                return ResourceManager.GetString("GTStringId.Caption_DeviceModification", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_DeviceModificationMismatch {
            get {
                return ResourceManager.GetString("GTStringId.Caption_DeviceModificationMismatch", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_DeviceType {
            get {
                return ResourceManager.GetString("GTStringId.Caption_DeviceType", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_DeviceType_CCU422 {
            get {
                return ResourceManager.GetString("GTStringId.Caption_DeviceType_CCU422", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_DeviceType_CCU6225 {
            get {
                return ResourceManager.GetString("GTStringId.Caption_DeviceType_CCU6225", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_DeviceType_CCU706 {
            get {
                return ResourceManager.GetString("GTStringId.Caption_DeviceType_CCU706", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_DeviceType_CCU825 {
            get {
                return ResourceManager.GetString("GTStringId.Caption_DeviceType_CCU825", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_DeviceTypeMismatch {
            get {
                return ResourceManager.GetString("GTStringId.Caption_DeviceTypeMismatch", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Direction {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Direction", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Disarmed {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Disarmed", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_DisarmedByButton {
            get {
                return ResourceManager.GetString("GTStringId.Caption_DisarmedByButton", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_DisarmedByConfigurator {
            get {
                return ResourceManager.GetString("GTStringId.Caption_DisarmedByConfigurator", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_DisarmedByConnectionLessUserCall {
            get {
                return ResourceManager.GetString("GTStringId.Caption_DisarmedByConnectionLessUserCall", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_DisarmedByConsoleCsd {
            get {
                return ResourceManager.GetString("GTStringId.Caption_DisarmedByConsoleCsd", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_DisarmedByDeviceScheduler {
            get {
                return ResourceManager.GetString("GTStringId.Caption_DisarmedByDeviceScheduler", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_DisarmedByDtmf {
            get {
                return ResourceManager.GetString("GTStringId.Caption_DisarmedByDtmf", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_DisarmedByDtmfOrConsoleCsd {
            get {
                return ResourceManager.GetString("GTStringId.Caption_DisarmedByDtmfOrConsoleCsd", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_DisarmedBySms {
            get {
                return ResourceManager.GetString("GTStringId.Caption_DisarmedBySms", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_DisarmedByTouchKey {
            get {
                return ResourceManager.GetString("GTStringId.Caption_DisarmedByTouchKey", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_DisarmedStateDescription {
            get {
                return ResourceManager.GetString("GTStringId.Caption_DisarmedStateDescription", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_DisconnectReason_Forced {
            get {
                return ResourceManager.GetString("GTStringId.Caption_DisconnectReason_Forced", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_DisconnectReason_KeepAliveTimeoutExpired {
            get {
                return ResourceManager.GetString("GTStringId.Caption_DisconnectReason_KeepAliveTimeoutExpired", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_DisconnectReason_TaskDemand {
            get {
                return ResourceManager.GetString("GTStringId.Caption_DisconnectReason_TaskDemand", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_DisconnectReason_UnhandledException {
            get {
                return ResourceManager.GetString("GTStringId.Caption_DisconnectReason_UnhandledException", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Distance {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Distance", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_DoesNotExistOnSelectedMap {
            get {
                return ResourceManager.GetString("GTStringId.Caption_DoesNotExistOnSelectedMap", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ElapsedTime {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ElapsedTime", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Empty {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Empty", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ErrorMsg {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ErrorMsg", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ExistsOnSelectedMap {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ExistsOnSelectedMap", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ExternalPowerAlarms {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ExternalPowerAlarms", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ExternalPowerOff {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ExternalPowerOff", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ExternalPowerOn {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ExternalPowerOn", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ExternalPowerStateOff {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ExternalPowerStateOff", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ExternalPowerStateOn {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ExternalPowerStateOn", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_FailedCommands {
            get {
                return ResourceManager.GetString("GTStringId.Caption_FailedCommands", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_FileOpenError {
            get {
                return ResourceManager.GetString("GTStringId.Caption_FileOpenError", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_FilterAll {
            get {
                return ResourceManager.GetString("GTStringId.Caption_FilterAll", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_FilterFrom {
            get {
                return ResourceManager.GetString("GTStringId.Caption_FilterFrom", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_FilterLastN {
            get {
                return ResourceManager.GetString("GTStringId.Caption_FilterLastN", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_FilterPrefix {
            get {
                return ResourceManager.GetString("GTStringId.Caption_FilterPrefix", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_FilterTimeInterval {
            get {
                return ResourceManager.GetString("GTStringId.Caption_FilterTimeInterval", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_FilterTo {
            get {
                return ResourceManager.GetString("GTStringId.Caption_FilterTo", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_FilterTypeAll {
            get {
                return ResourceManager.GetString("GTStringId.Caption_FilterTypeAll", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_FilterTypeLastN {
            get {
                return ResourceManager.GetString("GTStringId.Caption_FilterTypeLastN", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_FirmwareBuildDate {
            get {
                return ResourceManager.GetString("GTStringId.Caption_FirmwareBuildDate", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_FirmwareFilesFilter {
            get {
                return ResourceManager.GetString("GTStringId.Caption_FirmwareFilesFilter", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_FirmwareUpdated {
            get {
                return ResourceManager.GetString("GTStringId.Caption_FirmwareUpdated", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_FirmwareVersion {
            get {
                return ResourceManager.GetString("GTStringId.Caption_FirmwareVersion", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_FirmwareVersionMismatch {
            get {
                return ResourceManager.GetString("GTStringId.Caption_FirmwareVersionMismatch", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_GeoData {
            get {
                return ResourceManager.GetString("GTStringId.Caption_GeoData", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_GeoDataStatus_LastValid {
            get {
                return ResourceManager.GetString("GTStringId.Caption_GeoDataStatus_LastValid", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_GeoDataStatus_No {
            get {
                return ResourceManager.GetString("GTStringId.Caption_GeoDataStatus_No", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_GeoDataStatus_Valid {
            get {
                return ResourceManager.GetString("GTStringId.Caption_GeoDataStatus_Valid", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_GeoReceiverStatus_Lost {
            get {
                return ResourceManager.GetString("GTStringId.Caption_GeoReceiverStatus_Lost", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_GeoReceiverStatus_No {
            get {
                return ResourceManager.GetString("GTStringId.Caption_GeoReceiverStatus_No", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_GeoReceiverStatus_Off {
            get {
                return ResourceManager.GetString("GTStringId.Caption_GeoReceiverStatus_Off", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_GeoReceiverStatus_On {
            get {
                return ResourceManager.GetString("GTStringId.Caption_GeoReceiverStatus_On", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_GpsReceiverAlarms {
            get {
                return ResourceManager.GetString("GTStringId.Caption_GpsReceiverAlarms", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_GpsReceiverFail {
            get {
                return ResourceManager.GetString("GTStringId.Caption_GpsReceiverFail", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_GpsReceiverNotSupported {
            get {
                return ResourceManager.GetString("GTStringId.Caption_GpsReceiverNotSupported", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_GuardMdbFilesFilter {
            get {
                return ResourceManager.GetString("GTStringId.Caption_GuardMdbFilesFilter", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_GuardTrackerMdbFilesFilter {
            get {
                return ResourceManager.GetString("GTStringId.Caption_GuardTrackerMdbFilesFilter", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_HardwareVersion {
            get {
                return ResourceManager.GetString("GTStringId.Caption_HardwareVersion", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_HardwareVersionMismatch {
            get {
                return ResourceManager.GetString("GTStringId.Caption_HardwareVersionMismatch", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_HasActiveInputs {
            get {
                return ResourceManager.GetString("GTStringId.Caption_HasActiveInputs", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Hidden {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Hidden", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Imei {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Imei", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_IncomingConnection {
            get {
                return ResourceManager.GetString("GTStringId.Caption_IncomingConnection", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_IncomingCsdCallsDisabledOnModem {
            get {
                return ResourceManager.GetString("GTStringId.Caption_IncomingCsdCallsDisabledOnModem", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_IncomingCsdConnection {
            get {
                return ResourceManager.GetString("GTStringId.Caption_IncomingCsdConnection", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_IncomingTcpConnection {
            get {
                return ResourceManager.GetString("GTStringId.Caption_IncomingTcpConnection", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_InfoMessageReceived {
            get {
                return ResourceManager.GetString("GTStringId.Caption_InfoMessageReceived", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_InfoSourceDevice {
            get {
                return ResourceManager.GetString("GTStringId.Caption_InfoSourceDevice", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_InfoSourceFileNotOpened {
            get {
                return ResourceManager.GetString("GTStringId.Caption_InfoSourceFileNotOpened", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Input {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Input", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_InputActiveStateDescription {
            get {
                return ResourceManager.GetString("GTStringId.Caption_InputActiveStateDescription", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_InputAlarms {
            get {
                return ResourceManager.GetString("GTStringId.Caption_InputAlarms", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_InputEventMode_Alarm {
            get {
                return ResourceManager.GetString("GTStringId.Caption_InputEventMode_Alarm", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_InputEventMode_Info {
            get {
                return ResourceManager.GetString("GTStringId.Caption_InputEventMode_Info", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_InputLockedDuringArmSession {
            get {
                return ResourceManager.GetString("GTStringId.Caption_InputLockedDuringArmSession", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_InputPassiveStateDescription {
            get {
                return ResourceManager.GetString("GTStringId.Caption_InputPassiveStateDescription", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Inputs {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Inputs", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_InputsAlarmsAndAlarmCalls {
            get {
                return ResourceManager.GetString("GTStringId.Caption_InputsAlarmsAndAlarmCalls", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_InvalidData {
            get {
                return ResourceManager.GetString("GTStringId.Caption_InvalidData", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_InvalidFileFormat {
            get {
                return ResourceManager.GetString("GTStringId.Caption_InvalidFileFormat", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_InvalidLicense {
            get {
                return ResourceManager.GetString("GTStringId.Caption_InvalidLicense", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_LanguageCode {
            get {
                return ResourceManager.GetString("GTStringId.Caption_LanguageCode", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Latitude {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Latitude", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_LicenseDescriptionCustomer {
            get {
                return ResourceManager.GetString("GTStringId.Caption_LicenseDescriptionCustomer", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_LicenseDescriptionEmpty {
            get {
                return ResourceManager.GetString("GTStringId.Caption_LicenseDescriptionEmpty", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_LicenseDescriptionExpired {
            get {
                return ResourceManager.GetString("GTStringId.Caption_LicenseDescriptionExpired", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_LicenseDescriptionExpiryDate {
            get {
                return ResourceManager.GetString("GTStringId.Caption_LicenseDescriptionExpiryDate", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_LicenseDescriptionImeiCount {
            get {
                return ResourceManager.GetString("GTStringId.Caption_LicenseDescriptionImeiCount", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_LicenseDescriptionIntegration {
            get {
                return ResourceManager.GetString("GTStringId.Caption_LicenseDescriptionIntegration", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_LicenseDescriptionIssueDate {
            get {
                return ResourceManager.GetString("GTStringId.Caption_LicenseDescriptionIssueDate", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_LicenseDescriptionNumber {
            get {
                return ResourceManager.GetString("GTStringId.Caption_LicenseDescriptionNumber", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_LicenseDescriptionTotalObjectsLimit {
            get {
                return ResourceManager.GetString("GTStringId.Caption_LicenseDescriptionTotalObjectsLimit", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_LicenseDescriptionType {
            get {
                return ResourceManager.GetString("GTStringId.Caption_LicenseDescriptionType", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_LicenseDescriptionTypeMovingAndStationary {
            get {
                return ResourceManager.GetString("GTStringId.Caption_LicenseDescriptionTypeMovingAndStationary", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_LicenseDescriptionTypeStationary {
            get {
                return ResourceManager.GetString("GTStringId.Caption_LicenseDescriptionTypeStationary", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_LicenseDescriptionVehiclesLimit {
            get {
                return ResourceManager.GetString("GTStringId.Caption_LicenseDescriptionVehiclesLimit", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_LicenseExpirationStatusBarFormat {
            get {
                return ResourceManager.GetString("GTStringId.Caption_LicenseExpirationStatusBarFormat", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_LinkedObjects {
            get {
                return ResourceManager.GetString("GTStringId.Caption_LinkedObjects", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Lock {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Lock", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_LoginStatusBarFormat {
            get {
                return ResourceManager.GetString("GTStringId.Caption_LoginStatusBarFormat", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_LogShownRecordsCountFormat {
            get {
                return ResourceManager.GetString("GTStringId.Caption_LogShownRecordsCountFormat", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_LogUnitFilter_ByAllUnits {
            get {
                return ResourceManager.GetString("GTStringId.Caption_LogUnitFilter_ByAllUnits", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Longitude {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Longitude", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_MenuCmd_CancelAllCommands {
            get {
                return ResourceManager.GetString("GTStringId.Caption_MenuCmd_CancelAllCommands", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_MenuCmd_CancelCommand {
            get {
                return ResourceManager.GetString("GTStringId.Caption_MenuCmd_CancelCommand", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_MenuCmd_DeleteAllCommands {
            get {
                return ResourceManager.GetString("GTStringId.Caption_MenuCmd_DeleteAllCommands", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_MenuCmd_DeleteCommand {
            get {
                return ResourceManager.GetString("GTStringId.Caption_MenuCmd_DeleteCommand", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_MenuCmd_ExecuteCommand {
            get {
                return ResourceManager.GetString("GTStringId.Caption_MenuCmd_ExecuteCommand", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ModemFsmState_Fail {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ModemFsmState_Fail", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ModemFsmState_Init {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ModemFsmState_Init", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ModemFsmState_Offline {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ModemFsmState_Offline", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ModemFsmState_Online {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ModemFsmState_Online", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ModemVoiceMode_Alarm {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ModemVoiceMode_Alarm", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ModemVoiceMode_Arm {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ModemVoiceMode_Arm", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ModemVoiceMode_Disarm {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ModemVoiceMode_Disarm", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ModemVoiceMode_None {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ModemVoiceMode_None", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ModemVoiceMode_Test {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ModemVoiceMode_Test", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_MovableObject {
            get {
                return ResourceManager.GetString("GTStringId.Caption_MovableObject", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_MovableObjectBlocked {
            get {
                return ResourceManager.GetString("GTStringId.Caption_MovableObjectBlocked", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_MovableObjectInvalidLicense {
            get {
                return ResourceManager.GetString("GTStringId.Caption_MovableObjectInvalidLicense", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Msg {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Msg", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_NetState_Denied {
            get {
                return ResourceManager.GetString("GTStringId.Caption_NetState_Denied", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_NetState_NotRegisteredNotSearching {
            get {
                return ResourceManager.GetString("GTStringId.Caption_NetState_NotRegisteredNotSearching", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_NetState_NotRegisteredSearching {
            get {
                return ResourceManager.GetString("GTStringId.Caption_NetState_NotRegisteredSearching", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_NetState_RegisteredHome {
            get {
                return ResourceManager.GetString("GTStringId.Caption_NetState_RegisteredHome", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_NetState_RegisteredRoaming {
            get {
                return ResourceManager.GetString("GTStringId.Caption_NetState_RegisteredRoaming", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_NetState_Unknown {
            get {
                return ResourceManager.GetString("GTStringId.Caption_NetState_Unknown", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_No {
            get {
                return ResourceManager.GetString("GTStringId.Caption_No", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_NoActiveInputs {
            get {
                return ResourceManager.GetString("GTStringId.Caption_NoActiveInputs", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_NoBatteryAlarms {
            get {
                return ResourceManager.GetString("GTStringId.Caption_NoBatteryAlarms", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_NoCaseOpenAlarms {
            get {
                return ResourceManager.GetString("GTStringId.Caption_NoCaseOpenAlarms", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_NoConnection {
            get {
                return ResourceManager.GetString("GTStringId.Caption_NoConnection", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_NoData {
            get {
                return ResourceManager.GetString("GTStringId.Caption_NoData", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_NoExternalPowerAlarms {
            get {
                return ResourceManager.GetString("GTStringId.Caption_NoExternalPowerAlarms", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_NoGpsReceiverAlarms {
            get {
                return ResourceManager.GetString("GTStringId.Caption_NoGpsReceiverAlarms", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_NoInputAlarms {
            get {
                return ResourceManager.GetString("GTStringId.Caption_NoInputAlarms", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_NoInputsAlarmsAndAlarmCalls {
            get {
                return ResourceManager.GetString("GTStringId.Caption_NoInputsAlarmsAndAlarmCalls", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_None {
            get {
                return ResourceManager.GetString("GTStringId.Caption_None", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_NoPartitionAlarms {
            get {
                return ResourceManager.GetString("GTStringId.Caption_NoPartitionAlarms", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_NotAssignedBuildings {
            get {
                return ResourceManager.GetString("GTStringId.Caption_NotAssignedBuildings", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_NotAssignedDesktops {
            get {
                return ResourceManager.GetString("GTStringId.Caption_NotAssignedDesktops", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_NotAssignedDevices {
            get {
                return ResourceManager.GetString("GTStringId.Caption_NotAssignedDevices", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_NotAssignedGroups {
            get {
                return ResourceManager.GetString("GTStringId.Caption_NotAssignedGroups", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_NotAssignedNotifications {
            get {
                return ResourceManager.GetString("GTStringId.Caption_NotAssignedNotifications", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_NotAssignedResponsibles {
            get {
                return ResourceManager.GetString("GTStringId.Caption_NotAssignedResponsibles", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_NotAssignedSquads {
            get {
                return ResourceManager.GetString("GTStringId.Caption_NotAssignedSquads", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_NotAssignedUnits {
            get {
                return ResourceManager.GetString("GTStringId.Caption_NotAssignedUnits", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_NotChange {
            get {
                return ResourceManager.GetString("GTStringId.Caption_NotChange", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_NotDefined {
            get {
                return ResourceManager.GetString("GTStringId.Caption_NotDefined", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_NoTestVoiceCallFailAlarms {
            get {
                return ResourceManager.GetString("GTStringId.Caption_NoTestVoiceCallFailAlarms", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Notifications {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Notifications", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_NotSet {
            get {
                return ResourceManager.GetString("GTStringId.Caption_NotSet", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_NotSupported {
            get {
                return ResourceManager.GetString("GTStringId.Caption_NotSupported", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_NullInput {
            get {
                return ResourceManager.GetString("GTStringId.Caption_NullInput", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Object {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Object", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ObjectBlocked {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ObjectBlocked", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ObjectsLink {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ObjectsLink", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Off {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Off", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_OK {
            get {
                return ResourceManager.GetString("GTStringId.Caption_OK", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_On {
            get {
                return ResourceManager.GetString("GTStringId.Caption_On", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_OpenLicenseFile {
            get {
                return ResourceManager.GetString("GTStringId.Caption_OpenLicenseFile", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_OugoingModbusConnection {
            get {
                return ResourceManager.GetString("GTStringId.Caption_OugoingModbusConnection", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_OutgoingConnection {
            get {
                return ResourceManager.GetString("GTStringId.Caption_OutgoingConnection", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_OutgoingCsdConnection {
            get {
                return ResourceManager.GetString("GTStringId.Caption_OutgoingCsdConnection", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Output {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Output", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_OutputActionOff {
            get {
                return ResourceManager.GetString("GTStringId.Caption_OutputActionOff", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_OutputActionOn {
            get {
                return ResourceManager.GetString("GTStringId.Caption_OutputActionOn", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_OutputActiveStateDescription {
            get {
                return ResourceManager.GetString("GTStringId.Caption_OutputActiveStateDescription", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_OutputPassiveStateDescription {
            get {
                return ResourceManager.GetString("GTStringId.Caption_OutputPassiveStateDescription", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Outputs {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Outputs", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ParamCh4Detected {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ParamCh4Detected", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ParamCoDetected {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ParamCoDetected", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ParamEquipmentFailure {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ParamEquipmentFailure", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ParamFire {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ParamFire", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ParamGasValveClosed {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ParamGasValveClosed", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ParamNoVoltage {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ParamNoVoltage", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ParamUnauthorizedEntry {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ParamUnauthorizedEntry", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ParseError {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ParseError", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_PartiallyArmedStateDescription {
            get {
                return ResourceManager.GetString("GTStringId.Caption_PartiallyArmedStateDescription", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_PartitionAlarms {
            get {
                return ResourceManager.GetString("GTStringId.Caption_PartitionAlarms", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Partitions {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Partitions", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_PduDecompressError {
            get {
                return ResourceManager.GetString("GTStringId.Caption_PduDecompressError", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_PlateTemperatureHigh {
            get {
                return ResourceManager.GetString("GTStringId.Caption_PlateTemperatureHigh", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_PlateTemperatureLow {
            get {
                return ResourceManager.GetString("GTStringId.Caption_PlateTemperatureLow", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_PlateTemperatureNorm {
            get {
                return ResourceManager.GetString("GTStringId.Caption_PlateTemperatureNorm", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_PointsRecieved {
            get {
                return ResourceManager.GetString("GTStringId.Caption_PointsRecieved", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_PoweredBy {
            get {
                return ResourceManager.GetString("GTStringId.Caption_PoweredBy", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_QueuedCommands {
            get {
                return ResourceManager.GetString("GTStringId.Caption_QueuedCommands", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RegistratorNotSupported {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RegistratorNotSupported", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RegistratorPeriod {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RegistratorPeriod", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RegistratorStateDescriptionOff {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RegistratorStateDescriptionOff", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RegistratorStateDescriptionOn {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RegistratorStateDescriptionOn", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Relay {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Relay", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RelayActionOff {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RelayActionOff", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RelayActionOn {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RelayActionOn", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RelayActiveStateDescription {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RelayActiveStateDescription", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RelayConnection {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RelayConnection", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RelayPassiveStateDescription {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RelayPassiveStateDescription", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_Arm {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_Arm", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_ArmDisarmPartitions {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_ArmDisarmPartitions", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_AutopollRequestLocation {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_AutopollRequestLocation", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_AutopollRequestState {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_AutopollRequestState", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_AutopollRequestTrack {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_AutopollRequestTrack", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_AutopollSyncTime {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_AutopollSyncTime", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_AutopollTestVoiceCall {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_AutopollTestVoiceCall", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_Cancelled {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_Cancelled", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_Completed {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_Completed", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_ControlOutputs {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_ControlOutputs", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_Dequeued {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_Dequeued", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_DisableAutotracking {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_DisableAutotracking", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_DisableRegistrator {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_DisableRegistrator", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_Disarm {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_Disarm", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_DownloadConfiguration {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_DownloadConfiguration", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_EnableAutotracking {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_EnableAutotracking", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_EnableAutotrackingByCsd {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_EnableAutotrackingByCsd", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_EnableAutotrackingBySms {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_EnableAutotrackingBySms", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_Failed {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_Failed", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_LockInputs {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_LockInputs", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_OpenConfigurator {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_OpenConfigurator", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_Queued {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_Queued", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_QueuedAgain {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_QueuedAgain", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_RadioSilence {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_RadioSilence", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_RequestConfiguratorAccess {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_RequestConfiguratorAccess", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_RequestInputsState {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_RequestInputsState", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_RequestLocation {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_RequestLocation", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_RequestState {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_RequestState", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_RequestTrack {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_RequestTrack", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_Running {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_Running", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_SendNotificationSms {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_SendNotificationSms", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_SetAutotrackingPeriod {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_SetAutotrackingPeriod", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_SetAutotrackingPeriodByCsd {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_SetAutotrackingPeriodByCsd", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_SetAutotrackingPeriodBySms {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_SetAutotrackingPeriodBySms", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_SetRegistratorPeriod {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_SetRegistratorPeriod", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_SyncTime {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_SyncTime", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_TestVoiceCall {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_TestVoiceCall", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_UpdateConfiguration {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_UpdateConfiguration", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommand_UpdateFirmware {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommand_UpdateFirmware", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommandRequestTrackDescription_LocationAfter {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommandRequestTrackDescription_LocationAfter", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommandRequestTrackDescription_NotMoreThanLast {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommandRequestTrackDescription_NotMoreThanLast", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommandsState_Empty {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommandsState_Empty", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommandsState_Failed {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommandsState_Failed", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommandsState_Running {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommandsState_Running", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommandsState_Waiting {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommandsState_Waiting", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommandState_Cancelled {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommandState_Cancelled", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommandState_Cancelling {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommandState_Cancelling", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommandState_Completed {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommandState_Completed", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommandState_Executing {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommandState_Executing", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommandState_Failed {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommandState_Failed", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommandState_Online {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommandState_Online", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RemoteCommandState_Waiting {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RemoteCommandState_Waiting", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ResetBatteryAlarms {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ResetBatteryAlarms", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ResetExternalPowerAlarms {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ResetExternalPowerAlarms", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ResetInputsAlarmsAndAlarmCalls {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ResetInputsAlarmsAndAlarmCalls", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Responsible {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Responsible", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_RunningInDemoMode {
            get {
                return ResourceManager.GetString("GTStringId.Caption_RunningInDemoMode", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_SameCommandAlreadyAdded {
            get {
                return ResourceManager.GetString("GTStringId.Caption_SameCommandAlreadyAdded", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_SelectLicenseFile {
            get {
                return ResourceManager.GetString("GTStringId.Caption_SelectLicenseFile", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_SerialNumber {
            get {
                return ResourceManager.GetString("GTStringId.Caption_SerialNumber", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_SerialNumberMismatch {
            get {
                return ResourceManager.GetString("GTStringId.Caption_SerialNumberMismatch", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ServerShutdown {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ServerShutdown", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ServerStartup {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ServerStartup", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ServiceStopReason_Cancel {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ServiceStopReason_Cancel", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ServiceStopReason_Completed {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ServiceStopReason_Completed", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ServiceStopReason_Disable {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ServiceStopReason_Disable", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ServiceStopReason_Error {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ServiceStopReason_Error", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_SettingModbusRTU {
            get {
                return ResourceManager.GetString("GTStringId.Caption_SettingModbusRTU", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_SettingModem {
            get {
                return ResourceManager.GetString("GTStringId.Caption_SettingModem", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_SettingTCP {
            get {
                return ResourceManager.GetString("GTStringId.Caption_SettingTCP", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_SignalLevel_NotDetectable {
            get {
                return ResourceManager.GetString("GTStringId.Caption_SignalLevel_NotDetectable", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_SmsModeIncoming {
            get {
                return ResourceManager.GetString("GTStringId.Caption_SmsModeIncoming", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_SmsModeOutgoing {
            get {
                return ResourceManager.GetString("GTStringId.Caption_SmsModeOutgoing", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_SoundArm {
            get {
                return ResourceManager.GetString("GTStringId.Caption_SoundArm", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_SoundBatteryLowAlarm {
            get {
                return ResourceManager.GetString("GTStringId.Caption_SoundBatteryLowAlarm", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_SoundCaseOpenAlarm {
            get {
                return ResourceManager.GetString("GTStringId.Caption_SoundCaseOpenAlarm", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_SoundCommandFail {
            get {
                return ResourceManager.GetString("GTStringId.Caption_SoundCommandFail", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_SoundDisarm {
            get {
                return ResourceManager.GetString("GTStringId.Caption_SoundDisarm", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_SoundExternalPowerOffAlarm {
            get {
                return ResourceManager.GetString("GTStringId.Caption_SoundExternalPowerOffAlarm", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_SoundGeoRecieverAlarm {
            get {
                return ResourceManager.GetString("GTStringId.Caption_SoundGeoRecieverAlarm", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_SoundInputsAlarm {
            get {
                return ResourceManager.GetString("GTStringId.Caption_SoundInputsAlarm", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_SoundModbusConnectionLost {
            get {
                return ResourceManager.GetString("GTStringId.Caption_SoundModbusConnectionLost", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_SoundModbusNetFail {
            get {
                return ResourceManager.GetString("GTStringId.Caption_SoundModbusNetFail", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_SoundModemFail {
            get {
                return ResourceManager.GetString("GTStringId.Caption_SoundModemFail", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_SoundTestVoiceCallFailAlarm {
            get {
                return ResourceManager.GetString("GTStringId.Caption_SoundTestVoiceCallFailAlarm", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Speed {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Speed", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Squads {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Squads", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_StationaryObject {
            get {
                return ResourceManager.GetString("GTStringId.Caption_StationaryObject", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_StationaryObjectBlocked {
            get {
                return ResourceManager.GetString("GTStringId.Caption_StationaryObjectBlocked", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_StationaryObjectInvalidLicense {
            get {
                return ResourceManager.GetString("GTStringId.Caption_StationaryObjectInvalidLicense", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_StatusConnectionLAN {
            get {
                return ResourceManager.GetString("GTStringId.Caption_StatusConnectionLAN", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_StatusConnectionRS485 {
            get {
                return ResourceManager.GetString("GTStringId.Caption_StatusConnectionRS485", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_SwitchedOff {
            get {
                return ResourceManager.GetString("GTStringId.Caption_SwitchedOff", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_SwitchedOn {
            get {
                return ResourceManager.GetString("GTStringId.Caption_SwitchedOn", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TaskFailedReason_DataVerificationFailed {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TaskFailedReason_DataVerificationFailed", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TaskFailedReason_DeviceReturnError {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TaskFailedReason_DeviceReturnError", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TaskFailedReason_DisconnectForced {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TaskFailedReason_DisconnectForced", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TaskFailedReason_IncompatibleDevice {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TaskFailedReason_IncompatibleDevice", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TaskFailedReason_NoEventsEndMarkReceived {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TaskFailedReason_NoEventsEndMarkReceived", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TaskFailedReason_ParseDataError {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TaskFailedReason_ParseDataError", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TaskFailedReason_ParseMessageError {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TaskFailedReason_ParseMessageError", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TaskFailedReason_ReceiveDataFaulted {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TaskFailedReason_ReceiveDataFaulted", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TaskFailedReason_ReceiveInvalidData {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TaskFailedReason_ReceiveInvalidData", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TaskFailedReason_RegistratorError {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TaskFailedReason_RegistratorError", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TaskFailedReason_RemoteSocketClosed {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TaskFailedReason_RemoteSocketClosed", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TaskFailedReason_TransmitDataFaulted {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TaskFailedReason_TransmitDataFaulted", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TaskFailedReason_UnexpectedMessage {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TaskFailedReason_UnexpectedMessage", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TaskFailedReason_UnhandledException {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TaskFailedReason_UnhandledException", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TaskFailedReason_UnpackDataError {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TaskFailedReason_UnpackDataError", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TaskFailedReason_WaitingDataTimeoutExpired {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TaskFailedReason_WaitingDataTimeoutExpired", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TestMessageReceived {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TestMessageReceived", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TestVoiceCallFail {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TestVoiceCallFail", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Time {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Time", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TimeUnits_Hour {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TimeUnits_Hour", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TimeUnits_Min {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TimeUnits_Min", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TimeUnits_Sec {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TimeUnits_Sec", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Title_ArmDisarm {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Title_ArmDisarm", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Title_BatteryAlarms {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Title_BatteryAlarms", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Title_CaseOpenAlarms {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Title_CaseOpenAlarms", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Title_ExternalPowerEvents {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Title_ExternalPowerEvents", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Title_GeoReceiverAlarms {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Title_GeoReceiverAlarms", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Title_InputsEventsAndAlarmCalls {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Title_InputsEventsAndAlarmCalls", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Title_Internal {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Title_Internal", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Title_Points {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Title_Points", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Title_TestVoiceCallAlarms {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Title_TestVoiceCallAlarms", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Title_UnitState {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Title_UnitState", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TooltipCsdModeHeader {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TooltipCsdModeHeader", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TooltipModemDeleteSms {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TooltipModemDeleteSms", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TooltipModemFsmStateHeader {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TooltipModemFsmStateHeader", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TooltipModemNameHeader {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TooltipModemNameHeader", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TooltipNetStateHeader {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TooltipNetStateHeader", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TooltipPortNameHeader {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TooltipPortNameHeader", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TooltipSignalLevelHeader {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TooltipSignalLevelHeader", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TooltipSmsModeHeader {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TooltipSmsModeHeader", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TooltipUnitBindingsModeHeader {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TooltipUnitBindingsModeHeader", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TooltipVoiceModeHeader {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TooltipVoiceModeHeader", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Transport_CSD {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Transport_CSD", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Transport_Modbus {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Transport_Modbus", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Transport_SMS {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Transport_SMS", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Transport_TCP {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Transport_TCP", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Transport_VoiceCall {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Transport_VoiceCall", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_TrcFilesFilter {
            get {
                return ResourceManager.GetString("GTStringId.Caption_TrcFilesFilter", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_UnableToConnectToServer {
            get {
                return ResourceManager.GetString("GTStringId.Caption_UnableToConnectToServer", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Ungrouped {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Ungrouped", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_UnitBindingsModeDisabled {
            get {
                return ResourceManager.GetString("GTStringId.Caption_UnitBindingsModeDisabled", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_UnitBindingsModeEnabled {
            get {
                return ResourceManager.GetString("GTStringId.Caption_UnitBindingsModeEnabled", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Units_dBm {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Units_dBm", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Units_Degrees {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Units_Degrees", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Units_DegreesMinutesSeconds {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Units_DegreesMinutesSeconds", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Units_DegreesShort {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Units_DegreesShort", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Units_DegreesСelsius {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Units_DegreesСelsius", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Units_Km {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Units_Km", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Units_KmPerHour {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Units_KmPerHour", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Units_Meter {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Units_Meter", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Units_Minutes {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Units_Minutes", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Units_PercentShort {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Units_PercentShort", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Units_PointsShort {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Units_PointsShort", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Units_VoltShort {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Units_VoltShort", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_Unlock {
            get {
                return ResourceManager.GetString("GTStringId.Caption_Unlock", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_UnrecognizedMessage {
            get {
                return ResourceManager.GetString("GTStringId.Caption_UnrecognizedMessage", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_UnrecognizedPacket {
            get {
                return ResourceManager.GetString("GTStringId.Caption_UnrecognizedPacket", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ZoomLevel_Building {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ZoomLevel_Building", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ZoomLevel_City {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ZoomLevel_City", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ZoomLevel_Country {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ZoomLevel_Country", resourceCulture);
            }
        }
        
        internal static string GTStringId_Caption_ZoomLevel_Street {
            get {
                return ResourceManager.GetString("GTStringId.Caption_ZoomLevel_Street", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFmt_HttpServer {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFmt_HttpServer", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFmt_IP {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFmt_IP", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFmt_Port {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFmt_Port", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFmt_TcpServer {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFmt_TcpServer", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFmt_TcpServerUnitsCount {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFmt_TcpServerUnitsCount", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFmt_UdpNotifier {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFmt_UdpNotifier", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFormat_AlarmOnUnit {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFormat_AlarmOnUnit", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFormat_ArmedByConnectionLessUserCallFromNumber {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFormat_ArmedByConnectionLessUserCallFromNumber", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFormat_ArmedByDtmfFromNumber {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFormat_ArmedByDtmfFromNumber", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFormat_ArmedByDtmfOrConsoleCsdFromNumber {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFormat_ArmedByDtmfOrConsoleCsdFromNumber", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFormat_Balans {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFormat_Balans", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFormat_BatteryCharge {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFormat_BatteryCharge", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFormat_CallFromBlockedUnitWithMode {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFormat_CallFromBlockedUnitWithMode", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFormat_CallFromUnknownNumberWithMode {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFormat_CallFromUnknownNumberWithMode", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFormat_CallFromUnknownUnitWithImei {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFormat_CallFromUnknownUnitWithImei", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFormat_DatabaseBackupProgress {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFormat_DatabaseBackupProgress", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFormat_DefaultPartitionName {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFormat_DefaultPartitionName", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFormat_DefaultPartitionSmsIdentifier {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFormat_DefaultPartitionSmsIdentifier", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFormat_DisarmedByConnectionLessUserCallFromNumber {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFormat_DisarmedByConnectionLessUserCallFromNumber", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFormat_DisarmedByDtmfFromNumber {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFormat_DisarmedByDtmfFromNumber", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFormat_DisarmedByDtmfOrConsoleCsdFromNumber {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFormat_DisarmedByDtmfOrConsoleCsdFromNumber", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFormat_ExternalPowerVoltage {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFormat_ExternalPowerVoltage", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFormat_IncomingCallNotAccepted {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFormat_IncomingCallNotAccepted", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFormat_IncompatibleIncomingCallMode {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFormat_IncompatibleIncomingCallMode", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFormat_InputsState {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFormat_InputsState", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFormat_InvalidLicenseWithImei {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFormat_InvalidLicenseWithImei", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFormat_ModemFailure {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFormat_ModemFailure", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFormat_OutputsState {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFormat_OutputsState", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFormat_PlateTemperature {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFormat_PlateTemperature", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFormat_ProfileActive {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFormat_ProfileActive", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFormat_RemoteCommand_Progress {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFormat_RemoteCommand_Progress", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFormat_RemoteCommandAction {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFormat_RemoteCommandAction", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFormat_SmsFromBlockedUnit {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFormat_SmsFromBlockedUnit", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFormat_SmsFromUnknownNumber {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFormat_SmsFromUnknownNumber", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFormat_UnitState {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFormat_UnitState", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionFormat_UnrecognizedSms {
            get {
                return ResourceManager.GetString("GTStringId.CaptionFormat_UnrecognizedSms", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionPi_MenuResetAlarms {
            get {
                return ResourceManager.GetString("GTStringId.CaptionPi_MenuResetAlarms", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionPi_MenuStopSound {
            get {
                return ResourceManager.GetString("GTStringId.CaptionPi_MenuStopSound", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionPi_ModemDenied {
            get {
                return ResourceManager.GetString("GTStringId.CaptionPi_ModemDenied", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionPi_ModemFail {
            get {
                return ResourceManager.GetString("GTStringId.CaptionPi_ModemFail", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionPi_ModemInit {
            get {
                return ResourceManager.GetString("GTStringId.CaptionPi_ModemInit", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionPi_ModemNoData {
            get {
                return ResourceManager.GetString("GTStringId.CaptionPi_ModemNoData", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionPi_ModemNoSearch {
            get {
                return ResourceManager.GetString("GTStringId.CaptionPi_ModemNoSearch", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionPi_ModemNoSignal {
            get {
                return ResourceManager.GetString("GTStringId.CaptionPi_ModemNoSignal", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionPi_ModemOk {
            get {
                return ResourceManager.GetString("GTStringId.CaptionPi_ModemOk", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionPi_ModemRoaming {
            get {
                return ResourceManager.GetString("GTStringId.CaptionPi_ModemRoaming", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionPi_ModemSearching {
            get {
                return ResourceManager.GetString("GTStringId.CaptionPi_ModemSearching", resourceCulture);
            }
        }
        
        internal static string GTStringId_CaptionPi_ModemUnknown {
            get {
                return ResourceManager.GetString("GTStringId.CaptionPi_ModemUnknown", resourceCulture);
            }
        }
        
        internal static string GTStringId_FileFilterDescription_AllFiles {
            get {
                return ResourceManager.GetString("GTStringId.FileFilterDescription_AllFiles", resourceCulture);
            }
        }
        
        internal static string GTStringId_FileFilterDescription_AllSupportedFiles {
            get {
                return ResourceManager.GetString("GTStringId.FileFilterDescription_AllSupportedFiles", resourceCulture);
            }
        }
        
        internal static string GTStringId_Fmt_LogHeader {
            get {
                return ResourceManager.GetString("GTStringId.Fmt_LogHeader", resourceCulture);
            }
        }
        
        internal static string GTStringId_Fmt_LogUnitFilter_ByUnit {
            get {
                return ResourceManager.GetString("GTStringId.Fmt_LogUnitFilter_ByUnit", resourceCulture);
            }
        }
        
        internal static string GTStringId_Log_DatabaseBackupStartedByTimer {
            get {
                return ResourceManager.GetString("GTStringId.Log_DatabaseBackupStartedByTimer", resourceCulture);
            }
        }
        
        internal static string GTStringId_Log_DatabaseBackupStartedByUser {
            get {
                return ResourceManager.GetString("GTStringId.Log_DatabaseBackupStartedByUser", resourceCulture);
            }
        }
        
        internal static string GTStringId_Log_DatabaseBackupStopped {
            get {
                return ResourceManager.GetString("GTStringId.Log_DatabaseBackupStopped", resourceCulture);
            }
        }
        
        internal static string GTStringId_Log_DatabasePurgeStartedByTimer {
            get {
                return ResourceManager.GetString("GTStringId.Log_DatabasePurgeStartedByTimer", resourceCulture);
            }
        }
        
        internal static string GTStringId_Log_DatabasePurgeStartedByUser {
            get {
                return ResourceManager.GetString("GTStringId.Log_DatabasePurgeStartedByUser", resourceCulture);
            }
        }
        
        internal static string GTStringId_Log_DatabasePurgeStopped {
            get {
                return ResourceManager.GetString("GTStringId.Log_DatabasePurgeStopped", resourceCulture);
            }
        }
        
        internal static string GTStringId_Log_DatabasePurgeSuccess {
            get {
                return ResourceManager.GetString("GTStringId.Log_DatabasePurgeSuccess", resourceCulture);
            }
        }
        
        internal static string GTStringId_LogFmt_AutoLogin {
            get {
                return ResourceManager.GetString("GTStringId.LogFmt_AutoLogin", resourceCulture);
            }
        }
        
        internal static string GTStringId_LogFmt_DatabaseBackupFailed {
            get {
                return ResourceManager.GetString("GTStringId.LogFmt_DatabaseBackupFailed", resourceCulture);
            }
        }
        
        internal static string GTStringId_LogFmt_DatabaseBackupSuccess {
            get {
                return ResourceManager.GetString("GTStringId.LogFmt_DatabaseBackupSuccess", resourceCulture);
            }
        }
        
        internal static string GTStringId_LogFmt_DatabasePurgeFailed {
            get {
                return ResourceManager.GetString("GTStringId.LogFmt_DatabasePurgeFailed", resourceCulture);
            }
        }
        
        internal static string GTStringId_LogFmt_DatabaseVacuumed {
            get {
                return ResourceManager.GetString("GTStringId.LogFmt_DatabaseVacuumed", resourceCulture);
            }
        }
        
        internal static string GTStringId_LogFmt_DatabaseVacuumScheduled {
            get {
                return ResourceManager.GetString("GTStringId.LogFmt_DatabaseVacuumScheduled", resourceCulture);
            }
        }
        
        internal static string GTStringId_LogFmt_Duration {
            get {
                return ResourceManager.GetString("GTStringId.LogFmt_Duration", resourceCulture);
            }
        }
        
        internal static string GTStringId_LogFmt_Login {
            get {
                return ResourceManager.GetString("GTStringId.LogFmt_Login", resourceCulture);
            }
        }
        
        internal static string GTStringId_LogFmt_RecordsDeleted {
            get {
                return ResourceManager.GetString("GTStringId.LogFmt_RecordsDeleted", resourceCulture);
            }
        }
        
        internal static string GTStringId_LogMsgFmt_ModbusNetFailure {
            get {
                return ResourceManager.GetString("GTStringId.LogMsgFmt_ModbusNetFailure", resourceCulture);
            }
        }
        
        internal static string GTStringId_LogMsgFmt_TimerResetAlarm {
            get {
                return ResourceManager.GetString("GTStringId.LogMsgFmt_TimerResetAlarm", resourceCulture);
            }
        }
        
        internal static string GTStringId_LogMsgFmt_UserAcceptedAlarm {
            get {
                return ResourceManager.GetString("GTStringId.LogMsgFmt_UserAcceptedAlarm", resourceCulture);
            }
        }
        
        internal static string GTStringId_LogMsgFmt_UserResetAlarm {
            get {
                return ResourceManager.GetString("GTStringId.LogMsgFmt_UserResetAlarm", resourceCulture);
            }
        }
        
        internal static string GTStringId_MenuCmd_DisableAutopoll {
            get {
                return ResourceManager.GetString("GTStringId.MenuCmd_DisableAutopoll", resourceCulture);
            }
        }
        
        internal static string GTStringId_MenuCmd_EditObject {
            get {
                return ResourceManager.GetString("GTStringId.MenuCmd_EditObject", resourceCulture);
            }
        }
        
        internal static string GTStringId_MenuCmd_EnableAutopoll {
            get {
                return ResourceManager.GetString("GTStringId.MenuCmd_EnableAutopoll", resourceCulture);
            }
        }
        
        internal static string GTStringId_MenuCmd_LoadTrack {
            get {
                return ResourceManager.GetString("GTStringId.MenuCmd_LoadTrack", resourceCulture);
            }
        }
        
        internal static string GTStringId_MenuCmd_RemoveFromMap {
            get {
                return ResourceManager.GetString("GTStringId.MenuCmd_RemoveFromMap", resourceCulture);
            }
        }
        
        internal static string GTStringId_MenuCmd_ResetAllAlarms {
            get {
                return ResourceManager.GetString("GTStringId.MenuCmd_ResetAllAlarms", resourceCulture);
            }
        }
        
        internal static string GTStringId_MenuCmd_ResetCaseOpenAlarms {
            get {
                return ResourceManager.GetString("GTStringId.MenuCmd_ResetCaseOpenAlarms", resourceCulture);
            }
        }
        
        internal static string GTStringId_MenuCmd_ResetGpsReceiverAlarms {
            get {
                return ResourceManager.GetString("GTStringId.MenuCmd_ResetGpsReceiverAlarms", resourceCulture);
            }
        }
        
        internal static string GTStringId_MenuCmd_ResetTestVoiceCallFailAlarms {
            get {
                return ResourceManager.GetString("GTStringId.MenuCmd_ResetTestVoiceCallFailAlarms", resourceCulture);
            }
        }
        
        internal static string GTStringId_MenuCmd_ShowOnMap {
            get {
                return ResourceManager.GetString("GTStringId.MenuCmd_ShowOnMap", resourceCulture);
            }
        }
        
        internal static string GTStringId_MenuCmd_ShowResponsibles {
            get {
                return ResourceManager.GetString("GTStringId.MenuCmd_ShowResponsibles", resourceCulture);
            }
        }
        
        internal static string GTStringId_MenuCmd_TrackingCommands {
            get {
                return ResourceManager.GetString("GTStringId.MenuCmd_TrackingCommands", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_AppLoading {
            get {
                return ResourceManager.GetString("GTStringId.Msg_AppLoading", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_ChangesSaving {
            get {
                return ResourceManager.GetString("GTStringId.Msg_ChangesSaving", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_CompactRepairDatabaseAfterPurgeQuestion {
            get {
                return ResourceManager.GetString("GTStringId.Msg_CompactRepairDatabaseAfterPurgeQuestion", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_CompactRepairDatabaseCompleted {
            get {
                return ResourceManager.GetString("GTStringId.Msg_CompactRepairDatabaseCompleted", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_CompactRepairDatabaseQuestion {
            get {
                return ResourceManager.GetString("GTStringId.Msg_CompactRepairDatabaseQuestion", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_ConnectionClosed {
            get {
                return ResourceManager.GetString("GTStringId.Msg_ConnectionClosed", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_ConnectionEstablished {
            get {
                return ResourceManager.GetString("GTStringId.Msg_ConnectionEstablished", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_DBConverting {
            get {
                return ResourceManager.GetString("GTStringId.Msg_DBConverting", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_DBVacuuming {
            get {
                return ResourceManager.GetString("GTStringId.Msg_DBVacuuming", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_DemoReasonLicenseExpired {
            get {
                return ResourceManager.GetString("GTStringId.Msg_DemoReasonLicenseExpired", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_DemoReasonNoLicense {
            get {
                return ResourceManager.GetString("GTStringId.Msg_DemoReasonNoLicense", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_DemoReasonUnitsLimitExceeded {
            get {
                return ResourceManager.GetString("GTStringId.Msg_DemoReasonUnitsLimitExceeded", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_DuplicateLogin {
            get {
                return ResourceManager.GetString("GTStringId.Msg_DuplicateLogin", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_DuplicateModbusNetAddress {
            get {
                return ResourceManager.GetString("GTStringId.Msg_DuplicateModbusNetAddress", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_DuplicateUnitNumber {
            get {
                return ResourceManager.GetString("GTStringId.Msg_DuplicateUnitNumber", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_ExpressionCalculationError {
            get {
                return ResourceManager.GetString("GTStringId.Msg_ExpressionCalculationError", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_HandshakeFailed {
            get {
                return ResourceManager.GetString("GTStringId.Msg_HandshakeFailed", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_InvalidBuildingName {
            get {
                return ResourceManager.GetString("GTStringId.Msg_InvalidBuildingName", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_InvalidCarName {
            get {
                return ResourceManager.GetString("GTStringId.Msg_InvalidCarName", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_InvalidDesktopName {
            get {
                return ResourceManager.GetString("GTStringId.Msg_InvalidDesktopName", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_InvalidFirmware {
            get {
                return ResourceManager.GetString("GTStringId.Msg_InvalidFirmware", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_InvalidGroupName {
            get {
                return ResourceManager.GetString("GTStringId.Msg_InvalidGroupName", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_InvalidKey {
            get {
                return ResourceManager.GetString("GTStringId.Msg_InvalidKey", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_InvalidLastName {
            get {
                return ResourceManager.GetString("GTStringId.Msg_InvalidLastName", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_InvalidMobile {
            get {
                return ResourceManager.GetString("GTStringId.Msg_InvalidMobile", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_InvalidModemProtocol {
            get {
                return ResourceManager.GetString("GTStringId.Msg_InvalidModemProtocol", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_InvalidPortName {
            get {
                return ResourceManager.GetString("GTStringId.Msg_InvalidPortName", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_InvalidSensorExpression {
            get {
                return ResourceManager.GetString("GTStringId.Msg_InvalidSensorExpression", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_InvalidSensorName {
            get {
                return ResourceManager.GetString("GTStringId.Msg_InvalidSensorName", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_InvalidSquadName {
            get {
                return ResourceManager.GetString("GTStringId.Msg_InvalidSquadName", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_InvalidTouchKeyCode {
            get {
                return ResourceManager.GetString("GTStringId.Msg_InvalidTouchKeyCode", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_InvalidTouchKeyName {
            get {
                return ResourceManager.GetString("GTStringId.Msg_InvalidTouchKeyName", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_LicenseExpired {
            get {
                return ResourceManager.GetString("GTStringId.Msg_LicenseExpired", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_LicenseFilesNotFound {
            get {
                return ResourceManager.GetString("GTStringId.Msg_LicenseFilesNotFound", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_LogBck_InsufficientMemory {
            get {
                return ResourceManager.GetString("GTStringId.Msg_LogBck_InsufficientMemory", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_LogBck_NoData {
            get {
                return ResourceManager.GetString("GTStringId.Msg_LogBck_NoData", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_LoginEmpty {
            get {
                return ResourceManager.GetString("GTStringId.Msg_LoginEmpty", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_LoginErrorInvalidLogin {
            get {
                return ResourceManager.GetString("GTStringId.Msg_LoginErrorInvalidLogin", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_LoginErrorInvalidPassword {
            get {
                return ResourceManager.GetString("GTStringId.Msg_LoginErrorInvalidPassword", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_ModbusNetAddressEmpty {
            get {
                return ResourceManager.GetString("GTStringId.Msg_ModbusNetAddressEmpty", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_NoDefaultCompatibleBrowser {
            get {
                return ResourceManager.GetString("GTStringId.Msg_NoDefaultCompatibleBrowser", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_PasswordEmpty {
            get {
                return ResourceManager.GetString("GTStringId.Msg_PasswordEmpty", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_PasswordsDontMatch {
            get {
                return ResourceManager.GetString("GTStringId.Msg_PasswordsDontMatch", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_PortNameAlreadyAssigned {
            get {
                return ResourceManager.GetString("GTStringId.Msg_PortNameAlreadyAssigned", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_QuitProgramQuestion {
            get {
                return ResourceManager.GetString("GTStringId.Msg_QuitProgramQuestion", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_RestartApplicationToApplyLanguageSettings {
            get {
                return ResourceManager.GetString("GTStringId.Msg_RestartApplicationToApplyLanguageSettings", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_TrackFileLoadError {
            get {
                return ResourceManager.GetString("GTStringId.Msg_TrackFileLoadError", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_UnableToCompactRepairDatabase {
            get {
                return ResourceManager.GetString("GTStringId.Msg_UnableToCompactRepairDatabase", resourceCulture);
            }
        }
        
        internal static string GTStringId_Msg_UnsupportedFormatException {
            get {
                return ResourceManager.GetString("GTStringId.Msg_UnsupportedFormatException", resourceCulture);
            }
        }
        
        internal static string GTStringId_MsgFmt_CantRunSecondApplicationInstance {
            get {
                return ResourceManager.GetString("GTStringId.MsgFmt_CantRunSecondApplicationInstance", resourceCulture);
            }
        }
        
        internal static string GTStringId_MsgFmt_CrashReportSendFailed {
            get {
                return ResourceManager.GetString("GTStringId.MsgFmt_CrashReportSendFailed", resourceCulture);
            }
        }
        
        internal static string GTStringId_MsgFmt_DuplicateMobile {
            get {
                return ResourceManager.GetString("GTStringId.MsgFmt_DuplicateMobile", resourceCulture);
            }
        }
        
        internal static string GTStringId_MsgFmt_DuplicateTouchKeyCode {
            get {
                return ResourceManager.GetString("GTStringId.MsgFmt_DuplicateTouchKeyCode", resourceCulture);
            }
        }
        
        internal static string GTStringId_MsgFmt_ModbusNetAddressInvalid {
            get {
                return ResourceManager.GetString("GTStringId.MsgFmt_ModbusNetAddressInvalid", resourceCulture);
            }
        }
        
        internal static string GTStringId_MsgFmt_Reason {
            get {
                return ResourceManager.GetString("GTStringId.MsgFmt_Reason", resourceCulture);
            }
        }
        
        internal static string GTStringId_MsgFmt_TrackFileLoadedByUser {
            get {
                return ResourceManager.GetString("GTStringId.MsgFmt_TrackFileLoadedByUser", resourceCulture);
            }
        }
        
        internal static string GTStringId_MsgFmt_TrackFileLoadedForUnit {
            get {
                return ResourceManager.GetString("GTStringId.MsgFmt_TrackFileLoadedForUnit", resourceCulture);
            }
        }
        
        internal static string GTStringId_MsgFmt_TrackFileLoadedWithoutUnit {
            get {
                return ResourceManager.GetString("GTStringId.MsgFmt_TrackFileLoadedWithoutUnit", resourceCulture);
            }
        }
        
        internal static string GTStringId_MsgFmt_TrackFileLoadFail {
            get {
                return ResourceManager.GetString("GTStringId.MsgFmt_TrackFileLoadFail", resourceCulture);
            }
        }
        
        internal static string GTStringId_MsgFmt_TrackFileZeroPoints {
            get {
                return ResourceManager.GetString("GTStringId.MsgFmt_TrackFileZeroPoints", resourceCulture);
            }
        }
        
        internal static string GTStringId_Phr_Disabled {
            get {
                return ResourceManager.GetString("GTStringId.Phr_Disabled", resourceCulture);
            }
        }
        
        internal static string GTStringId_Phr_Started {
            get {
                return ResourceManager.GetString("GTStringId.Phr_Started", resourceCulture);
            }
        }
        
        internal static string GTStringId_Phr_StartFault {
            get {
                return ResourceManager.GetString("GTStringId.Phr_StartFault", resourceCulture);
            }
        }
        
        internal static string GTStringId_Phr_Starting {
            get {
                return ResourceManager.GetString("GTStringId.Phr_Starting", resourceCulture);
            }
        }
        
        internal static string GTStringId_Phr_Stopped {
            get {
                return ResourceManager.GetString("GTStringId.Phr_Stopped", resourceCulture);
            }
        }
        
        internal static string GTStringId_Phr_Stopping {
            get {
                return ResourceManager.GetString("GTStringId.Phr_Stopping", resourceCulture);
            }
        }
        
        internal static string GTStringId_Phrase_ErrorCode {
            get {
                return ResourceManager.GetString("GTStringId.Phrase_ErrorCode", resourceCulture);
            }
        }
        
        internal static string GTStringId_Phrase_ModbusDisconnectReason_TaskDemand {
            get {
                return ResourceManager.GetString("GTStringId.Phrase_ModbusDisconnectReason_TaskDemand", resourceCulture);
            }
        }
        
        internal static string GTStringId_Phrase_ModbusDisconnectReason_TaskError {
            get {
                return ResourceManager.GetString("GTStringId.Phrase_ModbusDisconnectReason_TaskError", resourceCulture);
            }
        }
        
        internal static string GTStringId_Phrase_ModbusErrorReason_AuthorizationError {
            get {
                return ResourceManager.GetString("GTStringId.Phrase_ModbusErrorReason_AuthorizationError", resourceCulture);
            }
        }
        
        internal static string GTStringId_Phrase_ModbusErrorReason_DataVerificationFailed {
            get {
                return ResourceManager.GetString("GTStringId.Phrase_ModbusErrorReason_DataVerificationFailed", resourceCulture);
            }
        }
        
        internal static string GTStringId_Phrase_ModbusErrorReason_IncompatibleDevice {
            get {
                return ResourceManager.GetString("GTStringId.Phrase_ModbusErrorReason_IncompatibleDevice", resourceCulture);
            }
        }
        
        internal static string GTStringId_Phrase_ModbusErrorReason_InvalidResponse {
            get {
                return ResourceManager.GetString("GTStringId.Phrase_ModbusErrorReason_InvalidResponse", resourceCulture);
            }
        }
        
        internal static string GTStringId_Phrase_ModbusErrorReason_MessagesLimitExceeded {
            get {
                return ResourceManager.GetString("GTStringId.Phrase_ModbusErrorReason_MessagesLimitExceeded", resourceCulture);
            }
        }
        
        internal static string GTStringId_Phrase_ModbusErrorReason_ParseMessageError {
            get {
                return ResourceManager.GetString("GTStringId.Phrase_ModbusErrorReason_ParseMessageError", resourceCulture);
            }
        }
        
        internal static string GTStringId_Phrase_ModbusErrorReason_UnhandledException {
            get {
                return ResourceManager.GetString("GTStringId.Phrase_ModbusErrorReason_UnhandledException", resourceCulture);
            }
        }
        
        internal static string GTStringId_Phrase_ModbusWriteReadRC_InvalidData {
            get {
                return ResourceManager.GetString("GTStringId.Phrase_ModbusWriteReadRC_InvalidData", resourceCulture);
            }
        }
        
        internal static string GTStringId_Phrase_ModbusWriteReadRC_ModbusNetError {
            get {
                return ResourceManager.GetString("GTStringId.Phrase_ModbusWriteReadRC_ModbusNetError", resourceCulture);
            }
        }
        
        internal static string GTStringId_Phrase_ModbusWriteReadRC_TimeoutExpired {
            get {
                return ResourceManager.GetString("GTStringId.Phrase_ModbusWriteReadRC_TimeoutExpired", resourceCulture);
            }
        }
        
        internal static string GTStringId_Phrase_ModbusWriteReadRC_UnpackDataError {
            get {
                return ResourceManager.GetString("GTStringId.Phrase_ModbusWriteReadRC_UnpackDataError", resourceCulture);
            }
        }
        
        internal static string GTStringId_Phrase_ModbusWriteReadRC_WriteReadError {
            get {
                return ResourceManager.GetString("GTStringId.Phrase_ModbusWriteReadRC_WriteReadError", resourceCulture);
            }
        }
        
        internal static string GTStringId_Phrase_ModemFailedReason_CsdConnectFailed {
            get {
                return ResourceManager.GetString("GTStringId.Phrase_ModemFailedReason_CsdConnectFailed", resourceCulture);
            }
        }
        
        internal static string GTStringId_Phrase_ModemFailedReason_CsdExchangeFailed {
            get {
                return ResourceManager.GetString("GTStringId.Phrase_ModemFailedReason_CsdExchangeFailed", resourceCulture);
            }
        }
        
        internal static string GTStringId_Phrase_ModemFailedReason_SmsSendFailed {
            get {
                return ResourceManager.GetString("GTStringId.Phrase_ModemFailedReason_SmsSendFailed", resourceCulture);
            }
        }
        
        internal static string GTStringId_Phrase_ResponsibleMobileInvalid {
            get {
                return ResourceManager.GetString("GTStringId.Phrase_ResponsibleMobileInvalid", resourceCulture);
            }
        }
        
        internal static string GTStringId_Phrase_ResponsibleNotFoundInDb {
            get {
                return ResourceManager.GetString("GTStringId.Phrase_ResponsibleNotFoundInDb", resourceCulture);
            }
        }
        
        internal static string GTStringId_PhraseFmt_ErrorText {
            get {
                return ResourceManager.GetString("GTStringId.PhraseFmt_ErrorText", resourceCulture);
            }
        }
        
        internal static string GTStringId_Question_CommitChanges {
            get {
                return ResourceManager.GetString("GTStringId.Question_CommitChanges", resourceCulture);
            }
        }
        
        internal static string GTStringId_Question_DiscardChangesAndCloseDataEditor {
            get {
                return ResourceManager.GetString("GTStringId.Question_DiscardChangesAndCloseDataEditor", resourceCulture);
            }
        }
        
        internal static string GTStringId_Sentence_DuplicateImei {
            get {
                return ResourceManager.GetString("GTStringId.Sentence_DuplicateImei", resourceCulture);
            }
        }
        
        internal static string GTStringId_Sentence_InvalidImei {
            get {
                return ResourceManager.GetString("GTStringId.Sentence_InvalidImei", resourceCulture);
            }
        }
        
        internal static string GTStringId_Sentence_InvalidSmsIdentifier {
            get {
                return ResourceManager.GetString("GTStringId.Sentence_InvalidSmsIdentifier", resourceCulture);
            }
        }
        
        internal static string GTStringId_Sentence_InvalidSmsPassword {
            get {
                return ResourceManager.GetString("GTStringId.Sentence_InvalidSmsPassword", resourceCulture);
            }
        }
        
        internal static string GTStringId_SentenceFormat_ImportDatabaseError {
            get {
                return ResourceManager.GetString("GTStringId.SentenceFormat_ImportDatabaseError", resourceCulture);
            }
        }
        
        internal static string GTStringId_SuperTip_Contents_FastDrawing {
            get {
                return ResourceManager.GetString("GTStringId.SuperTip_Contents_FastDrawing", resourceCulture);
            }
        }
        
        internal static string GTStringId_SuperTip_Contents_Measurer {
            get {
                return ResourceManager.GetString("GTStringId.SuperTip_Contents_Measurer", resourceCulture);
            }
        }
        
        internal static string GTStringId_Tip_InputNState {
            get {
                return ResourceManager.GetString("GTStringId.Tip_InputNState", resourceCulture);
            }
        }
        
        internal static string GTStringId_Tip_OutputNState {
            get {
                return ResourceManager.GetString("GTStringId.Tip_OutputNState", resourceCulture);
            }
        }
    }
}
