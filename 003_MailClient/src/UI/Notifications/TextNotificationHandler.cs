using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.UI.Forms.NotificationForms;
using System;
using System.Collections.Generic;

namespace MailClient.UI.Notifications
{
	/// <summary>
	/// Generic text notification for <see cref="TextNotification"/>
	/// </summary>
	abstract class TextNotificationHandler : INotificationHandler
	{
		/// <summary>
		/// <see cref="INotificationHandler.NotificationFormType"/>
		/// </summary>
		public Type NotificationFormType
		{
			get
			{
				return typeof(FormTextNotification);
			}
		}

		/// <summary>
		/// <see cref="INotificationHandler.DisplayName"/>
		/// </summary>
		public abstract string DisplayName { get; }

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
				return true;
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
				return NotificationPriorty.Low;
			}
		}

		/// <summary>
		/// <see cref="INotificationHandler.IsForcedPopup"/>
		/// </summary>
		public bool IsForcedPopup
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// <see cref="INotificationHandler.NotificationHandled"/>
		/// </summary>
		public event NotificationEventHandler NotificationHandled
		{
			// Subscriptions are discarded, so this handler never raises NotificationHandled and
			// callers must not wait for it.
			add { }
			remove { }
		}

		/// <summary>
		/// <see cref="INotificationHandler.ChooseForm"/>
		/// </summary>
		public FormGenericNotification ChooseForm(IEnumerable<FormGenericNotification> frms, Notification notification)
		{
			// Returns no form unless the item is a TextNotification; callers must handle null.
			if (notification?.Item is not TextNotification textNotification)
			{
				return null;
			}

			var form = new FormTextNotification()
			{
				Title = textNotification.Title,
				Content = textNotification.Text,
				HandCursorOverText = true,

				FormNotificationDisplayName = this.DisplayName,
			};

			// The extra text is appended straight after the main text with no separator, so any
			// spacing must come from the text itself.
			if (!String.IsNullOrWhiteSpace(textNotification.AdditionalText))
			{
				form.Content += textNotification.AdditionalText;
			}

			form.DontShowNotifications += notificationForm_DontShowNotifications;

			return form;
		}

		/// <summary>
		/// "Don't show" turns off both the popup and the sound for this handler type and saves that
		/// setting.
		/// </summary>
		private void notificationForm_DontShowNotifications(object sender, EventArgs e)
		{
			new UINotificationSetting(this, null)
			{
				ShowPopup = false,
				PlaySound = false
			}.SaveSetting();
		}

		/// <summary>
		/// <see cref="INotificationHandler.GetVisual"/>
		/// </summary>
		public IEnumerable<NotificationVisual> GetVisual(Notification n)
		{
			// For an item that is not a TextNotification, the sequence is empty rather than null.
			if (n?.Item is not TextNotification textNotification)
			{
				yield break;
			}

			var visual = NotificationVisual.WithAppLogo();
			visual.Caption = textNotification.Title;
			visual.Text = textNotification.Text;
			// The visual keeps its own default unless extra text is present; blank extra text
			// still counts here, unlike in ChooseForm.
			if (textNotification.AdditionalText != null)
			{
				visual.AdditionalText = textNotification.AdditionalText;
			}

			yield return visual;
		}

		/// <summary>
		/// <see cref="INotificationHandler.IsCompatibleAccount"/>
		/// </summary>
		public bool IsCompatibleAccount(IAccount account)
		{
			return account == null;
		}

		/// <summary>
		/// <see cref="INotificationHandler.IsCompatibleObject"/>
		/// </summary>
		public bool IsCompatibleObject(Notification n)
		{
			// Matches on content type, so grouped or wrapped notifications whose content is a
			// TextNotification also qualify.
			return n.IsContentOfType(typeof(TextNotification));
		}

		/// <summary>
		/// <see cref="INotificationHandler.PerformAction(Notification, string, string, string)"/>
		/// </summary>
		public void PerformAction(Notification n, string action, string itemId = null, string param = null)
		{
		}

		/// <summary>
		/// <see cref="INotificationHandler.PerformAction(string, string, string)"/>
		/// </summary>
		public void PerformAction(string itemId, string action, string param = null)
		{
		}

		/// <summary>
		/// <see cref="INotificationHandler.SetTaskbarIcon"/>
		/// </summary>
		public TaskbarIconShowInfo SetTaskbarIcon(IEnumerable<Notification> notifications)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// <see cref="INotificationHandler.SetTrayIcon"/>
		/// </summary>
		public TrayIconShowInfo SetTrayIcon(IEnumerable<Notification> notifications)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// <see cref="INotificationHandler.ShouldPlaySound"/>
		/// </summary>
		public bool ShouldPlaySound(object notification)
		{
			return true;
		}

		/// <summary>
		/// <see cref="INotificationHandler.Uninitialize"/>
		/// </summary>
		public void Uninitialize()
		{
		}
	}
}
