/*
 * Edits the server configuration held by FormSettings: how many days database data is kept, and
 * whether TCP connection statuses and automatic command statuses are logged. Restore fills the
 * controls from that configuration, and Save writes them back.
 */
using DevExpress.XtraEditors;
using System;
using System.Windows.Forms;


using RalleLor.GuardTracker.Common.Config;

namespace RalleLor.GuardTracker.Client.Settings
{
    /// <summary>
    /// Настройки журнала
    /// </summary>
    public partial class LogSettings : DevExpress.XtraEditors.XtraUserControl, ISettingsControl
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public LogSettings()
        {
            InitializeComponent();

            // This runs after InitializeComponent, so it replaces the designer's 90-day limit with
            // the configured maximum.
            this.numericUpDownDataHoldTime.Properties.MaxValue = DatabaseSrvConfig.MaxDataHoldDuration.Days;
        }

        void ISettingsControl.Restore()
        {
            // TimeSpan.Days keeps only whole days, so a stored 2.5-day duration shows as 2.
            this.numericUpDownDataHoldTime.Value = FormSettings.ServerConfig.DatabaseSrvConfig.GetClampedDataHoldDuration().Days;
            this.checkEditLogTcpConnStatuses.Checked = FormSettings.ServerConfig.LogTcpConnStatuses;
            this.checkEditLogAutoCmdStatuses.Checked = FormSettings.ServerConfig.LogAutoCmdStatuses;
        }

        void ISettingsControl.Save()
        {
            // The whole-day count becomes a TimeSpan again, so 30 is saved as exactly 30 days.
            FormSettings.ServerConfig.DatabaseSrvConfig.DataHoldDuration = TimeSpan.FromDays((double)this.numericUpDownDataHoldTime.Value);
            FormSettings.ServerConfig.LogTcpConnStatuses = this.checkEditLogTcpConnStatuses.Checked;
            FormSettings.ServerConfig.LogAutoCmdStatuses = this.checkEditLogAutoCmdStatuses.Checked;
        }

        void ISettingsControl.Closing()
        {
        }
    }
}
