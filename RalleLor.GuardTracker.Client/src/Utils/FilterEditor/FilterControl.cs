/*
 * A user control for editing a FilterConfigInfo, which filters either by a count (last N) or by a
 * time interval. The constructor builds the controls and lists the two selectable kinds. SetInfo
 * then copies a config object into the editors, picks the matching kind, clears the loading flag
 * and enables the editors for that kind. After that, each kind change in the combo box re-runs the
 * enabling logic. Flush writes the editor values back into the same object that SetInfo received.
 * The info reference and the loading flag are the state these steps share.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using RalleLor.GuardTracker.Client.Utils;
using RalleLor.GuardTracker.Common.Config;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using RalleLor.GuardTracker.Client.Utils.FilterEditor;
using RalleLor.GuardTracker.Common.Localization;


namespace RalleLor.GuardTracker.Client.Utils.FilterEditor
{
    public partial class FilterControl : DevExpress.XtraEditors.XtraUserControl
    {
        public FilterControl()
        {
            // InitializeComponent creates comboBoxFilterKind, so it has to run before InitControls
            // adds items to that combo box.
            InitializeComponent();
            
            // The loading flag is still true at this point, so no enabling logic runs until
            // SetInfo has been called.
            InitControls();
        }

        #region Events

        /// <summary>
        /// Filter option changed on UI
        /// </summary>
        private void comboBoxFilterKind_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SetInfo selects an item while this flag is still true. The update waits until
            // SetInfo has filled every control and calls UpdateControls itself.
            if (loading) return;

            // Reached only after SetInfo has finished, so a selected item is guaranteed.
            UpdateControls();
        }

        #endregion
        #region MySelf methods

        private void InitControls()
        {
            // Order matters, because SetInfo falls back to index 0, which makes Count the default.
            // FilterKind.None is never listed.
            comboBoxFilterKind.Properties.Items.Add(new FilterKindItem(FilterKind.Count));
            comboBoxFilterKind.Properties.Items.Add(new FilterKindItem(FilterKind.Interval));
        }

        /// <summary>
        /// Both editors stay on the form; only their Enabled state changes. For example, choosing
        /// Interval disables the spin editor and its label and enables the interval control.
        /// Choosing Count does the reverse.
        /// </summary>
        private void UpdateControls()
        {
            // Needs a selected FilterKindItem; SetInfo always selects one.
            bool countEnabled = ((FilterKindItem)comboBoxFilterKind.SelectedItem).FilterKind == FilterKind.Count;
            numericUpDownCount.Enabled = countEnabled;
            labelCount.Enabled = countEnabled;

            bool intervalEnabled = ((FilterKindItem)comboBoxFilterKind.SelectedItem).FilterKind == FilterKind.Interval;
            dateTimeInterval.Enabled = intervalEnabled;
        }

        /// <summary>
        /// Get info from the form's controls
        /// </summary>
        public void Flush()
        {
            // Writes back into the same FilterConfigInfo given to SetInfo, so SetInfo must run
            // first. Both the interval and the count are saved whichever kind is selected.
            info.TimeMin = dateTimeInterval.MinTime;
            info.TimeMax = dateTimeInterval.MaxTime;
            info.TimeMinEnabled = dateTimeInterval.MinTimeOn;
            info.TimeMaxEnabled = dateTimeInterval.MaxTimeOn;
            // The spin editor is limited to 1..1,000,000,000, so the decimal always fits an int.
            info.Count = (int)numericUpDownCount.Value;
            info.FilterKind = ((FilterKindItem)comboBoxFilterKind.SelectedItem).FilterKind;
        }

        #endregion
        #region Form's loadings

        /// <summary>
        /// Keeps the caller's object itself rather than a copy, so a later Flush changes that same
        /// object in place.
        /// </summary>
        internal void SetInfo(FilterConfigInfo info)
        {
            this.info = info;

            // The int count is converted implicitly to the spin editor's decimal Value.
            numericUpDownCount.Value = info.Count;

            // Passes both bounds together with their on/off flags; Flush reads the same four
            // values back from this control.
            dateTimeInterval.SetValues(info.TimeMin, info.TimeMax, info.TimeMinEnabled, info.TimeMaxEnabled);

            // Default when info.FilterKind matches no listed item; for example, FilterKind.None
            // ends up as Count.
            comboBoxFilterKind.SelectedIndex = 0;
            // Looks for the listed item whose kind matches the stored kind. The first match
            // replaces the index-0 default, and the loop stops there.
            foreach (FilterKindItem item in comboBoxFilterKind.Properties.Items)
            {
                if (item.FilterKind == info.FilterKind)
                {
                    comboBoxFilterKind.SelectedItem = item;
                    break;
                }
            }

            // Cleared only after the selection is final, so kind changes from here on update the
            // controls.
            loading = false;

            UpdateControls();
        }

        /// <summary>
        /// Null until SetInfo assigns it. Both SetInfo and Flush work on this reference.
        /// </summary>
        private FilterConfigInfo info = null;
        #endregion

        #region Inner class
        /// <summary>
        /// Wraps a FilterKind in a combo box item. The combo box shows the localized caption from
        /// ToString, and the code reads the kind back by casting SelectedItem.
        /// </summary>
        private class FilterKindItem
        {
            private FilterKind filterKind;

            public FilterKind FilterKind
            {
                get
                {
                    return filterKind;
                }
            }

            public FilterKindItem(FilterKind filterKind)
            {
                this.filterKind = filterKind;
            }

            /// <summary>
            /// Supplies the text the combo box displays. None has a caption here, but InitControls
            /// never adds a None item.
            /// </summary>
            public override string ToString()
            {
                switch (filterKind)
                {
                    case FilterKind.None:
                        return GTLocalizer.GetString(GTStringId.Caption_FilterTypeAll);
                    case FilterKind.Count:
                        return GTLocalizer.GetString(GTStringId.Caption_FilterTypeLastN);
                    case FilterKind.Interval:
                        return GTLocalizer.GetString(GTStringId.Caption_FilterTimeInterval);
                    default:
                        // Any other FilterKind value throws here when the item is displayed.
                        throw new NotSupportedException();
                }
            }
        }
        #endregion


        /// <summary>
        /// These editor and label fields are created and laid out in InitializeComponent from the
        /// form's resources.
        /// </summary>
        private RalleLor.GuardTracker.Client.Utils.FilterEditor.DateTimeIntervalControl dateTimeInterval;
        private LabelControl groupBoxSep1;
        private LabelControl labelCount;
        private LabelControl labelFilterKind;
        private ComboBoxEdit comboBoxFilterKind;
        private SpinEdit numericUpDownCount;
        
        
        /// <summary>
        /// Flag remains true if form is invisible and gets filled with info content
        /// </summary>
        private bool loading = true;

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
            // Designer components are released only on an explicit dispose, not during
            // finalization. The base class is disposed in both cases.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterControl));
            this.dateTimeInterval = new RalleLor.GuardTracker.Client.Utils.FilterEditor.DateTimeIntervalControl();
            this.groupBoxSep1 = new DevExpress.XtraEditors.LabelControl();
            this.labelCount = new DevExpress.XtraEditors.LabelControl();
            this.labelFilterKind = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxFilterKind = new DevExpress.XtraEditors.ComboBoxEdit();
            this.numericUpDownCount = new DevExpress.XtraEditors.SpinEdit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxFilterKind.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCount.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // dateTimeInterval
            // 
            this.dateTimeInterval.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("dateTimeInterval.Appearance.BackColor")));
            this.dateTimeInterval.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this.dateTimeInterval, "dateTimeInterval");
            this.dateTimeInterval.Name = "dateTimeInterval";
            // 
            // groupBoxSep1
            // 
            resources.ApplyResources(this.groupBoxSep1, "groupBoxSep1");
            this.groupBoxSep1.LineVisible = true;
            this.groupBoxSep1.Name = "groupBoxSep1";
            // 
            // labelCount
            // 
            resources.ApplyResources(this.labelCount, "labelCount");
            this.labelCount.Name = "labelCount";
            // 
            // labelFilterKind
            // 
            resources.ApplyResources(this.labelFilterKind, "labelFilterKind");
            this.labelFilterKind.Name = "labelFilterKind";
            // 
            // comboBoxFilterKind
            // 
            resources.ApplyResources(this.comboBoxFilterKind, "comboBoxFilterKind");
            this.comboBoxFilterKind.Name = "comboBoxFilterKind";
            this.comboBoxFilterKind.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxFilterKind.Properties.Buttons"))))});
            this.comboBoxFilterKind.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxFilterKind.SelectedIndexChanged += new System.EventHandler(this.comboBoxFilterKind_SelectedIndexChanged);
            // 
            // numericUpDownCount
            // 
            resources.ApplyResources(this.numericUpDownCount, "numericUpDownCount");
            this.numericUpDownCount.Name = "numericUpDownCount";
            this.numericUpDownCount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.numericUpDownCount.Properties.Increment = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDownCount.Properties.IsFloatValue = false;
            this.numericUpDownCount.Properties.Mask.EditMask = resources.GetString("numericUpDownCount.Properties.Mask.EditMask");
            this.numericUpDownCount.Properties.MaxValue = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numericUpDownCount.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // FilterControl
            // 
            this.Controls.Add(this.dateTimeInterval);
            this.Controls.Add(this.groupBoxSep1);
            this.Controls.Add(this.labelCount);
            this.Controls.Add(this.labelFilterKind);
            this.Controls.Add(this.comboBoxFilterKind);
            this.Controls.Add(this.numericUpDownCount);
            this.Name = "FilterControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxFilterKind.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCount.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion

    }
}
