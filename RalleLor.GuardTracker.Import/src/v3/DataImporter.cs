/*
 * Copies one saved GuardTracker database into the element model held by an IElementSession: the
 * static Import fills a GuardTrackerDataSet through DataAccessLayer, then a private instance walks
 * its tables. Creation runs first and links run last. Each Create step turns source rows into
 * session elements and, for every kind except users and sensor-free buildings or vehicles, records
 * them in an int-keyed table under the source row's ID. The Link steps then read the association
 * tables and join the stored elements by those IDs. Nullable columns become empty strings, false
 * or a fixed default, and invalid SMS fields fall back to preset identifiers.
 */
namespace RalleLor.GuardTracker.Import.v3
{
    using System;
    using System.Collections.Generic;
    using RalleLor.GuardTracker.Common.Communications.Gsm;
    using RalleLor.GuardTracker.Common.ObjectModel;
    using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
    using RalleLor.GuardTracker.Common.Extensions;
    using RalleLor.GuardTracker.Common.Utils;

    using InputEventMode = RalleLor.GuardTracker.Import.v3.InputEventMode;
    using InputEventModeCommon = RalleLor.GuardTracker.Common.ObjectModel.InputEventMode;

    ////////////////////////////////////////////////////////////////////////////////

    internal class DataImporter
    {
        /// <summary>
        /// Dataset filled by the static Import before this instance exists; every Create and Link
        /// step only reads from it.
        /// </summary>
        private readonly GuardTrackerDataSet ds;
        private readonly IElementSession session;

        /// <summary>
        /// Lookup tables map source primary keys to the elements created for them; they are written
        /// only during creation and read by ConvertInput and the Link methods, so creation must
        /// finish first.
        /// </summary>
        private readonly Dictionary<int, ISensor> sensorTable = new Dictionary<int, ISensor>();
        private readonly Dictionary<int, IUnit> unitTable = new Dictionary<int, IUnit>();
        private readonly Dictionary<int, IResponsible> responsibleTable = new Dictionary<int, IResponsible>();
        private readonly Dictionary<int, ISquad> squadTable = new Dictionary<int, ISquad>();
        private readonly Dictionary<int, IGroup> groupTable = new Dictionary<int, IGroup>();
        private readonly Dictionary<int, IModem> modemTable = new Dictionary<int, IModem>();

        /// <summary>
        /// Private so that the only entry point is the static Import, which guarantees the dataset
        /// is already filled.
        /// </summary>
        private DataImporter(
            GuardTrackerDataSet ds, IElementSession session)
        {
            this.ds = ds;
            this.session = session;
        }

        ////////////////////////////////////////////////////////////////////////////////

        public static void Import(string fileName, IElementSession session)
        {
            // Both the dataset and the data access layer are disposed by the using blocks,
            // including when any import step throws.
            using (var ds = new GuardTrackerDataSet())
            {
                using (var dal = new DataAccessLayer(fileName))
                {
                    // The dataset must be filled before the importer is built, because every later
                    // step reads ds directly.
                    dal.FillMainPart(ds);

                    DataImporter importer = new DataImporter(ds, session);
                    importer.Import();
                }
            }
        }

        ////////////////////////////////////////////////////////////////////////////////

        private void Import()
        {
            // Sensors come first because ConvertInput, reached from CreateBuildings and
            // CreateVehicles, resolves each input's SensorID through sensorTable.
            CreateSensors();
            CreateBuildings();
            CreateVehicles();
            CreateResponsibles();

            // Squads, groups and modems only fill their own tables; users feed no table, so their
            // position has no effect on linking.
            CreateSquads();
            CreateGroups();
            CreateModems();
            CreateUsers();

            // Links need both unitTable and the partner table complete, so they run after every
            // Create step.
            LinkUnitsWithResponsibles();
            LinkUnitsWithSquads();
            LinkUnitsWithGroups();
            LinkUnitsWithModems();
        }

        ////////////////////////////////////////////////////////////////////////////////

        private void CreateSensors()
        {
            foreach (GuardTrackerDataSet.SensorRow sensorRow in ds.Sensor.Rows)
            {
                CreateSensor(sensorRow);
            }
        }

        /// <summary>
        /// Every sensor row yields one element, and its SensorID becomes the key that inputs later
        /// use to find it.
        /// </summary>
        private void CreateSensor(GuardTrackerDataSet.SensorRow sensorRow)
        {
            ISensor sensor = session.CreateElement<ISensor>();
            sensor.Name = sensorRow.IsNameNull() ? string.Empty : sensorRow.Name;
            sensor.Expression = sensorRow.IsExpressionNull() ? string.Empty : sensorRow.Expression;
            sensor.UnitMeasure = sensorRow.IsUnitMeasureNull() ? string.Empty : sensorRow.UnitMeasure;

            // Dictionary.Add throws ArgumentException on a repeated key, so two sensor rows with
            // the same SensorID abort the import.
            sensorTable.Add(sensorRow.SensorID, sensor);
        }

