/*
 * A builder dialog for the location request command. It adds three things to the BuilderForm base:
 * a localized caption, the Location command type and a CreateCommandCore that builds a
 * RequestLocationCommand. That command uses the transport chosen on the base form and the priority
 * passed to the constructor.
 */
using System.ComponentModel;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders
{
	class RequestLocationBuilderForm : BuilderForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private Container components = null;

		/// <summary>
		/// Runs only InitializeComponent, so no units or priority are passed to the base and no
		/// caption is set.
		/// </summary>
		public RequestLocationBuilderForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        public RequestLocationBuilderForm(IUnit[] units, RemoteCommandPriority priority)
            : base(units, priority)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Text = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_RequestLocation);
		}

        internal override RemoteCommandType CommandType
        {
            get { return RemoteCommandType.Location; }
        }

        protected override RemoteCommand CreateCommandCore(IUnit unit)
        {
            // A null unit becomes ObjectId.DontCare, so the command is built without a specific
            // target instead of failing on unit.Id.
            return new RequestLocationCommand(unit == null ? ObjectId.DontCare : unit.Id, this.DeliveryTransport, Priority);
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit Dispose; base.Dispose runs in both
			// cases.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RequestLocationBuilderForm));
            ((System.ComponentModel.ISupportInitialize)(this.panelControlCommon)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControlCommon
            // 
            this.panelControlCommon.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("panelControlCommon.Appearance.BackColor")));
            this.panelControlCommon.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this.panelControlCommon, "panelControlCommon");
            // 
            // RequestLocationBuilderForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "RequestLocationBuilderForm";
            ((System.ComponentModel.ISupportInitialize)(this.panelControlCommon)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
