/*
 * Asks the user for telemetry consent through a yes/no popup or toast and records the answer.
 * Notifications whose Item is a Telemetry object match, and ChooseForm builds a
 * FormTelemetryNotification with its Yes, No and don't-show events wired. A click calls
 * PerformAction without a notification, because the consent choice needs none. handleNotification
 * then raises NotificationHandled with the form's current notification, if it has one.
 * PerformAction itself never raises NotificationHandled, so a call that does not come from a form
 * click records consent only.
 */
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.UI.Forms.NotificationForms;
using MailClient.Utils;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MailClient.UI.Notifications
{
	/// <summary>
	/// Telemetry data consent notification handler.
	/// </summary>
	class TelemetryNotificationHandler : INotificationHandler
	{
		/// <summary>
		/// <see cref="INotificationHandler.NotificationHandled"/>
		/// </summary>
		public event NotificationEventHandler NotificationHandled;

		/// <summary>
		/// <see cref="INotificationHandler.NotificationFormType"/>
		/// </summary>
		public Type NotificationFormType
		{
			get
			{
				return typeof(FormTelemetryNotification);
			}
		}

		/// <summary>
		/// <see cref="INotificationHandler.DisplayName"/>
		/// </summary>
		public string DisplayName
		{
			get
			{
				return Resources.UI.Notifications.Telemetry;
			}
		}

		/// <summary>
		/// <see cref="INotificationHandler.SettingsName"/>
		/// </summary>
		public string SettingsName
		{
			get
			{
				return GetType().Name;
			}
		}

		/// <summary>
		/// <see cref="INotificationHandler.DefaultSoundPath"/>
		/// </summary>
		public string DefaultSoundPath
		{
			get
			{
				return "new_mail.wav";
			}
		}

		/// <summary>
		/// <see cref="INotificationHandler.DefaultShowPopup"/>
		/// </summary>
		public bool DefaultShowPopup
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// <see cref="INotificationHandler.DefaultPlaySound"/>
		/// </summary>
		public bool DefaultPlaySound
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// <see cref="INotificationHandler.DefaultShowNotifyIcon"/>
		/// </summary>
		public bool DefaultShowNotifyIcon
		{
			get
			{
				return false;
			}
		}

		/// <summary>Protocol activations are not ignored.</summary>
		public bool IgnoreProtocolActivation => false;

		/// <summary>
		/// <see cref="INotificationHandler.Priority"/>
		/// </summary>
		public NotificationPriorty Priority
		{
			get
			{
				return NotificationPriorty.Normal;
			}
		}

		/// <summary>
		/// <see cref="INotificationHandler.IsForcedPopup"/>
		/// </summary>
		public bool IsForcedPopup
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// <see cref="INotificationHandler.IsCompatibleObject"/>
		/// </summary>
		public bool IsCompatibleObject(Notification n)
		{
			return n.Item is Telemetry;
		}

		/// <summary>
		/// <see cref="INotificationHandler.IsCompatibleAccount"/>
		/// </summary>
		public bool IsCompatibleAccount(IAccount account)
		{
			return account == null;
		}

		/// <summary>
		/// <see cref="INotificationHandler.ShouldPlaySound"/>
		/// </summary>
		public bool ShouldPlaySound(object notification)
		{
			// No sound is ever requested, whatever notification is passed.
			return false;
		}

		/// <summary>
		/// <see cref="INotificationHandler.ChooseForm"/>
		/// </summary>
		public FormGenericNotification ChooseForm(IEnumerable<FormGenericNotification> frms, Notification notification)
		{
			// An existing form in the sequence makes this return null, so only one new form is
			// created and wired per call with an empty sequence.
			foreach (FormGenericNotification frm in frms)
			{
				return null;
			}

			var formTelemetryNotification = new FormTelemetryNotification();

			formTelemetryNotification.YesClicked += Form_YesClicked;
			formTelemetryNotification.NoClicked += Form_NoClicked;
			formTelemetryNotification.DontShowNotifications += form_DontShowNotifications;

			return formTelemetryNotification;
		}

		/// <summary>
		/// <see cref="INotificationHandler.SetTrayIcon"/>
		/// </summary>
		public TrayIconShowInfo SetTrayIcon(IEnumerable<Notification> notifications)
		{
			return null;
		}

		/// <summary>
		/// <see cref="INotificationHandler.SetTaskbarIcon"/>
		/// </summary>
		public TaskbarIconShowInfo SetTaskbarIcon(IEnumerable<Notification> notifications)
		{
			return null;
		}

		/// <summary>
		/// <see cref="INotificationHandler.Uninitialize"/>
		/// </summary>
		public void Uninitialize()
		{
		}

		private void form_DontShowNotifications(object sender, EventArgs e)
		{
			// Builds a UINotificationSetting for this handler with ShowPopup and PlaySound both
			// false, and saves it at once.
			new UINotificationSetting(this, null)
			{
				ShowPopup = false,
				PlaySound = false
			}.SaveSetting();
		}

		private void Form_YesClicked(object sender, EventArgs e)
		{
			// The cast selects the Notification overload. A bare null would fit both PerformAction
			// overloads and would not compile.
			PerformAction((Notification)null, ACTION_YES);

			handleNotification(sender);
		}

		private void Form_NoClicked(object sender, EventArgs e)
		{
			PerformAction((Notification)null, ACTION_NO);

			handleNotification(sender);
		}

		private void handleNotification(object sender)
		{
			// If the sender is not a FormTelemetryNotification, or the form has no current
			// notification, nothing is raised. NotificationHandled never receives a null
			// notification from this path.
			if (sender is FormTelemetryNotification form
				&& form.CurrentNotification is not null)
			{
				OnNotificationHandled(new NotificationEventArgs(this, form.CurrentNotification));
			}
		}

		protected virtual void OnNotificationHandled(NotificationEventArgs e)
		{
			NotificationHandled?.Invoke(this, e);
		}

		public void PerformAction(Notification n, string action, string itemId = null, string param = null)
		{
			switch (action)
			{
				case ACTION_YES:
					// Because of the null-conditional call, nothing is recorded when
					// Program.Telemetry is null.
					Program.Telemetry?.SetUserConsent(Telemetry.UserConsent.Allow);
					break;

				case ACTION_NO:
					Program.Telemetry?.SetUserConsent(Telemetry.UserConsent.Forbid);
					break;

				default:
					// Any other action only brings the application forward, and consent stays
					// unchanged.
					UIUtils.ActivateApplication(false);
					break;
			}
		}

		public void PerformAction(string itemId, string action, string param = null)
		{
			// Forwards the call without a notification. Only the action string matters to the
			// switch.
			PerformAction(null, action, param, null);
		}

		/// <summary>
		/// <see cref="INotificationHandler.GetVisual"/>
		/// </summary>
		public IEnumerable<NotificationVisual> GetVisual(Notification n)
		{
			// TelemetryMessage is a format string, and its placeholder is filled with
			// BrandingUtils.BrandName.
			yield return NotificationVisual.WithYesNo(Resources.UI.Notifications.TelemetryTitle, String.Format(Resources.UI.Notifications.TelemetryMessage, BrandingUtils.BrandName));
		}
	}
}
