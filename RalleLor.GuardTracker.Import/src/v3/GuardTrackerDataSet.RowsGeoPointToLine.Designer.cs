namespace RalleLor.GuardTracker.Import.v3 {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class GuardTrackerDataSet : global::System.Data.DataSet {

        #region Row: GeoPointRow
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class GeoPointRow : global::System.Data.DataRow {
            
            private GeoPointDataTable tableGeoPoint;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GeoPointRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableGeoPoint = ((GeoPointDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UnitID {
                get {
                    try {
                        return ((int)(this[this.tableGeoPoint.UnitIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'UnitID\' in table \'GeoPoint\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeoPoint.UnitIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Lat {
                get {
                    try {
                        return ((double)(this[this.tableGeoPoint.LatColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Lat\' in table \'GeoPoint\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeoPoint.LatColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Lon {
                get {
                    try {
                        return ((double)(this[this.tableGeoPoint.LonColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Lon\' in table \'GeoPoint\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeoPoint.LonColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Altitude {
                get {
                    try {
                        return ((double)(this[this.tableGeoPoint.AltitudeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Altitude\' in table \'GeoPoint\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeoPoint.AltitudeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Speed {
                get {
                    try {
                        return ((double)(this[this.tableGeoPoint.SpeedColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Speed\' in table \'GeoPoint\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeoPoint.SpeedColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Course {
                get {
                    try {
                        return ((double)(this[this.tableGeoPoint.CourseColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Course\' in table \'GeoPoint\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeoPoint.CourseColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime TimeStamp {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableGeoPoint.TimeStampColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TimeStamp\' in table \'GeoPoint\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeoPoint.TimeStampColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int EventID {
                get {
                    try {
                        return ((int)(this[this.tableGeoPoint.EventIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'EventID\' in table \'GeoPoint\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeoPoint.EventIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int GeoPointID {
                get {
                    return ((int)(this[this.tableGeoPoint.GeoPointIDColumn]));
                }
                set {
                    this[this.tableGeoPoint.GeoPointIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte DataStatus {
                get {
                    try {
                        return ((byte)(this[this.tableGeoPoint.DataStatusColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'DataStatus\' in table \'GeoPoint\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeoPoint.DataStatusColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UnitRow UnitRow {
                get {
                    return ((UnitRow)(this.GetParentRow(this.Table.ParentRelations["Unit_GeoPoint"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Unit_GeoPoint"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public EventRow EventRow {
                get {
                    return ((EventRow)(this.GetParentRow(this.Table.ParentRelations["Event_GeoPoint"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Event_GeoPoint"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUnitIDNull() {
                return this.IsNull(this.tableGeoPoint.UnitIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUnitIDNull() {
                this[this.tableGeoPoint.UnitIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLatNull() {
                return this.IsNull(this.tableGeoPoint.LatColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLatNull() {
                this[this.tableGeoPoint.LatColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLonNull() {
                return this.IsNull(this.tableGeoPoint.LonColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLonNull() {
                this[this.tableGeoPoint.LonColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAltitudeNull() {
                return this.IsNull(this.tableGeoPoint.AltitudeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAltitudeNull() {
                this[this.tableGeoPoint.AltitudeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSpeedNull() {
                return this.IsNull(this.tableGeoPoint.SpeedColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSpeedNull() {
                this[this.tableGeoPoint.SpeedColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCourseNull() {
                return this.IsNull(this.tableGeoPoint.CourseColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCourseNull() {
                this[this.tableGeoPoint.CourseColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTimeStampNull() {
                return this.IsNull(this.tableGeoPoint.TimeStampColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTimeStampNull() {
                this[this.tableGeoPoint.TimeStampColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEventIDNull() {
                return this.IsNull(this.tableGeoPoint.EventIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEventIDNull() {
                this[this.tableGeoPoint.EventIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDataStatusNull() {
                return this.IsNull(this.tableGeoPoint.DataStatusColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDataStatusNull() {
                this[this.tableGeoPoint.DataStatusColumn] = global::System.Convert.DBNull;
            }
        }
        #endregion
        
        #region Row: EventRow
        public partial class EventRow : global::System.Data.DataRow {
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetBossIDNull() {
                this[this.tableEvent.BossIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTimeStampNull() {
                return this.IsNull(this.tableEvent.TimeStampColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTimeStampNull() {
                this[this.tableEvent.TimeStampColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTextNull() {
                return this.IsNull(this.tableEvent.TextColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTextNull() {
                this[this.tableEvent.TextColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTransportNull() {
                return this.IsNull(this.tableEvent.TransportColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTransportNull() {
                this[this.tableEvent.TransportColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLinkTypeNull() {
                return this.IsNull(this.tableEvent.LinkTypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLinkTypeNull() {
                this[this.tableEvent.LinkTypeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGeoCountNull() {
                return this.IsNull(this.tableEvent.GeoCountColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGeoCountNull() {
                this[this.tableEvent.GeoCountColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsKindNull() {
                return this.IsNull(this.tableEvent.KindColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetKindNull() {
                this[this.tableEvent.KindColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsBossInfoNull() {
                return this.IsNull(this.tableEvent.BossInfoColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetBossInfoNull() {
                this[this.tableEvent.BossInfoColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRawDataIDNull() {
                return this.IsNull(this.tableEvent.RawDataIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRawDataIDNull() {
                this[this.tableEvent.RawDataIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRawDataNull() {
                return this.IsNull(this.tableEvent.RawDataColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRawDataNull() {
                this[this.tableEvent.RawDataColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public GeoPointRow[] GetGeoPointRows() {
                if ((this.Table.ChildRelations["Event_GeoPoint"] == null)) {
                    return new GeoPointRow[0];
                }
                else {
                    return ((GeoPointRow[])(base.GetChildRows(this.Table.ChildRelations["Event_GeoPoint"])));
                }
            }
        }
        #endregion
        
        #region Row: InputRow
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class InputRow : global::System.Data.DataRow {
            
            private InputDataTable tableInput;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal InputRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableInput = ((InputDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int InputID {
                get {
                    return ((int)(this[this.tableInput.InputIDColumn]));
                }
                set {
                    this[this.tableInput.InputIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UnitID {
                get {
                    try {
                        return ((int)(this[this.tableInput.UnitIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'UnitID\' in table \'Input\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInput.UnitIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Number {
                get {
                    try {
                        return ((int)(this[this.tableInput.NumberColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Number\' in table \'Input\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInput.NumberColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Analog {
                get {
                    try {
                        return ((bool)(this[this.tableInput.AnalogColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Analog\' in table \'Input\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInput.AnalogColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double ValueRatio {
                get {
                    try {
                        return ((double)(this[this.tableInput.ValueRatioColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ValueRatio\' in table \'Input\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInput.ValueRatioColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Identifier {
                get {
                    try {
                        return ((string)(this[this.tableInput.IdentifierColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Identifier\' in table \'Input\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInput.IdentifierColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableInput.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Input\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInput.NameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ActiveStateId {
                get {
                    try {
                        return ((string)(this[this.tableInput.ActiveStateIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ActiveStateId\' in table \'Input\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInput.ActiveStateIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ActiveStateDesc {
                get {
                    try {
                        return ((string)(this[this.tableInput.ActiveStateDescColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ActiveStateDesc\' in table \'Input\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInput.ActiveStateDescColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string PassiveStateId {
                get {
                    try {
                        return ((string)(this[this.tableInput.PassiveStateIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'PassiveStateId\' in table \'Input\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInput.PassiveStateIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string PassiveStateDesc {
                get {
                    try {
                        return ((string)(this[this.tableInput.PassiveStateDescColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'PassiveStateDesc\' in table \'Input\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInput.PassiveStateDescColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Value {
                get {
                    try {
                        return ((double)(this[this.tableInput.ValueColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Value\' in table \'Input\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInput.ValueColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int State {
                get {
                    try {
                        return ((int)(this[this.tableInput.StateColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'State\' in table \'Input\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInput.StateColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Use {
                get {
                    try {
                        return ((bool)(this[this.tableInput.UseColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Use\' in table \'Input\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInput.UseColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int SensorID {
                get {
                    try {
                        return ((int)(this[this.tableInput.SensorIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SensorID\' in table \'Input\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInput.SensorIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int EventMode {
                get {
                    try {
                        return ((int)(this[this.tableInput.EventModeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'EventMode\' in table \'Input\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInput.EventModeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ActiveStateEventSound {
                get {
                    try {
                        return ((string)(this[this.tableInput.ActiveStateEventSoundColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ActiveStateEventSound\' in table \'Input\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInput.ActiveStateEventSoundColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string PassiveStateEventSound {
                get {
                    try {
                        return ((string)(this[this.tableInput.PassiveStateEventSoundColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'PassiveStateEventSound\' in table \'Input\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInput.PassiveStateEventSoundColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UnitRow UnitRow {
                get {
                    return ((UnitRow)(this.GetParentRow(this.Table.ParentRelations["Unit_Input"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Unit_Input"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SensorRow SensorRow {
                get {
                    return ((SensorRow)(this.GetParentRow(this.Table.ParentRelations["Sensor_Input"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Sensor_Input"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUnitIDNull() {
                return this.IsNull(this.tableInput.UnitIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUnitIDNull() {
                this[this.tableInput.UnitIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNumberNull() {
                return this.IsNull(this.tableInput.NumberColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNumberNull() {
                this[this.tableInput.NumberColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAnalogNull() {
                return this.IsNull(this.tableInput.AnalogColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAnalogNull() {
                this[this.tableInput.AnalogColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsValueRatioNull() {
                return this.IsNull(this.tableInput.ValueRatioColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetValueRatioNull() {
                this[this.tableInput.ValueRatioColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsIdentifierNull() {
                return this.IsNull(this.tableInput.IdentifierColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetIdentifierNull() {
                this[this.tableInput.IdentifierColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableInput.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableInput.NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsActiveStateIdNull() {
                return this.IsNull(this.tableInput.ActiveStateIdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetActiveStateIdNull() {
                this[this.tableInput.ActiveStateIdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsActiveStateDescNull() {
                return this.IsNull(this.tableInput.ActiveStateDescColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetActiveStateDescNull() {
                this[this.tableInput.ActiveStateDescColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPassiveStateIdNull() {
                return this.IsNull(this.tableInput.PassiveStateIdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPassiveStateIdNull() {
                this[this.tableInput.PassiveStateIdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPassiveStateDescNull() {
                return this.IsNull(this.tableInput.PassiveStateDescColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPassiveStateDescNull() {
                this[this.tableInput.PassiveStateDescColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsValueNull() {
                return this.IsNull(this.tableInput.ValueColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetValueNull() {
                this[this.tableInput.ValueColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsStateNull() {
                return this.IsNull(this.tableInput.StateColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetStateNull() {
                this[this.tableInput.StateColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUseNull() {
                return this.IsNull(this.tableInput.UseColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUseNull() {
                this[this.tableInput.UseColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSensorIDNull() {
                return this.IsNull(this.tableInput.SensorIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSensorIDNull() {
                this[this.tableInput.SensorIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEventModeNull() {
                return this.IsNull(this.tableInput.EventModeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEventModeNull() {
                this[this.tableInput.EventModeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsActiveStateEventSoundNull() {
                return this.IsNull(this.tableInput.ActiveStateEventSoundColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetActiveStateEventSoundNull() {
                this[this.tableInput.ActiveStateEventSoundColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPassiveStateEventSoundNull() {
                return this.IsNull(this.tableInput.PassiveStateEventSoundColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPassiveStateEventSoundNull() {
                this[this.tableInput.PassiveStateEventSoundColumn] = global::System.Convert.DBNull;
            }
        }
        #endregion
        
        #region Row: GroupRow
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class GroupRow : global::System.Data.DataRow {
            
            private GroupDataTable tableGroup;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GroupRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableGroup = ((GroupDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int GroupID {
                get {
                    return ((int)(this[this.tableGroup.GroupIDColumn]));
                }
                set {
                    this[this.tableGroup.GroupIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableGroup.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Group\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGroup.NameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Comments {
                get {
                    try {
                        return ((string)(this[this.tableGroup.CommentsColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Comments\' in table \'Group\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGroup.CommentsColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableGroup.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableGroup.NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCommentsNull() {
                return this.IsNull(this.tableGroup.CommentsColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCommentsNull() {
                this[this.tableGroup.CommentsColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Unit2GroupRow[] GetUnit2GroupRows() {
                if ((this.Table.ChildRelations["Group_Unit2Group"] == null)) {
                    return new Unit2GroupRow[0];
                }
                else {
                    return ((Unit2GroupRow[])(base.GetChildRows(this.Table.ChildRelations["Group_Unit2Group"])));
                }
            }
        }
        #endregion
        
        #region Row: LineRow
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class LineRow : global::System.Data.DataRow {
            
            private LineDataTable tableLine;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal LineRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableLine = ((LineDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int LineID {
                get {
                    return ((int)(this[this.tableLine.LineIDColumn]));
                }
                set {
                    this[this.tableLine.LineIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string LineName {
                get {
                    try {
                        return ((string)(this[this.tableLine.LineNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'LineName\' in table \'Line\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableLine.LineNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string PortName {
                get {
                    try {
                        return ((string)(this[this.tableLine.PortNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'PortName\' in table \'Line\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableLine.PortNameColumn] = value;
                }
            }
        }
        #endregion
    }
}

#pragma warning restore 1591
