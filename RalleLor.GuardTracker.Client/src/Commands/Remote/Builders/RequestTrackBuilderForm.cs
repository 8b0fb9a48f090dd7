/*
 * A dialog for the track request command that adds three controls to BuilderForm: a limit check
 * box, an integer spin editor for the point count (1 to 65535) and a check box to request
 * location. UpdateControls enables the spin editor only while the limit box is checked. It runs
 * once on load and again on every CheckedChanged. CreateCommandCore reads all three controls when
 * the command is built.
 */
using System.ComponentModel;
using DevExpress.XtraEditors;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders
{
	class RequestTrackBuilderForm : BuilderForm
	{
        private CheckEdit checkBoxLimit;
        private SpinEdit numericUpDownLimit;
        private CheckEdit checkBoxRequestLocation;
        protected LabelControl labelControlPoints;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		public RequestTrackBuilderForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        public RequestTrackBuilderForm(IUnit[] units, RemoteCommandPriority priority) 
            : base(units, priority)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Text = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_RequestTrack);
		}
        /// <summary>
        /// Wired to checkBoxLimit.CheckedChanged in InitializeComponent, so the spin editor follows
        /// the check box.
        /// </summary>
        private void checkBoxLimit_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateControls();
        }

        internal override RemoteCommandType CommandType
        {
            get { return RemoteCommandType.Track; }
        }


		private void UpdateControls()
		{
            // A disabled spin editor keeps its value, but CreateCommandCore ignores that value
            // while the box is unchecked.
            numericUpDownLimit.Enabled = checkBoxLimit.Checked;
        }

		protected override void OnLoadCore()
		{
			base.OnLoadCore();
			// Runs after the base load so the spin editor's enabled state matches the check box's
			// starting value.
			UpdateControls();
		}

        protected override RemoteCommand CreateCommandCore(IUnit unit)
        {
            // An unchecked limit sends 0; a checked one sends the spin value, e.g. 500 gives 500.
            // The range 1 to 65535 keeps the ushort cast from overflowing.
            return new RequestTrackCommand(
                unit == null ? ObjectId.DontCare : unit.Id, this.DeliveryTransport, Priority, 
                checkBoxLimit.Checked ? (ushort)numericUpDownLimit.Value : (ushort)0, checkBoxRequestLocation.Checked);
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RequestTrackBuilderForm));
            this.checkBoxLimit = new DevExpress.XtraEditors.CheckEdit();
            this.numericUpDownLimit = new DevExpress.XtraEditors.SpinEdit();
            this.checkBoxRequestLocation = new DevExpress.XtraEditors.CheckEdit();
            this.labelControlPoints = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlCommon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxLimit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLimit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxRequestLocation.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControlCommon
            // 
            this.panelControlCommon.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("panelControlCommon.Appearance.BackColor")));
            this.panelControlCommon.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this.panelControlCommon, "panelControlCommon");
            // 
            // checkBoxLimit
            // 
            resources.ApplyResources(this.checkBoxLimit, "checkBoxLimit");
            this.checkBoxLimit.Name = "checkBoxLimit";
            this.checkBoxLimit.Properties.AutoWidth = true;
            this.checkBoxLimit.Properties.Caption = resources.GetString("checkBoxLimit.Properties.Caption");
            this.checkBoxLimit.CheckedChanged += new System.EventHandler(this.checkBoxLimit_CheckedChanged);
            // 
            // numericUpDownLimit
            // 
            resources.ApplyResources(this.numericUpDownLimit, "numericUpDownLimit");
            this.numericUpDownLimit.Name = "numericUpDownLimit";
            this.numericUpDownLimit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.numericUpDownLimit.Properties.IsFloatValue = false;
            this.numericUpDownLimit.Properties.Mask.EditMask = resources.GetString("numericUpDownLimit.Properties.Mask.EditMask");
            this.numericUpDownLimit.Properties.MaxValue = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownLimit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // checkBoxRequestLocation
            // 
            resources.ApplyResources(this.checkBoxRequestLocation, "checkBoxRequestLocation");
            this.checkBoxRequestLocation.Name = "checkBoxRequestLocation";
            this.checkBoxRequestLocation.Properties.AutoWidth = true;
            this.checkBoxRequestLocation.Properties.Caption = resources.GetString("checkBoxRequestLocation.Properties.Caption");
            // 
            // labelControlPoints
            // 
            resources.ApplyResources(this.labelControlPoints, "labelControlPoints");
            this.labelControlPoints.Name = "labelControlPoints";
            // 
            // RequestTrackBuilderForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelControlPoints);
            this.Controls.Add(this.checkBoxRequestLocation);
            this.Controls.Add(this.numericUpDownLimit);
            this.Controls.Add(this.checkBoxLimit);
            this.Name = "RequestTrackBuilderForm";
            this.Controls.SetChildIndex(this.panelControlCommon, 0);
            this.Controls.SetChildIndex(this.checkBoxLimit, 0);
            this.Controls.SetChildIndex(this.numericUpDownLimit, 0);
            this.Controls.SetChildIndex(this.checkBoxRequestLocation, 0);
            this.Controls.SetChildIndex(this.labelControlPoints, 0);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlCommon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxLimit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLimit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxRequestLocation.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
