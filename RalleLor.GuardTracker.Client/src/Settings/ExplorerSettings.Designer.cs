namespace RalleLor.GuardTracker.Client.Settings
{
    partial class ExplorerSettings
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
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExplorerSettings));
            this.groupBoxThumbnail = new DevExpress.XtraEditors.GroupControl();
            this.label1 = new DevExpress.XtraEditors.LabelControl();
            this.numericUpDownSize = new DevExpress.XtraEditors.SpinEdit();
            this.labelIndent = new DevExpress.XtraEditors.LabelControl();
            this.numericUpDownIndent = new DevExpress.XtraEditors.SpinEdit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxThumbnail)).BeginInit();
            this.groupBoxThumbnail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSize.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIndent.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxThumbnail
            // 
            this.groupBoxThumbnail.AccessibleDescription = null;
            this.groupBoxThumbnail.AccessibleName = null;
            resources.ApplyResources(this.groupBoxThumbnail, "groupBoxThumbnail");
            this.groupBoxThumbnail.Controls.Add(this.label1);
            this.groupBoxThumbnail.Controls.Add(this.numericUpDownSize);
            this.groupBoxThumbnail.Controls.Add(this.labelIndent);
            this.groupBoxThumbnail.Controls.Add(this.numericUpDownIndent);
            this.groupBoxThumbnail.Name = "groupBoxThumbnail";
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // numericUpDownSize
            // 
            resources.ApplyResources(this.numericUpDownSize, "numericUpDownSize");
            this.numericUpDownSize.BackgroundImage = null;
            this.numericUpDownSize.Name = "numericUpDownSize";
            this.numericUpDownSize.Properties.AccessibleDescription = null;
            this.numericUpDownSize.Properties.AccessibleName = null;
            this.numericUpDownSize.Properties.AutoHeight = ((bool)(resources.GetObject("numericUpDownSize.Properties.AutoHeight")));
            this.numericUpDownSize.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.numericUpDownSize.Properties.IsFloatValue = false;
            this.numericUpDownSize.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("numericUpDownSize.Properties.Mask.AutoComplete")));
            this.numericUpDownSize.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("numericUpDownSize.Properties.Mask.BeepOnError")));
            this.numericUpDownSize.Properties.Mask.EditMask = resources.GetString("numericUpDownSize.Properties.Mask.EditMask");
            this.numericUpDownSize.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("numericUpDownSize.Properties.Mask.IgnoreMaskBlank")));
            this.numericUpDownSize.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("numericUpDownSize.Properties.Mask.MaskType")));
            this.numericUpDownSize.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("numericUpDownSize.Properties.Mask.PlaceHolder")));
            this.numericUpDownSize.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("numericUpDownSize.Properties.Mask.SaveLiteral")));
            this.numericUpDownSize.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("numericUpDownSize.Properties.Mask.ShowPlaceHolders")));
            this.numericUpDownSize.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("numericUpDownSize.Properties.Mask.UseMaskAsDisplayFormat")));
            this.numericUpDownSize.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownSize.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownSize.Properties.NullValuePrompt = resources.GetString("numericUpDownSize.Properties.NullValuePrompt");
            this.numericUpDownSize.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("numericUpDownSize.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // labelIndent
            // 
            this.labelIndent.AccessibleDescription = null;
            this.labelIndent.AccessibleName = null;
            resources.ApplyResources(this.labelIndent, "labelIndent");
            this.labelIndent.Name = "labelIndent";
            // 
            // numericUpDownIndent
            // 
            resources.ApplyResources(this.numericUpDownIndent, "numericUpDownIndent");
            this.numericUpDownIndent.BackgroundImage = null;
            this.numericUpDownIndent.Name = "numericUpDownIndent";
            this.numericUpDownIndent.Properties.AccessibleDescription = null;
            this.numericUpDownIndent.Properties.AccessibleName = null;
            this.numericUpDownIndent.Properties.AutoHeight = ((bool)(resources.GetObject("numericUpDownIndent.Properties.AutoHeight")));
            this.numericUpDownIndent.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.numericUpDownIndent.Properties.IsFloatValue = false;
            this.numericUpDownIndent.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("numericUpDownIndent.Properties.Mask.AutoComplete")));
            this.numericUpDownIndent.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("numericUpDownIndent.Properties.Mask.BeepOnError")));
            this.numericUpDownIndent.Properties.Mask.EditMask = resources.GetString("numericUpDownIndent.Properties.Mask.EditMask");
            this.numericUpDownIndent.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("numericUpDownIndent.Properties.Mask.IgnoreMaskBlank")));
            this.numericUpDownIndent.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("numericUpDownIndent.Properties.Mask.MaskType")));
            this.numericUpDownIndent.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("numericUpDownIndent.Properties.Mask.PlaceHolder")));
            this.numericUpDownIndent.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("numericUpDownIndent.Properties.Mask.SaveLiteral")));
            this.numericUpDownIndent.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("numericUpDownIndent.Properties.Mask.ShowPlaceHolders")));
            this.numericUpDownIndent.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("numericUpDownIndent.Properties.Mask.UseMaskAsDisplayFormat")));
            this.numericUpDownIndent.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownIndent.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownIndent.Properties.NullValuePrompt = resources.GetString("numericUpDownIndent.Properties.NullValuePrompt");
            this.numericUpDownIndent.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("numericUpDownIndent.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // ExplorerSettings
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.groupBoxThumbnail);
            this.Name = "ExplorerSettings";
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxThumbnail)).EndInit();
            this.groupBoxThumbnail.ResumeLayout(false);
            this.groupBoxThumbnail.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSize.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIndent.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl groupBoxThumbnail;
        private DevExpress.XtraEditors.SpinEdit numericUpDownIndent;
        private DevExpress.XtraEditors.LabelControl labelIndent;
        private DevExpress.XtraEditors.LabelControl label1;
        private DevExpress.XtraEditors.SpinEdit numericUpDownSize;
    }
}
