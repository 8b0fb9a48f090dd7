namespace RalleLor.GuardTracker.Import.v3
{
    using System;

    [Serializable()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("GuardTrackerDataSet")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    public partial class GuardTrackerDataSet : global::System.Data.DataSet
    {
        [System.Diagnostics.DebuggerNonUserCode()]
        private void InitClass()
        {
            this.DataSetName = "GuardTrackerDataSet";
            this.Prefix = "";
            this.Namespace = "http://tempuri.org/GuardTrackerDataSet.xsd";
            this.Locale = new System.Globalization.CultureInfo("");
            this.EnforceConstraints = true;
            this.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            this.tableAddress = new AddressDataTable();
            base.Tables.Add(this.tableAddress);
            this.tableBoss = new BossDataTable();
            base.Tables.Add(this.tableBoss);
            this.tableBuilding = new BuildingDataTable();
            base.Tables.Add(this.tableBuilding);
            this.tableCar = new CarDataTable();
            base.Tables.Add(this.tableCar);
            this.tableCrew = new CrewDataTable();
            base.Tables.Add(this.tableCrew);
            this.tableEvent = new EventDataTable();
            base.Tables.Add(this.tableEvent);
            this.tableGeoPoint = new GeoPointDataTable();
            base.Tables.Add(this.tableGeoPoint);
            this.tableGroup = new GroupDataTable();
            base.Tables.Add(this.tableGroup);
            this.tableInput = new InputDataTable();
            base.Tables.Add(this.tableInput);
            this.tableLine = new LineDataTable();
            base.Tables.Add(this.tableLine);
            this.tableMap = new MapDataTable();
            base.Tables.Add(this.tableMap);
            this.tableOutput = new OutputDataTable();
            base.Tables.Add(this.tableOutput);
            this.tablePerson = new PersonDataTable();
            base.Tables.Add(this.tablePerson);
            this.tableSensor = new SensorDataTable();
            base.Tables.Add(this.tableSensor);
            this.tableUnit = new UnitDataTable();
            base.Tables.Add(this.tableUnit);
            this.tableUnit2Boss = new Unit2BossDataTable();
            base.Tables.Add(this.tableUnit2Boss);
            this.tableUnit2Crew = new Unit2CrewDataTable();
            base.Tables.Add(this.tableUnit2Crew);
            this.tableUnit2Group = new Unit2GroupDataTable();
            base.Tables.Add(this.tableUnit2Group);
            this.tableUnit2Line = new Unit2LineDataTable();
            base.Tables.Add(this.tableUnit2Line);
            this.tableUnit2Map = new Unit2MapDataTable();
            base.Tables.Add(this.tableUnit2Map);
            this.tableUser = new UserDataTable();
            base.Tables.Add(this.tableUser);
            this.tablePerimeter = new PerimeterDataTable();
            base.Tables.Add(this.tablePerimeter);
            this.tableRawData = new RawDataDataTable();
            base.Tables.Add(this.tableRawData);

            global::System.Data.ForeignKeyConstraint fkc;

            fkc = new global::System.Data.ForeignKeyConstraint("Person_Boss", new global::System.Data.DataColumn[] {
                        this.tablePerson.PersonIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoss.PersonIDColumn});

            this.tableBoss.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;

            fkc = new global::System.Data.ForeignKeyConstraint("Address_Building", new global::System.Data.DataColumn[] {
                        this.tableAddress.AddressIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableBuilding.AddressIDColumn});

            this.tableBuilding.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("Unit_Building", new global::System.Data.DataColumn[] {
                        this.tableUnit.UnitIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableBuilding.UnitIDColumn});

            this.tableBuilding.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;

            fkc = new global::System.Data.ForeignKeyConstraint("Unit_Car", new global::System.Data.DataColumn[] {
                        this.tableUnit.UnitIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCar.UnitIDColumn});

            this.tableCar.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;

            fkc = new global::System.Data.ForeignKeyConstraint("Person_Crew", new global::System.Data.DataColumn[] {
                        this.tablePerson.PersonIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCrew.PersonIDColumn});

            this.tableCrew.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("Address_Crew", new global::System.Data.DataColumn[] {
                        this.tableAddress.AddressIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCrew.AddressIDColumn});

            this.tableCrew.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;

            fkc = new global::System.Data.ForeignKeyConstraint("Unit_Input", new global::System.Data.DataColumn[] {
                        this.tableUnit.UnitIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableInput.UnitIDColumn});

            this.tableInput.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;

            fkc = new global::System.Data.ForeignKeyConstraint("Sensor_Input", new global::System.Data.DataColumn[] {
                        this.tableSensor.SensorIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableInput.SensorIDColumn});

            this.tableInput.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;

            fkc = new global::System.Data.ForeignKeyConstraint("Unit_Output", new global::System.Data.DataColumn[] {
                        this.tableUnit.UnitIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableOutput.UnitIDColumn});

            this.tableOutput.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;

            fkc = new global::System.Data.ForeignKeyConstraint("Address_Person", new global::System.Data.DataColumn[] {
                        this.tableAddress.AddressIDColumn}, new global::System.Data.DataColumn[] {
                        this.tablePerson.AddressIDColumn});

            this.tablePerson.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;

            fkc = new global::System.Data.ForeignKeyConstraint("Boss_Unit2Boss", new global::System.Data.DataColumn[] {
                        this.tableBoss.BossIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableUnit2Boss.BossIDColumn});

            this.tableUnit2Boss.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("Unit_Unit2Boss", new global::System.Data.DataColumn[] {
                        this.tableUnit.UnitIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableUnit2Boss.UnitIDColumn});

            this.tableUnit2Boss.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;

            fkc = new global::System.Data.ForeignKeyConstraint("Unit_Unit2Crew", new global::System.Data.DataColumn[] {
                        this.tableUnit.UnitIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableUnit2Crew.UnitIDColumn});

            this.tableUnit2Crew.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;

            fkc = new global::System.Data.ForeignKeyConstraint("Crew_Unit2Crew", new global::System.Data.DataColumn[] {
                        this.tableCrew.CrewIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableUnit2Crew.CrewIDColumn});

            this.tableUnit2Crew.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;

            fkc = new global::System.Data.ForeignKeyConstraint("Unit_Unit2Group", new global::System.Data.DataColumn[] {
                        this.tableUnit.UnitIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableUnit2Group.UnitIDColumn});

            this.tableUnit2Group.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;

            fkc = new global::System.Data.ForeignKeyConstraint("Group_Unit2Group", new global::System.Data.DataColumn[] {
                        this.tableGroup.GroupIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableUnit2Group.GroupIDColumn});

            this.tableUnit2Group.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;

            fkc = new global::System.Data.ForeignKeyConstraint("Unit_Unit2Line", new global::System.Data.DataColumn[] {
                        this.tableUnit.UnitIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableUnit2Line.UnitIDColumn});

            this.tableUnit2Line.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("Line_Unit2Line", new global::System.Data.DataColumn[] {
                        this.tableLine.LineIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableUnit2Line.LineIDColumn});

            this.tableUnit2Line.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;

            fkc = new global::System.Data.ForeignKeyConstraint("Unit_Unit2Map", new global::System.Data.DataColumn[] {
                        this.tableUnit.UnitIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableUnit2Map.UnitIDColumn});

            this.tableUnit2Map.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("Map_Unit2Map", new global::System.Data.DataColumn[] {
                        this.tableMap.MapIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableUnit2Map.MapIDColumn});

            this.tableUnit2Map.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;

            fkc = new global::System.Data.ForeignKeyConstraint("Person_User", new global::System.Data.DataColumn[] {
                        this.tablePerson.PersonIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableUser.PersonIDColumn});

            this.tableUser.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;

            fkc = new global::System.Data.ForeignKeyConstraint("Unit_Perimeter", new global::System.Data.DataColumn[] {
                        this.tableUnit.UnitIDColumn}, new global::System.Data.DataColumn[] {
                        this.tablePerimeter.UnitIDColumn});

            this.tablePerimeter.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            this.relationPerson_Boss = new global::System.Data.DataRelation("Person_Boss", new global::System.Data.DataColumn[] {
                            this.tablePerson.PersonIDColumn}, new global::System.Data.DataColumn[] {
                            this.tableBoss.PersonIDColumn}, false);
            this.Relations.Add(this.relationPerson_Boss);
            this.relationAddress_Building = new global::System.Data.DataRelation("Address_Building", new global::System.Data.DataColumn[] {
                            this.tableAddress.AddressIDColumn}, new global::System.Data.DataColumn[] {
                            this.tableBuilding.AddressIDColumn}, false);
            this.Relations.Add(this.relationAddress_Building);
            this.relationUnit_Building = new global::System.Data.DataRelation("Unit_Building", new global::System.Data.DataColumn[] {
                            this.tableUnit.UnitIDColumn}, new global::System.Data.DataColumn[] {
                            this.tableBuilding.UnitIDColumn}, false);
            this.Relations.Add(this.relationUnit_Building);
            this.relationUnit_Car = new global::System.Data.DataRelation("Unit_Car", new global::System.Data.DataColumn[] {
                            this.tableUnit.UnitIDColumn}, new global::System.Data.DataColumn[] {
                            this.tableCar.UnitIDColumn}, false);
            this.Relations.Add(this.relationUnit_Car);
            this.relationPerson_Crew = new global::System.Data.DataRelation("Person_Crew", new global::System.Data.DataColumn[] {
                            this.tablePerson.PersonIDColumn}, new global::System.Data.DataColumn[] {
                            this.tableCrew.PersonIDColumn}, false);
            this.Relations.Add(this.relationPerson_Crew);
            this.relationAddress_Crew = new global::System.Data.DataRelation("Address_Crew", new global::System.Data.DataColumn[] {
                            this.tableAddress.AddressIDColumn}, new global::System.Data.DataColumn[] {
                            this.tableCrew.AddressIDColumn}, false);
            this.Relations.Add(this.relationAddress_Crew);
            this.relationUnit_Input = new global::System.Data.DataRelation("Unit_Input", new global::System.Data.DataColumn[] {
                            this.tableUnit.UnitIDColumn}, new global::System.Data.DataColumn[] {
                            this.tableInput.UnitIDColumn}, false);
            this.Relations.Add(this.relationUnit_Input);
            this.relationSensor_Input = new global::System.Data.DataRelation("Sensor_Input", new global::System.Data.DataColumn[] {
                            this.tableSensor.SensorIDColumn}, new global::System.Data.DataColumn[] {
                            this.tableInput.SensorIDColumn}, false);
            this.Relations.Add(this.relationSensor_Input);
            this.relationUnit_Output = new global::System.Data.DataRelation("Unit_Output", new global::System.Data.DataColumn[] {
                            this.tableUnit.UnitIDColumn}, new global::System.Data.DataColumn[] {
                            this.tableOutput.UnitIDColumn}, false);
            this.Relations.Add(this.relationUnit_Output);
            this.relationAddress_Person = new global::System.Data.DataRelation("Address_Person", new global::System.Data.DataColumn[] {
                            this.tableAddress.AddressIDColumn}, new global::System.Data.DataColumn[] {
                            this.tablePerson.AddressIDColumn}, false);
            this.Relations.Add(this.relationAddress_Person);
            this.relationBoss_Unit2Boss = new global::System.Data.DataRelation("Boss_Unit2Boss", new global::System.Data.DataColumn[] {
                            this.tableBoss.BossIDColumn}, new global::System.Data.DataColumn[] {
                            this.tableUnit2Boss.BossIDColumn}, false);
            this.Relations.Add(this.relationBoss_Unit2Boss);
            this.relationUnit_Unit2Boss = new global::System.Data.DataRelation("Unit_Unit2Boss", new global::System.Data.DataColumn[] {
                            this.tableUnit.UnitIDColumn}, new global::System.Data.DataColumn[] {
                            this.tableUnit2Boss.UnitIDColumn}, false);
            this.Relations.Add(this.relationUnit_Unit2Boss);
            this.relationUnit_Unit2Crew = new global::System.Data.DataRelation("Unit_Unit2Crew", new global::System.Data.DataColumn[] {
                            this.tableUnit.UnitIDColumn}, new global::System.Data.DataColumn[] {
                            this.tableUnit2Crew.UnitIDColumn}, false);
            this.Relations.Add(this.relationUnit_Unit2Crew);
            this.relationCrew_Unit2Crew = new global::System.Data.DataRelation("Crew_Unit2Crew", new global::System.Data.DataColumn[] {
                            this.tableCrew.CrewIDColumn}, new global::System.Data.DataColumn[] {
                            this.tableUnit2Crew.CrewIDColumn}, false);
            this.Relations.Add(this.relationCrew_Unit2Crew);
            this.relationUnit_Unit2Group = new global::System.Data.DataRelation("Unit_Unit2Group", new global::System.Data.DataColumn[] {
                            this.tableUnit.UnitIDColumn}, new global::System.Data.DataColumn[] {
                            this.tableUnit2Group.UnitIDColumn}, false);
            this.Relations.Add(this.relationUnit_Unit2Group);
            this.relationGroup_Unit2Group = new global::System.Data.DataRelation("Group_Unit2Group", new global::System.Data.DataColumn[] {
                            this.tableGroup.GroupIDColumn}, new global::System.Data.DataColumn[] {
                            this.tableUnit2Group.GroupIDColumn}, false);
            this.Relations.Add(this.relationGroup_Unit2Group);
            this.relationUnit_Unit2Line = new global::System.Data.DataRelation("Unit_Unit2Line", new global::System.Data.DataColumn[] {
                            this.tableUnit.UnitIDColumn}, new global::System.Data.DataColumn[] {
                            this.tableUnit2Line.UnitIDColumn}, false);
            this.Relations.Add(this.relationUnit_Unit2Line);
            this.relationLine_Unit2Line = new global::System.Data.DataRelation("Line_Unit2Line", new global::System.Data.DataColumn[] {
                            this.tableLine.LineIDColumn}, new global::System.Data.DataColumn[] {
                            this.tableUnit2Line.LineIDColumn}, false);
            this.Relations.Add(this.relationLine_Unit2Line);
            this.relationUnit_Unit2Map = new global::System.Data.DataRelation("Unit_Unit2Map", new global::System.Data.DataColumn[] {
                            this.tableUnit.UnitIDColumn}, new global::System.Data.DataColumn[] {
                            this.tableUnit2Map.UnitIDColumn}, false);
            this.Relations.Add(this.relationUnit_Unit2Map);
            this.relationMap_Unit2Map = new global::System.Data.DataRelation("Map_Unit2Map", new global::System.Data.DataColumn[] {
                            this.tableMap.MapIDColumn}, new global::System.Data.DataColumn[] {
                            this.tableUnit2Map.MapIDColumn}, false);
            this.Relations.Add(this.relationMap_Unit2Map);
            this.relationPerson_User = new global::System.Data.DataRelation("Person_User", new global::System.Data.DataColumn[] {
                            this.tablePerson.PersonIDColumn}, new global::System.Data.DataColumn[] {
                            this.tableUser.PersonIDColumn}, false);
            this.Relations.Add(this.relationPerson_User);
            this.relationUnit_Perimeter = new global::System.Data.DataRelation("Unit_Perimeter", new global::System.Data.DataColumn[] {
                            this.tableUnit.UnitIDColumn}, new global::System.Data.DataColumn[] {
                            this.tablePerimeter.UnitIDColumn}, false);
            this.Relations.Add(this.relationUnit_Perimeter);
            this.relationUnit_Event = new global::System.Data.DataRelation("Unit_Event", new global::System.Data.DataColumn[] {
                            this.tableUnit.UnitIDColumn}, new global::System.Data.DataColumn[] {
                            this.tableEvent.UnitIDColumn}, false);
            this.Relations.Add(this.relationUnit_Event);
            this.relationUnit_GeoPoint = new global::System.Data.DataRelation("Unit_GeoPoint", new global::System.Data.DataColumn[] {
                            this.tableUnit.UnitIDColumn}, new global::System.Data.DataColumn[] {
                            this.tableGeoPoint.UnitIDColumn}, false);
            this.Relations.Add(this.relationUnit_GeoPoint);
            this.relationEvent_GeoPoint = new global::System.Data.DataRelation("Event_GeoPoint", new global::System.Data.DataColumn[] {
                            this.tableEvent.EventIDColumn}, new global::System.Data.DataColumn[] {
                            this.tableGeoPoint.EventIDColumn}, false);
            this.Relations.Add(this.relationEvent_GeoPoint);
            this.relationBoss_Event = new global::System.Data.DataRelation("Boss_Event", new global::System.Data.DataColumn[] {
                            this.tableBoss.BossIDColumn}, new global::System.Data.DataColumn[] {
                            this.tableEvent.BossIDColumn}, false);
            this.Relations.Add(this.relationBoss_Event);
            this.relationRawData_Event = new global::System.Data.DataRelation("RawData_Event", new global::System.Data.DataColumn[] {
                            this.tableRawData.IDColumn}, new global::System.Data.DataColumn[] {
                            this.tableEvent.RawDataIDColumn}, false);
            this.Relations.Add(this.relationRawData_Event);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeAddress()
        {
            return false;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeBoss()
        {
            return false;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeBuilding()
        {
            return false;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeCar()
        {
            return false;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeCrew()
        {
            return false;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeEvent()
        {
            return false;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeGeoPoint()
        {
            return false;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeGroup()
        {
            return false;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeInput()
        {
            return false;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeLine()
        {
            return false;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeMap()
        {
            return false;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeOutput()
        {
            return false;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializePerson()
        {
            return false;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeSensor()
        {
            return false;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeUnit()
        {
            return false;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeUnit2Boss()
        {
            return false;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeUnit2Crew()
        {
            return false;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeUnit2Group()
        {
            return false;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeUnit2Line()
        {
            return false;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeUnit2Map()
        {
            return false;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeUser()
        {
            return false;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializePerimeter()
        {
            return false;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private bool ShouldSerializeRawData()
        {
            return false;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void SchemaChanged(object sender, global::System.ComponentModel.CollectionChangeEventArgs e)
        {
            if ((e.Action == global::System.ComponentModel.CollectionChangeAction.Remove))
            {
                this.InitVars();
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedDataSetSchema(global::System.Xml.Schema.XmlSchemaSet xs)
        {
            GuardTrackerDataSet ds = new GuardTrackerDataSet();
            global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
            global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
            global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
            any.Namespace = ds.Namespace;
            sequence.Items.Add(any);
            type.Particle = sequence;
            global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
            if (xs.Contains(dsSchema.TargetNamespace))
            {
                global::System.IO.MemoryStream s1 = new global::System.IO.MemoryStream();
                global::System.IO.MemoryStream s2 = new global::System.IO.MemoryStream();
                try
                {
                    global::System.Xml.Schema.XmlSchema schema = null;
                    dsSchema.Write(s1);
                    for (global::System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); )
                    {
                        schema = ((global::System.Xml.Schema.XmlSchema)(schemas.Current));
                        s2.SetLength(0);
                        schema.Write(s2);
                        if ((s1.Length == s2.Length))
                        {
                            s1.Position = 0;
                            s2.Position = 0;
                            for (; ((s1.Position != s1.Length) 
                                        && (s1.ReadByte() == s2.ReadByte())); )
                            {
                                ;
                            }
                            if ((s1.Position == s1.Length))
                            {
                                return type;
                            }
                        }
                    }
                }
                finally
                {
                    if ((s1 != null))
                    {
                        s1.Close();
                    }
                    if ((s2 != null))
                    {
                        s2.Close();
                    }
                }
            }
            xs.Add(dsSchema);
            return type;
        }

        [Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class UnitDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable
        {
            private global::System.Data.DataColumn columnUnitID;

            private global::System.Data.DataColumn columnNumber;

            private global::System.Data.DataColumn columnBlocked;

            private global::System.Data.DataColumn columnPassword;

            private global::System.Data.DataColumn columnFirmware;

            private global::System.Data.DataColumn columnMobile;

            private global::System.Data.DataColumn columnModemProtocol;

            private global::System.Data.DataColumn columnState;

            private global::System.Data.DataColumn columnPollMode;

            private global::System.Data.DataColumn columnCallFailAlarm;

            private global::System.Data.DataColumn columnBalans;

            private global::System.Data.DataColumn columnBalansTime;

            private global::System.Data.DataColumn columnBalansNotAvailable;

            private global::System.Data.DataColumn columnImei;

            [System.Diagnostics.DebuggerNonUserCode()]
            public UnitDataTable()
            {
                this.TableName = "Unit";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            internal UnitDataTable(global::System.Data.DataTable table)
            {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive))
                {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString()))
                {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace))
                {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            protected UnitDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context)
            {
                this.InitVars();
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn UnitIDColumn
            {
                get
                {
                    return this.columnUnitID;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn NumberColumn
            {
                get
                {
                    return this.columnNumber;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn BlockedColumn
            {
                get
                {
                    return this.columnBlocked;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn PasswordColumn
            {
                get
                {
                    return this.columnPassword;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn FirmwareColumn
            {
                get
                {
                    return this.columnFirmware;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn MobileColumn
            {
                get
                {
                    return this.columnMobile;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn ModemProtocolColumn
            {
                get
                {
                    return this.columnModemProtocol;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn StateColumn
            {
                get
                {
                    return this.columnState;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn PollModeColumn
            {
                get
                {
                    return this.columnPollMode;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn CallFailAlarmColumn
            {
                get
                {
                    return this.columnCallFailAlarm;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn BalansColumn
            {
                get
                {
                    return this.columnBalans;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn BalansTimeColumn
            {
                get
                {
                    return this.columnBalansTime;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn BalansNotAvailableColumn
            {
                get
                {
                    return this.columnBalansNotAvailable;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn ImeiColumn
            {
                get
                {
                    return this.columnImei;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count
            {
                get
                {
                    return this.Rows.Count;
                }
            }
        }
    }
}
