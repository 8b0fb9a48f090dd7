/*
 * Saves and restores the layouts of the explorer's toolbar, unit grid view and group grid view.
 * Each part goes through LayoutSerializer, using that part's own stream methods. SaveLayout writes
 * the three parts into the client's layout config, and RestoreLayout reads each part back from the
 * entry SaveLayout wrote for it.
 */
using RalleLor.GuardTracker.Client.Config;
using RalleLor.GuardTracker.Client.Forms;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView
{
    partial class GridViewExplorer : ExplorerBase, ILayoutManager
    {
        /// <summary>
        /// Captures the designer layouts of the toolbar, the unit grid and the group grid; ResetLayout
        /// writes them back.
        /// </summary>
        public void SaveDefaultLayout()
        {
            // These go to fields rather than the client config, so they stay apart from the
            // layouts that SaveLayout stores.
            defaultBarManagerLayout = LayoutSerializer.SaveLayout(barManager.SaveLayoutToStream);
            defaultGridViewLayout = LayoutSerializer.SaveLayout(gridView.SaveLayoutToStream);
            defaultGridViewGroupsLayout = LayoutSerializer.SaveLayout(gridViewGroups.SaveLayoutToStream);
        }

        public void SaveLayout()
        {
            var layout = GTClient.Instance.Config.Layout;
            layout.ExplorerGridViewBarManager = LayoutSerializer.SaveLayout(barManager.SaveLayoutToStream);
            layout.ExplorerGridView = LayoutSerializer.SaveLayout(gridView.SaveLayoutToStream);
            layout.ExplorerGridViewGroups = LayoutSerializer.SaveLayout(gridViewGroups.SaveLayoutToStream);
        }

        public void RestoreLayout()
        {
            var layout = GTClient.Instance.Config.Layout;
            // Each part is restored only from its own config entry, so the three calls do not
            // depend on each other.
            LayoutSerializer.RestoreLayout(layout.ExplorerGridViewBarManager, barManager.RestoreLayoutFromStream);
            LayoutSerializer.RestoreLayout(layout.ExplorerGridView, gridView.RestoreLayoutFromStream);
            LayoutSerializer.RestoreLayout(layout.ExplorerGridViewGroups, gridViewGroups.RestoreLayoutFromStream);
        }
    }
}
