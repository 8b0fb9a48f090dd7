namespace RalleLor.GuardTracker.Client.Settings
{
    partial class CommonSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommonSettings));
            numericUpDownAlarmHoldDuration = new DevExpress.XtraEditors.SpinEdit();
            labelCommandPriorityTransport = new DevExpress.XtraEditors.LabelControl();
            comboBoxCommandPriorityTransport = new DevExpress.XtraEditors.ComboBoxEdit();
            lblAlarmHoldDurationDays = new DevExpress.XtraEditors.LabelControl();
            lblTestCallAlertingTimeUnits = new DevExpress.XtraEditors.LabelControl();
            spinTestCallAlertingTime = new DevExpress.XtraEditors.SpinEdit();
            lblTestCallAlertingTime = new DevExpress.XtraEditors.LabelControl();
            lblInterfaceLanguage = new DevExpress.XtraEditors.LabelControl();
            cbInterfaceLanguage = new DevExpress.XtraEditors.ComboBoxEdit();
            lblResetAlarmsAfter = new DevExpress.XtraEditors.LabelControl();
            groupControlDbBackup = new DevExpress.XtraEditors.GroupControl();
            spinEditDbBackupMaxHistoryItems = new DevExpress.XtraEditors.SpinEdit();
            labelControlDbBackupMaxHistoryItems = new DevExpress.XtraEditors.LabelControl();
            labelControlDbBackupPeriodDays = new DevExpress.XtraEditors.LabelControl();
            labelControlDbBackupPeriod = new DevExpress.XtraEditors.LabelControl();
            spinEditDbBackupPeriod = new DevExpress.XtraEditors.SpinEdit();
            checkEditSilentMode = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)numericUpDownAlarmHoldDuration.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)comboBoxCommandPriorityTransport.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)spinTestCallAlertingTime.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cbInterfaceLanguage.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)groupControlDbBackup).BeginInit();
            groupControlDbBackup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)spinEditDbBackupMaxHistoryItems.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)spinEditDbBackupPeriod.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkEditSilentMode.Properties).BeginInit();
            SuspendLayout();
            // 
            // numericUpDownAlarmHoldDuration
            // 
            resources.ApplyResources(numericUpDownAlarmHoldDuration, "numericUpDownAlarmHoldDuration");
            numericUpDownAlarmHoldDuration.Name = "numericUpDownAlarmHoldDuration";
            numericUpDownAlarmHoldDuration.Properties.AccessibleDescription = resources.GetString("numericUpDownAlarmHoldDuration.Properties.AccessibleDescription");
            numericUpDownAlarmHoldDuration.Properties.AccessibleName = resources.GetString("numericUpDownAlarmHoldDuration.Properties.AccessibleName");
            numericUpDownAlarmHoldDuration.Properties.AutoHeight = (bool)resources.GetObject("numericUpDownAlarmHoldDuration.Properties.AutoHeight");
            numericUpDownAlarmHoldDuration.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            numericUpDownAlarmHoldDuration.Properties.IsFloatValue = false;
            numericUpDownAlarmHoldDuration.Properties.Mask.AutoComplete = (DevExpress.XtraEditors.Mask.AutoCompleteType)resources.GetObject("numericUpDownAlarmHoldDuration.Properties.Mask.AutoComplete");
            numericUpDownAlarmHoldDuration.Properties.Mask.BeepOnError = (bool)resources.GetObject("numericUpDownAlarmHoldDuration.Properties.Mask.BeepOnError");
            numericUpDownAlarmHoldDuration.Properties.Mask.EditMask = resources.GetString("numericUpDownAlarmHoldDuration.Properties.Mask.EditMask");
            numericUpDownAlarmHoldDuration.Properties.Mask.IgnoreMaskBlank = (bool)resources.GetObject("numericUpDownAlarmHoldDuration.Properties.Mask.IgnoreMaskBlank");
            numericUpDownAlarmHoldDuration.Properties.Mask.MaskType = (DevExpress.XtraEditors.Mask.MaskType)resources.GetObject("numericUpDownAlarmHoldDuration.Properties.Mask.MaskType");
            numericUpDownAlarmHoldDuration.Properties.Mask.PlaceHolder = (char)resources.GetObject("numericUpDownAlarmHoldDuration.Properties.Mask.PlaceHolder");
            numericUpDownAlarmHoldDuration.Properties.Mask.SaveLiteral = (bool)resources.GetObject("numericUpDownAlarmHoldDuration.Properties.Mask.SaveLiteral");
            numericUpDownAlarmHoldDuration.Properties.Mask.ShowPlaceHolders = (bool)resources.GetObject("numericUpDownAlarmHoldDuration.Properties.Mask.ShowPlaceHolders");
            numericUpDownAlarmHoldDuration.Properties.Mask.UseMaskAsDisplayFormat = (bool)resources.GetObject("numericUpDownAlarmHoldDuration.Properties.Mask.UseMaskAsDisplayFormat");
            numericUpDownAlarmHoldDuration.Properties.MaxValue = new decimal(new int[] { 10, 0, 0, 0 });
            numericUpDownAlarmHoldDuration.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDownAlarmHoldDuration.Properties.NullValuePrompt = resources.GetString("numericUpDownAlarmHoldDuration.Properties.NullValuePrompt");
            numericUpDownAlarmHoldDuration.Properties.NullValuePromptShowForEmptyValue = (bool)resources.GetObject("numericUpDownAlarmHoldDuration.Properties.NullValuePromptShowForEmptyValue");
            // 
            // labelCommandPriorityTransport
            // 
            resources.ApplyResources(labelCommandPriorityTransport, "labelCommandPriorityTransport");
            labelCommandPriorityTransport.Name = "labelCommandPriorityTransport";
            // 
            // comboBoxCommandPriorityTransport
            // 
            resources.ApplyResources(comboBoxCommandPriorityTransport, "comboBoxCommandPriorityTransport");
            comboBoxCommandPriorityTransport.Name = "comboBoxCommandPriorityTransport";
            comboBoxCommandPriorityTransport.Properties.AccessibleDescription = resources.GetString("comboBoxCommandPriorityTransport.Properties.AccessibleDescription");
            comboBoxCommandPriorityTransport.Properties.AccessibleName = resources.GetString("comboBoxCommandPriorityTransport.Properties.AccessibleName");
            comboBoxCommandPriorityTransport.Properties.AutoHeight = (bool)resources.GetObject("comboBoxCommandPriorityTransport.Properties.AutoHeight");
            comboBoxCommandPriorityTransport.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("comboBoxCommandPriorityTransport.Properties.Buttons")) });
            comboBoxCommandPriorityTransport.Properties.NullValuePrompt = resources.GetString("comboBoxCommandPriorityTransport.Properties.NullValuePrompt");
            comboBoxCommandPriorityTransport.Properties.NullValuePromptShowForEmptyValue = (bool)resources.GetObject("comboBoxCommandPriorityTransport.Properties.NullValuePromptShowForEmptyValue");
            comboBoxCommandPriorityTransport.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lblAlarmHoldDurationDays
            // 
            resources.ApplyResources(lblAlarmHoldDurationDays, "lblAlarmHoldDurationDays");
            lblAlarmHoldDurationDays.Name = "lblAlarmHoldDurationDays";
            // 
            // lblTestCallAlertingTimeUnits
            // 
            resources.ApplyResources(lblTestCallAlertingTimeUnits, "lblTestCallAlertingTimeUnits");
            lblTestCallAlertingTimeUnits.Name = "lblTestCallAlertingTimeUnits";
            // 
            // spinTestCallAlertingTime
            // 
            resources.ApplyResources(spinTestCallAlertingTime, "spinTestCallAlertingTime");
            spinTestCallAlertingTime.Name = "spinTestCallAlertingTime";
            spinTestCallAlertingTime.Properties.AccessibleDescription = resources.GetString("spinTestCallAlertingTime.Properties.AccessibleDescription");
            spinTestCallAlertingTime.Properties.AccessibleName = resources.GetString("spinTestCallAlertingTime.Properties.AccessibleName");
            spinTestCallAlertingTime.Properties.AutoHeight = (bool)resources.GetObject("spinTestCallAlertingTime.Properties.AutoHeight");
            spinTestCallAlertingTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            spinTestCallAlertingTime.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            spinTestCallAlertingTime.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            spinTestCallAlertingTime.Properties.IsFloatValue = false;
            spinTestCallAlertingTime.Properties.Mask.AutoComplete = (DevExpress.XtraEditors.Mask.AutoCompleteType)resources.GetObject("spinTestCallAlertingTime.Properties.Mask.AutoComplete");
            spinTestCallAlertingTime.Properties.Mask.BeepOnError = (bool)resources.GetObject("spinTestCallAlertingTime.Properties.Mask.BeepOnError");
            spinTestCallAlertingTime.Properties.Mask.EditMask = resources.GetString("spinTestCallAlertingTime.Properties.Mask.EditMask");
            spinTestCallAlertingTime.Properties.Mask.IgnoreMaskBlank = (bool)resources.GetObject("spinTestCallAlertingTime.Properties.Mask.IgnoreMaskBlank");
            spinTestCallAlertingTime.Properties.Mask.MaskType = (DevExpress.XtraEditors.Mask.MaskType)resources.GetObject("spinTestCallAlertingTime.Properties.Mask.MaskType");
            spinTestCallAlertingTime.Properties.Mask.PlaceHolder = (char)resources.GetObject("spinTestCallAlertingTime.Properties.Mask.PlaceHolder");
            spinTestCallAlertingTime.Properties.Mask.SaveLiteral = (bool)resources.GetObject("spinTestCallAlertingTime.Properties.Mask.SaveLiteral");
            spinTestCallAlertingTime.Properties.Mask.ShowPlaceHolders = (bool)resources.GetObject("spinTestCallAlertingTime.Properties.Mask.ShowPlaceHolders");
            spinTestCallAlertingTime.Properties.Mask.UseMaskAsDisplayFormat = (bool)resources.GetObject("spinTestCallAlertingTime.Properties.Mask.UseMaskAsDisplayFormat");
            spinTestCallAlertingTime.Properties.MaxValue = new decimal(new int[] { 7, 0, 0, 0 });
            spinTestCallAlertingTime.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
            spinTestCallAlertingTime.Properties.NullValuePrompt = resources.GetString("spinTestCallAlertingTime.Properties.NullValuePrompt");
            spinTestCallAlertingTime.Properties.NullValuePromptShowForEmptyValue = (bool)resources.GetObject("spinTestCallAlertingTime.Properties.NullValuePromptShowForEmptyValue");
            // 
            // lblTestCallAlertingTime
            // 
            resources.ApplyResources(lblTestCallAlertingTime, "lblTestCallAlertingTime");
            lblTestCallAlertingTime.Name = "lblTestCallAlertingTime";
            // 
            // lblInterfaceLanguage
            // 
            resources.ApplyResources(lblInterfaceLanguage, "lblInterfaceLanguage");
            lblInterfaceLanguage.Name = "lblInterfaceLanguage";
            // 
            // cbInterfaceLanguage
            // 
            resources.ApplyResources(cbInterfaceLanguage, "cbInterfaceLanguage");
            cbInterfaceLanguage.Name = "cbInterfaceLanguage";
            cbInterfaceLanguage.Properties.AccessibleDescription = resources.GetString("cbInterfaceLanguage.Properties.AccessibleDescription");
            cbInterfaceLanguage.Properties.AccessibleName = resources.GetString("cbInterfaceLanguage.Properties.AccessibleName");
            cbInterfaceLanguage.Properties.AutoHeight = (bool)resources.GetObject("cbInterfaceLanguage.Properties.AutoHeight");
            cbInterfaceLanguage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("cbInterfaceLanguage.Properties.Buttons")) });
            cbInterfaceLanguage.Properties.NullValuePrompt = resources.GetString("cbInterfaceLanguage.Properties.NullValuePrompt");
            cbInterfaceLanguage.Properties.NullValuePromptShowForEmptyValue = (bool)resources.GetObject("cbInterfaceLanguage.Properties.NullValuePromptShowForEmptyValue");
            cbInterfaceLanguage.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lblResetAlarmsAfter
            // 
            resources.ApplyResources(lblResetAlarmsAfter, "lblResetAlarmsAfter");
            lblResetAlarmsAfter.Name = "lblResetAlarmsAfter";
            // 
            // groupControlDbBackup
            // 
            resources.ApplyResources(groupControlDbBackup, "groupControlDbBackup");
            groupControlDbBackup.Controls.Add(spinEditDbBackupMaxHistoryItems);
            groupControlDbBackup.Controls.Add(labelControlDbBackupMaxHistoryItems);
            groupControlDbBackup.Controls.Add(labelControlDbBackupPeriodDays);
            groupControlDbBackup.Controls.Add(labelControlDbBackupPeriod);
            groupControlDbBackup.Controls.Add(spinEditDbBackupPeriod);
            groupControlDbBackup.Name = "groupControlDbBackup";
            // 
            // spinEditDbBackupMaxHistoryItems
            // 
            resources.ApplyResources(spinEditDbBackupMaxHistoryItems, "spinEditDbBackupMaxHistoryItems");
            spinEditDbBackupMaxHistoryItems.Name = "spinEditDbBackupMaxHistoryItems";
            spinEditDbBackupMaxHistoryItems.Properties.AccessibleDescription = resources.GetString("spinEditDbBackupMaxHistoryItems.Properties.AccessibleDescription");
            spinEditDbBackupMaxHistoryItems.Properties.AccessibleName = resources.GetString("spinEditDbBackupMaxHistoryItems.Properties.AccessibleName");
            spinEditDbBackupMaxHistoryItems.Properties.AutoHeight = (bool)resources.GetObject("spinEditDbBackupMaxHistoryItems.Properties.AutoHeight");
            spinEditDbBackupMaxHistoryItems.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("spinEditDbBackupMaxHistoryItems.Properties.Buttons")) });
            spinEditDbBackupMaxHistoryItems.Properties.IsFloatValue = false;
            spinEditDbBackupMaxHistoryItems.Properties.Mask.AutoComplete = (DevExpress.XtraEditors.Mask.AutoCompleteType)resources.GetObject("spinEditDbBackupMaxHistoryItems.Properties.Mask.AutoComplete");
            spinEditDbBackupMaxHistoryItems.Properties.Mask.BeepOnError = (bool)resources.GetObject("spinEditDbBackupMaxHistoryItems.Properties.Mask.BeepOnError");
            spinEditDbBackupMaxHistoryItems.Properties.Mask.EditMask = resources.GetString("spinEditDbBackupMaxHistoryItems.Properties.Mask.EditMask");
            spinEditDbBackupMaxHistoryItems.Properties.Mask.IgnoreMaskBlank = (bool)resources.GetObject("spinEditDbBackupMaxHistoryItems.Properties.Mask.IgnoreMaskBlank");
            spinEditDbBackupMaxHistoryItems.Properties.Mask.MaskType = (DevExpress.XtraEditors.Mask.MaskType)resources.GetObject("spinEditDbBackupMaxHistoryItems.Properties.Mask.MaskType");
            spinEditDbBackupMaxHistoryItems.Properties.Mask.PlaceHolder = (char)resources.GetObject("spinEditDbBackupMaxHistoryItems.Properties.Mask.PlaceHolder");
            spinEditDbBackupMaxHistoryItems.Properties.Mask.SaveLiteral = (bool)resources.GetObject("spinEditDbBackupMaxHistoryItems.Properties.Mask.SaveLiteral");
            spinEditDbBackupMaxHistoryItems.Properties.Mask.ShowPlaceHolders = (bool)resources.GetObject("spinEditDbBackupMaxHistoryItems.Properties.Mask.ShowPlaceHolders");
            spinEditDbBackupMaxHistoryItems.Properties.Mask.UseMaskAsDisplayFormat = (bool)resources.GetObject("spinEditDbBackupMaxHistoryItems.Properties.Mask.UseMaskAsDisplayFormat");
            spinEditDbBackupMaxHistoryItems.Properties.MaxValue = new decimal(new int[] { 30, 0, 0, 0 });
            spinEditDbBackupMaxHistoryItems.Properties.MinValue = new decimal(new int[] { 7, 0, 0, 0 });
            spinEditDbBackupMaxHistoryItems.Properties.NullValuePrompt = resources.GetString("spinEditDbBackupMaxHistoryItems.Properties.NullValuePrompt");
            spinEditDbBackupMaxHistoryItems.Properties.NullValuePromptShowForEmptyValue = (bool)resources.GetObject("spinEditDbBackupMaxHistoryItems.Properties.NullValuePromptShowForEmptyValue");
            // 
            // labelControlDbBackupMaxHistoryItems
            // 
            resources.ApplyResources(labelControlDbBackupMaxHistoryItems, "labelControlDbBackupMaxHistoryItems");
            labelControlDbBackupMaxHistoryItems.Name = "labelControlDbBackupMaxHistoryItems";
            // 
            // labelControlDbBackupPeriodDays
            // 
            resources.ApplyResources(labelControlDbBackupPeriodDays, "labelControlDbBackupPeriodDays");
            labelControlDbBackupPeriodDays.Name = "labelControlDbBackupPeriodDays";
            // 
            // labelControlDbBackupPeriod
            // 
            resources.ApplyResources(labelControlDbBackupPeriod, "labelControlDbBackupPeriod");
            labelControlDbBackupPeriod.Name = "labelControlDbBackupPeriod";
            // 
            // spinEditDbBackupPeriod
            // 
            resources.ApplyResources(spinEditDbBackupPeriod, "spinEditDbBackupPeriod");
            spinEditDbBackupPeriod.Name = "spinEditDbBackupPeriod";
            spinEditDbBackupPeriod.Properties.AccessibleDescription = resources.GetString("spinEditDbBackupPeriod.Properties.AccessibleDescription");
            spinEditDbBackupPeriod.Properties.AccessibleName = resources.GetString("spinEditDbBackupPeriod.Properties.AccessibleName");
            spinEditDbBackupPeriod.Properties.AutoHeight = (bool)resources.GetObject("spinEditDbBackupPeriod.Properties.AutoHeight");
            spinEditDbBackupPeriod.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("spinEditDbBackupPeriod.Properties.Buttons")) });
            spinEditDbBackupPeriod.Properties.IsFloatValue = false;
            spinEditDbBackupPeriod.Properties.Mask.AutoComplete = (DevExpress.XtraEditors.Mask.AutoCompleteType)resources.GetObject("spinEditDbBackupPeriod.Properties.Mask.AutoComplete");
            spinEditDbBackupPeriod.Properties.Mask.BeepOnError = (bool)resources.GetObject("spinEditDbBackupPeriod.Properties.Mask.BeepOnError");
            spinEditDbBackupPeriod.Properties.Mask.EditMask = resources.GetString("spinEditDbBackupPeriod.Properties.Mask.EditMask");
            spinEditDbBackupPeriod.Properties.Mask.IgnoreMaskBlank = (bool)resources.GetObject("spinEditDbBackupPeriod.Properties.Mask.IgnoreMaskBlank");
            spinEditDbBackupPeriod.Properties.Mask.MaskType = (DevExpress.XtraEditors.Mask.MaskType)resources.GetObject("spinEditDbBackupPeriod.Properties.Mask.MaskType");
            spinEditDbBackupPeriod.Properties.Mask.PlaceHolder = (char)resources.GetObject("spinEditDbBackupPeriod.Properties.Mask.PlaceHolder");
            spinEditDbBackupPeriod.Properties.Mask.SaveLiteral = (bool)resources.GetObject("spinEditDbBackupPeriod.Properties.Mask.SaveLiteral");
            spinEditDbBackupPeriod.Properties.Mask.ShowPlaceHolders = (bool)resources.GetObject("spinEditDbBackupPeriod.Properties.Mask.ShowPlaceHolders");
            spinEditDbBackupPeriod.Properties.Mask.UseMaskAsDisplayFormat = (bool)resources.GetObject("spinEditDbBackupPeriod.Properties.Mask.UseMaskAsDisplayFormat");
            spinEditDbBackupPeriod.Properties.MaxValue = new decimal(new int[] { 7, 0, 0, 0 });
            spinEditDbBackupPeriod.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
            spinEditDbBackupPeriod.Properties.NullValuePrompt = resources.GetString("spinEditDbBackupPeriod.Properties.NullValuePrompt");
            spinEditDbBackupPeriod.Properties.NullValuePromptShowForEmptyValue = (bool)resources.GetObject("spinEditDbBackupPeriod.Properties.NullValuePromptShowForEmptyValue");
            // 
            // checkEditSilentMode
            // 
            resources.ApplyResources(checkEditSilentMode, "checkEditSilentMode");
            checkEditSilentMode.Name = "checkEditSilentMode";
            checkEditSilentMode.Properties.AccessibleDescription = resources.GetString("checkEditSilentMode.Properties.AccessibleDescription");
            checkEditSilentMode.Properties.AccessibleName = resources.GetString("checkEditSilentMode.Properties.AccessibleName");
            checkEditSilentMode.Properties.AutoHeight = (bool)resources.GetObject("checkEditSilentMode.Properties.AutoHeight");
            checkEditSilentMode.Properties.AutoWidth = true;
            checkEditSilentMode.Properties.Caption = resources.GetString("checkEditSilentMode.Properties.Caption");
            checkEditSilentMode.Properties.DisplayValueChecked = resources.GetString("checkEditSilentMode.Properties.DisplayValueChecked");
            checkEditSilentMode.Properties.DisplayValueGrayed = resources.GetString("checkEditSilentMode.Properties.DisplayValueGrayed");
            checkEditSilentMode.Properties.DisplayValueUnchecked = resources.GetString("checkEditSilentMode.Properties.DisplayValueUnchecked");
            // 
            // CommonSettings
            // 
            resources.ApplyResources(this, "$this");
            Controls.Add(checkEditSilentMode);
            Controls.Add(groupControlDbBackup);
            Controls.Add(lblResetAlarmsAfter);
            Controls.Add(lblInterfaceLanguage);
            Controls.Add(cbInterfaceLanguage);
            Controls.Add(lblTestCallAlertingTimeUnits);
            Controls.Add(spinTestCallAlertingTime);
            Controls.Add(lblTestCallAlertingTime);
            Controls.Add(lblAlarmHoldDurationDays);
            Controls.Add(labelCommandPriorityTransport);
            Controls.Add(comboBoxCommandPriorityTransport);
            Controls.Add(numericUpDownAlarmHoldDuration);
            Name = "CommonSettings";
            ((System.ComponentModel.ISupportInitialize)numericUpDownAlarmHoldDuration.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)comboBoxCommandPriorityTransport.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)spinTestCallAlertingTime.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)cbInterfaceLanguage.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)groupControlDbBackup).EndInit();
            groupControlDbBackup.ResumeLayout(false);
            groupControlDbBackup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)spinEditDbBackupMaxHistoryItems.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)spinEditDbBackupPeriod.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkEditSilentMode.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        private DevExpress.XtraEditors.SpinEdit numericUpDownAlarmHoldDuration;
        private DevExpress.XtraEditors.LabelControl labelCommandPriorityTransport;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxCommandPriorityTransport;
        private DevExpress.XtraEditors.LabelControl lblAlarmHoldDurationDays;
        private DevExpress.XtraEditors.LabelControl lblTestCallAlertingTimeUnits;
        private DevExpress.XtraEditors.SpinEdit spinTestCallAlertingTime;
        private DevExpress.XtraEditors.LabelControl lblTestCallAlertingTime;
        private DevExpress.XtraEditors.LabelControl lblInterfaceLanguage;
        private DevExpress.XtraEditors.ComboBoxEdit cbInterfaceLanguage;
        private DevExpress.XtraEditors.LabelControl lblResetAlarmsAfter;
        private DevExpress.XtraEditors.GroupControl groupControlDbBackup;
        private DevExpress.XtraEditors.SpinEdit spinEditDbBackupMaxHistoryItems;
        private DevExpress.XtraEditors.LabelControl labelControlDbBackupMaxHistoryItems;
        private DevExpress.XtraEditors.LabelControl labelControlDbBackupPeriodDays;
        private DevExpress.XtraEditors.LabelControl labelControlDbBackupPeriod;
        private DevExpress.XtraEditors.SpinEdit spinEditDbBackupPeriod;
        private DevExpress.XtraEditors.CheckEdit checkEditSilentMode;
    }
}
