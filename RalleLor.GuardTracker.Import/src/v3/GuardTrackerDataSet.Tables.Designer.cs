using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Common.ObjectModel;

namespace RalleLor.GuardTracker.Import.v3 {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.Serializable()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("GuardTrackerDataSet")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    public partial class GuardTrackerDataSet : global::System.Data.DataSet {

        private AddressDataTable tableAddress;
        
        private BossDataTable tableBoss;
        
        private BuildingDataTable tableBuilding;
        
        private CarDataTable tableCar;
        
        private CrewDataTable tableCrew;
        
        private EventDataTable tableEvent;
        
        private GeoPointDataTable tableGeoPoint;
        
        private GroupDataTable tableGroup;
        
        private InputDataTable tableInput;
        
        private LineDataTable tableLine;
        
        private MapDataTable tableMap;
        
        private OutputDataTable tableOutput;
        
        private PersonDataTable tablePerson;
        
        private SensorDataTable tableSensor;
        
        private UnitDataTable tableUnit;
        
        private Unit2BossDataTable tableUnit2Boss;
        
        private Unit2CrewDataTable tableUnit2Crew;
        
        private Unit2GroupDataTable tableUnit2Group;
        
        private Unit2LineDataTable tableUnit2Line;
        
        private Unit2MapDataTable tableUnit2Map;
        
        private UserDataTable tableUser;
        
        private PerimeterDataTable tablePerimeter;
        
        private RawDataDataTable tableRawData;
        
        private global::System.Data.DataRelation relationPerson_Boss;
        
        private global::System.Data.DataRelation relationAddress_Building;
        
        private global::System.Data.DataRelation relationUnit_Building;
        
        private global::System.Data.DataRelation relationUnit_Car;
        
        private global::System.Data.DataRelation relationPerson_Crew;
        
        private global::System.Data.DataRelation relationAddress_Crew;
        
        private global::System.Data.DataRelation relationUnit_Input;
        
        private global::System.Data.DataRelation relationSensor_Input;
        
        private global::System.Data.DataRelation relationUnit_Output;
        
        private global::System.Data.DataRelation relationAddress_Person;
        
        private global::System.Data.DataRelation relationBoss_Unit2Boss;
        
        private global::System.Data.DataRelation relationUnit_Unit2Boss;
        
        private global::System.Data.DataRelation relationUnit_Unit2Crew;
        
        private global::System.Data.DataRelation relationCrew_Unit2Crew;
        
        private global::System.Data.DataRelation relationUnit_Unit2Group;
        
        private global::System.Data.DataRelation relationGroup_Unit2Group;
        
        private global::System.Data.DataRelation relationUnit_Unit2Line;
        
        private global::System.Data.DataRelation relationLine_Unit2Line;
        
        private global::System.Data.DataRelation relationUnit_Unit2Map;
        
        private global::System.Data.DataRelation relationMap_Unit2Map;
        
        private global::System.Data.DataRelation relationPerson_User;
        
        private global::System.Data.DataRelation relationUnit_Perimeter;
        
        private global::System.Data.DataRelation relationUnit_Event;

        private global::System.Data.DataRelation relationUnit_GeoPoint;
        
        private global::System.Data.DataRelation relationEvent_GeoPoint;
        
        private global::System.Data.DataRelation relationBoss_Event;

        private global::System.Data.DataRelation relationRawData_Event;
        
        private global::System.Data.SchemaSerializationMode _schemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;

        #region Extensions

        public static GeoPoint CreateGeoPoint(GeoPointRow row) {
            DateTime timestamp = row.IsTimeStampNull() ? DateTime.MinValue : row.TimeStamp;
            double lat = row.IsLatNull() ? double.NaN : row.Lat;
            double lon = row.IsLonNull() ? double.NaN : row.Lon;
            double altitude = row.IsAltitudeNull() ? double.NaN : row.Altitude;
            double speed = row.IsSpeedNull() ? double.NaN : row.Speed;
            double course = row.IsCourseNull() ? double.NaN : row.Course;
            int status = row.IsDataStatusNull() ? 0 : row.DataStatus;
            if (status == 0 || double.IsNaN(lat) || double.IsNaN(lon)) return null;
            return new GeoPoint(timestamp, lat, lon, altitude, speed, course);
        }

