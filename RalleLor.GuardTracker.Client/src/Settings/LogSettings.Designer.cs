namespace RalleLor.GuardTracker.Client.Settings
{
    partial class LogSettings
    {
        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogSettings));
            this.labelDataHoldTime = new DevExpress.XtraEditors.LabelControl();
            this.numericUpDownDataHoldTime = new DevExpress.XtraEditors.SpinEdit();
            this.lblDataHoldTimeDays = new DevExpress.XtraEditors.LabelControl();
            this.checkEditLogTcpConnStatuses = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditLogAutoCmdStatuses = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDataHoldTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditLogTcpConnStatuses.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditLogAutoCmdStatuses.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelDataHoldTime
            // 
            resources.ApplyResources(this.labelDataHoldTime, "labelDataHoldTime");
            this.labelDataHoldTime.Name = "labelDataHoldTime";
            // 
            // numericUpDownDataHoldTime
            // 
            resources.ApplyResources(this.numericUpDownDataHoldTime, "numericUpDownDataHoldTime");
            this.numericUpDownDataHoldTime.Name = "numericUpDownDataHoldTime";
            this.numericUpDownDataHoldTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.numericUpDownDataHoldTime.Properties.IsFloatValue = false;
            this.numericUpDownDataHoldTime.Properties.Mask.EditMask = resources.GetString("numericUpDownDataHoldTime.Properties.Mask.EditMask");
            this.numericUpDownDataHoldTime.Properties.MaxValue = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.numericUpDownDataHoldTime.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownDataHoldTime.Properties.ShowNullValuePrompt = ((DevExpress.XtraEditors.ShowNullValuePromptOptions)((DevExpress.XtraEditors.ShowNullValuePromptOptions.EditorReadOnly | DevExpress.XtraEditors.ShowNullValuePromptOptions.EmptyValue)));
            // 
            // lblDataHoldTimeDays
            // 
            resources.ApplyResources(this.lblDataHoldTimeDays, "lblDataHoldTimeDays");
            this.lblDataHoldTimeDays.Name = "lblDataHoldTimeDays";
            // 
            // checkEditLogTcpConnStatuses
            // 
            resources.ApplyResources(this.checkEditLogTcpConnStatuses, "checkEditLogTcpConnStatuses");
            this.checkEditLogTcpConnStatuses.Name = "checkEditLogTcpConnStatuses";
            this.checkEditLogTcpConnStatuses.Properties.AutoWidth = true;
            this.checkEditLogTcpConnStatuses.Properties.Caption = resources.GetString("checkEditLogTcpConnStatuses.Properties.Caption");
            // 
            // checkEditLogAutoCmdStatuses
            // 
            resources.ApplyResources(this.checkEditLogAutoCmdStatuses, "checkEditLogAutoCmdStatuses");
            this.checkEditLogAutoCmdStatuses.Name = "checkEditLogAutoCmdStatuses";
            this.checkEditLogAutoCmdStatuses.Properties.AutoWidth = true;
            this.checkEditLogAutoCmdStatuses.Properties.Caption = resources.GetString("checkEditLogAutoCmdStatuses.Properties.Caption");
            // 
            // LogSettings
            // 
            this.Controls.Add(this.checkEditLogAutoCmdStatuses);
            this.Controls.Add(this.checkEditLogTcpConnStatuses);
            this.Controls.Add(this.lblDataHoldTimeDays);
            this.Controls.Add(this.labelDataHoldTime);
            this.Controls.Add(this.numericUpDownDataHoldTime);
            this.Name = "LogSettings";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDataHoldTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditLogTcpConnStatuses.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditLogAutoCmdStatuses.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl labelDataHoldTime;
        private DevExpress.XtraEditors.SpinEdit numericUpDownDataHoldTime;
        private DevExpress.XtraEditors.LabelControl lblDataHoldTimeDays;
        private DevExpress.XtraEditors.CheckEdit checkEditLogTcpConnStatuses;
        private DevExpress.XtraEditors.CheckEdit checkEditLogAutoCmdStatuses;
    }
}
