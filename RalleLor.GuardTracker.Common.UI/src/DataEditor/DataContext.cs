/*
 * Bundles what a data editor works with: an element factory, the vehicle, building and sensor
 * lists, and a settable NewEditor flag, plus a small record of debug object settings.
 */
using System.Collections.Generic;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.UI.DataEditor.ObjectModel;

namespace RalleLor.GuardTracker.Common.UI.DataEditor
{
    public class DataContext
    {
        /// <summary>
        /// Stores the given list references as they are, without copying, so changes made through
        /// these properties reach the caller's lists; the private setters leave the constructor as
        /// the only place they are set.
        /// </summary>
        public DataContext(IElementFactory elementFactory, IList<Vehicle> vehicles, IList<Building> buildings, IList<Sensor> sensors)
        {
            ElementFactory = elementFactory;

            Vehicles = vehicles;
            Buildings = buildings;
            Sensors = sensors;
        }

        public IElementFactory ElementFactory { get; private set; }

        public IList<Vehicle> Vehicles { get; private set; }
        public IList<Building> Buildings { get; private set; }
        public IList<Sensor> Sensors { get; private set; }

        public bool NewEditor { get; set; }
    }

    /// <summary>
    /// Plain settings holder for a count, a UnitType and an Alarms flag, with no logic of its own.
    /// </summary>
    public class DataEditorDebugObjectsInfo
    {
        public int Count { get; set; }
        public UnitType UnitType { get; set; }
        public bool Alarms { get; set; }
    }
}