        public static InputRow[] GetActualInputs(UnitRow unitRow, int inputsCount) {
            var inputRows = unitRow.GetInputRows();
            var actualInputs = new List<InputRow>();
            for (int i = 0; i < inputsCount; ++i) {
                var foundRow = Array.Find(inputRows, row => row.Number == i + 1);
                if (foundRow != null) actualInputs.Add(foundRow);
            }
            return actualInputs.ToArray();
        }

        public InputRow AddDefaultInputRow(UnitRow unitRow, int inputNumber) {
            return AddDefaultInputRow(this.Input, unitRow, inputNumber);
        }

        private InputRow AddDefaultInputRow(
            InputDataTable inputTable, UnitRow unitRow, int inputNumber) {

            InputRow inputRow = inputTable.NewInputRow();
            inputRow.UnitRow = unitRow;
            inputRow.Number = inputNumber;
            inputRow.Analog = false;
            inputRow.ValueRatio = (inputNumber < 3) ? 15 : 5;
            inputRow.Name = string.Format("{0} {1}", GTLocalizer.GetString(GTStringId.BtnInput), inputNumber);
            inputRow.ActiveStateId = "ON";
            inputRow.ActiveStateDesc = GTLocalizer.GetString(GTStringId.DeviceActive);
            inputRow.PassiveStateId = "OFF";
            inputRow.PassiveStateDesc = GTLocalizer.GetString(GTStringId.DevicePassive);
            inputRow.State = 0;
            inputRow.Identifier = "SENSOR" + inputNumber.ToString();
            inputRow.Use = true;
            inputRow.EventMode = EventMode.OnStateChange;
            inputRow.SetStateNull();
            inputRow.SetValueNull();
            inputTable.AddInputRow(inputRow);
            return inputRow;
        }

        public OutputRow AddDefaultOutputRow(UnitRow unitRow, int outputNumber) {
            return AddDefaultOutputRow(this.Output, unitRow, outputNumber);
        }

        private OutputRow AddDefaultOutputRow(
            OutputDataTable outputTable, UnitRow unitRow, int outputNumber) {

            OutputRow outputRow;
            if (outputNumber <= 2) {
                outputRow = outputTable.NewOutputRow();
                outputRow.UnitRow = unitRow;
                outputRow.Number = outputNumber;
                outputRow.Relay = true;
                outputRow.Name = string.Format("{0} {1}", GTLocalizer.GetString(GTStringId.BtnRele), outputNumber);
                outputRow.Identifier = string.Format("RELE{0}", outputNumber);
                outputRow.ActionOnDesc = GTLocalizer.GetString(GTStringId.RelayActivate);
                outputRow.ActiveStateDesc = GTLocalizer.GetString(GTStringId.RelayActive);
                outputRow.ActionOffDesc = GTLocalizer.GetString(GTStringId.RelayDeactivate);
                outputRow.PassiveStateDesc = GTLocalizer.GetString(GTStringId.RelayPassive);
                outputRow.Use = true;
                outputRow.SetStateNull();
                outputTable.AddOutputRow(outputRow);
                return outputRow;
            }

            var physicalOutputNumber = outputNumber - 2;
            outputRow = outputTable.NewOutputRow();
            outputRow.UnitRow = unitRow;
            outputRow.Number = outputNumber;
            outputRow.Relay = false;
            outputRow.Name = string.Format("{0} {1}", GTLocalizer.GetString(GTStringId.BtnOutput), physicalOutputNumber);
            outputRow.Identifier = string.Format("OUT{0}", physicalOutputNumber);
            outputRow.ActionOnDesc = GTLocalizer.GetString(GTStringId.OutputActivate);
            outputRow.ActiveStateDesc = GTLocalizer.GetString(GTStringId.OutputActive);
            outputRow.ActionOffDesc = GTLocalizer.GetString(GTStringId.OutputDeactivate);
            outputRow.PassiveStateDesc = GTLocalizer.GetString(GTStringId.OutputPassive);
            outputRow.Use = true;
            outputRow.SetStateNull();
            outputTable.AddOutputRow(outputRow);
            return outputRow;
        }