        ////////////////////////////////////////////////////////////////////////////////

        private void CreateBuildings()
        {
            foreach (GuardTrackerDataSet.BuildingRow buildingRow in ds.Building.Rows)
            {
                CreateBuilding(buildingRow);
            }
        }

        /// <summary>
        /// A building is always created in the session, but only one with a unit row gets unit and
        /// device settings and becomes linkable.
        /// </summary>
        private void CreateBuilding(GuardTrackerDataSet.BuildingRow buildingRow)
        {
            IBuilding building = session.CreateElement<IBuilding>();
            building.Name = buildingRow.IsNameNull() ? string.Empty : buildingRow.Name;
            building.Comments = buildingRow.IsCommentsNull() ? string.Empty : buildingRow.Comments;

            // Without an address row the building's Address object keeps whatever values the
            // session gave it.
            if (buildingRow.AddressRow != null)
            {
                ConvertAddress(buildingRow.AddressRow, building.Address);
            }

            // Buildings without a unit row are left out of unitTable, so association rows that
            // point at them are ignored later.
            if (buildingRow.UnitRow != null)
            {
                ConvertUnit(buildingRow.UnitRow, building);
                // Buildings and vehicles share unitTable, so a building and a car carrying the
                // same UnitID make this Add throw.
                unitTable.Add(buildingRow.UnitID, building);
            }
        }

        ////////////////////////////////////////////////////////////////////////////////

        private void CreateVehicles()
        {
            foreach (GuardTrackerDataSet.CarRow carRow in ds.Car.Rows)
            {
                CreateVehicle(carRow);
            }
        }

        /// <summary>
        /// Mirrors CreateBuilding for car rows: vehicle fields are copied, and only a car with a
        /// unit row gets device settings and an entry in unitTable.
        /// </summary>
        private void CreateVehicle(GuardTrackerDataSet.CarRow carRow)
        {
            IVehicle vehicle = session.CreateElement<IVehicle>();
            vehicle.Name = carRow.IsNameNull() ? string.Empty : carRow.Name;
            vehicle.Comments = carRow.IsCommentsNull() ? string.Empty : carRow.Comments;
            vehicle.Model = carRow.IsModelNull() ? string.Empty : carRow.Model;
            vehicle.LicensePlate = carRow.IsLicensePlateNull() ? string.Empty : carRow.LicensePlate;
            vehicle.VIN = carRow.IsVINNull() ? string.Empty : carRow.VIN;
            vehicle.BodyType = carRow.IsBodyTypeNull() ? string.Empty : carRow.BodyType;
            vehicle.Color = carRow.IsBodyColorNull() ? string.Empty : carRow.BodyColor;

            // A car without a unit row is created but stays absent from unitTable and cannot be
            // linked to responsibles, squads, groups or modems.
            if (carRow.UnitRow != null)
            {
                ConvertUnit(carRow.UnitRow, vehicle);
                unitTable.Add(carRow.UnitID, vehicle);
            }
        }

        ////////////////////////////////////////////////////////////////////////////////

        private void ConvertUnit(GuardTrackerDataSet.UnitRow unitRow, IUnit unit)
        {
            // A null Number leaves the unit's existing Number untouched instead of overwriting it.
            if (!unitRow.IsNumberNull())
            {
                unit.Number = unitRow.Number;
            }

            // A null Blocked column reads as not blocked; only a stored true blocks the unit.
            unit.Blocked = !unitRow.IsBlockedNull() && unitRow.Blocked;

            // Firmware is applied first, so the later input, output and partition lookups in
            // ConvertDevice see the device type and firmware already assigned.
            ConvertDeviceFirmware(unitRow, unit.Device);
            ConvertDevice(unitRow, unit.Device);
        }

        /// <summary>
        /// Matches the protocol name exactly and case-sensitively: "V.110" gives V110, while
        /// "V.32", an empty string from a null column or any other text all give V32.
        /// </summary>
        private CsdProtocol ConvertModemProtocol(string protocolName)
        {
            switch(protocolName)
            {
                case "V.110":
                    return CsdProtocol.V110;

                case "V.32":
                    return CsdProtocol.V32;

                default:
                    return CsdProtocol.V32;
            }
        }

