/*
 * Restores the explorer's bar manager, grid view and group layouts in the shared client
 * configuration to the default layouts this class holds.
 */
using RalleLor.GuardTracker.Client.Forms;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView
{
    partial class GridViewExplorer : ExplorerBase, ILayoutManager
    {
        public void ResetLayout()
        {
            // Only the stored configuration values are replaced here.
            GTClient.Instance.Config.Layout.ExplorerGridViewBarManager = defaultBarManagerLayout;
            GTClient.Instance.Config.Layout.ExplorerGridView = defaultGridViewLayout;
            GTClient.Instance.Config.Layout.ExplorerGridViewGroups = defaultGridViewGroupsLayout;
        }
    }
}
