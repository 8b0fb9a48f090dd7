/*
 * Builds an update-configuration remote command for one unit from a configuration file the user
 * opens. The vertical grid shows two records, the opened file and the device, through a virtual
 * list, and the file record's validation decides whether sending is allowed. Opening a file parses
 * it, keeps the body bytes and refreshes the grid; device info changes also refresh it while the
 * form is open. The command carries the stored body, the unit's block length and an optional
 * password.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraVerticalGrid.Events;
using RalleLor.GuardTracker.Client.Commands.Remote.Builders.UpdateConfiguration.ConfigurationVisualInfoVirtualization;
using RalleLor.GuardTracker.Client.Commands.Remote.Builders.UpdateConfiguration.Parsing;
using RalleLor.GuardTracker.Common.Client.ObjectModel;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.Commands.Remote.UpdateConfiguration;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.UpdateConfiguration
{
	internal partial class UpdateConfigurationBuilderForm : BuilderForm
	{
		#region Constants

		/// <summary>
		/// Upper bound on the one-pixel shrinks tried when fitting both records into the grid
		/// width.
		/// </summary>
		private const int GRID_STRETCH_ATTEMPTS = 10;

		#endregion

		#region Fields

		readonly VirtualConfigurationVisualInfoList virtualList;
		readonly FileConfigurationVisualInfo visualFileInfo;

		/// <summary>
		/// Body bytes of the last valid file, without header or checksum; null until a valid file
		/// is opened and again after a failed open.
		/// </summary>
		byte[] data;

		#endregion

		#region Constructors

		public UpdateConfigurationBuilderForm()
		{
			InitializeComponent();
		}

		public UpdateConfigurationBuilderForm(IUnit unit, RemoteCommandPriority priority)
			: base(new[] { unit }, priority)
		{
			InitializeComponent();

			Text = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_UpdateConfiguration);

			visualFileInfo = new FileConfigurationVisualInfo(Unit.Device.DeviceInfo);
			var deviceVisualInfo = new DeviceConfigurationVisualInfo(Unit.Device.DeviceInfo);

			virtualList = new VirtualConfigurationVisualInfoList(new IConfigurationVisualInfo[] { visualFileInfo, deviceVisualInfo });

			vGridControl.DataSource = virtualList;
		}

		#endregion

		#region Methods

		protected override void OnLoadCore()
		{
			base.OnLoadCore();

			// Subscribed here and removed in OnClosed, so the shared client callback stops
			// reaching this form once it closes.
			GTClient.Instance.UnitCallback.DeviceInfoChanged += OnDeviceInfoChanged;

			StretchGridContent();
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);

			GTClient.Instance.UnitCallback.DeviceInfoChanged -= OnDeviceInfoChanged;
		}

		private void OnDeviceInfoChanged(object sender, UnitEventArgs e)
		{
			UpdateDatasource();
		}

		/// <summary>
		/// Makes the grid re-read both records, then recomputes the send state from their current
		/// errors.
		/// </summary>
		private void UpdateDatasource()
		{
			virtualList.RaiseListChanged();

			UpdateSendEnabled();
		}

		private void StretchGridContent()
		{
			vGridControl.BestFit();
			for (int i = 0; i < GRID_STRETCH_ATTEMPTS; i++)
			{
				// Each record gets half the width beside the row headers, minus i pixels per pass.
				// With client width 401 and header width 100, it tries 150, then 149, and so on
				// until the laid-out width fits.
				vGridControl.RecordWidth = (int)Math.Floor((vGridControl.ClientSize.Width - vGridControl.RowHeaderWidth) / 2.0) - i;
				vGridControl.LayoutChanged();

				if (vGridControl.ViewInfo.ViewRects.CommonWidth <= vGridControl.ClientSize.Width)
					break;
			}
		}

		#endregion

		#region Overrides of BuilderForm

		internal override RemoteCommandType CommandType
		{
			get { return RemoteCommandType.UpdateConfiguration; }
		}

		protected override bool IsSendEnabled
		{
			get
			{
				// Only items implementing IDXDataErrorInfo are checked, so the device record never
				// blocks sending; any critical error on the file record does.
				foreach (var item in virtualList)
				{
					var info = item as IDXDataErrorInfo;
					if (info == null)
						continue;

					var error = new ErrorInfo();
					info.GetError(error);
					if (error.ErrorType == ErrorType.Critical)
						return false;
				}

				return true;
			}
		}

		#endregion

		private IUnit Unit
		{
			get { return Units[0]; }
		}


		protected override RemoteCommand CreateCommandCore(IUnit unit)
		{
			// data stays null until a valid file is loaded, and sending is disabled until then
			// because the file record reports a critical error.
			return new UpdateConfigurationCommand(unit.Id, unit.Device.GetFeatures().ConfigurationBlockLength, DeliveryTransport, Priority, data, Password);
		}


	    private byte[] Password
		{
			get { return GetPassword(textEditPassword.Text); }
		}


		/// <summary>
		/// Empty text means no password (null). The single-byte code page gives one byte per
		/// character, so the text box's 8-character limit keeps the result within the 8-byte check.
		/// </summary>
		public static byte[] GetPassword(string password)
		{
			if (string.IsNullOrEmpty(password))
				return null;

			var encoding = Encoding.GetEncoding(0x4E3); // cp1251
			var result = encoding.GetBytes(password);

			if (result.Length > 8)
				throw new InternalException();

			return result;
		}


		private void vGridControl_SizeChanged(object sender, EventArgs e)
		{
			StretchGridContent();
		}

		private void vGridControl_LeftVisibleRecordChanged(object sender, IndexChangedEventArgs e)
		{
			// Pins the grid to the first record so both records stay in view.
			if (e.NewIndex > 0)
				vGridControl.LeftVisibleRecord = 0;
		}

		private void vGridControl_CustomDrawRowValueCell(object sender, CustomDrawRowValueCellEventArgs e)
		{
			AppearanceObject appereance = vGridControl.ViewInfo.PaintAppearance.RecordValue;
			// InfoSource values are painted like headers so that row reads as a caption; other
			// rows use the focused or normal record appearance.
			if (e.Row == rowInfoSource)			appereance = vGridControl.ViewInfo.PaintAppearance.RowHeaderPanel;
			else if (e.Row == vGridControl.FocusedRow)			appereance = vGridControl.ViewInfo.PaintAppearance.FocusedRecord;

			e.Appearance.Assign(appereance);
		}

		private void vGridControl_CustomDrawRowHeaderCell(object sender, CustomDrawRowHeaderCellEventArgs e)
		{
			AppearanceObject appereance = vGridControl.ViewInfo.PaintAppearance.RowHeaderPanel;
			if (e.Row == vGridControl.FocusedRow)			appereance = vGridControl.ViewInfo.PaintAppearance.FocusedRow;
			e.Appearance.Assign(appereance);
		}
		private void simpleButtonOpenFile_Click(object sender, EventArgs e)
		{
			openFileDialog.Filter = GTLocalizer.GetString(GTStringId.Caption_ConfigurationFilesFilter);
			if (openFileDialog.ShowDialog(this) != DialogResult.OK)
				return;

			Stream stream;
			try
			{
				stream = openFileDialog.OpenFile();
			}
			catch (Exception ex)
			{
				ResetFileInfo();
				MsgHelper.Error(String.Format(GTLocalizer.GetString(GTStringId.UpdateConfigurationCannotOpenFileErrorFormat), openFileDialog.FileName, ex.Message));
				return;
			}

			try
			{
				// CreateCommandCore passes the same block length to the command.
				ConfigurationFileInfo info = ConfigurationFileParser.TryParse(stream, Unit.Device.GetFeatures().ConfigurationBlockLength);
				if (info == null)
				{
					ResetFileInfo();
					MsgHelper.Error(GTLocalizer.GetString(GTStringId.FU_FileIsNotValid));
					return;
				}

				SetFileInfo(openFileDialog.FileName, info);
			}
			finally
			{
				stream.Close();
			}
		}

		/// <summary>
		/// Clears any earlier file, so its body is dropped and sending stays disabled until a valid
		/// file is opened.
		/// </summary>
		private void ResetFileInfo()
		{
			visualFileInfo.SetInfo(string.Empty, null);
			data = null;
			UpdateDatasource();
		}

		private void SetFileInfo(string fileName, ConfigurationFileInfo fileInfo)
		{
			visualFileInfo.SetInfo(fileName, fileInfo.ConfigurationInfo);
			data = fileInfo.Data;
			UpdateDatasource();
		}
	}
}
