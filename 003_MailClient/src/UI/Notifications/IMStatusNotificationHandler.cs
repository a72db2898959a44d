/*
 * Shows a short popup when an IM contact's status changes and opens a chat with that contact when
 * the popup is clicked. It accepts any IMContactAndStatusEventArgs item, and subclasses narrow
 * this to one status while reusing everything else. Status notifications share one popup form
 * without accept or decline buttons, and neither a tray icon nor a taskbar icon is returned.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.UI.Forms;
using MailClient.UI.Forms.NotificationForms;
using MailClient.IM;
using MailClient.Contact;

namespace MailClient.UI.Notifications
{
	public class IMStatusNotificationHandler : MailClient.UI.Notifications.INotificationHandler
	{
		public event NotificationEventHandler NotificationHandled;

		public virtual bool IsCompatibleObject(Notification n)
		{
			return n.Item is IMContactAndStatusEventArgs;
		}

		public bool IsCompatibleAccount(IAccount account)
		{
			return account is IIMAccount;
		}

		public Type NotificationFormType
		{
			get
			{
				return typeof(FormIMStatusNotification);
			}
		}

		public virtual string DisplayName
		{
			get { return Resources.UI.Notifications.IMStatus; }
		}

		public string SettingsName
		{
			get
			{
				return GetType().Name;
			}
		}

		public string DefaultSoundPath
		{
			get { return "ContactOnline.wav"; }
		}

		public virtual bool DefaultShowPopup
		{
			get
			{
				return true;
			}
		}

		public virtual bool DefaultPlaySound
		{
			get
			{
				return true;
			}
		}

		public virtual bool DefaultShowNotifyIcon
		{
			get
			{
				return false;
			}
		}

		/// <summary>Protocol activations are not ignored.</summary>
		public bool IgnoreProtocolActivation => false;

		public NotificationPriorty Priority
		{
			get
			{
				return NotificationPriorty.Lowest;
			}
		}

		public bool IsForcedPopup
		{
			get
			{
				return false;
			}
		}



		/// <summary>
		/// Returns the first open form whatever it holds, so status notifications queue in a single
		/// popup. A form is created and wired only when none is open.
		/// </summary>
		public FormGenericNotification ChooseForm(IEnumerable<FormGenericNotification> frms, Notification notification)
		{
			foreach (var frm in frms)
			{
				return frm;
			}

			FormIMStatusNotification notificationForm = new FormIMStatusNotification();
			notificationForm.TitleClick += statusForm_Click;
			notificationForm.ContentClick += statusForm_Click;
			notificationForm.ImageClick += statusForm_Click;
			notificationForm.DontShowNotifications += statusForm_DontShowNotifications;

			return notificationForm;
		}

		public TrayIconShowInfo SetTrayIcon(IEnumerable<Notification> notifications)
		{
			return null;
		}

		public TaskbarIconShowInfo SetTaskbarIcon(IEnumerable<Notification> notifications)
		{
			return null;
		}

		public bool ShouldPlaySound(object notification)
		{
			return true;
		}

		public void Uninitialize()
		{
		}

		void statusForm_DontShowNotifications(object sender, EventArgs e)
		{
			UINotificationSetting setting = new UINotificationSetting(this) { ShowPopup = false, PlaySound = false };
			setting.SaveSetting();
		}

		/// <summary>
		/// Opens the chat first, then raises NotificationHandled. A form with no current
		/// notification is ignored.
		/// </summary>
		void statusForm_Click(object sender, EventArgs e)
		{
			var frm = sender as FormIMStatusNotification;
			if (frm is not null && frm.CurrentNotification is not null)
			{
				PerformAction(frm.CurrentNotification, string.Empty);
				var n = ((FormGenericNotification) sender).CurrentNotification;
				OnNotificationHandled(new NotificationEventArgs(this, n));
			}
		}

		protected virtual void OnNotificationHandled(NotificationEventArgs e)
		{
			if (NotificationHandled != null)
				NotificationHandled(this, e);
		}

		/// <summary>
		/// Unlike the click handler, this does not raise NotificationHandled. A null notification
		/// or another item type does nothing.
		/// </summary>
		public void PerformAction(Notification n, string action, string? itemId = null, string? param = null)
		{
			PerformAction(n?.Item as IMContactAndStatusEventArgs, action, param);
		}

		private void PerformAction(IMContactAndStatusEventArgs? item, string action, string? param = null)
		{
			if (item is null)
				return;

			IMManager.Instance.StartChat(Program.Context.MainForm, item.Account, item.Contact);
		}

		public void PerformAction(string itemId, string action, string? param = null)
		{
		}

		public IEnumerable<NotificationVisual> GetVisual(Notification n)
		{
			var nv = new NotificationVisual();
			nv.ShowInterval = new TimeSpan(0, 0, 4);

			var info = n.Item as IMContactAndStatusEventArgs;
			
			// Without a status item, the caption and text stay unset and the generic user image is
			// shown.
			if (info is not null)
			{
				nv.Caption = info.Contact.Caption;
				nv.Text = string.Format(Resources.UI.Forms.ContactIs, OnlineStatusLocalizer.Instance.GetLocalizedOnlineStatus(info.Status.Status));
			}

			System.Drawing.Image? img;
			var contact = info?.Contact;
			if (contact is not null)
			{
				var ua = AvatarHelper.GetAvatarWithFallback(contact, null!, Program.AvatarManager);
				// A real avatar is keyed as IMType, "_", SpecificUin, or null when there is no
				// ContactIM. The default avatar shares the "user_gray" key with the no-contact
				// case.
				if (ua != UIAvatar.Default)
					nv.ImageKey = info.ContactIM is not null ? info.ContactIM.IMType + "_" + info.ContactIM.SpecificUin : null;
				else
					nv.ImageKey = "user_gray";
				
				img = ua.Image;
			}
			else
			{
				img = MailClient.Properties.Resources.user_gray;
				nv.ImageKey = "user_gray";
			}
				

			nv.Image = img;

			yield return nv;
		}
	}
}
