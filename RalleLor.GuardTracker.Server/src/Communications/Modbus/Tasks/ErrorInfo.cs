/*
 * Holds the details of a Modbus task error (a reason, an optional write/read return code, an
 * optional numeric code and optional text) and turns them into one localized message. Values are
 * built with the constructor or GetWriteReadFail, then passed to GetDescription, which maps each
 * enum value to a localized phrase and joins it with the code and text parts.
 */
using RalleLor.GuardTracker.Common.Localization;
using System.Diagnostics.CodeAnalysis;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Server.Communications.Modbus.Tasks
{
	[SuppressMessage("ReSharper", "InconsistentNaming")]
	internal struct ErrorInfo
	{
		/// <summary>
		/// Chooses which phrase GetDescription uses; WriteReadRC is only read when this is
		/// WriteReadFail.
		/// </summary>
		public ErrorReason ErrorReason;
		public WriteReadRC? WriteReadRC;
		public int? ErrorCode;
		/// <summary>
		/// Null and empty are treated alike: either one drops the text part from the description.
		/// </summary>
		public string ErrorText;

		/// <summary>
		/// Only the reason is required; the other parts default to null and are then omitted from
		/// the description.
		/// </summary>
		public ErrorInfo(ErrorReason errorReason, WriteReadRC? writeReadRC = null, int? errorCode = null, string errorText = null)
		{
			this.ErrorReason = errorReason;
			this.WriteReadRC = writeReadRC;
			ErrorCode = errorCode;
			ErrorText = errorText;
		}

		/// <summary>
		/// Wraps a failed Modbus write/read; the return code is kept so GetDescription can pick the
		/// matching text.
		/// </summary>
		public static ErrorInfo GetWriteReadFail(WriteReadRC? writeReadRC, int? errorCode, string errorText)
		{
			return new ErrorInfo(ErrorReason.WriteReadFail, writeReadRC, errorCode, errorText);
		}

		/// <summary>
		/// Joins the reason, the error code and the error text with ", ", leaving out any part that
		/// is absent.
		/// </summary>
		public static string GetDescription(ErrorInfo errorInfo)
		{
			string reasonInfo = string.Empty;
			// Unlike the inner switch, a reason with no case here does not throw; reasonInfo stays
			// empty and the message starts with the code or text.
			switch (errorInfo.ErrorReason)
			{
				case ErrorReason.WriteReadFail:
					// WriteReadRC must be set when the reason is WriteReadFail, or .Value throws;
					// Ok and Cancelled are not listed and reach the default, which throws
					// InternalException.
					switch (errorInfo.WriteReadRC.Value)
					{
						// The Tasks. prefix is needed because inside this struct the bare name
						// WriteReadRC means the field, not the enum type.
						case Tasks.WriteReadRC.ModbusNetError:
							reasonInfo = GTLocalizer.GetString(GTStringId.Phrase_ModbusWriteReadRC_ModbusNetError);
							break;
						case Tasks.WriteReadRC.WriteAndReadRegistersError:
							reasonInfo = GTLocalizer.GetString(GTStringId.Phrase_ModbusWriteReadRC_WriteReadError);
							break;
						case Tasks.WriteReadRC.TimeoutExpired:
							reasonInfo = GTLocalizer.GetString(GTStringId.Phrase_ModbusWriteReadRC_TimeoutExpired);
							break;
						case Tasks.WriteReadRC.InvalidData:
							reasonInfo = GTLocalizer.GetString(GTStringId.Phrase_ModbusWriteReadRC_InvalidData);
							break;
						case Tasks.WriteReadRC.UnpackDataError:
							reasonInfo = GTLocalizer.GetString(GTStringId.Phrase_ModbusWriteReadRC_UnpackDataError);
							break;
						default:
							throw new InternalException();
					}
					break;
				case ErrorReason.InvalidResponse:
					reasonInfo = GTLocalizer.GetString(GTStringId.Phrase_ModbusErrorReason_InvalidResponse);
					break;
				case ErrorReason.AuthorizationError:
					reasonInfo = GTLocalizer.GetString(GTStringId.Phrase_ModbusErrorReason_AuthorizationError);
					break;
				case ErrorReason.UnhandledException:
					reasonInfo = GTLocalizer.GetString(GTStringId.Phrase_ModbusErrorReason_UnhandledException);
					break;
				case ErrorReason.MessagesLimitExceeded:
					reasonInfo = GTLocalizer.GetString(GTStringId.Phrase_ModbusErrorReason_MessagesLimitExceeded);
					break;
				case ErrorReason.ParseMessageError:
					reasonInfo = GTLocalizer.GetString(GTStringId.Phrase_ModbusErrorReason_ParseMessageError);
					break;
				case ErrorReason.IncompatibleDevice:
					reasonInfo = GTLocalizer.GetString(GTStringId.Phrase_ModbusErrorReason_IncompatibleDevice);
					break;
				case ErrorReason.DataVerificationFailed:
					reasonInfo = GTLocalizer.GetString(GTStringId.Phrase_ModbusErrorReason_DataVerificationFailed);
					break;
			}
			// For ErrorCode 5 this gives the localized error-code label, a space, then "5"; with
			// no code the part is empty.
			string errorCodeInfo = errorInfo.ErrorCode.HasValue ? $"{GTLocalizer.GetString(GTStringId.TaskErrorCode)} {errorInfo.ErrorCode.Value}" : string.Empty;
			// The localized TaskErrorText string is used as a format pattern, and ErrorText is
			// passed as its first argument.
			string errorTextInfo = string.IsNullOrEmpty(errorInfo.ErrorText) ? string.Empty : string.Format(GTLocalizer.GetString(GTStringId.TaskErrorText), errorInfo.ErrorText);

			return StringUtils.ConcatStrings(", ", reasonInfo, errorCodeInfo, errorTextInfo);
		}
	}
}
