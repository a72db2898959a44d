/*
 * Turns incoming file transfer requests from the IM file transfer manager into notifications and
 * carries out the user's answer. The constructor subscribes to two manager events. A new request
 * is added to the notifier on the UI thread. A report that a transfer window was shown marks the
 * matching tray notification as handled. Popup buttons, clicks and GetVisual's buttons all lead to
 * PerformAction: accept saves into the incoming files directory, decline refuses through the
 * account, and anything else opens the transfer window. The item id that GetVisual builds is
 * decoded by the string overload of PerformAction to start a chat with the sender.
 */
using MailClient.Accounts;
using MailClient.Accounts.IM;
using MailClient.IM;
using MailClient.Storage.Application.Contact;
using MailClient.UI.Forms;
using MailClient.UI.Forms.NotificationForms;
using MailClient.Common.UI;
using MailClient.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MailClient.UI.Notifications
{
	public class FileTransferNotificationHandler : MailClient.UI.Notifications.INotificationHandler
	{
		/// <summary>
		/// PerformAction switches on these action strings. Any other value, including an empty
		/// string, opens the transfer window.
		/// </summary>
		private const string ACTION_ACCEPT = "accept";
		private const string ACTION_DECLINE = "decline";

		public event MailClient.UI.Notifications.NotificationEventHandler NotificationHandled;

		public Type NotificationFormType
		{
			get
			{
				return typeof(FormFileTransferNotification);
			}
		}

		public string DisplayName
		{
			get { return MailClient.Resources.UI.Notifications.IncomingFile; }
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
			get { return "new_mail.wav"; }
		}

		public bool DefaultShowPopup
		{
			get
			{
				return true;
			}
		}

		public bool DefaultPlaySound
		{
			get
			{
				return true;
			}
		}

		public bool DefaultShowNotifyIcon
		{
			get
			{
				return true;
			}
		}

		/// <summary>Protocol activations are not ignored.</summary>
		public bool IgnoreProtocolActivation => false;

		public NotificationPriorty Priority
		{
			get
			{
				return NotificationPriorty.Highest;
			}
		}

		public bool IsForcedPopup
		{
			get
			{
				return false;
			}
		}

		public bool IsCompatibleObject(Notification n)
		{
			return n.Item is FileTransferInfo;
		}

		public bool IsCompatibleAccount(IAccount account)
		{
			return account is IIMAccount;
		}

		/// <summary>
		/// The handlers are attached to the singleton IM manager, so each new instance adds another
		/// pair of subscriptions.
		/// </summary>
		public FileTransferNotificationHandler()
		{
			MailClient.IM.IMManager.Instance.FileTransferManager.IncomingTransferRequested +=
				FileTransferManager_IncomingTransferRequested;
			MailClient.IM.IMManager.Instance.FileTransferManager.IncomingFileFormShown +=
				FileTransferManager_IncomingFileFormShown;
		}

		/// <summary>
		/// Searches this handler's tray notifications for one whose sender UIN matches the window's
		/// (ignoring case) and whose Data and Date equal the window's. It raises
		/// NotificationHandled for the first match only.
		/// </summary>
		private void FileTransferManager_IncomingFileFormShown(object sender, EventArgs e)
		{
			var notis = Notifier.Instance.GetTrayNotifications(this);
			// The sender is cast, not tested, so a sender of any other type throws
			// InvalidCastException.
			var frm = (FormIMIncomingFileTransfer) sender;
			foreach (var noti in notis)
			{
				var fi = noti.Item as FileTransferInfo;
				if (fi is not null &&
				    fi.From.SpecificUin.Equals(frm.From.SpecificUin, StringComparison.InvariantCultureIgnoreCase) &&
				    fi.Data == frm.Data && fi.Date == frm.Date)
				{
					OnNotificationHandled(new NotificationEventArgs(this, noti));
					break;
				}
			}
		}

		/// <summary>
		/// Switches to the main thread before reading Form.ActiveForm. The notification is added
		/// only when the main window is not active, for example when ActiveForm is null because
		/// another application is in front.
		/// </summary>
		private void FileTransferManager_IncomingTransferRequested(object? sender, FileTransferRequestEventArgs e)
		{
			UIUtils.BeginInvokeOnMainThread(() =>
			{
				if (Form.ActiveForm is not formMain)
					Notifier.Instance.AddNotification(e.Info, e.Info.Account);
			});
		}

		public FormGenericNotification ChooseForm(IEnumerable<FormGenericNotification> frms, Notification notification)
		{
			var info = (FileTransferInfo) notification.Item;
			foreach (FormFileTransferNotification frm in frms)
			{
				// Only the first notification of each form is examined: a mismatch breaks to the
				// next form and a match returns this one.
				foreach (var o in frm.Notifications)
				{
					if ((o.Item is not FileTransferInfo) || ((FileTransferInfo) o.Item).From.SpecificUin != info.From.SpecificUin)
						break;
					return frm;
				}
			}

			// A new form routes all three click areas to one handler that opens the transfer
			// window, and also gets accept, decline and mute handlers.
			var notificationForm = new FormFileTransferNotification();
			EventHandler click = notificationForm_Click;
			notificationForm.TitleClick += click;
			notificationForm.ContentClick += click;
			notificationForm.ImageClick += click;
			notificationForm.AcceptIncomingFile += notificationForm_AcceptIncomingFile;
			notificationForm.DeclineIncomingFile += notificationForm_DeclineIncomingFile;
			notificationForm.DontShowNotifications += notificationForm_DontShowNotifications;

			return notificationForm;
		}

		void notificationForm_DontShowNotifications(object sender, EventArgs e)
		{
			// Turns off popup and sound for this handler and saves that; the notify icon setting
			// is left as it was.
			var setting = new UINotificationSetting(this) {ShowPopup = false, PlaySound = false};
			setting.SaveSetting();
		}

		void notificationForm_DeclineIncomingFile(object sender, EventArgs e)
		{
			var n = ((FormFileTransferNotification) sender).CurrentNotification;
			PerformAction(n, ACTION_DECLINE);
		}

		void notificationForm_AcceptIncomingFile(object? sender, EventArgs? e)
		{
			var n = ((FormFileTransferNotification) sender).CurrentNotification;
			PerformAction(n, ACTION_ACCEPT);
		}

		/// <summary>
		/// The empty action falls to the default branch of PerformAction, which opens the transfer
		/// window.
		/// </summary>
		void notificationForm_Click(object sender, EventArgs e)
		{
			var n = ((FormFileTransferNotification) sender).CurrentNotification;
			PerformAction(n, string.Empty);
		}

		public bool ShouldPlaySound(object notification)
		{
			return true;
		}

		public TrayIconShowInfo SetTrayIcon(IEnumerable<Notification> notifications)
		{
			// Dark taskbar text selects the normal icon and light text the white one.
			var i = new TrayIconShowInfo(true, true,
				ColorExtensions.IsDarkColor(CommonPaintUtils.GetWindowsTaskbarTextColor())
					? MailClient.Properties.Resources.icon_incoming_filetransfer
					: MailClient.Properties.Resources.icon_incoming_filetransfer_white, string.Empty);
			i.IconClick += trayIcon_Click;
			return i;
		}

		public TaskbarIconShowInfo SetTaskbarIcon(IEnumerable<Notification> notifications)
		{
			return null;
		}

		public void Uninitialize()
		{
		}

		void trayIcon_Click(object sender, EventArgs e)
		{

			// Only the first tray notification is opened and marked handled; the rest stay
			// pending. It is marked handled even when its item is not a FileTransferInfo.
			var cn = Notifier.Instance.GetTrayNotifications(this);

			if (cn.Count > 0)
			{
				var p = cn[0].Item as FileTransferInfo;
				if (p is not null)
				{
					FormIMIncomingFileTransfer frm = new FormIMIncomingFileTransfer(p);
					frm.Show();
				}

				OnNotificationHandled(new NotificationEventArgs(this, cn[0]));
			}
		}

		protected virtual void OnNotificationHandled(NotificationEventArgs e)
		{
			if (NotificationHandled != null)
				NotificationHandled(this, e);
		}

		/// <summary>
		/// itemId is not used. NotificationHandled is raised even when the item is not a
		/// FileTransferInfo and nothing was done.
		/// </summary>
		public void PerformAction(Notification n, string action, string itemId = null, string param = null)
		{
			PerformAction(n.Item as FileTransferInfo, action, param);
			OnNotificationHandled(new NotificationEventArgs(this, n));
		}

		public void PerformAction(FileTransferInfo info, string action, string param = null)
		{
			if (info is null)
				return;

			switch (action)
			{
				case ACTION_ACCEPT:
					// Path.GetFileName keeps only the last segment, so "docs/report.pdf" is saved
					// as "report.pdf" directly in the incoming files directory. A null name
					// combines to the directory path itself.
					var path = Path.Combine(Program.Settings.GetIncomingFilesDir(Utils.Utils.GetDownloadsPath()),
						Path.GetFileName(info.FileName ?? string.Empty));
					IMManager.Instance.FileTransferManager.IncomingFileAccepted(info.Account, path, info.Data);
					break;
				// The account is cast to the Jabber account type, so an account of any other type
				// throws InvalidCastException here.
				case ACTION_DECLINE:
					((Protocols.Jabber.JabberAccount) info.Account).DeclineIncomingFile(info.Data);
					break;
				default:
					CommonUIUtils.Restore(new FormIMIncomingFileTransfer(info));
					break;
			}
		}

		/// <summary>
		/// Reverses GetVisual's ItemId. It finds the account by "confUID" and the sender among its
		/// contacts by "specificUIN", then starts a chat only when both are found. The action and
		/// param are ignored.
		/// </summary>
		public void PerformAction(string itemId, string action, string param = null)
		{
			var dir = NotificationUtils.DecodeDictionary(itemId ?? string.Empty);
			IIMAccount account = null;
			Contact.IContact contact = null;
			if (dir.TryGetValue("confUID", out var val))
			{
				account = Program.AccountManager.GetAccountById(val) as IIMAccount;
				if (dir.TryGetValue("specificUIN", out val) && account is not null && val is not null)
					contact = account.FolderCache.AllItemFolder.ContactItems.FindItemsByUin(val).FirstOrDefault();
			}

			if (account is not null && contact is not null)
				IMManager.Instance.StartChat(Program.Context.MainForm, account, contact);
		}

		public IEnumerable<NotificationVisual> GetVisual(Notification n)
		{
			var nv = new NotificationVisual();
			var small_size = ScaleUtils.Scale(null as Control, new Size(16, 16));
			nv.Buttons.Add(new NotificationButton
			{
				Text = Resources.UI.Notifications.Accept,
				Action = ACTION_ACCEPT,
				Image = MultiResImageResources.Task.GetSuitableImageForSize(small_size, true),
				ImageKey = "yes_icon"
			});
			nv.Buttons.Add(new NotificationButton
			{
				Text = Resources.UI.Notifications.Decline,
				Action = ACTION_DECLINE,
				Image = Common.UI.ImageResources.Cross.GetSuitableImageForSize(small_size, true),
				ImageKey = "no_icon"
			});
			// The text has three lines (title, file name, description), and a missing part is left
			// blank.
			var info = n.Item as FileTransferInfo;
			nv.Text = $"{Resources.UI.Notifications.IncomingFile}\r\n{info?.FileName}\r\n{info?.Description ?? string.Empty}";
			nv.Image = CommonPaintUtils.MakeInvertedImage(Resources_MultiResImages.FileTransfer_128);
			nv.ImageKey = "icoming_file";
			nv.CircleCrop = false;
			if (info is not null)
			{
				nv.Caption = info.From.DisplayName ?? string.Empty;
				// These keys are the ones the string overload of PerformAction reads back. Without
				// an item, no ItemId is set.
				nv.ItemId = NotificationUtils.EncodeDictionary(new Dictionary<string, object>
				{
					{ "confUID", info.Account.IMConfiguration.ConfigurationUID },
					{ "type", info.Type.ToString() },
					{ "filename", info.FileName },
					{ "specificUIN", info.From.SpecificUin }
				});
			}

			yield return nv;
		}
	}
}
