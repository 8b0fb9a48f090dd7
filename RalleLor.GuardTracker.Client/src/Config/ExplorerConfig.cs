/*
 * Persists which explorer the client shows and which root its grid view starts from. The defaults
 * are the grid explorer rooted at units.
 */
using System.Runtime.Serialization;

using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Client.ObjectExplorer;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView;

namespace RalleLor.GuardTracker.Client.Config
{
    [DataContract]
    public class ExplorerConfig : ConfigBase
    {
        #region Constructors

        public ExplorerConfig() { }

        #endregion

        #region Properties

        /// <summary>
        /// Stored under ClientConfig.Explorer and saved with the rest of the client config.
        /// </summary>
        [DataMember]
        public ExplorerType ExplorerType { get; set; }

        [DataMember]
        public RootType GridViewRootType { get; set; }

        #endregion

        #region Methods

        protected override void SetDefaultValues()
        {
            ExplorerType = RalleLor.GuardTracker.Client.ObjectExplorer.ExplorerType.Grid;
            GridViewRootType = RootType.Units;
        }

        #endregion
    }
}
