/*
 * Lets the user pick an optional time interval. Each bound is a date editor paired with a check
 * box, and the check box enables or disables its editor. Callers fill the control with SetValues
 * and read it back through MinTime, MaxTime, MinTimeOn and MaxTimeOn, which read the editors and
 * check boxes directly. When a calendar popup opens, the min calendar moves to the start of its
 * day and the max calendar goes through FilterConfigInfo.CeilToMaxSeconds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Popup;
using RalleLor.GuardTracker.Client.Utils;
using RalleLor.GuardTracker.Common.Config;

namespace RalleLor.GuardTracker.Client.Utils.FilterEditor
{
    public partial class DateTimeIntervalControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Built once per type from the current culture's short date and long time patterns, so a
        /// culture change after first use is not picked up; under en-US it becomes "M/d/yyyy
        /// h:mm:ss tt".
        /// </summary>
        private static readonly string dateTimeFormatString = string.Format("{0} {1}",
                System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern,
                System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern);

        public DateTimeIntervalControl()
        {
            // Must run before InitControls, because the designer code creates the editors that
            // InitControls formats; in the reverse order the editor fields would still be null.
            InitializeComponent();
            InitControls();
        }

        #region Public members

        /// <summary>
        /// Minimum time
        /// </summary>
        public DateTime MinTime
        {
            get
            {
                return dateTimePickerMin.DateTime;
            }
        }

        /// <summary>
        /// Maximum time
        /// </summary>
        public DateTime MaxTime
        {
            get
            {
                return dateTimePickerMax.DateTime;
            }
        }

        /// <summary>
        /// Minimum time enabled
        /// </summary>
        public bool MinTimeOn
        {
            get
            {
                return checkBoxMinTime.Checked;
            }
        }

        /// <summary>
        /// Maximum time enabled
        /// </summary>
        public bool MaxTimeOn
        {
            get
            {
                return checkBoxMaxTime.Checked;
            }
        }

        #endregion


        #region Events

        /// <summary>
        /// Minimum time has changed on the UI
        /// </summary>
        private void checkBoxMinTime_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateControls();
        }

        /// <summary>
        /// Maximum time has changed on the UI
        /// </summary>
        private void checkBoxMaxTime_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateControls();
        }

        /// <summary>
        /// DateTimePicker min is opened - set it to midnight
        /// </summary>
        private void dateTimePickerMin_Popup(object sender, EventArgs e)
        {
            // The sender is cast to the editor's popup interface and its window to the date popup
            // form; any other popup type throws InvalidCastException.
            PopupDateEditForm popup = (PopupDateEditForm)((DevExpress.Utils.Win.IPopupControl)sender).PopupWindow;
            // Keeps only the date part, so a calendar value of 14:35:10 becomes 00:00:00 on the
            // same day and the lower bound covers the whole day.
            popup.Calendar.DateTime = popup.Calendar.DateTime.Date;
        }

        /// <summary>
        /// DateTimePicker max is opened - set it to last second of this day
        /// </summary>
        private void dateTimePickerMax_Popup(object sender, EventArgs e)
        {
            PopupDateEditForm popup = (PopupDateEditForm)((DevExpress.Utils.Win.IPopupControl)sender).PopupWindow;
            // The calendar value is replaced by whatever FilterConfigInfo.CeilToMaxSeconds returns
            // for it, each time the popup opens.
            popup.Calendar.DateTime = FilterConfigInfo.CeilToMaxSeconds(popup.Calendar.DateTime);
        }
        #endregion


        #region MySelf methods
        private void InitControls()
        {
            InitDateTimePicker(dateTimePickerMin);
            InitDateTimePicker(dateTimePickerMax);
        }

        private void InitDateTimePicker(DateEdit picker)
        {
            picker.Properties.DisplayFormat.FormatString = dateTimeFormatString;
            picker.Properties.EditFormat.FormatString = dateTimeFormatString;
            // The same pattern is used as the edit mask, so typed input has to match the culture
            // format that is displayed.
            picker.Properties.EditMask = dateTimeFormatString;
        }

        /// <summary>
        /// Update controls statuses according to UI state
        /// </summary>
        private void UpdateControls()
        {
            // Each editor's enabled state mirrors its own check box; a disabled editor keeps its
            // value, so MinTime and MaxTime still return it and callers need MinTimeOn and
            // MaxTimeOn to know whether a bound applies.
            dateTimePickerMin.Enabled = checkBoxMinTime.Checked;
            dateTimePickerMax.Enabled = checkBoxMaxTime.Checked;
        }

        /// <summary>
        /// Set specified value to the specified DateTimePicker control
        /// </summary>
        /// <param name="picker"></param>
        /// <param name="val"></param>
        private void SetDateTimePickerValue(DateEdit picker, DateTime val)
        {
            picker.DateTime = val;
        }

        #endregion
        #region Public methods

        /// <summary>
        /// Set all control's values at one time
        /// </summary>
        public void SetValues(DateTime minTime, DateTime maxTime, bool minTimeOn, bool maxTimeOn)
        {
            SetDateTimePickerValue(dateTimePickerMin, minTime);
            SetDateTimePickerValue(dateTimePickerMax, maxTime);

            checkBoxMinTime.Checked = minTimeOn;
            checkBoxMaxTime.Checked = maxTimeOn;

            // Called explicitly because CheckedChanged fires only when the checked state actually
            // changes; if a box already held the requested state, its editor's enabled state would
            // otherwise stay as it was.
            UpdateControls();
        }
        #endregion

        #region Designer's state
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DateTimeIntervalControl));
            this.labelMaxTime = new DevExpress.XtraEditors.LabelControl();
            this.labelMinTime = new DevExpress.XtraEditors.LabelControl();
            this.dateTimePickerMax = new DevExpress.XtraEditors.DateEdit();
            this.dateTimePickerMin = new DevExpress.XtraEditors.DateEdit();
            this.labelDash = new DevExpress.XtraEditors.LabelControl();
            this.checkBoxMaxTime = new DevExpress.XtraEditors.CheckEdit();
            this.checkBoxMinTime = new DevExpress.XtraEditors.CheckEdit();            
            ((System.ComponentModel.ISupportInitialize)(this.dateTimePickerMax.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimePickerMax.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimePickerMin.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimePickerMin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxMaxTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxMinTime.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelMaxTime
            // 
            resources.ApplyResources(this.labelMaxTime, "labelMaxTime");
            this.labelMaxTime.Name = "labelMaxTime";
            // 
            // labelMinTime
            // 
            resources.ApplyResources(this.labelMinTime, "labelMinTime");
            this.labelMinTime.Name = "labelMinTime";
            // 
            // dateTimePickerMax
            // 
            resources.ApplyResources(this.dateTimePickerMax, "dateTimePickerMax");
            this.dateTimePickerMax.Name = "dateTimePickerMax";
            this.dateTimePickerMax.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.dateTimePickerMax.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dateTimePickerMax.Properties.Buttons"))))});
            this.dateTimePickerMax.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateTimePickerMax.Popup += new System.EventHandler(this.dateTimePickerMax_Popup);
            // 
            // dateTimePickerMin
            // 
            resources.ApplyResources(this.dateTimePickerMin, "dateTimePickerMin");
            this.dateTimePickerMin.Name = "dateTimePickerMin";
            this.dateTimePickerMin.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.dateTimePickerMin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dateTimePickerMin.Properties.Buttons"))))});
            this.dateTimePickerMin.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateTimePickerMin.Popup += new System.EventHandler(this.dateTimePickerMin_Popup);
            // 
            // labelDash
            // 
            resources.ApplyResources(this.labelDash, "labelDash");
            this.labelDash.Name = "labelDash";
            // 
            // checkBoxMaxTime
            // 
            resources.ApplyResources(this.checkBoxMaxTime, "checkBoxMaxTime");
            this.checkBoxMaxTime.Name = "checkBoxMaxTime";
            this.checkBoxMaxTime.Properties.AutoWidth = true;
            this.checkBoxMaxTime.Properties.Caption = resources.GetString("checkBoxMaxTime.Properties.Caption");
            this.checkBoxMaxTime.CheckedChanged += new System.EventHandler(this.checkBoxMaxTime_CheckedChanged);
            // 
            // checkBoxMinTime
            // 
            resources.ApplyResources(this.checkBoxMinTime, "checkBoxMinTime");
            this.checkBoxMinTime.Name = "checkBoxMinTime";
            this.checkBoxMinTime.Properties.AutoWidth = true;
            this.checkBoxMinTime.Properties.Caption = resources.GetString("checkBoxMinTime.Properties.Caption");
            this.checkBoxMinTime.CheckedChanged += new System.EventHandler(this.checkBoxMinTime_CheckedChanged);
            // 
            // DateTimeIntervalControl
            // 
            this.Controls.Add(this.labelMaxTime);
            this.Controls.Add(this.labelMinTime);
            this.Controls.Add(this.dateTimePickerMax);
            this.Controls.Add(this.dateTimePickerMin);
            this.Controls.Add(this.labelDash);
            this.Controls.Add(this.checkBoxMaxTime);
            this.Controls.Add(this.checkBoxMinTime);
            this.Name = "DateTimeIntervalControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.dateTimePickerMax.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimePickerMax.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimePickerMin.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimePickerMin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxMaxTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxMinTime.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private LabelControl labelMaxTime;
        private LabelControl labelMinTime;
        private DateEdit dateTimePickerMax;
        private DateEdit dateTimePickerMin;
        private LabelControl labelDash;
        private CheckEdit checkBoxMaxTime;
        private CheckEdit checkBoxMinTime;
        #endregion

    }
}
