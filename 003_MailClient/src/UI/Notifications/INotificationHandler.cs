/*
 * Defines the contract every notification kind implements. It covers the defaults and settings
 * name, which notifications and accounts are accepted, which popup form shows them, what popups
 * and the tray display, and what an action does. Implementations raise NotificationHandled once a
 * notification has been dealt with.
 */
using MailClient.Accounts;
using MailClient.UI.Forms.NotificationForms;
using System;
using System.Collections.Generic;

namespace MailClient.UI.Notifications
{
	public interface INotificationHandler
	{
		/// <summary>
		/// True when the handler's notifications ignore an activation through the program's URL
		/// protocol (the handlers that do not report false).
		/// </summary>
		bool IgnoreProtocolActivation { get; }

		event NotificationEventHandler NotificationHandled;

		Type NotificationFormType { get; }
		
		string DisplayName { get; }

		string SettingsName { get; }

		string DefaultSoundPath { get; }

		bool DefaultShowPopup { get; }
		bool DefaultPlaySound { get; }
		bool DefaultShowNotifyIcon { get; }

		NotificationPriorty Priority { get; }

		bool IsForcedPopup { get; }

		bool IsCompatibleObject(Notification n);

		bool IsCompatibleAccount(IAccount account);

		bool ShouldPlaySound(object notification);

		FormGenericNotification ChooseForm(IEnumerable<FormGenericNotification> frms, Notification notification);

		TrayIconShowInfo SetTrayIcon(IEnumerable<Notification> notifications);

		TaskbarIconShowInfo SetTaskbarIcon(IEnumerable<Notification> notifications);

		void Uninitialize();

		IEnumerable<NotificationVisual> GetVisual(Notification n);

		/// <summary>
		/// The first overload works from the live notification, the second from an encoded item id
		/// only, such as the one the file transfer handler builds in GetVisual.
		/// </summary>
		void PerformAction(Notification n, string action, string? itemId = null, string? param = null);
		void PerformAction(string itemId, string action, string? param = null);
	}
}
