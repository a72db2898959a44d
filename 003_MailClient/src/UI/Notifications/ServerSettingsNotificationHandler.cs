/*
 * Offers to import server settings through a yes/no popup or toast. A notification matches when
 * its Item is a ServerSettingsInfo, which pairs an XML document with an import flag. ChooseForm
 * builds a FormServerSettingsNotification, and its Yes and No events call PerformAction with the
 * form's current notification. On Yes, the XML import runs through a LongOperationService owned by
 * the top-level form. Any non-null notification then raises NotificationHandled, whichever action
 * was taken.
 */
using MailClient.Accounts;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using MailClient.Common.UI;
using MailClient.Settings;
using MailClient.UI.Forms.NotificationForms;
using MailClient.Import;

namespace MailClient.UI.Notifications
{
	/// <summary>
	/// Notification for import server settings
	/// </summary>
	class ServerSettingsNotificationHandler : INotificationHandler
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
				return typeof(FormServerSettingsNotification);
			}
		}

		/// <summary>
		/// <see cref="INotificationHandler.DisplayName"/>
		/// </summary>
		public string DisplayName
		{
			get
			{
				return Resources.UI.Notifications.ServerSettings;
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
			// Only the runtime type of the Item decides compatibility. n itself must not be null,
			// because n.Item is read without a check.
			return n.Item is ServerSettingsInfo;
		}

		/// <summary>
		/// <see cref="INotificationHandler.IsCompatibleAccount"/>
		/// </summary>
		public bool IsCompatibleAccount(IAccount account)
		{
			// Only a null account is accepted, so these notifications are not tied to any mail
			// account.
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
			// The method returns null as soon as the sequence yields one form. A new form is built
			// and its events wired only when no form is passed in.
			foreach (FormGenericNotification frm in frms)
			{
				return null;
			}

			var formServerSettingsNotification = new FormServerSettingsNotification();

			// These handlers are attached on each new form, and they are the only path here that
			// carries the user's click back into PerformAction.
			formServerSettingsNotification.YesClicked += Form_YesClicked;
			formServerSettingsNotification.NoClicked += Form_NoClicked;

			return formServerSettingsNotification;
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

		private void Form_YesClicked(object sender, ServerSettingsInfoEventArgs e)
		{
			// The cast assumes the sender is a FormGenericNotification, and any other sender
			// throws InvalidCastException. The event args are ignored; the data comes from the
			// form's CurrentNotification.
			PerformAction(((FormGenericNotification)sender).CurrentNotification, ACTION_YES);
		}

		private void Form_NoClicked(object sender, ServerSettingsInfoEventArgs e)
		{
			PerformAction(((FormGenericNotification)sender).CurrentNotification, ACTION_NO);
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
					// If the notification is null or its item is not a ServerSettingsInfo, no
					// import runs, but control still reaches the NotificationHandled check below.
					if (n?.Item is ServerSettingsInfo info)
					{
						LongOperationService longOperationService = new LongOperationService(UIUtils.FindTopLevelForm());
						// XmlDoc and ImportFlag are taken straight from the notification item. The
						// import lambda runs as the long operation under the importing title.
						longOperationService.InitOperation(Resources.ServerSettings.ServerSettingsImportingTitle,
							() => MailClient.ServerSettings.Instance.ImportXml(info.XmlDoc, info.ImportFlag, null, null, SilentMode.NormalUI, true), false);
					}
					break;

				case ACTION_NO:
					break;

				default:
					// Any other action string only calls UIUtils.ActivateApplication(false) and
					// imports nothing.
					UIUtils.ActivateApplication(false);
					break;
			}

			// NotificationHandled fires for Yes, No and any other action as long as a notification
			// was given. Calls that arrive with a null notification never raise it.
			if (n != null)
			{
				OnNotificationHandled(new NotificationEventArgs(this, n));
			}
		}

		public void PerformAction(string itemId, string action, string param = null)
		{
			if (action == ACTION_YES)
			{
				MailClient.Updates.UpdateManager.Instance.CheckAsync(true, true);
			}
			else
			{
				PerformAction(null, action, param, null);
			}
		}

		/// <summary>
		/// <see cref="INotificationHandler.GetVisual"/>
		/// </summary>
		public IEnumerable<NotificationVisual> GetVisual(Notification n)
		{
			yield return NotificationVisual.WithYesNo(Resources.ServerSettings.ServerSettingsDoYouWantToImportTitle, Resources.ServerSettings.ServerSettingsDoYouWantToImport);
		}
	}

	/// <summary>
	/// This is the payload a server settings notification carries. It is filled by the constructor
	/// and read back in PerformAction when the user answers Yes.
	/// </summary>
	public class ServerSettingsInfo
	{
		/// <summary>
		/// Sets ServerSettings XML document
		/// </summary>
		/// <value>Xml document</value>
		public XmlDocument XmlDoc { get; set; }

		/// <summary>
		/// Sets import flag
		/// </summary>
		/// <value>Import flag</value>
		public SettingImport ImportFlag { get; set; }

		public ServerSettingsInfo(XmlDocument xmlDoc, SettingImport importFlag)
		{
			XmlDoc = xmlDoc;
			ImportFlag = importFlag;
		}
	}

	/// <summary>
	/// This is the event data type in the form's YesClicked and NoClicked signatures. The handlers
	/// in this file do not read its ServerSettingsInfo.
	/// </summary>
	public class ServerSettingsInfoEventArgs : EventArgs
	{
		public ServerSettingsInfo ServerSettingsInfo { get; private set; }
		public ServerSettingsInfoEventArgs(ServerSettingsInfo serverSettingsInfo) => this.ServerSettingsInfo = serverSettingsInfo;
	}
}
