/*
 * Holds the opened configuration file's side of the comparison and reports DevExpress validation
 * errors for it. The form calls SetInfo after each open attempt. Until file data is set,
 * InfoSource shows a not-opened caption, the version is empty and validation reports a critical
 * error. Once data is present, each validation builds a new ConfigurationComparer against the
 * device firmware, and its error text reaches both the grid and the form's send check.
 */
using System;
using System.Text;
using DevExpress.XtraEditors.DXErrorProvider;
using RalleLor.GuardTracker.Common.Client.ObjectExplorer;
using RalleLor.GuardTracker.Common.Commands.Remote.DownloadConfiguartion.Parsing;
using RalleLor.GuardTracker.Common.Commands.Remote.UpdateConfiguration;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.UpdateConfiguration
{
	internal class FileConfigurationVisualInfo : IConfigurationVisualInfo, IDXDataErrorInfo
	{
		#region Fields

		private readonly IFirmwareInfo deviceFirmwareInfo;

		private string fileName;
		private ConfigurationDataInfo dataInfo;

		#endregion

		#region Constructors

		public FileConfigurationVisualInfo(IFirmwareInfo deviceFirmwareInfo)
		{
			this.deviceFirmwareInfo = deviceFirmwareInfo;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Passing null dataInfo returns this object to the not-opened state, and fileName is then
		/// not shown.
		/// </summary>
		public void SetInfo(string fileName, ConfigurationDataInfo dataInfo)
		{
			this.fileName = fileName;
			this.dataInfo = dataInfo;
		}

		private void GetPropertyError(string propertyName, ErrorInfo info)
		{
			switch (propertyName)
			{
				case "InfoSource":
					ValidateInfoSource(info);
					break;
				case "ConfigurationVersion":
					ValidateConfigurationVersion(info);
					break;
			}
		}

		/// <summary>
		/// Whole-object check used by the form's send state; it stops at the first failure, so a
		/// missing file never reaches the version comparison.
		/// </summary>
		private void GetError(ErrorInfo info)
		{
			if (!ValidateInfoSource(info))
				return;

			if (!ValidateConfigurationVersion(info))
				return;
		}

		private bool ValidateInfoSource(ErrorInfo info)
		{
			if (dataInfo != null)
				return true;

			info.ErrorType = ErrorType.Critical;
			info.ErrorText = GTLocalizer.GetString(GTStringId.Caption_InfoSourceFileNotOpened);
			return false;
		}

		private bool ValidateConfigurationVersion(ErrorInfo info)
		{
			// Without a file there is nothing to compare; ValidateInfoSource reports the missing
			// file, so the version row stays clear.
			if (dataInfo == null)
				return true;

			string error;
			if (GetConfigurationComparer().CompareConfigurationVersion(out error))
				return true;

			info.ErrorType = ErrorType.Critical;
			info.ErrorText = error;
			return false;
		}

		private ConfigurationComparer GetConfigurationComparer()
		{
			return new ConfigurationComparer(dataInfo, deviceFirmwareInfo);
		}

		#endregion

		#region IConfigurationVisualInfo Members

		public string InfoSource
		{
			get { return dataInfo == null ? GTLocalizer.GetString(GTStringId.Caption_InfoSourceFileNotOpened) : fileName; }
		}

		public string ConfigurationVersion
		{
			get { return dataInfo == null ? string.Empty : MiscUtils.ArrayToString(dataInfo.ConfigurationVersion); }
		}

		#endregion

		#region IDXDataErrorInfo Members

		void IDXDataErrorInfo.GetError(ErrorInfo info)
		{
			GetError(info);
		}

		void IDXDataErrorInfo.GetPropertyError(string propertyName, ErrorInfo info)
		{
			// Grid property paths can be dotted, and only the last segment is matched; for
			// example, "Item.ConfigurationVersion" is checked as ConfigurationVersion. Unknown
			// names leave info unchanged.
			string[] names = propertyName.Split('.');
			string name = names.Length == 0 ? String.Empty : names[names.Length - 1];

			GetPropertyError(name, info);
		}

		#endregion
	}
}