        /// <summary>
        /// The firmware column is compared as a whole string against a fixed list, and each entry
        /// sets device type, modification and firmware version together.
        /// </summary>
        private void ConvertDeviceFirmware(GuardTrackerDataSet.UnitRow unitRow, IDevice device)
        {
            string value = unitRow.IsFirmwareNull() ? string.Empty : unitRow.Firmware;

            // String switch is an exact, case-sensitive match; for example "CCU6225-G v.G.04.08"
            // selects MinCCU6225G40, while the same text with extra spaces falls to the default
            // branch.
            switch(value)
            {
                case "CCU6225-G v.G.02.05":
                    device.DeviceType = DeviceType.CCU6225;
                    device.DeviceModification = DeviceModification.G;
                    device.FirmwareVersion = FirmwareVersion.MinCCU6225G;
                    break;

                case "CCU6225-G v.G.02.06/v.G.04.06":
                    device.DeviceType = DeviceType.CCU6225;
                    device.DeviceModification = DeviceModification.G;
                    device.FirmwareVersion = FirmwareVersion.MinCCU6225G30;
                    break;

                case "CCU6225-G v.G.04.08":
                    device.DeviceType = DeviceType.CCU6225;
                    device.DeviceModification = DeviceModification.G;
                    device.FirmwareVersion = FirmwareVersion.MinCCU6225G40;
                    break;

                case "CCU6225-G v.G.06.12":
                    device.DeviceType = DeviceType.CCU6225;
                    device.DeviceModification = DeviceModification.G;
                    device.FirmwareVersion = FirmwareVersion.MinCCU6225G60;
                    break;

                case "CCU6225-H v.H.05.06":
                    device.DeviceType = DeviceType.CCU6225;
                    device.DeviceModification = DeviceModification.H;
                    device.FirmwareVersion = FirmwareVersion.MinCCU6225H60;
                    break;

                case "CCU6225-LT v.LT.05.02":
                    device.DeviceType = DeviceType.CCU6225;
                    device.DeviceModification = DeviceModification.LT;
                    device.FirmwareVersion = FirmwareVersion.MinCCU6225LT60;
                    break;

                case "CCU6225-MZ v.MZ.05.06":
                    device.DeviceType = DeviceType.CCU6225;
                    device.DeviceModification = DeviceModification.MZ;
                    device.FirmwareVersion = FirmwareVersion.MinCCU6225MZ60;
                    break;

                case "CCU6225-S v.S.01.03/v.S.03.03":
                    device.DeviceType = DeviceType.CCU6225;
                    device.DeviceModification = DeviceModification.S;
                    device.FirmwareVersion = FirmwareVersion.MinCCU6225S;
                    break;

                case "CCU6225-S v.S.05.05":
                    device.DeviceType = DeviceType.CCU6225;
                    device.DeviceModification = DeviceModification.S;
                    device.FirmwareVersion = FirmwareVersion.MinCCU6225S50;
                    break;

                case "CCU825-S v.S.01.00":
                    device.DeviceType = DeviceType.CCU825;
                    device.DeviceModification = DeviceModification.S;
                    device.FirmwareVersion = FirmwareVersion.MinCCU825S;
                    break;

                case "CCU825-B v.B.01.00":
                    device.DeviceType = DeviceType.CCU825;
                    device.DeviceModification = DeviceModification.B;
                    device.FirmwareVersion = FirmwareVersion.MinCCU825B;
                    break;

                case "CCU825-SZ v.SZ.01.00":
                    device.DeviceType = DeviceType.CCU825;
                    device.DeviceModification = DeviceModification.SZ;
                    device.FirmwareVersion = FirmwareVersion.MinCCU825SZ;
                    break;

                case "CCU825-S+E011 v.S.01.00":
                    device.DeviceType = DeviceType.CCU825;
                    device.DeviceModification = DeviceModification.SE011;
                    device.FirmwareVersion = FirmwareVersion.MinCCU825SE;
                    break;

                case "CCU825-SZ+E011 v.SZ.01.00":
                    device.DeviceType = DeviceType.CCU825;
                    device.DeviceModification = DeviceModification.SE011;
                    device.FirmwareVersion = FirmwareVersion.MinCCU825SZE;
                    break;

                // Null, empty or unlisted firmware gives the same result as "CCU6225-S v.S.05.05":
                // CCU6225, modification S, MinCCU6225S50.
                default:
                    device.DeviceType = DeviceType.CCU6225;
                    device.DeviceModification = DeviceModification.S;
                    device.FirmwareVersion = FirmwareVersion.MinCCU6225S50;
                    break;
            }
        }

