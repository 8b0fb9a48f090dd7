/*
 * Groups the sound, map and explorer settings sections into one serialized object. The defaults
 * hook gives each section a new instance.
 */
using System.Runtime.Serialization;

using RalleLor.GuardTracker.Common.Config;

namespace RalleLor.GuardTracker.Client.Config
{
    [DataContract]
    public class SettingsConfig : ConfigBase
    {
        #region Constructors

        public SettingsConfig() { }

        #endregion

        #region Properties

        [DataMember]
        public SoundSettingsConfig Sound { get; set; }

        [DataMember]
        public MapSettingsConfig Map { get; set; }

        /// <summary>
        /// Holds the indent and cell-size values that ExplorerSettingsConfig defines.
        /// </summary>
        [DataMember]
        public ExplorerSettingsConfig Explorer { get; set; }

        #endregion

        #region Methods

        protected override void SetDefaultValues()
        {
            this.Sound = new SoundSettingsConfig();
            this.Map = new MapSettingsConfig();
            this.Explorer = new ExplorerSettingsConfig();
        }

        #endregion
    }
}