        public PerimeterRow AddDefaultPerimeterRow(UnitRow unitRow, int perimeterNumber) {
            return AddDefaultPerimeterRow(this.Perimeter, unitRow, perimeterNumber);
        }

        private PerimeterRow AddDefaultPerimeterRow(
            PerimeterDataTable perimeterTable, UnitRow unitRow, int perimeterNumber) {

            PerimeterRow perimeterRow = perimeterTable.NewPerimeterRow();
            perimeterRow.UnitRow = unitRow;
            perimeterRow.Number = perimeterNumber;
            perimeterRow.Identifier = DefaultData.GetPartitionSmsIdentifier(perimeterNumber);
            perimeterRow.Name = string.Format(GTLocalizer.GetString(GTStringId.DefaultPerimeterName), perimeterNumber);
            perimeterRow.Enable = true;
            perimeterTable.AddPerimeterRow(perimeterRow);
            return perimeterRow;
        }

        #endregion

        #region Constructors
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public GuardTrackerDataSet() {
            BeginInit();
            InitClass();
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new global::System.ComponentModel.CollectionChangeEventHandler(SchemaChanged);
            Tables.CollectionChanged += schemaChangedHandler1;
            base.Relations.CollectionChanged += schemaChangedHandler1;
            EndInit();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected GuardTrackerDataSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context, false) {
            if ((this.IsBinarySerialized(info, context) == true)) {
                this.InitVars(false);
                global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
                this.Tables.CollectionChanged += schemaChangedHandler1;
                this.Relations.CollectionChanged += schemaChangedHandler1;
                return;
            }
            string strSchema = ((string)(info.GetValue("XmlSchema", typeof(string))));
            if ((this.DetermineSchemaSerializationMode(info, context) == global::System.Data.SchemaSerializationMode.IncludeSchema)) {
                global::System.Data.DataSet ds = new global::System.Data.DataSet();
                ds.ReadXmlSchema(new global::System.Xml.XmlTextReader(new global::System.IO.StringReader(strSchema)));
                if ((ds.Tables["Address"] != null)) {
                    base.Tables.Add(new AddressDataTable(ds.Tables["Address"]));
                }
                if ((ds.Tables["Boss"] != null)) {
                    base.Tables.Add(new BossDataTable(ds.Tables["Boss"]));
                }
                if ((ds.Tables["Building"] != null)) {
                    base.Tables.Add(new BuildingDataTable(ds.Tables["Building"]));
                }
                if ((ds.Tables["Car"] != null)) {
                    base.Tables.Add(new CarDataTable(ds.Tables["Car"]));
                }
                if ((ds.Tables["Crew"] != null)) {
                    base.Tables.Add(new CrewDataTable(ds.Tables["Crew"]));
                }
                if ((ds.Tables["Event"] != null)) {
                    base.Tables.Add(new EventDataTable(ds.Tables["Event"]));
                }
                if ((ds.Tables["GeoPoint"] != null)) {
                    base.Tables.Add(new GeoPointDataTable(ds.Tables["GeoPoint"]));
                }
                if ((ds.Tables["Group"] != null)) {
                    base.Tables.Add(new GroupDataTable(ds.Tables["Group"]));
                }
                if ((ds.Tables["Input"] != null)) {
                    base.Tables.Add(new InputDataTable(ds.Tables["Input"]));
                }
                if ((ds.Tables["Line"] != null)) {
                    base.Tables.Add(new LineDataTable(ds.Tables["Line"]));
                }
                if ((ds.Tables["Map"] != null)) {
                    base.Tables.Add(new MapDataTable(ds.Tables["Map"]));
                }
                if ((ds.Tables["Output"] != null)) {
                    base.Tables.Add(new OutputDataTable(ds.Tables["Output"]));
                }
                if ((ds.Tables["Person"] != null)) {
                    base.Tables.Add(new PersonDataTable(ds.Tables["Person"]));
                }
                if ((ds.Tables["Sensor"] != null)) {
                    base.Tables.Add(new SensorDataTable(ds.Tables["Sensor"]));
                }
                if ((ds.Tables["Unit"] != null)) {
                    base.Tables.Add(new UnitDataTable(ds.Tables["Unit"]));
                }
                if ((ds.Tables["Unit2Boss"] != null)) {
                    base.Tables.Add(new Unit2BossDataTable(ds.Tables["Unit2Boss"]));
                }
                if ((ds.Tables["Unit2Crew"] != null)) {
                    base.Tables.Add(new Unit2CrewDataTable(ds.Tables["Unit2Crew"]));
                }
                if ((ds.Tables["Unit2Group"] != null)) {
                    base.Tables.Add(new Unit2GroupDataTable(ds.Tables["Unit2Group"]));
                }
                if ((ds.Tables["Unit2Line"] != null)) {
                    base.Tables.Add(new Unit2LineDataTable(ds.Tables["Unit2Line"]));
                }
                if ((ds.Tables["Unit2Map"] != null)) {
                    base.Tables.Add(new Unit2MapDataTable(ds.Tables["Unit2Map"]));
                }
                if ((ds.Tables["User"] != null)) {
                    base.Tables.Add(new UserDataTable(ds.Tables["User"]));
                }
                if ((ds.Tables["Perimeter"] != null)) {
                    base.Tables.Add(new PerimeterDataTable(ds.Tables["Perimeter"]));
                }
                if ((ds.Tables["RawData"] != null)) {
                    base.Tables.Add(new RawDataDataTable(ds.Tables["RawData"]));
                }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                this.Merge(ds, false, global::System.Data.MissingSchemaAction.Add);
                this.InitVars();
            }
            else {
                this.ReadXmlSchema(new global::System.Xml.XmlTextReader(new global::System.IO.StringReader(strSchema)));
            }
            this.GetSerializationData(info, context);
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler;
            base.Relations.CollectionChanged += schemaChangedHandler;
        }
        