        /// <summary>
        /// Copies the unit's communication settings, then fills inputs, outputs and partitions of
        /// the same device.
        /// </summary>
        private void ConvertDevice(GuardTrackerDataSet.UnitRow unitRow, IDevice device)
        {
            string smsPassword = unitRow.IsPasswordNull() ? string.Empty : unitRow.Password;
            // A password that fails DataValidator is replaced with the literal "PASSWORD" rather
            // than kept.
            device.SmsPassword = DataValidator.IsSmsPasswordValid(smsPassword) ? smsPassword : "PASSWORD";
            device.MobileNumber = unitRow.IsMobileNull() ? string.Empty : unitRow.Mobile;
            // A null ModemProtocol is passed on as an empty string, which ConvertModemProtocol
            // turns into V32.
            device.CsdProtocol = ConvertModemProtocol(unitRow.IsModemProtocolNull() ? string.Empty : unitRow.ModemProtocol);
            // Autopolling is enabled only when PollMode is present and true.
            device.State.AutopollEnabled = !unitRow.IsPollModeNull() && unitRow.PollMode;

            // Конфигурация зон, входов-выходов, разделов
            ConvertInputs(unitRow, device);
            ConvertOutputs(unitRow, device);
            ConvertPerimeters(unitRow, device);
        }

        /// <summary>
        /// Updates inputs that already exist on the device; rows cannot add inputs.
        /// </summary>
        private void ConvertInputs(GuardTrackerDataSet.UnitRow unitRow, IDevice device)
        {
            GuardTrackerDataSet.InputRow[] inputRows = unitRow.GetInputRows();

            if (inputRows == null || inputRows.Length == 0)
            {
                return;
            }

            foreach (GuardTrackerDataSet.InputRow inputRow in inputRows)
            {
                // A row without a Number cannot be matched to an input and is skipped.
                if (inputRow.IsNumberNull())
                {
                    continue;
                }

                // A null result means the device has no input with this number, and the row is
                // then ignored.
                IInput input = device.GetInputByNumber(inputRow.Number);

                if (input != null)
                {
                    ConvertInput(inputRow, input);
                }
            }
        }

        /// <summary>
        /// Copies one input row onto a device input, with fixed fallbacks for SMS identifiers that
        /// fail validation.
        /// </summary>
        private void ConvertInput(GuardTrackerDataSet.InputRow inputRow, IInput input)
        {
            input.Name = inputRow.IsNameNull() ? string.Empty : inputRow.Name;

            string smsId = inputRow.IsIdentifierNull() ? string.Empty : inputRow.Identifier;
            // Fallback identifier comes from DefaultData and depends on the input's own number, so
            // each input gets its own default.
            input.SmsIdentifier = DataValidator.IsSmsIdentifierValid(smsId) ? smsId : DefaultData.GetInputSmsIdentifier(input.Number);

            string activeId = inputRow.IsActiveStateIdNull() ? string.Empty : inputRow.ActiveStateId;
            // Invalid or missing state identifiers become "ON" for the active state and "OFF" for
            // the passive one.
            input.ActiveStateSmsIdentifier = DataValidator.IsSmsIdentifierValid(activeId) ? activeId : "ON";

            string passiveId = inputRow.IsPassiveStateIdNull() ? string.Empty : inputRow.PassiveStateId;
            input.PassiveStateSmsIdentifier = DataValidator.IsSmsIdentifierValid(passiveId) ? passiveId : "OFF";

            input.ActiveStateDescription = inputRow.IsActiveStateDescNull() ? string.Empty : inputRow.ActiveStateDesc;
            input.PassiveStateDescription = inputRow.IsPassiveStateDescNull() ? string.Empty : inputRow.PassiveStateDesc;
            input.Analog = !inputRow.IsAnalogNull() && inputRow.Analog;
            // Hidden is the inverse of Use, and a null Use counts as hidden: Use true gives
            // visible, while Use false or null gives hidden.
            input.Hidden = inputRow.IsUseNull() || !inputRow.Use;
            input.ActiveStateEventSound = inputRow.IsActiveStateEventSoundNull() ? string.Empty : inputRow.ActiveStateEventSound;
            input.PassiveStateEventSound = inputRow.IsPassiveStateEventSoundNull() ? string.Empty : inputRow.PassiveStateEventSound;

            // When EventMode is null the input keeps its current mode; otherwise the stored
            // integer is cast to the v3 enum and mapped to the common one.
            if (!inputRow.IsEventModeNull())
            {
                input.EventMode = ConvertInputEventMode((InputEventMode)inputRow.EventMode);
            }

            if (!inputRow.IsValueRatioNull())
            {
                input.Factor = inputRow.ValueRatio;
            }

            ISensor sensor;
            // A sensor is attached only when SensorID is present and that sensor was created
            // earlier; an unknown ID leaves input.Sensor as it was.
            if (!inputRow.IsSensorIDNull() && sensorTable.TryGetValue(inputRow.SensorID, out sensor))
            {
                input.Sensor = sensor;
            }
        }

