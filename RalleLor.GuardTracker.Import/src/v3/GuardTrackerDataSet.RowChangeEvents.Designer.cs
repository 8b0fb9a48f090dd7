namespace RalleLor.GuardTracker.Import.v3 {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class GuardTrackerDataSet : global::System.Data.DataSet {
        
        public partial class RawDataRowChangeEvent : global::System.EventArgs {
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public RawDataRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        public delegate void AddressRowChangeEventHandler(object sender, AddressRowChangeEvent e);
        
        public delegate void BossRowChangeEventHandler(object sender, BossRowChangeEvent e);
        
        public delegate void BuildingRowChangeEventHandler(object sender, BuildingRowChangeEvent e);
        
        public delegate void CarRowChangeEventHandler(object sender, CarRowChangeEvent e);
        
        public delegate void CrewRowChangeEventHandler(object sender, CrewRowChangeEvent e);
        
        public delegate void EventRowChangeEventHandler(object sender, EventRowChangeEvent e);
        
        public delegate void GeoPointRowChangeEventHandler(object sender, GeoPointRowChangeEvent e);
        
        public delegate void GroupRowChangeEventHandler(object sender, GroupRowChangeEvent e);
        
        public delegate void InputRowChangeEventHandler(object sender, InputRowChangeEvent e);
        
        public delegate void LineRowChangeEventHandler(object sender, LineRowChangeEvent e);
        
        public delegate void MapRowChangeEventHandler(object sender, MapRowChangeEvent e);
        
        public delegate void OutputRowChangeEventHandler(object sender, OutputRowChangeEvent e);
        
        public delegate void PerimeterRowChangeEventHandler(object sender, PerimeterRowChangeEvent e);
        
        public delegate void PersonRowChangeEventHandler(object sender, PersonRowChangeEvent e);
        
        public delegate void RawDataRowChangeEventHandler(object sender, RawDataRowChangeEvent e);
        
        public delegate void SensorRowChangeEventHandler(object sender, SensorRowChangeEvent e);
        
        public delegate void Unit2BossRowChangeEventHandler(object sender, Unit2BossRowChangeEvent e);
        
        public delegate void Unit2CrewRowChangeEventHandler(object sender, Unit2CrewRowChangeEvent e);
        
        public delegate void Unit2GroupRowChangeEventHandler(object sender, Unit2GroupRowChangeEvent e);
        
        public delegate void Unit2LineRowChangeEventHandler(object sender, Unit2LineRowChangeEvent e);
        
        public delegate void Unit2MapRowChangeEventHandler(object sender, Unit2MapRowChangeEvent e);
        
        public delegate void UnitRowChangeEventHandler(object sender, UnitRowChangeEvent e);
        
        public delegate void UserRowChangeEventHandler(object sender, UserRowChangeEvent e);
    }
}
