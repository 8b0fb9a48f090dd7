namespace RalleLor.GuardTracker.Import.v3 {
    public partial class GuardTrackerDataSet : global::System.Data.DataSet {
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        protected override void ReadXmlSerializable(global::System.Xml.XmlReader reader) {
            if ((this.DetermineSchemaSerializationMode(reader) == global::System.Data.SchemaSerializationMode.IncludeSchema)) {
                this.Reset();
                global::System.Data.DataSet ds = new global::System.Data.DataSet();
                ds.ReadXml(reader);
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
                this.ReadXml(reader);
                this.InitVars();
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        protected override global::System.Xml.Schema.XmlSchema GetSchemaSerializable() {
            global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream();
            this.WriteXmlSchema(new global::System.Xml.XmlTextWriter(stream, null));
            stream.Position = 0;
            return global::System.Xml.Schema.XmlSchema.Read(new global::System.Xml.XmlTextReader(stream), null);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        internal void InitVars() {
            this.InitVars(true);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        internal void InitVars(bool initTable) {
            this.tableAddress = ((AddressDataTable)(base.Tables["Address"]));
            if ((initTable == true)) {
                if ((this.tableAddress != null)) {
                    this.tableAddress.InitVars();
                }
            }
            this.tableBoss = ((BossDataTable)(base.Tables["Boss"]));
            if ((initTable == true)) {
                if ((this.tableBoss != null)) {
                    this.tableBoss.InitVars();
                }
            }
            this.tableBuilding = ((BuildingDataTable)(base.Tables["Building"]));
            if ((initTable == true)) {
                if ((this.tableBuilding != null)) {
                    this.tableBuilding.InitVars();
                }
            }
            this.tableCar = ((CarDataTable)(base.Tables["Car"]));
            if ((initTable == true)) {
                if ((this.tableCar != null)) {
                    this.tableCar.InitVars();
                }
            }
            this.tableCrew = ((CrewDataTable)(base.Tables["Crew"]));
            if ((initTable == true)) {
                if ((this.tableCrew != null)) {
                    this.tableCrew.InitVars();
                }
            }
            this.tableEvent = ((EventDataTable)(base.Tables["Event"]));
            if ((initTable == true)) {
                if ((this.tableEvent != null)) {
                    this.tableEvent.InitVars();
                }
            }
            this.tableGeoPoint = ((GeoPointDataTable)(base.Tables["GeoPoint"]));
            if ((initTable == true)) {
                if ((this.tableGeoPoint != null)) {
                    this.tableGeoPoint.InitVars();
                }
            }
            this.tableGroup = ((GroupDataTable)(base.Tables["Group"]));
            if ((initTable == true)) {
                if ((this.tableGroup != null)) {
                    this.tableGroup.InitVars();
                }
            }
            this.tableInput = ((InputDataTable)(base.Tables["Input"]));
            if ((initTable == true)) {
                if ((this.tableInput != null)) {
                    this.tableInput.InitVars();
                }
            }
            this.tableLine = ((LineDataTable)(base.Tables["Line"]));
            if ((initTable == true)) {
                if ((this.tableLine != null)) {
                    this.tableLine.InitVars();
                }
            }
            this.tableMap = ((MapDataTable)(base.Tables["Map"]));
            if ((initTable == true)) {
                if ((this.tableMap != null)) {
                    this.tableMap.InitVars();
                }
            }
            this.tableOutput = ((OutputDataTable)(base.Tables["Output"]));
            if ((initTable == true)) {
                if ((this.tableOutput != null)) {
                    this.tableOutput.InitVars();
                }
            }
            this.tablePerson = ((PersonDataTable)(base.Tables["Person"]));
            if ((initTable == true)) {
                if ((this.tablePerson != null)) {
                    this.tablePerson.InitVars();
                }
            }
            this.tableSensor = ((SensorDataTable)(base.Tables["Sensor"]));
            if ((initTable == true)) {
                if ((this.tableSensor != null)) {
                    this.tableSensor.InitVars();
                }
            }
            this.tableUnit = ((UnitDataTable)(base.Tables["Unit"]));
            if ((initTable == true)) {
                if ((this.tableUnit != null)) {
                    this.tableUnit.InitVars();
                }
            }
            this.tableUnit2Boss = ((Unit2BossDataTable)(base.Tables["Unit2Boss"]));
            if ((initTable == true)) {
                if ((this.tableUnit2Boss != null)) {
                    this.tableUnit2Boss.InitVars();
                }
            }
            this.tableUnit2Crew = ((Unit2CrewDataTable)(base.Tables["Unit2Crew"]));
            if ((initTable == true)) {
                if ((this.tableUnit2Crew != null)) {
                    this.tableUnit2Crew.InitVars();
                }
            }
            this.tableUnit2Group = ((Unit2GroupDataTable)(base.Tables["Unit2Group"]));
            if ((initTable == true)) {
                if ((this.tableUnit2Group != null)) {
                    this.tableUnit2Group.InitVars();
                }
            }
            this.tableUnit2Line = ((Unit2LineDataTable)(base.Tables["Unit2Line"]));
            if ((initTable == true)) {
                if ((this.tableUnit2Line != null)) {
                    this.tableUnit2Line.InitVars();
                }
            }
            this.tableUnit2Map = ((Unit2MapDataTable)(base.Tables["Unit2Map"]));
            if ((initTable == true)) {
                if ((this.tableUnit2Map != null)) {
                    this.tableUnit2Map.InitVars();
                }
            }
            this.tableUser = ((UserDataTable)(base.Tables["User"]));
            if ((initTable == true)) {
                if ((this.tableUser != null)) {
                    this.tableUser.InitVars();
                }
            }
            this.tablePerimeter = ((PerimeterDataTable)(base.Tables["Perimeter"]));
            if ((initTable == true)) {
                if ((this.tablePerimeter != null)) {
                    this.tablePerimeter.InitVars();
                }
            }
            this.tableRawData = ((RawDataDataTable)(base.Tables["RawData"]));
            if ((initTable == true)) {
                if ((this.tableRawData != null)) {
                    this.tableRawData.InitVars();
                }
            }
            this.relationPerson_Boss = base.Relations["Person_Boss"];
            this.relationAddress_Building = base.Relations["Address_Building"];
            this.relationUnit_Building = base.Relations["Unit_Building"];
            this.relationUnit_Car = base.Relations["Unit_Car"];
            this.relationPerson_Crew = base.Relations["Person_Crew"];
            this.relationAddress_Crew = base.Relations["Address_Crew"];
            this.relationUnit_Input = base.Relations["Unit_Input"];
            this.relationSensor_Input = base.Relations["Sensor_Input"];
            this.relationUnit_Output = base.Relations["Unit_Output"];
            this.relationAddress_Person = base.Relations["Address_Person"];
            this.relationBoss_Unit2Boss = base.Relations["Boss_Unit2Boss"];
            this.relationUnit_Unit2Boss = base.Relations["Unit_Unit2Boss"];
            this.relationUnit_Unit2Crew = base.Relations["Unit_Unit2Crew"];
            this.relationCrew_Unit2Crew = base.Relations["Crew_Unit2Crew"];
            this.relationUnit_Unit2Group = base.Relations["Unit_Unit2Group"];
            this.relationGroup_Unit2Group = base.Relations["Group_Unit2Group"];
            this.relationUnit_Unit2Line = base.Relations["Unit_Unit2Line"];
            this.relationLine_Unit2Line = base.Relations["Line_Unit2Line"];
            this.relationUnit_Unit2Map = base.Relations["Unit_Unit2Map"];
            this.relationMap_Unit2Map = base.Relations["Map_Unit2Map"];
            this.relationPerson_User = base.Relations["Person_User"];
            this.relationUnit_Perimeter = base.Relations["Unit_Perimeter"];
            this.relationUnit_Event = base.Relations["Unit_Event"];
            this.relationUnit_GeoPoint = base.Relations["Unit_GeoPoint"];
            this.relationEvent_GeoPoint = base.Relations["Event_GeoPoint"];
            this.relationBoss_Event = base.Relations["Boss_Event"];
            this.relationRawData_Event = base.Relations["RawData_Event"];
        }
    }
}