        /// <summary>
        /// Maps only Alarm and Info; any other stored value, including an integer with no named
        /// member, throws InternalException and stops the whole import.
        /// </summary>
        private InputEventModeCommon ConvertInputEventMode(InputEventMode mode)
        {
            switch(mode)
            {
                case InputEventMode.Alarm:
                    return InputEventModeCommon.Alarm;

                case InputEventMode.Info:
                    return InputEventModeCommon.Info;

                // An unmapped event mode is treated as an internal error instead of being given a
                // default.
                default:
                    throw new InternalException();
            }
        }

        /// <summary>
        /// Same pattern as ConvertInputs: rows without a Number, or whose number the device lacks,
        /// are skipped.
        /// </summary>
        private void ConvertOutputs(GuardTrackerDataSet.UnitRow unitRow, IDevice device)
        {
            GuardTrackerDataSet.OutputRow[] outputRows = unitRow.GetOutputRows();

            if (outputRows == null || outputRows.Length == 0)
            {
                return;
            }

            foreach (GuardTrackerDataSet.OutputRow outputRow in outputRows)
            {
                if (outputRow.IsNumberNull())
                {
                    continue;
                }

                IOutput output = device.GetOutputByNumber(outputRow.Number);

                if (output != null)
                {
                    ConvertOutput(outputRow, output);
                }
            }
        }

        /// <summary>
        /// Copies names, descriptions and the relay flag onto an existing device output.
        /// </summary>
        private void ConvertOutput(GuardTrackerDataSet.OutputRow outputRow, IOutput output)
        {
            output.Name = outputRow.IsNameNull() ? string.Empty : outputRow.Name;
            output.ActionOnDescription = outputRow.IsActionOnDescNull() ? string.Empty : outputRow.ActionOnDesc;
            output.ActionOffDescription = outputRow.IsActionOffDescNull() ? string.Empty : outputRow.ActionOffDesc;
            output.ActiveStateDescription = outputRow.IsActiveStateDescNull() ? string.Empty : outputRow.ActiveStateDesc;
            output.PassiveStateDescription = outputRow.IsPassiveStateDescNull() ? string.Empty : outputRow.PassiveStateDesc;
            output.Relay = !outputRow.IsRelayNull() && outputRow.Relay;
            // As with inputs, a null or false Use hides the output.
            output.Hidden = outputRow.IsUseNull() || !outputRow.Use;

            string smsId = outputRow.IsIdentifierNull() ? string.Empty : outputRow.Identifier;
            // An invalid identifier is replaced by a per-number default from DefaultData.
            output.SmsIdentifier = DataValidator.IsSmsIdentifierValid(smsId) ? smsId : DefaultData.GetOutputSmsIdentifier(output.Number);
        }

        /// <summary>
        /// Source perimeter rows are matched to device partitions by number; unmatched or
        /// numberless rows are skipped.
        /// </summary>
        private void ConvertPerimeters(GuardTrackerDataSet.UnitRow unitRow, IDevice device)
        {
            GuardTrackerDataSet.PerimeterRow[] perimeterRows = unitRow.GetPerimeterRows();

            if (perimeterRows == null || perimeterRows.Length == 0)
            {
                return;
            }

            foreach (GuardTrackerDataSet.PerimeterRow perimeterRow in perimeterRows)
            {
                if (perimeterRow.IsNumberNull())
                {
                    continue;
                }

                IPartition perimeter = device.GetPartitionByNumber(perimeterRow.Number);

                if (perimeter != null)
                {
                    ConvertPerimeter(perimeterRow, perimeter);
                }
            }
        }

        /// <summary>
        /// Sets name, SMS identifier and visibility of one partition from its perimeter row.
        /// </summary>
        private void ConvertPerimeter(GuardTrackerDataSet.PerimeterRow perimeterRow, IPartition partition)
        {
            partition.Name = perimeterRow.IsNameNull() ? string.Empty : perimeterRow.Name;

            string smsId = perimeterRow.IsIdentifierNull() ? string.Empty : perimeterRow.Identifier;
            partition.SmsIdentifier = DataValidator.IsSmsIdentifierValid(smsId) ? smsId : DefaultData.GetPartitionSmsIdentifier(partition.Number);

            // Visibility uses the Enable column, not Use: null or false Enable hides the
            // partition.
            partition.Hidden = perimeterRow.IsEnableNull() || !perimeterRow.Enable;
        }

