namespace RalleLor.GuardTracker.Client.Config
{
    /// <summary>
    /// The colours of the map settings (MapSettingsConfig.GetColor/SetColor).
    /// </summary>
    public enum MapColorId
    {
        Point,
        Line,
        Arrow,
        SelectedPoint,
        SelectedLine,
        SelectedArrow,
        MeasurerPoint,
        MeasurerLine,
        UnitMarker,
        SelectedUnitMarker,
        OutsideUnitMarker
    }
}
