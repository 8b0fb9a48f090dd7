/*
 * Maps each connection-drop reason and task-failure reason of the TCP channel to a localized
 * caption, returning GTLocalizer's text for a string id that matches the enum member's name.
 */
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Communications.Tcp;
using RalleLor.GuardTracker.Server.Communications.Tcp.Tasks;

namespace RalleLor.GuardTracker.Server.Extensions
{
	/// <summary>
	/// Captions of the TCP channel's enums; a value with no case throws.
	/// </summary>
	internal static class TcpEnumExtensions
	{
		/// <summary>
		/// Four disconnect reasons are handled; for example, KeepAliveTimeoutExpired returns the
		/// localized Caption_DisconnectReason_KeepAliveTimeoutExpired text.
		/// </summary>
		public static string ConvertToString(this DisconnectReason reason)
		{
			switch (reason)
			{
				case DisconnectReason.Forced:
					return GTLocalizer.GetString(GTStringId.Caption_DisconnectReason_Forced);
				case DisconnectReason.TaskDemand:
					return GTLocalizer.GetString(GTStringId.Caption_DisconnectReason_TaskDemand);
				case DisconnectReason.KeepAliveTimeoutExpired:
					return GTLocalizer.GetString(GTStringId.Caption_DisconnectReason_KeepAliveTimeoutExpired);
				case DisconnectReason.UnhandledException:
					return GTLocalizer.GetString(GTStringId.Caption_DisconnectReason_UnhandledException);
			}
			// Reached only by a value with no case above, such as an integer cast to
			// DisconnectReason or a member with no caption; each new member needs its own case and
			// string id.
			throw new InternalException();
		}

		/// <summary>
		/// Sixteen task-failure reasons are handled, and each case returns at once, so the order of
		/// the cases does not matter.
		/// </summary>
		public static string ConvertToString(this TaskFailedReason reason)
		{
			switch (reason)
			{
				case TaskFailedReason.UnexpectedMessage:
					return GTLocalizer.GetString(GTStringId.Caption_TaskFailedReason_UnexpectedMessage);
				case TaskFailedReason.ParseMessageError:
					return GTLocalizer.GetString(GTStringId.Caption_TaskFailedReason_ParseMessageError);
				case TaskFailedReason.IncompatibleDevice:
					return GTLocalizer.GetString(GTStringId.Caption_TaskFailedReason_IncompatibleDevice);
				case TaskFailedReason.DeviceReturnError:
					return GTLocalizer.GetString(GTStringId.Caption_TaskFailedReason_DeviceReturnError);
				case TaskFailedReason.ParseDataError:
					return GTLocalizer.GetString(GTStringId.Caption_TaskFailedReason_ParseDataError);
				// DisconnectForced has a caption of its own, separate from DisconnectReason.Forced
				// in the method above.
				case TaskFailedReason.DisconnectForced:
					return GTLocalizer.GetString(GTStringId.Caption_TaskFailedReason_DisconnectForced);
				case TaskFailedReason.ReceiveInvalidData:
					return GTLocalizer.GetString(GTStringId.Caption_TaskFailedReason_ReceiveInvalidData);
				case TaskFailedReason.ReceiveDataFaulted:
					return GTLocalizer.GetString(GTStringId.Caption_TaskFailedReason_ReceiveDataFaulted);
				case TaskFailedReason.WaitingDataTimeoutExpired:
					return GTLocalizer.GetString(GTStringId.Caption_TaskFailedReason_WaitingDataTimeoutExpired);
				case TaskFailedReason.RemoteSocketClosed:
					return GTLocalizer.GetString(GTStringId.Caption_TaskFailedReason_RemoteSocketClosed);
				case TaskFailedReason.UnpackDataError:
					return GTLocalizer.GetString(GTStringId.Caption_TaskFailedReason_UnpackDataError);
				case TaskFailedReason.TransmitDataFaulted:
					return GTLocalizer.GetString(GTStringId.Caption_TaskFailedReason_TransmitDataFaulted);
				case TaskFailedReason.DataVerificationFailed:
					return GTLocalizer.GetString(GTStringId.Caption_TaskFailedReason_DataVerificationFailed);
				case TaskFailedReason.RegistratorError:
					return GTLocalizer.GetString(GTStringId.Caption_TaskFailedReason_RegistratorError);
				case TaskFailedReason.NoEventsEndMarkReceived:
					return GTLocalizer.GetString(GTStringId.Caption_TaskFailedReason_NoEventsEndMarkReceived);
				// UnhandledException also exists in DisconnectReason; the two use different string
				// ids.
				case TaskFailedReason.UnhandledException:
					return GTLocalizer.GetString(GTStringId.Caption_TaskFailedReason_UnhandledException);
			}
			// A TaskFailedReason member without a case lands here; adding a member means adding a
			// case and its GTStringId.
			throw new InternalException();
		}
	}
}
