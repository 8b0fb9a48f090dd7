/*
 * Dialog for requesting configurator access on a single unit. The form has no editors of its own.
 * The command it builds carries only the unit id and priority, without the delivery transport that
 * other commands in this folder use.
 */
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders
{
    partial class RequestConfiguratorAccessBuilderForm : BuilderForm
    {
        #region Constructors

        public RequestConfiguratorAccessBuilderForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The one unit is wrapped in a one-element array, because the base constructor takes an
        /// array.
        /// </summary>
        public RequestConfiguratorAccessBuilderForm(IUnit unit, RemoteCommandPriority priority)
            : base(new[] { unit }, priority)
        {
            this.InitializeComponent();

            this.Text = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_RequestConfiguratorAccess);
        }

        #endregion

        #region Properties

        internal override RemoteCommandType CommandType
        {
            get { return RemoteCommandType.RequestConfiguratorAccess; }
        }
        
        #endregion

        #region Base class overrides
        
        protected override RemoteCommand CreateCommandCore(IUnit unit)
        {
            return new RequestConfiguratorAccessCommand(unit.Id, this.Priority);
        }

        #endregion
    }
}
