using RalleLor.GuardTracker.Client.Config;

namespace RalleLor.GuardTracker.Client.Forms
{
    internal partial class MainForm
    {
        /// <summary>
        /// Captures the designer layout of the bars (ResetLayout writes it back), and that of the
        /// explorer and the log.
        /// </summary>
        public void SaveDefaultLayout()
        {
            defaultBarManagerLayout = LayoutSerializer.SaveLayout(barManager.SaveLayoutToStream);
            explorer.SaveDefaultLayout();
            log.SaveDefaultLayout();
        }

        public void SaveLayout()
        {
            GTClient.Instance.Config.Layout.MainFormBarManager = LayoutSerializer.SaveLayout(barManager.SaveLayoutToStream);
            explorer.SaveLayout();
            log.SaveLayout();
        }

        public void RestoreLayout()
        {
            LayoutSerializer.RestoreLayout(GTClient.Instance.Config.Layout.MainFormBarManager, barManager.RestoreLayoutFromStream);
            explorer.RestoreLayout();
            log.RestoreLayout();
        }
    }
}