        /// <summary>
        /// Shared by buildings, persons and squads; text fields become empty when null.
        /// </summary>
        private void ConvertAddress(GuardTrackerDataSet.AddressRow addressRow, IAddress address)
        {
            address.Country = addressRow.IsCountryNull() ? string.Empty : addressRow.Country;
            address.City = addressRow.IsCityNull() ? string.Empty : addressRow.City;
            address.Street = addressRow.IsStreetNull() ? string.Empty : addressRow.Street;
            address.BuildingNo = addressRow.IsBuildingNull() ? string.Empty : addressRow.Building;
            address.FlatNo = addressRow.IsFlatNull() ? string.Empty : addressRow.Flat;
            // Coordinates stay null rather than defaulting to 0, so a missing position is not
            // placed at 0,0.
            address.Latitude = addressRow.IsLatNull() ? (double?)null : addressRow.Lat;
            address.Longitude = addressRow.IsLonNull() ? (double?)null : addressRow.Lon;
        }

        ////////////////////////////////////////////////////////////////////////////////

        private void CreateResponsibles()
        {
            foreach (GuardTrackerDataSet.BossRow bossRow in ds.Boss.Rows)
            {
                CreateResponsible(bossRow);
            }
        }

        /// <summary>
        /// Each boss row becomes a responsible, with person details copied only when a person row
        /// is linked.
        /// </summary>
        private void CreateResponsible(GuardTrackerDataSet.BossRow bossRow)
        {
            IResponsible responsible = session.CreateElement<IResponsible>();
            responsible.Comments = bossRow.IsCommentsNull() ? string.Empty : bossRow.Comments;
            responsible.TouchKey = bossRow.IsTouchKeyNull() ? string.Empty : bossRow.TouchKey;
            responsible.TouchKeyIdentifier = bossRow.IsTouchKeyIdentifierNull() ? string.Empty : bossRow.TouchKeyIdentifier;

            if (bossRow.PersonRow != null)
            {
                ConvertPerson(bossRow.PersonRow, responsible.Person);
            }

            // Keyed by BossID, the value Unit2Boss rows later use; a repeated BossID makes Add
            // throw.
            responsibleTable.Add(bossRow.BossID, responsible);
        }

        /// <summary>
        /// Fills an existing IPerson owned by the caller's element; nothing is created here.
        /// </summary>
        private void ConvertPerson(GuardTrackerDataSet.PersonRow personRow, IPerson person)
        {
            person.FirstName = personRow.IsFirstNameNull() ? string.Empty : personRow.FirstName;
            person.MiddleName = personRow.IsMiddleNameNull() ? string.Empty : personRow.MiddleName;
            // The source LastName column feeds Surname.
            person.Surname = personRow.IsLastNameNull() ? string.Empty : personRow.LastName;
            person.Mobile = personRow.IsMobileNull() ? string.Empty : personRow.Mobile;
            person.Phone = personRow.IsPhoneNull() ? string.Empty : personRow.Phone;

            if (personRow.AddressRow != null)
            {
                ConvertAddress(personRow.AddressRow, person.Address);
            }
        }

        ////////////////////////////////////////////////////////////////////////////////

        private void CreateSquads()
        {
            foreach (GuardTrackerDataSet.CrewRow crewRow in ds.Crew.Rows)
            {
                CreateSquad(crewRow);
            }
        }

        /// <summary>
        /// Each crew row becomes a squad whose Chief is filled from the linked person row and whose
        /// Address from the crew's own address row.
        /// </summary>
        private void CreateSquad(GuardTrackerDataSet.CrewRow crewRow)
        {
            ISquad squad = session.CreateElement<ISquad>();
            squad.Name = crewRow.IsNameNull() ? string.Empty : crewRow.Name;
            squad.Comments = crewRow.IsCommentsNull() ? string.Empty : crewRow.Comments;
            squad.Phone = crewRow.IsPhoneNull() ? string.Empty : crewRow.Phone;
            // The radio call column feeds CallSign.
            squad.CallSign = crewRow.IsRadioCallNull() ? string.Empty : crewRow.RadioCall;

            if (crewRow.PersonRow != null)
            {
                ConvertPerson(crewRow.PersonRow, squad.Chief);
            }

            if (crewRow.AddressRow != null)
            {
                ConvertAddress(crewRow.AddressRow, squad.Address);
            }

            // Keyed by CrewID so Unit2Crew rows can find the squad.
            squadTable.Add(crewRow.CrewID, squad);
        }

        ////////////////////////////////////////////////////////////////////////////////

