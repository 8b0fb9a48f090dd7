namespace RalleLor.GuardTracker.Import.v3 {
    public partial class GuardTrackerDataSet : global::System.Data.DataSet {
        public partial class PersonRow : global::System.Data.DataRow {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public BossRow[] GetBossRows() {
                if ((this.Table.ChildRelations["Person_Boss"] == null)) {
                    return new BossRow[0];
                }
                else {
                    return ((BossRow[])(base.GetChildRows(this.Table.ChildRelations["Person_Boss"])));
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class SensorRow : global::System.Data.DataRow {
            
            private SensorDataTable tableSensor;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal SensorRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableSensor = ((SensorDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int SensorID {
                get {
                    return ((int)(this[this.tableSensor.SensorIDColumn]));
                }
                set {
                    this[this.tableSensor.SensorIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableSensor.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Sensor\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSensor.NameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Expression {
                get {
                    try {
                        return ((string)(this[this.tableSensor.ExpressionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Expression\' in table \'Sensor\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSensor.ExpressionColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string UnitMeasure {
                get {
                    try {
                        return ((string)(this[this.tableSensor.UnitMeasureColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'UnitMeasure\' in table \'Sensor\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSensor.UnitMeasureColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableSensor.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableSensor.NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsExpressionNull() {
                return this.IsNull(this.tableSensor.ExpressionColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetExpressionNull() {
                this[this.tableSensor.ExpressionColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUnitMeasureNull() {
                return this.IsNull(this.tableSensor.UnitMeasureColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUnitMeasureNull() {
                this[this.tableSensor.UnitMeasureColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public InputRow[] GetInputRows() {
                if ((this.Table.ChildRelations["Sensor_Input"] == null)) {
                    return new InputRow[0];
                }
                else {
                    return ((InputRow[])(base.GetChildRows(this.Table.ChildRelations["Sensor_Input"])));
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class UnitRow : global::System.Data.DataRow {
            
            private UnitDataTable tableUnit;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UnitRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableUnit = ((UnitDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UnitID {
                get {
                    return ((int)(this[this.tableUnit.UnitIDColumn]));
                }
                set {
                    this[this.tableUnit.UnitIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Number {
                get {
                    try {
                        return ((int)(this[this.tableUnit.NumberColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Number\' in table \'Unit\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUnit.NumberColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Blocked {
                get {
                    try {
                        return ((bool)(this[this.tableUnit.BlockedColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Blocked\' in table \'Unit\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUnit.BlockedColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Password {
                get {
                    try {
                        return ((string)(this[this.tableUnit.PasswordColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Password\' in table \'Unit\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUnit.PasswordColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Firmware {
                get {
                    try {
                        return ((string)(this[this.tableUnit.FirmwareColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Firmware\' in table \'Unit\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUnit.FirmwareColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Mobile {
                get {
                    try {
                        return ((string)(this[this.tableUnit.MobileColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Mobile\' in table \'Unit\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUnit.MobileColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ModemProtocol {
                get {
                    try {
                        return ((string)(this[this.tableUnit.ModemProtocolColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ModemProtocol\' in table \'Unit\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUnit.ModemProtocolColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int State {
                get {
                    try {
                        return ((int)(this[this.tableUnit.StateColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'State\' in table \'Unit\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUnit.StateColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool PollMode {
                get {
                    try {
                        return ((bool)(this[this.tableUnit.PollModeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'PollMode\' in table \'Unit\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUnit.PollModeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool CallFailAlarm {
                get {
                    try {
                        return ((bool)(this[this.tableUnit.CallFailAlarmColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CallFailAlarm\' in table \'Unit\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUnit.CallFailAlarmColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Balans {
                get {
                    try {
                        return ((double)(this[this.tableUnit.BalansColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Balans\' in table \'Unit\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUnit.BalansColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime BalansTime {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableUnit.BalansTimeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'BalansTime\' in table \'Unit\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUnit.BalansTimeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool BalansNotAvailable {
                get {
                    try {
                        return ((bool)(this[this.tableUnit.BalansNotAvailableColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'BalansNotAvailable\' in table \'Unit\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUnit.BalansNotAvailableColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Imei {
                get {
                    try {
                        return ((string)(this[this.tableUnit.ImeiColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Imei\' in table \'Unit\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUnit.ImeiColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNumberNull() {
                return this.IsNull(this.tableUnit.NumberColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNumberNull() {
                this[this.tableUnit.NumberColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsBlockedNull() {
                return this.IsNull(this.tableUnit.BlockedColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetBlockedNull() {
                this[this.tableUnit.BlockedColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPasswordNull() {
                return this.IsNull(this.tableUnit.PasswordColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPasswordNull() {
                this[this.tableUnit.PasswordColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFirmwareNull() {
                return this.IsNull(this.tableUnit.FirmwareColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFirmwareNull() {
                this[this.tableUnit.FirmwareColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMobileNull() {
                return this.IsNull(this.tableUnit.MobileColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMobileNull() {
                this[this.tableUnit.MobileColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsModemProtocolNull() {
                return this.IsNull(this.tableUnit.ModemProtocolColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetModemProtocolNull() {
                this[this.tableUnit.ModemProtocolColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsStateNull() {
                return this.IsNull(this.tableUnit.StateColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetStateNull() {
                this[this.tableUnit.StateColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPollModeNull() {
                return this.IsNull(this.tableUnit.PollModeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPollModeNull() {
                this[this.tableUnit.PollModeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCallFailAlarmNull() {
                return this.IsNull(this.tableUnit.CallFailAlarmColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCallFailAlarmNull() {
                this[this.tableUnit.CallFailAlarmColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsBalansNull() {
                return this.IsNull(this.tableUnit.BalansColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetBalansNull() {
                this[this.tableUnit.BalansColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsBalansTimeNull() {
                return this.IsNull(this.tableUnit.BalansTimeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetBalansTimeNull() {
                this[this.tableUnit.BalansTimeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsBalansNotAvailableNull() {
                return this.IsNull(this.tableUnit.BalansNotAvailableColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetBalansNotAvailableNull() {
                this[this.tableUnit.BalansNotAvailableColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsImeiNull() {
                return this.IsNull(this.tableUnit.ImeiColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetImeiNull() {
                this[this.tableUnit.ImeiColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PerimeterRow[] GetPerimeterRows() {
                if ((this.Table.ChildRelations["Unit_Perimeter"] == null)) {
                    return new PerimeterRow[0];
                }
                else {
                    return ((PerimeterRow[])(base.GetChildRows(this.Table.ChildRelations["Unit_Perimeter"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Unit2MapRow[] GetUnit2MapRows() {
                if ((this.Table.ChildRelations["Unit_Unit2Map"] == null)) {
                    return new Unit2MapRow[0];
                }
                else {
                    return ((Unit2MapRow[])(base.GetChildRows(this.Table.ChildRelations["Unit_Unit2Map"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Unit2LineRow[] GetUnit2LineRows() {
                if ((this.Table.ChildRelations["Unit_Unit2Line"] == null)) {
                    return new Unit2LineRow[0];
                }
                else {
                    return ((Unit2LineRow[])(base.GetChildRows(this.Table.ChildRelations["Unit_Unit2Line"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Unit2GroupRow[] GetUnit2GroupRows() {
                if ((this.Table.ChildRelations["Unit_Unit2Group"] == null)) {
                    return new Unit2GroupRow[0];
                }
                else {
                    return ((Unit2GroupRow[])(base.GetChildRows(this.Table.ChildRelations["Unit_Unit2Group"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Unit2CrewRow[] GetUnit2CrewRows() {
                if ((this.Table.ChildRelations["Unit_Unit2Crew"] == null)) {
                    return new Unit2CrewRow[0];
                }
                else {
                    return ((Unit2CrewRow[])(base.GetChildRows(this.Table.ChildRelations["Unit_Unit2Crew"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Unit2BossRow[] GetUnit2BossRows() {
                if ((this.Table.ChildRelations["Unit_Unit2Boss"] == null)) {
                    return new Unit2BossRow[0];
                }
                else {
                    return ((Unit2BossRow[])(base.GetChildRows(this.Table.ChildRelations["Unit_Unit2Boss"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public OutputRow[] GetOutputRows() {
                if ((this.Table.ChildRelations["Unit_Output"] == null)) {
                    return new OutputRow[0];
                }
                else {
                    return ((OutputRow[])(base.GetChildRows(this.Table.ChildRelations["Unit_Output"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public InputRow[] GetInputRows() {
                if ((this.Table.ChildRelations["Unit_Input"] == null)) {
                    return new InputRow[0];
                }
                else {
                    return ((InputRow[])(base.GetChildRows(this.Table.ChildRelations["Unit_Input"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public CarRow[] GetCarRows() {
                if ((this.Table.ChildRelations["Unit_Car"] == null)) {
                    return new CarRow[0];
                }
                else {
                    return ((CarRow[])(base.GetChildRows(this.Table.ChildRelations["Unit_Car"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public BuildingRow[] GetBuildingRows() {
                if ((this.Table.ChildRelations["Unit_Building"] == null)) {
                    return new BuildingRow[0];
                }
                else {
                    return ((BuildingRow[])(base.GetChildRows(this.Table.ChildRelations["Unit_Building"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public EventRow[] GetEventRows() {
                if ((this.Table.ChildRelations["Unit_Event"] == null)) {
                    return new EventRow[0];
                }
                else {
                    return ((EventRow[])(base.GetChildRows(this.Table.ChildRelations["Unit_Event"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public GeoPointRow[] GetGeoPointRows() {
                if ((this.Table.ChildRelations["Unit_GeoPoint"] == null)) {
                    return new GeoPointRow[0];
                }
                else {
                    return ((GeoPointRow[])(base.GetChildRows(this.Table.ChildRelations["Unit_GeoPoint"])));
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class Unit2BossRow : global::System.Data.DataRow {
            
            private Unit2BossDataTable tableUnit2Boss;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal Unit2BossRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableUnit2Boss = ((Unit2BossDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UnitID {
                get {
                    return ((int)(this[this.tableUnit2Boss.UnitIDColumn]));
                }
                set {
                    this[this.tableUnit2Boss.UnitIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int BossID {
                get {
                    return ((int)(this[this.tableUnit2Boss.BossIDColumn]));
                }
                set {
                    this[this.tableUnit2Boss.BossIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public BossRow BossRow {
                get {
                    return ((BossRow)(this.GetParentRow(this.Table.ParentRelations["Boss_Unit2Boss"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Boss_Unit2Boss"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UnitRow UnitRow {
                get {
                    return ((UnitRow)(this.GetParentRow(this.Table.ParentRelations["Unit_Unit2Boss"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Unit_Unit2Boss"]);
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class Unit2CrewRow : global::System.Data.DataRow {
            
            private Unit2CrewDataTable tableUnit2Crew;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal Unit2CrewRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableUnit2Crew = ((Unit2CrewDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UnitID {
                get {
                    return ((int)(this[this.tableUnit2Crew.UnitIDColumn]));
                }
                set {
                    this[this.tableUnit2Crew.UnitIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int CrewID {
                get {
                    return ((int)(this[this.tableUnit2Crew.CrewIDColumn]));
                }
                set {
                    this[this.tableUnit2Crew.CrewIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UnitRow UnitRow {
                get {
                    return ((UnitRow)(this.GetParentRow(this.Table.ParentRelations["Unit_Unit2Crew"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Unit_Unit2Crew"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public CrewRow CrewRow {
                get {
                    return ((CrewRow)(this.GetParentRow(this.Table.ParentRelations["Crew_Unit2Crew"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Crew_Unit2Crew"]);
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class Unit2GroupRow : global::System.Data.DataRow {
            
            private Unit2GroupDataTable tableUnit2Group;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal Unit2GroupRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableUnit2Group = ((Unit2GroupDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UnitID {
                get {
                    return ((int)(this[this.tableUnit2Group.UnitIDColumn]));
                }
                set {
                    this[this.tableUnit2Group.UnitIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int GroupID {
                get {
                    return ((int)(this[this.tableUnit2Group.GroupIDColumn]));
                }
                set {
                    this[this.tableUnit2Group.GroupIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UnitRow UnitRow {
                get {
                    return ((UnitRow)(this.GetParentRow(this.Table.ParentRelations["Unit_Unit2Group"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Unit_Unit2Group"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public GroupRow GroupRow {
                get {
                    return ((GroupRow)(this.GetParentRow(this.Table.ParentRelations["Group_Unit2Group"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Group_Unit2Group"]);
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class Unit2LineRow : global::System.Data.DataRow {
            
            private Unit2LineDataTable tableUnit2Line;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal Unit2LineRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableUnit2Line = ((Unit2LineDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UnitID {
                get {
                    return ((int)(this[this.tableUnit2Line.UnitIDColumn]));
                }
                set {
                    this[this.tableUnit2Line.UnitIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int LineID {
                get {
                    return ((int)(this[this.tableUnit2Line.LineIDColumn]));
                }
                set {
                    this[this.tableUnit2Line.LineIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UnitRow UnitRow {
                get {
                    return ((UnitRow)(this.GetParentRow(this.Table.ParentRelations["Unit_Unit2Line"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Unit_Unit2Line"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public LineRow LineRow {
                get {
                    return ((LineRow)(this.GetParentRow(this.Table.ParentRelations["Line_Unit2Line"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Line_Unit2Line"]);
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class Unit2MapRow : global::System.Data.DataRow {
            
            private Unit2MapDataTable tableUnit2Map;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal Unit2MapRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableUnit2Map = ((Unit2MapDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UnitID {
                get {
                    return ((int)(this[this.tableUnit2Map.UnitIDColumn]));
                }
                set {
                    this[this.tableUnit2Map.UnitIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int MapID {
                get {
                    return ((int)(this[this.tableUnit2Map.MapIDColumn]));
                }
                set {
                    this[this.tableUnit2Map.MapIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UnitRow UnitRow {
                get {
                    return ((UnitRow)(this.GetParentRow(this.Table.ParentRelations["Unit_Unit2Map"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Unit_Unit2Map"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public MapRow MapRow {
                get {
                    return ((MapRow)(this.GetParentRow(this.Table.ParentRelations["Map_Unit2Map"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Map_Unit2Map"]);
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class UserRow : global::System.Data.DataRow {
            
            private UserDataTable tableUser;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UserRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableUser = ((UserDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int UserID {
                get {
                    return ((int)(this[this.tableUser.UserIDColumn]));
                }
                set {
                    this[this.tableUser.UserIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int PersonID {
                get {
                    try {
                        return ((int)(this[this.tableUser.PersonIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'PersonID\' in table \'User\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUser.PersonIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Nickname {
                get {
                    try {
                        return ((string)(this[this.tableUser.NicknameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Nickname\' in table \'User\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUser.NicknameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Password {
                get {
                    try {
                        return ((string)(this[this.tableUser.PasswordColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Password\' in table \'User\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUser.PasswordColumn] = value;
                }
            }
        }
    }
}

#pragma warning restore 1591