        #endregion

        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public AddressDataTable Address {
            get {
                return this.tableAddress;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public BossDataTable Boss {
            get {
                return this.tableBoss;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public BuildingDataTable Building {
            get {
                return this.tableBuilding;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public CarDataTable Car {
            get {
                return this.tableCar;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public CrewDataTable Crew {
            get {
                return this.tableCrew;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public EventDataTable Event {
            get {
                return this.tableEvent;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public GeoPointDataTable GeoPoint {
            get {
                return this.tableGeoPoint;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public GroupDataTable Group {
            get {
                return this.tableGroup;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public InputDataTable Input {
            get {
                return this.tableInput;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public LineDataTable Line {
            get {
                return this.tableLine;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public MapDataTable Map {
            get {
                return this.tableMap;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public OutputDataTable Output {
            get {
                return this.tableOutput;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public PersonDataTable Person {
            get {
                return this.tablePerson;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public SensorDataTable Sensor {
            get {
                return this.tableSensor;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public UnitDataTable Unit {
            get {
                return this.tableUnit;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public Unit2BossDataTable Unit2Boss {
            get {
                return this.tableUnit2Boss;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public Unit2CrewDataTable Unit2Crew {
            get {
                return this.tableUnit2Crew;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public Unit2GroupDataTable Unit2Group {
            get {
                return this.tableUnit2Group;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public Unit2LineDataTable Unit2Line {
            get {
                return this.tableUnit2Line;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public Unit2MapDataTable Unit2Map {
            get {
                return this.tableUnit2Map;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public UserDataTable User {
            get {
                return this.tableUser;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public PerimeterDataTable Perimeter {
            get {
                return this.tablePerimeter;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public RawDataDataTable RawData {
            get {
                return this.tableRawData;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.Browsable(true)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public override global::System.Data.SchemaSerializationMode SchemaSerializationMode {
            get {
                return this._schemaSerializationMode;
            }
            set {
                this._schemaSerializationMode = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public new global::System.Data.DataTableCollection Tables {
            get {
                return base.Tables;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public new global::System.Data.DataRelationCollection Relations {
            get {
                return base.Relations;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void InitializeDerivedDataSet() {
            BeginInit();
            InitClass();
            EndInit();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override global::System.Data.DataSet Clone() {
            GuardTrackerDataSet cln = ((GuardTrackerDataSet)(base.Clone()));
            cln.InitVars();
            cln.SchemaSerializationMode = this.SchemaSerializationMode;
            return cln;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override bool ShouldSerializeTables() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override bool ShouldSerializeRelations() {
            return false;
        }
    }
}
