/*
 * Fills the transport and interface-language combo boxes once at construction, copies values from
 * the client config and FormSettings.ServerConfig into the editors in Restore, and writes them
 * back in Save. Languages come from culture-named subfolders beside the entry assembly, plus its
 * neutral resources language. Save reads the selected transport item without a null check, so an
 * item must be selected before it runs; Restore selects one when the configured transport matches
 * an item.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using RalleLor.GuardTracker.Client.Utils;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace RalleLor.GuardTracker.Client.Settings
{
    internal partial class CommonSettings : DevExpress.XtraEditors.XtraUserControl, ISettingsControl
    {
        public CommonSettings()
        {
            InitializeComponent();
            // In the designer, the method stops here, so the combo boxes keep their designer
            // contents and no folders are scanned.
            if (DesignerUtils.IsDesignMode)
            {
                return;
            }
            // Five transports are added in a fixed order, each pairing a Transport value with its
            // display text; Restore later matches items by that value.
            comboBoxCommandPriorityTransport.Properties.Items.Clear();
            comboBoxCommandPriorityTransport.Properties.Items.Add(new ComboItem<Transport>(Transport.TCP, Transport.TCP.ConvertToString()));
            comboBoxCommandPriorityTransport.Properties.Items.Add(new ComboItem<Transport>(Transport.CSD, Transport.CSD.ConvertToString()));
            comboBoxCommandPriorityTransport.Properties.Items.Add(new ComboItem<Transport>(Transport.SMS, Transport.SMS.ConvertToString()));
            comboBoxCommandPriorityTransport.Properties.Items.Add(new ComboItem<Transport>(Transport.VoiceCall, Transport.VoiceCall.ConvertToString()));
            comboBoxCommandPriorityTransport.Properties.Items.Add(new ComboItem<Transport>(Transport.Modbus, Transport.Modbus.ConvertToString()));

            // Sorting by display name makes the list alphabetical whatever order the folders are
            // returned in.
            var allLanguages = GetAvailableNeutralCultures();
            var items = allLanguages
                .OrderBy(culture => culture.DisplayName)
                .Select(culture => new ComboItem<CultureInfo>(culture, culture.DisplayName))
                .ToArray();
            cbInterfaceLanguage.Properties.Items.AddRange(items);
        }

        private void checkBoxFailResetTimer_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }
        private void checkBoxEnableAutopoll_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }
        private void checkBoxRequestWayOn_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }
        private void checkBoxWayLimitOn_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }
        private void checkEditSyncTime_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void UpdateControls()
        {
        }

        private CultureInfo[] GetAvailableNeutralCultures()
        {
            // The folder scanned is the entry assembly's directory, not the working directory, so
            // culture resource folders are found wherever the program is started from.
            var selfAssembly = Assembly.GetEntryAssembly();
            Debug.Assert(selfAssembly != null, "Assembly should not be null");
            var folderName = Path.GetDirectoryName(selfAssembly.Location);

            var subFolders = Directory
            .GetDirectories(folderName)
            .Select(directory => Path.GetFileName(directory));   // full pathname to just filename

            var cultures = new List<CultureInfo>();
            var allNetCultures = CultureInfo.GetCultures(CultureTypes.NeutralCultures);
            // A folder counts only when its name equals a neutral culture name ignoring case, e.g.
            // a folder "DE" yields the "de" culture; folders such as "logs" match nothing and are
            // skipped.
            foreach (var folder in subFolders)
            {
                var culture = allNetCultures.FirstOrDefault(item => AreCulturesEquals(item.Name, folder));
                if (culture != null)
                    cultures.Add(culture);
            }
            object[] attributes = selfAssembly.GetCustomAttributes(typeof(NeutralResourcesLanguageAttribute), true);
            // Only a single NeutralResourcesLanguage attribute is used; with none, the default
            // language is added only if a folder matched it.
            if (attributes != null && attributes.Length == 1)
            {
                var attribute = (NeutralResourcesLanguageAttribute)attributes[0];
                var culture = allNetCultures.FirstOrDefault(item => AreCulturesEquals(item.Name, attribute.CultureName));
                // Both cultures come from the same allNetCultures array, so a language already
                // found as a folder is not added a second time.
                if (culture != null && !cultures.Contains(culture))
                    cultures.Add(culture);
            }
            return cultures.ToArray();
        }

        /// <summary>
        /// Names are compared ignoring case, so "EN" and "en" are equal; folder matching, Restore
        /// and Save all rely on this.
        /// </summary>
        private static bool AreCulturesEquals(string cultureId1, string cultureId2)
        {
            return String.Compare(cultureId1, cultureId2, ignoreCase: true) == 0;
        }

        // --- ISettingsControl implementation start ---

        void ISettingsControl.Restore()
        {
            {
                // The first item whose transport equals the configured one is selected; if none
                // matches, the current selection is left as it is.
                foreach (ComboItem<Transport> item in comboBoxCommandPriorityTransport.Properties.Items)
                {
                    if (item.Value == GTClient.Instance.Config.CommandPriorityTransport)
                    {
                        comboBoxCommandPriorityTransport.SelectedItem = item;
                        break;
                    }
                }
            }
            // Only whole days are shown, so a hold of 36 hours appears as 1.
            numericUpDownAlarmHoldDuration.Value = FormSettings.ServerConfig.AlarmHoldDuration.Days;
            // The cast drops fractions, so 2.9 seconds shows as 2.
            spinTestCallAlertingTime.Value = (int)FormSettings.ServerConfig.TestVoiceCallAlertingDuration.TotalSeconds;
            {
                foreach (ComboItem<CultureInfo> item in cbInterfaceLanguage.Properties.Items)
                {
                    if (AreCulturesEquals(item.Value.Name, FormSettings.ServerConfig.LanguageId))
                    {
                        cbInterfaceLanguage.SelectedItem = item;
                        break;
                    }
                }
            }
            // As with the hold duration, a backup period of 1.5 days shows as 1.
            spinEditDbBackupPeriod.Value = (decimal)FormSettings.ServerConfig.DatabaseSrvConfig.BackupPeriod.Days;
            spinEditDbBackupMaxHistoryItems.Value = FormSettings.ServerConfig.DatabaseSrvConfig.BackupMaxHistoryItems;
            checkEditSilentMode.Checked = GTClient.Instance.Config.SilentMode;
            UpdateControls();
        }

        void ISettingsControl.Save()
        {
            GTClient.Instance.Config.CommandPriorityTransport = ((ComboItem<Transport>)comboBoxCommandPriorityTransport.SelectedItem).Value;
            // The spin editors hold whole numbers, so the int casts lose nothing before building
            // the TimeSpans.
            FormSettings.ServerConfig.AlarmHoldDuration = TimeSpan.FromDays((int)numericUpDownAlarmHoldDuration.Value);
            FormSettings.ServerConfig.TestVoiceCallAlertingDuration = TimeSpan.FromSeconds((int)spinTestCallAlertingTime.Value);
            if (cbInterfaceLanguage.SelectedItem is ComboItem<CultureInfo> item)
            {
                // The change is detected before LanguageId is overwritten; switching from "en" to
                // "de" shows the restart message, but saving "EN" over "en" does not.
                var isCultureChanged = !AreCulturesEquals(FormSettings.ServerConfig.LanguageId, item.Value.Name);
                FormSettings.ServerConfig.LanguageId = item.Value.Name;
                if (isCultureChanged)
                {
                    var message = string.Format(GTLocalizer.GetString(GTStringId.Msg_RestartApplicationToApplyLanguageSettings), AppHelper.AppInfo);
                    MsgHelper.Info(message);
                }
            }
            // The period is stored as whole days taken from the spin editor.
            FormSettings.ServerConfig.DatabaseSrvConfig.BackupPeriod = TimeSpan.FromDays((double)spinEditDbBackupPeriod.Value);
            FormSettings.ServerConfig.DatabaseSrvConfig.BackupMaxHistoryItems = (int)spinEditDbBackupMaxHistoryItems.Value;
            // Transport and silent mode go to the client config, while the other values go to
            // FormSettings.ServerConfig.
            GTClient.Instance.Config.SilentMode = checkEditSilentMode.Checked;
        }

        void ISettingsControl.Closing()
        {
        }

        // --- ISettingsControl implementation end ---
    }
}
