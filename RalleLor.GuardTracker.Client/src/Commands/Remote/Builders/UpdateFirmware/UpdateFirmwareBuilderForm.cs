/*
 * Builds an update-firmware remote command for a single unit, letting the user pick a firmware
 * file and compare it with the unit's device side by side. The form serves as the parsed-file
 * source for a FileFirmwareInfo record, so opening or resetting a file changes what that record
 * shows and validates. UpdateDatasource then refreshes the grid and re-evaluates Send. Sending
 * stays disabled while any record reports a critical error, and the command carries the raw bytes
 * of the chosen file. Device info changes arrive through a client callback that is subscribed on
 * load and released on close.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraVerticalGrid.Events;
using RalleLor.GuardTracker.Client.Commands.Remote.Builders.UpdateFirmware.FirmwareInfoVirtualization;
using RalleLor.GuardTracker.Common.Client.ObjectModel;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Commands.Remote.UpdateFirmware;
using RalleLor.GuardTracker.Common.Commands.Remote.UpdateFirmware.Parsing;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.UpdateFirmware
{
    internal partial class UpdateFirmwareBuilderForm : BuilderForm, IParsedFirmwareInfoSource
    {
        #region Fields

        /// <summary>
        /// Holds the file record and the device record, which the grid shows as its two value
        /// columns.
        /// </summary>
        private readonly VirtualFirmwareInfoList virtualList;
        private ParsedFirmwareFileInfo parsedFileInfo;
        private string fileName;
        /// <summary>
        /// The whole file content as read from disk, null when no file is loaded; it is sent as is
        /// in the command.
        /// </summary>
        private byte[] firmware;

        #endregion

        #region Members

        public UpdateFirmwareBuilderForm()
        {
            InitializeComponent();
        }

        public UpdateFirmwareBuilderForm(IUnit unit, RemoteCommandPriority priority)
            : base(new[] { unit }, priority)
        {
            InitializeComponent();

            Text = GTLocalizer.GetString(GTStringId.Caption_RemoteCommand_UpdateFirmware);

            IFirmwareInfo deviceFirmwareInfo = new DeviceFirmwareInfo(Unit.Device.DeviceInfo);
            IFirmwareInfo fileFirmwareInfo = new FileFirmwareInfo(this, Unit.Device.DeviceInfo);
            // File record first and device record second; the grid shows them in that order.
            virtualList = new VirtualFirmwareInfoList(new[] { fileFirmwareInfo, deviceFirmwareInfo });
            vGridControl.DataSource = virtualList;
        }

        #endregion

        #region Overrides

        internal override RemoteCommandType CommandType { get { return RemoteCommandType.UpdateFirmware; } }

        protected override bool IsSendEnabled
        {
            get
            {
                // Records that do not implement IDXDataErrorInfo are skipped. A fresh ErrorInfo
                // for each record keeps one record's error from carrying into the next check.
                foreach(IFirmwareInfo info in virtualList)
                {
                    IDXDataErrorInfo errorInfo = info as IDXDataErrorInfo;
                    if (errorInfo == null) continue;

                    ErrorInfo error = new ErrorInfo();
                    errorInfo.GetError(error);
                    if (error.ErrorType == ErrorType.Critical) return false;
                }

                return true;
            }
        }

        #region Method Overrides
        
        protected override void OnLoadCore()
        {
            base.OnLoadCore();

            // Paired with the removal in OnClosed so the callback stops reaching the form once it
            // is closed.
            GTClient.Instance.UnitCallback.DeviceInfoChanged += OnDeviceInfoChanged;

            StretchGridContent();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            GTClient.Instance.UnitCallback.DeviceInfoChanged -= OnDeviceInfoChanged;
        }

        #endregion

        #region Create Command

        protected override RemoteCommand CreateCommandCore(IUnit unit)
        {
            return new UpdateFirmwareCommand(unit.Id, DeliveryTransport, Priority, firmware);
        }

        #endregion

        #endregion

        #region Methods

        private IUnit Unit { get { return Units[0]; } }

        /// <summary>
        /// The list change makes the grid re-read every record. Send is then re-evaluated against
        /// the new validation state.
        /// </summary>
        private void UpdateDatasource()
        {
            virtualList.RaiseListChanged();
            UpdateSendEnabled();
        }

        #region Grid

        private void StretchGridContent()
        {
            vGridControl.BestFit();
            // Tries at most ten widths, each one pixel narrower than the last, and stops once the
            // laid-out content fits. For example, with a client width of 501 and a header width of
            // 100, the first try is floor(401 / 2) = 200, then 199, and so on. If no width fits,
            // the last one tried stays.
            for(int i = 0; i < 10; i++)
            {
                vGridControl.RecordWidth = (int)Math.Floor((vGridControl.ClientSize.Width - vGridControl.RowHeaderWidth) / 2f) - i;
                vGridControl.LayoutChanged();

                if (vGridControl.ViewInfo.ViewRects.CommonWidth <= vGridControl.ClientSize.Width) break;
            }
        }

        private void vGridControl_SizeChanged(object sender, EventArgs e)
        {
            StretchGridContent();
        }

        private void vGridControl_LeftVisibleRecordChanged(object sender, IndexChangedEventArgs e)
        {
            // Snaps back to the first record whenever the grid scrolls right.
            if (e.NewIndex > 0) vGridControl.LeftVisibleRecord = 0;
        }

        private void vGridControl_CustomDrawRowValueCell(object sender, CustomDrawRowValueCellEventArgs e)
        {
            var appearance = vGridControl.ViewInfo.PaintAppearance.RecordValue;
            // The source row's value is painted like a header, and the focused row's value like
            // the focused record, so the whole focused line highlights.
            if (e.Row == rowFirmwareSource)
                appearance = vGridControl.ViewInfo.PaintAppearance.RowHeaderPanel;
            else if (e.Row == vGridControl.FocusedRow)
                appearance = vGridControl.ViewInfo.PaintAppearance.FocusedRecord;

            e.Appearance.Assign(appearance);
        }

        private void vGridControl_CustomDrawRowHeaderCell(object sender, CustomDrawRowHeaderCellEventArgs e)
        {
            var appearance = vGridControl.ViewInfo.PaintAppearance.RowHeaderPanel;
            // The focused row's header uses the focused appearance to match its value cells.
            if (vGridControl.FocusedRow == e.Row)
                appearance = vGridControl.ViewInfo.PaintAppearance.FocusedRow;

            e.Appearance.Assign(appearance);
        }

        #endregion

        #region Unit Callback Handlers

        private void OnDeviceInfoChanged(object sender, UnitEventArgs e)
        {
            UpdateDatasource();
        }

        #endregion

        #region File Handling

        private void simpleButtonOpenFile_Click(object sender, EventArgs e)
        {
            openFileDialog.Filter = GTLocalizer.GetString(GTStringId.Caption_FirmwareFilesFilter);
            if (openFileDialog.ShowDialog(this) != DialogResult.OK) return;

            Stream stream;
            try
            {
                stream = openFileDialog.OpenFile();
            }
            catch(Exception ex)
            {
                ResetFileInfo();
                MsgHelper.Error(string.Format(GTLocalizer.GetString(GTStringId.UpdateFirmwareBuilderFileOpenFailedMessageFormat), openFileDialog.FileName, ex.Message));
                return;
            }

            try
            {
                // TryParse returns null for a file it cannot read. The current file info is then
                // cleared, so the form never keeps the previous file's data.
                ParsedFirmwareFileInfo info = FirmwareInfoParser.TryParse(stream);
                if (info == null)
                {
                    ResetFileInfo();
                    MsgHelper.Error(GTLocalizer.GetString(GTStringId.UpdateFirmwareBuilderFileParseFailedMessage));
                    return;
                }

                // Rewinds because parsing may have moved the position. The full content is then
                // read from the start as the firmware payload.
                stream.Seek(0, SeekOrigin.Begin);
                byte[] firmware = new BinaryReader(stream).ReadBytes((int)stream.Length);
                SetFileInfo(info, openFileDialog.FileName, firmware);
            }
            finally
            {
                // Closed on every path after a successful open, parse failure included.
                stream.Close();
            }
        }

        private void ResetFileInfo()
        {
            // Clearing parsedFileInfo makes the file record report the not-opened error, which
            // disables Send.
            parsedFileInfo = null;
            fileName = string.Empty;
            firmware = null;
            UpdateDatasource();
        }

        private void SetFileInfo(ParsedFirmwareFileInfo firmwareFileInfo, string path, byte[] firmware)
        {
            parsedFileInfo = firmwareFileInfo;
            fileName = path;
            this.firmware = firmware;
            UpdateDatasource();
        }
        
        #endregion

        #endregion

        #region IParsedFirmwareInfoSource Members

        public ParsedFirmwareFileInfo ParsedFileInfo { get { return parsedFileInfo; } }

        public string FileName { get { return fileName; } }

        #endregion
    }
}
