/*
 * Persists two integer explorer display values, an indent and a cell size, which default to 3 and
 * 30.
 */
using System.Runtime.Serialization;

using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.Config
{
    [DataContract]
    public class ExplorerSettingsConfig : ConfigBase
    {
        #region Constructors

        public ExplorerSettingsConfig() { }

        #endregion

        #region Properties

        [DataMember]
        public int Indent { get; set; }

        [DataMember]
        public int CellSize { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// These are the values used until a saved file supplies others.
        /// </summary>
        protected override void SetDefaultValues()
        {
            Indent = 3;
            CellSize = 30;
        }

        #endregion
    }
}
