/*
 * Builds the test voice call remote command. CommandType is fixed to TestVoiceCall, so the base
 * form offers only the transports that support it. One TestVoiceCallCommand is created per unit
 * with the form's priority.
 */
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders
{
    partial class TestVoiceCallBuilderForm : BuilderForm
    {
        public TestVoiceCallBuilderForm()
        {
            InitializeComponent();
        } // TestVoiceCallBuilderForm

        public TestVoiceCallBuilderForm(IUnit[] units, RemoteCommandPriority priority)
            : base(units, priority)
        {
            InitializeComponent();
            // Set after InitializeComponent so the localized title replaces the one applied from
            // resources.
            this.Text = GTLocalizer.GetString(GTStringId.TestVoiceCallRemoteCommandMessage);
        } // TestVoiceCallBuilderForm

        internal override RemoteCommandType CommandType
        {
            get { return RemoteCommandType.TestVoiceCall; }
        } // CommandType

        protected override RemoteCommand CreateCommandCore(IUnit unit)
        {
            // A null unit yields a command addressed to ObjectId.DontCare.
            return new TestVoiceCallCommand(unit == null ? ObjectId.DontCare : unit.Id, Priority);
        } // CreateCommandCore
    } // TestVoiceCallBuilderForm
} // RalleLor.GuardTracker.Client.Commands.Remote.Builders
