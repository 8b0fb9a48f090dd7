/*
 * Dialog for the download-configuration remote command, with a password field limited to 8
 * characters by its designer settings. The form reports its command type to the base class. For
 * each unit it builds a DownloadConfigurationCommand from that unit's device features, the form's
 * chosen transport and priority, and the password bytes.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Commands.Remote.DownloadConfiguartion;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Client.Commands.Remote.Builders.UpdateConfiguration;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders
{
    partial class DownloadConfigurationBuilderForm : BuilderForm
    {
        #region Constructors

        /// <summary>
        /// Sets no caption and passes no units or priority to the base class.
        /// </summary>
        public DownloadConfigurationBuilderForm()
        {
            this.InitializeComponent();
        }

        public DownloadConfigurationBuilderForm(IUnit[] units, RemoteCommandPriority priority)
            : base(units, priority)
        {
            this.InitializeComponent();

            this.Text = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_DownloadConfiguration);
        }

        #endregion

        #region Properties

        internal override RemoteCommandType CommandType
        {
            get { return RemoteCommandType.DownloadConfiguration; }
        }

        /// <summary>
        /// The bytes are read fresh from the text box on each access, using the same conversion as
        /// the update-configuration form, so both commands encode passwords alike.
        /// </summary>
        private byte[] Password
        {
            get { return UpdateConfigurationBuilderForm.GetPassword(this.textEditPassword.Text); }
        }

        #endregion

        #region Base class overrides
        
        protected override RemoteCommand CreateCommandCore(IUnit unit)
        {
            // The block length comes from each unit's own device features, so units with different
            // devices in one batch can get different lengths.
            return new DownloadConfigurationCommand(unit.Id, unit.Device.GetFeatures().ConfigurationBlockLength, this.DeliveryTransport, this.Priority, this.Password);
        }

        #endregion
    }
}
