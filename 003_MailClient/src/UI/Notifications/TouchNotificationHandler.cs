/*
 * Offers to turn on touch input through a popup or toast with Yes, No and Postpone buttons.
 * Notifications whose Item is a TouchGestureFilter match, and AllowTouchNotification tells callers
 * whether the question may be asked. Yes and No both set Program.Settings.TouchNotificationShown,
 * and Yes also enables CommonTouchManager touch input. Postpone sets a static flag that holds for
 * the rest of the process. Form clicks run PerformAction with no notification and then raise
 * NotificationHandled through handleNotification. GetVisual builds a toast whose button actions
 * match the same switch.
 */
using MailClient.Common.UI;
using MailClient.UI.Forms.NotificationForms;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Filters;

namespace MailClient.UI.Notifications
{
	/// <summary>
	/// Notification for touch input mode toggle in user settings.
	/// </summary>
	class TouchNotificationHandler : INotificationHandler
	{
		/// <summary>
		/// Identifier for postpone button action.
		/// </summary>
		const string ACTION_POSTPONE = "postpone";

		/// <summary>
		/// The field is static, so every instance shares one postpone choice and it lives only in
		/// memory. Nothing in this class clears it, so after a Postpone, AllowTouchNotification
		/// stays false until the process restarts.
		/// </summary>
		static bool postponed;

		/// <summary>
		/// Returns value indicating whether it is ok to show the notification.
		/// </summary>
		public static bool AllowTouchNotification
		{
			get
			{
				// Both conditions must hold: no Postpone in this process, and the settings flag
				// not yet set by a Yes or No answer.
				return !postponed && !Program.Settings.TouchNotificationShown;
			}
		}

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
				return typeof(FormTouchNotification);
			}
		}

		/// <summary>
		/// <see cref="INotificationHandler.DisplayName"/>
		/// </summary>
		public string DisplayName
		{
			get
			{
				return Resources.UI.Notifications.TouchInput;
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
			return n.Item is TouchGestureFilter;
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
			return false;
		}

		/// <summary>
		/// <see cref="INotificationHandler.ChooseForm"/>
		/// </summary>
		public FormGenericNotification ChooseForm(IEnumerable<FormGenericNotification> frms, Notification notification)
		{
			// A non-empty sequence returns null, so a form is created and wired only when the
			// sequence is empty.
			foreach (FormGenericNotification frm in frms)
			{
				return null;
			}

			var formTouchNotification = new FormTouchNotification();

			formTouchNotification.YesClicked += Form_YesClicked;
			formTouchNotification.NoClicked += Form_NoClicked;
			formTouchNotification.PostponeClicked += Form_PostponeClicked;
			formTouchNotification.DontShowNotifications += form_DontShowNotifications;

			return formTouchNotification;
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
			new UINotificationSetting(this, null)
			{
				ShowPopup = false,
				PlaySound = false
			}.SaveSetting();
		}

		private void Form_YesClicked(object sender, EventArgs e)
		{
			PerformAction((Notification)null, ACTION_YES);

			handleNotification(sender);
		}

		private void Form_NoClicked(object sender, EventArgs e)
		{
			PerformAction((Notification)null, ACTION_NO);

			handleNotification(sender);
		}

		private void Form_PostponeClicked(object sender, EventArgs e)
		{
			// Postpone goes through the same switch as Yes and No and then reports the
			// notification handled. The popup is retired without touching the settings flag.
			PerformAction((Notification)null, ACTION_POSTPONE);

			handleNotification(sender);
		}

		private void handleNotification(object sender)
		{
			// If the sender is not a FormTouchNotification, or the form has no current
			// notification, nothing is raised.
			if (sender is FormTouchNotification form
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
					// Marks the question as answered, so AllowTouchNotification turns false, then
					// switches touch input on.
					Program.Settings.TouchNotificationShown = true;
					Common.UI.CommonTouchManager.TouchInputEnabled = true;
					break;

				case ACTION_NO:
					// No only marks the question as answered and leaves touch input as it is.
					Program.Settings.TouchNotificationShown = true;
					break;

				case ACTION_POSTPONE:
					// Only the in-memory flag changes, so TouchNotificationShown stays unset and
					// the question can return in a later process.
					postponed = true;
					break;

				default:
					// Any other action only brings the application forward, and no touch setting
					// changes.
					UIUtils.ActivateApplication(false);
					break;
			}
		}

		public void PerformAction(string itemId, string action, string param = null)
		{
			// Forwards the call without a notification. The action string alone selects the case.
			PerformAction(null, action, param, null);
		}

		/// <summary>
		/// <see cref="INotificationHandler.GetVisual"/>
		/// </summary>
		public IEnumerable<NotificationVisual> GetVisual(Notification n)
		{
			var visual = NotificationVisual.WithAppLogo();

			// The 16 by 16 size is scaled once through ScaleUtils and used to pick each button
			// image's resolution.
			var iconSize = ScaleUtils.Scale(null, new System.Drawing.Size(16, 16));

			// Each button's Action is one of the strings the PerformAction switch handles, so a
			// press maps to the Yes, No or Postpone case.
			visual.Buttons.Add(new NotificationButton()
			{
				Text = Resources.UI.Notifications.Yes,
				Action = ACTION_YES,
				Image = MultiResImageResources.Task.GetSuitableImageForSize(iconSize),
				ImageKey = "yes_icon"
			});

			visual.Buttons.Add(new NotificationButton()
			{
				Text = Resources.UI.Notifications.No,
				Action = ACTION_NO,
				Image = ImageResources.Cross.GetSuitableImageForSize(iconSize),
				ImageKey = "no_icon"
			});

			visual.Buttons.Add(new NotificationButton()
			{
				Text = Resources.UI.Notifications.Postpone,
				Action = ACTION_POSTPONE,
				Image = MultiResImageResources.Clock.GetSuitableImageForSize(iconSize),
				ImageKey = "later_icon"
			});

			visual.Caption = Resources.UI.Notifications.TouchInput;
			visual.Text = Resources.UI.Notifications.TouchMessage;

			yield return visual;
		}
	}
}
