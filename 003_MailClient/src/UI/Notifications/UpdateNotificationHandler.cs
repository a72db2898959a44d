/*
 * Announces an available program update and lets the user install it or open the version history.
 * Notifications whose Item is an UpdateInfo match. ChooseForm builds a FormUpdateNotification
 * whose Yes, No and More info events call PerformAction with the form's current notification. That
 * overload acts on the UpdateInfo already in hand and then always raises NotificationHandled. The
 * string overload has no UpdateInfo, so it starts a new update check and acts once
 * UpdateCheckFinished delivers the result.
 */
using MailClient.Accounts;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MailClient.UI.Forms;
using MailClient.UI.Forms.NotificationForms;
using MailClient.Updates;
using MailClient.Common.UI;

namespace MailClient.UI.Notifications
{
	/// <summary>
	/// Notification for program updates.
	/// </summary>
	class UpdateNotificationHandler : INotificationHandler
	{
		/// <summary>
		/// This is the action string for the More info button. It shares the version-history branch
		/// with every action that is not Yes.
		/// </summary>
		const string ACTION_MOREINFO = "more_info";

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
				return typeof(FormUpdateNotification);
			}
		}

		/// <summary>
		/// <see cref="INotificationHandler.DisplayName"/>
		/// </summary>
		public string DisplayName
		{
			get
			{
				return Resources.UI.Notifications.Updates;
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
			return n.Item is UpdateInfo;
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
			return true;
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

			var formUpdateNotification = new FormUpdateNotification();

			formUpdateNotification.YesClicked += Form_YesClicked;
			formUpdateNotification.NoClicked += Form_NoClicked;
			formUpdateNotification.MoreInfoClicked += Form_MoreInfoClicked;

			return formUpdateNotification;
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

		private void Form_YesClicked(object sender, UpdateInfoEventArgs e)
		{
			// The cast assumes the sender is a FormGenericNotification. The UpdateInfoEventArgs
			// are not read.
			PerformAction(((FormGenericNotification)sender).CurrentNotification, ACTION_YES);
		}

		private void Form_NoClicked(object sender, UpdateInfoEventArgs e)
		{
			PerformAction(((FormGenericNotification)sender).CurrentNotification, ACTION_NO);
		}

		private void Form_MoreInfoClicked(object sender, UpdateInfoEventArgs e)
		{
			PerformAction(((FormGenericNotification)sender).CurrentNotification, ACTION_MOREINFO);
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
					if (n?.Item is UpdateInfo updateInfo)
					{
						// The download dialog is modal and is disposed by the using block. Setup
						// runs only when the dialog closes with DialogResult.OK.
						using (formDownloadVersion formDownloadVersion = new formDownloadVersion(updateInfo.Files))
						{
							formDownloadVersion.StartPosition = FormStartPosition.CenterScreen;
							if (formDownloadVersion.ShowDialog(UIUtils.FindTopLevelForm()) == DialogResult.OK)
							{
								UpdateManager.Instance.RunSetup(updateInfo.Files, false, true);
							}
						}
					}
					break;

				// ACTION_NO has no case of its own, so it lands here as well. Any action other
				// than Yes opens the version history when the item is an UpdateInfo.
				case ACTION_MOREINFO:
				default:
					if (n?.Item is UpdateInfo updateInfo1)
					{
						formVersionHistory formVersionHistory = new formVersionHistory(updateInfo1.Files);
						// The history form is shown modeless and is not disposed in this method.
						formVersionHistory.Show();
					}
					break;
			}

			// Raised for every action with n passed as is, null included.
			OnNotificationHandled(new NotificationEventArgs(this, n));
		}

		public void PerformAction(string itemId, string action, string param = null)
		{
			// The variable is declared as null first so the lambda can refer to itself. On its
			// first call it unsubscribes, so each handler runs only once.
			EventHandler<UpdateCheckFinishedEventArgs> updateFinished = null;
			updateFinished = (sender, e) =>
			{
				UpdateManager.Instance.UpdateCheckFinished -= updateFinished;
				// If UpdateInfo is null, none of the branches below does anything.
				UpdateInfo updateInfo = e.UpdateInfo;

				switch (action)
				{
					case ACTION_YES:
						if (updateInfo != null)
						{
							// The dialog work is posted through Marshalling.SafeBeginInvoke onto
							// Marshalling.InvokeForm instead of running inside the event callback.
							Marshalling.SafeBeginInvoke(Marshalling.InvokeForm, () =>
							{
								using (formDownloadVersion formDownloadVersion = new formDownloadVersion(updateInfo.Files))
								{
									formDownloadVersion.StartPosition = FormStartPosition.CenterScreen;
									if (formDownloadVersion.ShowDialog(UIUtils.FindTopLevelForm()) == DialogResult.OK)
									{
										UpdateManager.Instance.RunSetup(updateInfo.Files, false, true);
									}
								}
							});
						}
						break;

					case ACTION_MOREINFO:
					default:
						if (updateInfo != null)
						{
							Marshalling.SafeBeginInvoke(Marshalling.InvokeForm, () =>
							{
								formVersionHistory formVersionHistory = new formVersionHistory(updateInfo.Files);
								formVersionHistory.Show();
							});
						}
						break;
				}
			};
			// Subscribing before CheckAsync means even a check that finishes quickly still reaches
			// the handler. If two calls overlap, both handlers answer the first check that
			// finishes.
			UpdateManager.Instance.UpdateCheckFinished += updateFinished;
			UpdateManager.Instance.CheckAsync(true, true);
		}

		/// <summary>
		/// <see cref="INotificationHandler.GetVisual"/>
		/// </summary>
		public IEnumerable<NotificationVisual> GetVisual(Notification n)
		{
			var visual = NotificationVisual.WithAppLogo();

			var iconSize = ScaleUtils.Scale(null, new System.Drawing.Size(16, 16));

			visual.Buttons.Add(new NotificationButton()
			{
				Text = Resources.UI.Notifications.UpdateNow,
				Action = ACTION_YES,
				Image = MultiResImageResources.Task.GetSuitableImageForSize(iconSize),
				ImageKey = "yes_icon"
			});

			visual.Buttons.Add(new NotificationButton()
			{
				Text = Resources.UI.Notifications.MoreInfo,
				Action = ACTION_MOREINFO,
				Image = MultiResImageResources.Tentative.GetSuitableImageForSize(iconSize),
				ImageKey = "question_icon"
			});

			visual.Caption = Resources.UI.Notifications.UpdateTitle;
			// ItemId is the constant "0". The string PerformAction overload does not read itemId.
			visual.ItemId = "0";

			// n must not be null, because Item is read directly. Without an UpdateInfo the toast
			// has no body text.
			if (n.Item is UpdateInfo info)
			{
				visual.Text = String.Format(Resources.UI.Notifications.UpdateMessage, info.Version);
			}

			yield return visual;
		}
	}

	public class UpdateInfoEventArgs : EventArgs
	{
		/// <summary>
		/// A public field set once by the constructor. The click handlers in this file receive
		/// these args but never read it.
		/// </summary>
		public Updates.UpdateInfo updateInfo;
		public UpdateInfoEventArgs(Updates.UpdateInfo updateInfo)
		{
			this.updateInfo = updateInfo;
		}
	}
}