        private void CreateGroups()
        {
            foreach (GuardTrackerDataSet.GroupRow groupRow in ds.Group.Rows)
            {
                CreateGroup(groupRow);
            }
        }

        /// <summary>
        /// Groups carry only a name and comments; their value is in the later unit links.
        /// </summary>
        private void CreateGroup(GuardTrackerDataSet.GroupRow groupRow)
        {
            IGroup group = session.CreateElement<IGroup>();

            group.Name = groupRow.IsNameNull() ? string.Empty : groupRow.Name;
            group.Comments = groupRow.IsCommentsNull() ? string.Empty : groupRow.Comments;

            groupTable.Add(groupRow.GroupID, group);
        }

        ////////////////////////////////////////////////////////////////////////////////

        private void CreateModems()
        {
            foreach (GuardTrackerDataSet.LineRow lineRow in ds.Line.Rows)
            {
                CreateModem(lineRow);
            }
        }

        /// <summary>
        /// Each line row becomes a modem; its LineMode bit field is split into four independent
        /// flags.
        /// </summary>
        private void CreateModem(GuardTrackerDataSet.LineRow lineRow)
        {
            IModem modem = session.CreateElement<IModem>();

            modem.Name = lineRow.IsLineNameNull() ? string.Empty : lineRow.LineName;
            modem.PortName = lineRow.IsPortNameNull() ? string.Empty : lineRow.PortName;

            // A null LineMode is read as 0, so all four capability flags end up false.
            int lineMode = lineRow.IsLineModeNull() ? 0 : lineRow.LineMode;

            // Each flag tests one LineMode bit; for example, a value holding only the Sms and Bind
            // bits enables outgoing SMS and unit bindings, while both CSD call flags stay false.
            modem.OutgoingSmsEnabled = ((lineMode & (int)LineMode.Sms) != 0);
            modem.IncomingCsdCallsEnabled = ((lineMode & (int)LineMode.Incoming) != 0);
            modem.OutgoingCsdCallsEnabled = ((lineMode & (int)LineMode.Outgoing) != 0);
            modem.UnitBindingsEnabled = ((lineMode & (int)LineMode.Bind) != 0);

            // A null LineVoiceMode is read as 0 and cast; a value that names no LineVoiceMode
            // member reaches the default branch of ConvertLineVoiceMode and throws.
            LineVoiceMode voiceMode = (LineVoiceMode)(lineRow.IsLineVoiceModeNull() ? 0 : lineRow.LineVoiceMode);

            modem.VoiceMode = ConvertLineVoiceMode(voiceMode);

            modemTable.Add(lineRow.LineID, modem);
        }

        /// <summary>
        /// Maps the stored voice mode one to one onto ModemVoiceMode members.
        /// </summary>
        private ModemVoiceMode ConvertLineVoiceMode(LineVoiceMode voiceMode)
        {
            switch(voiceMode)
            {
                case LineVoiceMode.None:
                    return ModemVoiceMode.None;

                case LineVoiceMode.Arm:
                    return ModemVoiceMode.StateArm;

                case LineVoiceMode.Disarm:
                    return ModemVoiceMode.StateDisarm;

                case LineVoiceMode.Alarm:
                    return ModemVoiceMode.StateAlarm;

                case LineVoiceMode.Test:
                    return ModemVoiceMode.StateTest;

                // An unmapped voice mode aborts the import instead of falling back to None.
                default:
                    throw new InternalException();
            }
        }

        ////////////////////////////////////////////////////////////////////////////////

        private void CreateUsers()
        {
            foreach (GuardTrackerDataSet.UserRow userRow in ds.User.Rows)
            {
                CreateUser(userRow);
            }
        }

        /// <summary>
        /// Users are created in the session but kept in no table, so no association step refers to
        /// them.
        /// </summary>
        private void CreateUser(GuardTrackerDataSet.UserRow userRow)
        {
            string login = userRow.IsNicknameNull() ? string.Empty : userRow.Nickname;

            // Any account whose login equals "admin", regardless of case, is skipped entirely, so
            // its password, rights and person are not imported.
            if (string.Equals(login, "admin", StringComparison.InvariantCultureIgnoreCase))
            {
                return;
            }

            IUser user = session.CreateElement<IUser>();

            user.Login = login;
            user.Password = userRow.IsPasswordNull() ? string.Empty : userRow.Password;
            user.Comments = userRow.IsCommentsNull() ? string.Empty : userRow.Comments;
            // Admin rights are granted only when AdminRules is present and true.
            user.AdminRights = (!userRow.IsAdminRulesNull() && userRow.AdminRules);

            // The person is copied into the user's own Person object when a person row is linked.
            if (userRow.PersonRow != null)
            {
                ConvertPerson(userRow.PersonRow, user.Person);
            }
        }

