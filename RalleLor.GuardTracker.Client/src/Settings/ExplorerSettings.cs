/*
 * Edits the explorer's indent and cell size with two whole-number spin editors: Restore copies
 * both from the client configuration, and Save writes them back and redraws the main form's
 * explorer.
 */
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace RalleLor.GuardTracker.Client.Settings
{
    /// <summary>
    /// Настройки проводника
    /// </summary>
    public partial class ExplorerSettings : DevExpress.XtraEditors.XtraUserControl, ISettingsControl
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public ExplorerSettings()
        {
            InitializeComponent();
        }

        void ISettingsControl.Restore()
        {
            this.numericUpDownIndent.Value = GTClient.Instance.Config.Settings.Explorer.Indent;
            this.numericUpDownSize.Value = GTClient.Instance.Config.Settings.Explorer.CellSize;
        }

        void ISettingsControl.Save()
        {
            // The int casts lose nothing, because both editors accept only whole numbers from 1 to
            // 100.
            GTClient.Instance.Config.Settings.Explorer.Indent = (int)this.numericUpDownIndent.Value;
            GTClient.Instance.Config.Settings.Explorer.CellSize = (int)this.numericUpDownSize.Value;

            // Refreshing after both writes makes the explorer redraw with the new indent and size
            // together.
            GTClient.Instance.MainForm.Explorer.Refresh();
        }

        void ISettingsControl.Closing()
        {
        }
    }
}
