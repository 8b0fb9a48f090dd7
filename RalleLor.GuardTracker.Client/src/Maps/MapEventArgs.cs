using System;

namespace RalleLor.GuardTracker.Client.Maps
{
    #region MapEventArgs

    /// <summary>
    /// Map event args.
    /// </summary>
    internal class MapEventArgs : EventArgs
    {
        /// <summary>
        /// Read-only, so a handler cannot swap the map control that the event carries.
        /// </summary>
        private readonly MapControl mapControl;

        /// <summary>
        /// Creates a new MapEventArgs instance.
        /// </summary>
        /// <param name="mapControl"> Map control to use. </param>
        public MapEventArgs(MapControl mapControl)
        {
            this.mapControl = mapControl;
        }

        /// <summary>
        /// Gets the map control instance.
        /// </summary>
        public MapControl MapControl
        {
            get { return mapControl; }
        }
    }

    #endregion
}