        ////////////////////////////////////////////////////////////////////////////////

        private void LinkUnitsWithResponsibles()
        {
            foreach (GuardTrackerDataSet.Unit2BossRow unit2BossRow in ds.Unit2Boss.Rows)
            {
                LinkUnitWithResponsible(unit2BossRow);
            }
        }

        /// <summary>
        /// Adds a responsible to a unit only when both IDs are present and both elements were
        /// created; otherwise the row is dropped silently.
        /// </summary>
        private void LinkUnitWithResponsible(GuardTrackerDataSet.Unit2BossRow unit2BossRow)
        {
            IUnit unit;
            // The IsNull check comes before reading UnitID because the typed row property throws
            // StrongTypingException on a null column.
            if (unit2BossRow.IsNull(ds.Unit2Boss.UnitIDColumn) || !unitTable.TryGetValue(unit2BossRow.UnitID, out unit))
            {
                return;
            }

            IResponsible responsible;
            // A BossID that is null or unknown, such as one for a row never imported, skips the
            // link.
            if (unit2BossRow.IsNull(ds.Unit2Boss.BossIDColumn) || !responsibleTable.TryGetValue(unit2BossRow.BossID, out responsible))
            {
                return;
            }

            // Each association row adds one entry, so the unit gets one responsible per valid row.
            unit.Responsibles.Add(responsible);
        }

        ////////////////////////////////////////////////////////////////////////////////

        private void LinkUnitsWithSquads()
        {
            foreach (GuardTrackerDataSet.Unit2CrewRow unit2CrewRow in ds.Unit2Crew.Rows)
            {
                LinkUnitWithSquad(unit2CrewRow);
            }
        }

        /// <summary>
        /// Same checks as LinkUnitWithResponsible, applied to Unit2Crew rows and squadTable.
        /// </summary>
        private void LinkUnitWithSquad(GuardTrackerDataSet.Unit2CrewRow unit2CrewRow)
        {
            IUnit unit;
            if (unit2CrewRow.IsNull(ds.Unit2Crew.UnitIDColumn) || !unitTable.TryGetValue(unit2CrewRow.UnitID, out unit))
            {
                return;
            }

            ISquad squad;
            if (unit2CrewRow.IsNull(ds.Unit2Crew.CrewIDColumn) || !squadTable.TryGetValue(unit2CrewRow.CrewID, out squad))
            {
                return;
            }

            unit.Squads.Add(squad);
        }

        ////////////////////////////////////////////////////////////////////////////////

        private void LinkUnitsWithGroups()
        {
            foreach (GuardTrackerDataSet.Unit2GroupRow unit2GroupRow in ds.Unit2Group.Rows)
            {
                LinkUnitWithGroup(unit2GroupRow);
            }
        }

        /// <summary>
        /// Same checks, applied to Unit2Group rows and groupTable.
        /// </summary>
        private void LinkUnitWithGroup(GuardTrackerDataSet.Unit2GroupRow unit2GroupRow)
        {
            IUnit unit;
            if (unit2GroupRow.IsNull(ds.Unit2Group.UnitIDColumn) || !unitTable.TryGetValue(unit2GroupRow.UnitID, out unit))
            {
                return;
            }

            IGroup group;
            if (unit2GroupRow.IsNull(ds.Unit2Group.GroupIDColumn) || !groupTable.TryGetValue(unit2GroupRow.GroupID, out group))
            {
                return;
            }

            unit.Groups.Add(group);
        }

        ////////////////////////////////////////////////////////////////////////////////

        private void LinkUnitsWithModems()
        {
            foreach (GuardTrackerDataSet.Unit2LineRow unit2LineRow in ds.Unit2Line.Rows)
            {
                LinkUnitWithModem(unit2LineRow);
            }
        }

        /// <summary>
        /// Same checks, applied to Unit2Line rows and modemTable.
        /// </summary>
        private void LinkUnitWithModem(GuardTrackerDataSet.Unit2LineRow unit2LineRow)
        {
            IUnit unit;
            if (unit2LineRow.IsNull(ds.Unit2Line.UnitIDColumn) || !unitTable.TryGetValue(unit2LineRow.UnitID, out unit))
            {
                return;
            }

            IModem modem;
            if (unit2LineRow.IsNull(ds.Unit2Line.LineIDColumn) || !modemTable.TryGetValue(unit2LineRow.LineID, out modem))
            {
                return;
            }

            unit.Modems.Add(modem);
        }

        ////////////////////////////////////////////////////////////////////////////////
    }
}
