/*
 * Persists the log view's settings: a filter, a map form section and an autoscroll flag.
 * Autoscroll defaults to on.
 */
using System.Runtime.Serialization;

using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Config;

namespace RalleLor.GuardTracker.Client.Config
{
    [DataContract]
    public class LogConfig : ConfigBase
    {
        #region Constructors

        public LogConfig() { }

        #endregion

        #region Properties

        [DataMember]
        public LogFilterConfigInfo Filter { get; set; }

        [DataMember]
        public MapFormConfig MapForm { get; set; }

        [DataMember]
        public bool Autoscroll { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Filter and MapForm get new instances so neither starts null.
        /// </summary>
        protected override void SetDefaultValues()
        {
            Filter = new LogFilterConfigInfo();
            MapForm = new MapFormConfig();
            Autoscroll = true;
        }

        #endregion
    }
}
