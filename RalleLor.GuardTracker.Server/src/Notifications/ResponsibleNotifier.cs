/*
 * Turns the events in an incoming report from one unit into SMS texts and queues one send command
 * per responsible person. Notify hands the report to its Visit method, and the explicit visitor
 * methods route the five real report kinds to HandleInfo while ignoring error, invalid and
 * invalid-license reports. HandleInfo then works through each notification configured on the unit,
 * builds one line per matching event, prepends a header identifying the unit, and enqueues a
 * high-priority command for each recipient.
 */
using System.Text;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Server.Commands.Remote;
using RalleLor.GuardTracker.Server.Logging;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events;

namespace RalleLor.GuardTracker.Server.Notifications
{
	internal class ResponsibleNotifier : IIncomingInfoVisitor
	{
		#region Constructors

		/// <summary>
		/// The constructor is private, so instances are only obtained through this factory, each
		/// bound to a single unit.
		/// </summary>
		public static ResponsibleNotifier Create(IUnit unit, RemoteCommandManager remoteCommandManager)
		{
			return new ResponsibleNotifier(unit, remoteCommandManager);
		}

		private ResponsibleNotifier(IUnit unit, RemoteCommandManager remoteCommandManager)
		{
			this.unit = unit;
			this.remoteCommandManager = remoteCommandManager;
		}

		#endregion

		#region Public Methods

		public void Notify(IncomingInfoBase incomingInfo)
		{
			incomingInfo.Visit (this);
		}

		#endregion

		#region Private Methods

		private string GetMessageHeader(INotification notification)
		{
			var unitNumberStr = notification.UnitNumber ? StringUtils.FormatNumber(unit.Number) : string.Empty;
			var unitNameStr = notification.UnitName ? unit.Name : string.Empty;
			// The address part is only produced for building units, which is what makes the cast
			// to IBuilding valid.
			var unitAddrStr = notification.UnitAddress && unit.UnitType == UnitType.Building ? ((IBuilding)unit).Address.GetCaption() : string.Empty;
			var unitIdStr = StringUtils.ConcatSentences(unitNumberStr, unitNameStr, unitAddrStr);

			// When the notification asks for no identifying part, no header is returned, rather
			// than a bare localized label.
			if (string.IsNullOrEmpty(unitIdStr))
				return string.Empty;

			return GTLocalizer.GetString(GTStringId.NotificationUnitHeader) + ": " + unitIdStr;
		}

		private string GetResponsibleInfo(INotification notification, IArmDisarmInfo info)
		{
			// Events that are not arm/disarm events arrive here as null and get no responsible
			// part.
			if (info == null || !notification.ResponsibleInfo)
				return string.Empty;

			var responsible = UnitEventLoggerHelper.FindResponsible(unit, info);
			if (responsible == null)
				return string.Empty;

			var caption = responsible.GetCaption();
			if (string.IsNullOrEmpty(caption))
				return string.Empty;

			caption = GTLocalizer.GetString(GTStringId.NotificationResponsibleHeader) + ": " + caption;
			return caption.AddDot ();
		}

		private void HandleInfo(RealIncomingInfo info)
		{
			// Units without configured notifications are skipped before any event text is built.
			if (unit.Notifications.Count == 0)
				return;

			foreach (var notification in unit.Notifications)
			{
				// A disabled notification, or one with nobody to send to, would produce text no
				// one receives, so it is skipped.
				if (!notification.Enabled || notification.Responsibles.Count == 0)
					continue;

				var notificationMsg = string.Empty;
				foreach (var ev in info.Events)
				{
					var eventMsg = UnitEventNotifier.GeNotifyText(notification, ev);
					// An empty text means this notification does not cover the event.
					if (string.IsNullOrEmpty(eventMsg))
						continue;

					eventMsg = eventMsg.AddDot();

					var responsibleInfo = GetResponsibleInfo(notification, ev as IArmDisarmInfo);
					if (!string.IsNullOrEmpty(responsibleInfo))
						eventMsg = StringUtils.ConcatStrings(" ", eventMsg, responsibleInfo);

					notificationMsg = StringUtils.ConcatStrings("\n", notificationMsg, eventMsg);
				}

				// Nothing is sent when none of the report's events matched this notification.
				if (!string.IsNullOrEmpty(notificationMsg))
				{
					var header = GetMessageHeader(notification);
					notificationMsg = StringUtils.ConcatStrings ("\n", header, notificationMsg);

					foreach (var responsible in notification.Responsibles)
					{
						// Every responsible receives the same message text, with the header
						// included.
						var command = new SendNotificationSmsCommand(unit.Id, RemoteCommandPriority.High, responsible.Id, notificationMsg);
						remoteCommandManager.EnqueueCommand(command, false);
					}
				}
			}
		}

		#endregion

		#region Members

		/// <summary>
		/// Supplies both the notification settings and the number, name and address used in
		/// headers.
		/// </summary>
		private readonly IUnit unit;
		private readonly RemoteCommandManager remoteCommandManager;

		#endregion

		#region IIncomingInfoVisitor Members

		void IIncomingInfoVisitor.Visit(VoiceCallIncomingInfo info)
		{
			HandleInfo (info);
		}

		void IIncomingInfoVisitor.Visit(SmsIncomingInfo info)
		{
			HandleInfo (info);
		}

		void IIncomingInfoVisitor.Visit(CsdIncomingInfo info)
		{
			HandleInfo (info);
		}

		void IIncomingInfoVisitor.Visit(TcpIncomingInfo info)
		{
			HandleInfo (info);
		}

		void IIncomingInfoVisitor.Visit(ModbusIncomingInfo info)
		{
			HandleInfo (info);
		}

		/// <summary>
		/// Error, invalid and invalid-license reports carry no events to notify about, so they
		/// produce no messages.
		/// </summary>
		void IIncomingInfoVisitor.Visit(ErrorIncomingInfo info)
		{
		}

		void IIncomingInfoVisitor.Visit(InvalidIncomingInfo info)
		{
		}

		void IIncomingInfoVisitor.Visit(InvalidLicenseIncomingInfo info)
		{
		}

		#endregion
	}
}
