/*
 * Turns newly received mail into tray and popup notifications, and reports a notification as
 * handled once its mail is read, deleted or acted on. Filtered incoming messages are buffered
 * under one lock. A one-shot timer is re-armed with each new batch for up to 30 seconds, and when
 * it fires it flushes the buffer to Notifier as single, paired, grouped or count-only
 * notifications. Inbox change events, tray clicks and application activation raise
 * NotificationHandled for matching notifications. Popup buttons and item ids go through the
 * PerformAction overloads to reply, flag, delete or open a mail. Uninitialize unhooks every event
 * subscription made by the constructor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Contact;
using MailClient.Filters;
using MailClient.Mail;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Mail;
using MailClient.Storage.Mail.Data;
using MailClient.Storage.Mail.Query;
using MailClient.UI.Commands;
using MailClient.UI.Forms;
using MailClient.UI.Forms.NotificationForms;
using MailClient.UI.Mail;
using MailClient.Utils;

namespace MailClient.UI.Notifications
{
	public class MailNotificationHandler : INotificationHandler
	{
		private const string ACTION_REPLY = "reply";
		private const string ACTION_FLAG = "flag";
		private const string ACTION_DELETE = "delete";
		/// <summary>
		/// Initial capacity of the buffer and the count threshold. A per-account batch above 5
		/// becomes a NewMailsCount notification, and a grouped notification with more than 5 items
		/// opens the inbox rather than a mail.
		/// </summary>
		private const int GROUPED_LIMIT = 5;

		private readonly AccountRepositoryHelper repositoryEventHelper;
		private FormMailNotification mailForm;
		/// <summary>
		/// Set under messageReceivedLock in Uninitialize. The timer callback and the receive
		/// handler both check it inside the lock, so neither touches the buffer after teardown.
		/// </summary>
		private volatile bool isDisposed;
		private readonly GUITrayIcon guiTrayIcon;
		private readonly object messageReceivedLock = new object();
		private bool messageReceivedTimerRunning;
		/// <summary>
		/// Bumped every time the timer is armed. The callback compares it against the value it read
		/// first, so a callback superseded by a newer arming exits without flushing.
		/// </summary>
		private int messageReceivedInstanceRef;
		/// <summary>
		/// Start of the current batching window, used to cap re-arming at 30 seconds.
		/// </summary>
		private DateTime messageReceivedTimerStart;
		/// <summary>
		/// Filled only while the total stays within 15 entries. Each entry keeps the account it
		/// arrived with, so a mixed batch can be grouped per account.
		/// </summary>
		private readonly List<(MailItemWithNotificationData MailItem, IAccount Account)> receivedMessages = new List<(MailItemWithNotificationData MailItem, IAccount Account)>(GROUPED_LIMIT);
		private readonly System.Threading.Timer messageReceivedTimer;
		/// <summary>
		/// Equals the buffer length after a normal add. In the overflow branch the buffer is
		/// emptied and this is increased instead, so the flush can still report a total.
		/// </summary>
		private int receivedMessagesCount;
		/// <summary>
		/// The one account the current batch came from, or null once batches from different
		/// accounts are mixed.
		/// </summary>
		private IAccount messageReceivedAccount;

		public event NotificationEventHandler NotificationHandled;

		public virtual bool IsCompatibleObject(Notification n)
		{
			// Accepts notifications whose content is a mail (IMail or MailItem) or a new-mail
			// count.
			return n.IsContentOfType(typeof(IMail)) ||
				n.IsContentOfType(typeof(MailItem)) ||
				n.Item is NewMailsCount;
		}

		public bool IsCompatibleAccount(IAccount account)
		{
			// Accounts that receive MailItem, or synchronizable accounts whose AccountType has the
			// Mail bit set.
			return account is IReceiveAccount<MailItem> ||
				(account is ISynchronizableAccount synchronizableAccount && (synchronizableAccount.AccountType & AccountType.Mail) != 0);
		}

		public Type NotificationFormType
		{
			get { return typeof(FormMailNotification); }
		}

		public virtual string DisplayName
		{
			get { return Resources.UI.Notifications.IncomingMail; }
		}

		public virtual string SettingsName
		{
			get { return GetType().Name; }
		}

		public string DefaultSoundPath
		{
			get { return "new_mail.wav"; }
		}

		public bool DefaultShowPopup
		{
			get { return true; }
		}

		public bool DefaultPlaySound
		{
			get { return true; }
		}

		public bool DefaultShowNotifyIcon
		{
			get { return true; }
		}

		/// <summary>Protocol activations are not ignored.</summary>
		public bool IgnoreProtocolActivation => false;

		public NotificationPriorty Priority
		{
			get { return NotificationPriorty.Normal; }
		}

		public virtual bool IsForcedPopup
		{
			get { return false; }
		}

		public MailNotificationHandler(GUITrayIcon guiTrayIcon) : this(guiTrayIcon, false)
		{
		}

		/// <summary>
		/// With noHandlerRegistration true, only the tray and activation hooks are made. The timer,
		/// the filter subscription and the repository helper stay null, which is why later uses of
		/// them go through ?.
		/// </summary>
		protected MailNotificationHandler(GUITrayIcon guiTrayIcon, bool noHandlerRegistration)
		{
			this.guiTrayIcon = guiTrayIcon;

			if (guiTrayIcon != null)
				guiTrayIcon.NotifyIconClick += GUITrayIcon_NotifyIconClick;
			UIUtils.ApplicationActivated += UIUtils_ApplicationActivated;

			if (noHandlerRegistration)
				return;

			messageReceivedTimer = new System.Threading.Timer(NewMessagesReceivedTimeout);
			Program.MailFilterManager.FilteredReceivedMessages += NewMessagesReceived;

			// The first callback activates and subscribes to a folder's items, and the second
			// undoes exactly that. Both skip folders whose Type lacks the Inbox flag, so only
			// inbox changes can dismiss notifications.
			repositoryEventHelper = new AccountRepositoryHelper(
				(AccountManager)Program.AccountManager,
				(account, allItemsFolder) =>
				{
					if ((allItemsFolder.Type & FolderType.Inbox) == 0)
						return;

					allItemsFolder.MailItems.Activate(false);
					allItemsFolder.MailItems.RefreshItems += MailItems_RefreshItems;
					allItemsFolder.MailItems.RemoveItems += MailItems_RemoveItems;
				},
				(account, allItemsFolder) =>
				{
					if ((allItemsFolder.Type & FolderType.Inbox) == 0)
						return;

					allItemsFolder.MailItems.Deactivate(false);
					allItemsFolder.MailItems.RefreshItems -= MailItems_RefreshItems;
					allItemsFolder.MailItems.RemoveItems -= MailItems_RemoveItems;
				});
		}

		private void EnsureValidNotificationForm()
		{
			// Recreates the form when it is missing or disposed and wires its events once per
			// instance. Title, content and image clicks share one handler, which opens the mail.
			if (mailForm == null || mailForm.IsDisposed)
			{
				mailForm = new FormMailNotification();
				EventHandler clickHandler = notificationForm_Click;
				mailForm.TitleClick += clickHandler;
				mailForm.ContentClick += clickHandler;
				mailForm.ImageClick += clickHandler;
				mailForm.DeleteMail += notificationForm_DeleteMail;
				mailForm.FlagSet += notificationForm_FlagSet;
				mailForm.Reply += notificationForm_Reply;
				mailForm.DontShowNotifications += notificationForm_DontShowNotifications;
			}
		}

		public void Uninitialize()
		{
			Program.MailFilterManager.FilteredReceivedMessages -= NewMessagesReceived;

			if (guiTrayIcon != null)
				guiTrayIcon.NotifyIconClick -= GUITrayIcon_NotifyIconClick;
			UIUtils.ApplicationActivated -= UIUtils_ApplicationActivated;

			// isDisposed is set and the timer disposed while holding the lock, so a callback or
			// receive event already waiting on the lock sees the flag and returns.
			lock (messageReceivedLock)
			{
				isDisposed = true;
				messageReceivedTimer?.Dispose();
			}

			repositoryEventHelper?.Dispose();
		}

		private void GUITrayIcon_NotifyIconClick(object sender, EventArgs e)
		{
			handleAllNotifications();
		}

		private void UIUtils_ApplicationActivated(object sender, EventArgs e)
		{
			handleAllNotifications();
		}

		private void handleAllNotifications()
		{
			// Collects this handler's tray and popup notifications, removes duplicates, and raises
			// NotificationHandled for each one.
			var notifications = Notifier.Instance.GetTrayNotifications(this).Union(Notifier.Instance.GetPopupNotifications(this));
			foreach (var n in notifications.Distinct())
				OnNotificationHandled(new NotificationEventArgs(this, n));
		}

		public FormGenericNotification ChooseForm(IEnumerable<FormGenericNotification> frms, Notification notification)
		{
			// Reuses the first offered form if there is one; otherwise falls back to this
			// handler's own mail form.
			foreach (FormGenericNotification frm in frms)
				return frm;

			EnsureValidNotificationForm();

			return mailForm;
		}

		public TrayIconShowInfo SetTrayIcon(IEnumerable<Notification> notifications)
		{
			// The icon is shown only while the main form is not the active form. Dark taskbar text
			// gets the coloured icon, and anything else gets the white variant.
			TrayIconShowInfo ti = new TrayIconShowInfo(
				!(Form.ActiveForm is formMain),
				false,
				CommonPaintUtils.GetWindowsTaskbarTextColor().IsDarkColor() ? Properties.Resources.icon_mail : Properties.Resources.icon_mail_white_tray,
				"");
			ti.IconClick += info_IconClick;

			return ti;
		}

		public TaskbarIconShowInfo SetTaskbarIcon(IEnumerable<Notification> notifications)
		{
			return new TaskbarIconShowInfo(!(Form.ActiveForm is formMain),
				CommonPaintUtils.GetWindowsTaskbarTextColor().IsDarkColor() ? Properties.Resources.icon_mail_semitransparent : Properties.Resources.icon_mail_white_semitransparent,
				Resources.UI.Notifications.IncomingMail);
		}

		public bool ShouldPlaySound(object notification)
		{
			return true;
		}

		private void info_IconClick(object sender, EventArgs e)
		{
			UIUtils.ActivateApplication(false);
			handleAllNotifications();
		}

		private void notificationForm_DontShowNotifications(object sender, EventArgs e)
		{
			// Persists popup and sound off for this handler, with the other constructor arguments
			// left null.
			new UINotificationSetting(this, null, null, null)
			{
				ShowPopup = false,
				PlaySound = false,
			}.SaveSetting();
		}

		private void notificationForm_Reply(object sender, EventArgs e)
		{
			PerformAction(((FormGenericNotification)sender).CurrentNotification, ACTION_REPLY);
		}

		private void notificationForm_FlagSet(object sender, EventArgs e)
		{
			PerformAction(((FormGenericNotification)sender).CurrentNotification, ACTION_FLAG);
		}

		private void notificationForm_DeleteMail(object sender, FormMailNotification.DeleteMailEventArgs e)
		{
			// Holding only Shift turns the delete into a permanent one. The private overload does
			// not report the notification, so it is raised as handled explicitly on the next line.
			PerformAction(e.MailItem, ACTION_DELETE, Control.ModifierKeys == Keys.Shift ? "permanently" : null);
			OnNotificationHandled(new NotificationEventArgs(this, e.Notification));
		}

		private void notificationForm_Click(object sender, EventArgs e)
		{
			// An empty action falls through to the default case, which opens the mail.
			PerformAction(((FormGenericNotification)sender).CurrentNotification, string.Empty);
		}

		private void NewMessagesReceivedTimeout(object state)
		{
			// Atomic read taken before locking. If a rearm happens between this read and the lock,
			// the compare below fails and the newer timer fire does the flush.
			int timerRef = Interlocked.CompareExchange(ref messageReceivedInstanceRef, 0, 0);

			lock (messageReceivedLock)
			{
				if (isDisposed)
					return;
				// On a match, the counter is reset to 0 and the flush proceeds; otherwise this
				// callback is stale.
				if (timerRef != Interlocked.CompareExchange(ref messageReceivedInstanceRef, 0, timerRef)) // Not the latest one
					return;

				messageReceivedTimerRunning = false;
				messageReceivedTimer?.Change(Timeout.Infinite, Timeout.Infinite);

				// Per-account counts for a mixed batch, or the single total otherwise. Example:
				// accounts with 2, 1 and 4 mails give {2,1,4}, so per-account notifications
				// follow; four accounts, or any count above 5, collapse into one NewMailsCount.
				int[] counts = messageReceivedAccount == null ?
					receivedMessages.GroupBy(t => t.Account).Select(g => g.Count()).ToArray() :
					new int[] { receivedMessagesCount };
				if (counts.Length > 3 || counts.Any(cnt => cnt > GROUPED_LIMIT))
				{
					Notifier.Instance.AddNotification(new NewMailsCount
					{
						Value = receivedMessagesCount
					}, messageReceivedAccount);
				}
				else
				{
					if (messageReceivedAccount == null)
					{
						// Per account group: one mail gives a single notification. When there are
						// exactly two accounts, this group holds two mails, and some account has 1
						// or more than 2, it gives two singles. Otherwise it is grouped. Example:
						// {2,1} gives two singles for the pair; {2,2} groups both.
						foreach (var group in receivedMessages.GroupBy(t => t.Account))
						{
							MailItem[] groupMails = group.Select(t => t.MailItem.MailItem).ToArray();
							string soundFilename = group.FirstOrDefault().MailItem?.SoundFilename;
							if (groupMails.Length == 1)
							{
								Notifier.Instance.AddNotification(groupMails[0], messageReceivedAccount, soundFilename);
							}
							else if (counts.Length == 2 && groupMails.Length == 2 && counts.Any(cnt => cnt > 2 || cnt == 1))
							{
								Notifier.Instance.AddNotification(groupMails[0], messageReceivedAccount, soundFilename);
								Notifier.Instance.AddNotification(groupMails[1], messageReceivedAccount, soundFilename);
							}
							else
							{
								Notifier.Instance.AddGroupedNotification(groupMails, group.Key, soundFilename);
							}
						}
					}
					else
					{
						// Example: 3 mails give three single notifications; 4 or 5 give one
						// grouped notification using the first entry's sound.
						if (receivedMessagesCount <= 3) // "Grouped" (e.g. "You have 3 messages") means '4 and more' (as send/receive interval doesn't have to fit exactly...)
						{
							foreach (var (mailItem, _) in receivedMessages)
								Notifier.Instance.AddNotification(mailItem.MailItem, messageReceivedAccount, mailItem.SoundFilename);
						}
						else
						{
							Notifier.Instance.AddGroupedNotification(
								receivedMessages.Select(t => t.MailItem.MailItem).ToList(),
								messageReceivedAccount,
								receivedMessages.FirstOrDefault().MailItem?.SoundFilename);
						}
					}
				}

				// Resetting the account to null lets the first batch of the next window claim its
				// account.
				receivedMessages.Clear();
				receivedMessagesCount = 0;
				messageReceivedAccount = null;
			}
		}

		private void NewMessagesReceived(object sender, ItemWithAccountEventArgs<MailItemWithNotificationData> e)
		{
			// Empty batches are dropped before any batching state is touched.
			if (e.Items.Count == 0)
			{
				// For whatever reason, the collection can be empty
				return;
			}

			lock (messageReceivedLock)
			{
				if (isDisposed)
					return;

				// Example: batches from A then A keep A. A later batch from B sets it to null, and
				// it stays null until the flush, since only an empty buffer can claim an account.
				if (receivedMessagesCount == 0 && messageReceivedAccount == null)
					messageReceivedAccount = e.Account;
				if (messageReceivedAccount != e.Account)
					messageReceivedAccount = null;

				if (receivedMessages.Count + e.Items.Count <= 15) // Limit the list in case of massive imports
				{
					// Mails are sorted by received date within the batch and tagged with their
					// account.
					receivedMessages.AddRange(e.Items
						.OrderBy(i => i.MailItem.ReceivedDate)
						.Select(i => (i, e.Account)));
					receivedMessagesCount = receivedMessages.Count;

					if (receivedMessagesCount > 0)
					{
						// Prefetches the avatar of the newest buffered sender. Contacts with a
						// caption, then with an avatar, are preferred because false sorts before
						// true.
						MailItem ci = receivedMessages.Last().MailItem.MailItem;

						AvatarHelper.StartAvatarDownloadIfNeeded(
							Program.AccountManager.FindContactByEmailAndDisplayName(ci.Envelope.From.Address, ci.Envelope.From.Name, true, false)
								.OrderBy(c => c.BaseCaption == null)
								.ThenBy(c => c.Avatar == null)
								.FirstOrDefault(),
							ci.Envelope.From.Address, Program.AvatarManager);
					}
				}
				else
				{
					receivedMessages.Clear();
					receivedMessagesCount += e.Items.Count;
				}

				int newDelay = 5000;
				// Delay is 3 s plus the received-date span between the batch's last and first
				// items, clamped to 5–30 s. Example: a 10 s span gives 13000 ms, a 1 s span gives
				// 5000, and a 60 s span gives 30000.
				if (e.Items.Count >= 2)
					newDelay = Math.Max(5000, Math.Min(3000 + (int)Math.Abs((e.Items.Last().MailItem.ReceivedDate - e.Items[0].MailItem.ReceivedDate).TotalMilliseconds), 30000));

				if (messageReceivedTimerRunning)
				{
					// Within 30 s of the window start, each batch postpones the flush. After that
					// the pending timer is left as is, so a steady stream cannot delay the flush
					// indefinitely.
					if ((DateTime.Now - messageReceivedTimerStart).TotalSeconds < 30.0)
					{
						messageReceivedTimer?.Change(newDelay, Timeout.Infinite);
						Interlocked.Increment(ref messageReceivedInstanceRef);

						return;
					}
				}
				else
				{
					messageReceivedTimerRunning = true;
					messageReceivedTimerStart = DateTime.Now;
					messageReceivedTimer?.Change(newDelay, Timeout.Infinite);
					Interlocked.Increment(ref messageReceivedInstanceRef);
				}
			}
		}

		protected virtual void OnNotificationHandled(NotificationEventArgs e)
		{
			NotificationHandled?.Invoke(this, e);
		}

		private void MailItems_RefreshItems(object sender, ItemPropertyChangedEventArgs<MailItem> e)
		{
			// A notification is handled when its mail becomes read or is moved into a spam or
			// trash folder. Matching uses MailItem.Equals against the notifications in every
			// group.
			foreach (string propertyName in e.PropertyNames)
			{
				if (propertyName == "flags")
				{
					var displayedNotifications = GetAllNotifications();

					foreach (var item in e.Items)
					{
						var n = displayedNotifications.FirstOrDefault(x =>
							(x?.Item as MailItem)?.Equals(item) == true);
						if ((item.Flags & MailFlags.Read) != 0 && n is not null)
							OnNotificationHandled(new NotificationEventArgs(this, n));
					}
				}
				else if (propertyName == "folder")
				{
					var displayedNotifications = GetAllNotifications();

					foreach (var item in e.Items)
					{
						var n = displayedNotifications.FirstOrDefault(x =>
							(x?.Item as MailItem)?.Equals(item) == true);
						if (n is not null && item.Folder is { } folder &&
						    folder.IsSpamOrTrashFolder())
							OnNotificationHandled(new NotificationEventArgs(this, n));
					}
				}
			}
		}

		private void MailItems_RemoveItems(object sender, ItemEventArgs<MailItem> e)
		{
			var displayedNotifications = GetAllNotifications();

			foreach (var item in e.Items)
			{
				var n = displayedNotifications.FirstOrDefault(x =>
					(x?.Item as MailItem)?.Equals(item) == true);
				// Only removed items carrying the Deleted flag dismiss their notification.
				if ((item.Flags & MailFlags.Deleted) != 0 && n is not null)
					OnNotificationHandled(new NotificationEventArgs(this, n));
			}
		}

		private IEnumerable<Notification> GetAllNotifications()
		{
			// Grouped notifications are flattened into the notifications they contain. The
			// sequence is lazy, so every search over it queries Notifier again.
			var all = Notifier.Instance.GetTrayNotifications(this)
				.Union(Notifier.Instance.GetPopupNotifications(this)).Distinct();

			foreach (var n in all)
				foreach (var nContained in NotificationUtils.GetContainedNotifications(n))
					yield return nContained;
		}

		public void PerformAction(Notification n, string action, string itemId = null, string param = null)
		{
			if (n is null)
				return;

			// Count notifications and large groups cannot name one mail, so they open the
			// account's inbox when the account has folders and an inbox exists; otherwise the
			// application is just activated.
			if (n.Item is NewMailsCount || n is GroupedNotification { Items.Count: > GROUPED_LIMIT })
			{
				// Was perhaps 'union'ed with other notification so cannot select a suitable one
				// Opening inbox - multiple mails
				var account = n.Account as IAccountWithFolder;
				if (account is not null)
				{
					var inbox = account.GetSpecialFolder(SpecialFolderType.Inbox, savedOnly: false);
					if (inbox is not null)
					{
						UIUtils.ActivateApplication(inbox);
						return;
					}
				}

				UIUtils.ActivateApplication(false);
				return;
			}

			if (n is GroupedNotification gNotification)
			{
				var firstMail = gNotification.Items.FirstOrDefault()?.Item as MailItem;

				var singleNotification = n;
				// Picks the grouped item whose persistent id equals itemId. When none matches, the
				// first item's mail is used, and the whole group is reported as handled.
				foreach (var wrapped in gNotification.Items)
				{
					if (wrapped.Item is MailItem mail && mail.GetPersistentId() == itemId)
					{
						firstMail = mail;
						singleNotification = wrapped;
						break;
					}
				}

				PerformAction(firstMail, action);

				// We may not have handled some notification automatically (if clicked from popup)
				OnNotificationHandled(new NotificationEventArgs(this, singleNotification));
			}
			else
			{
				// Opening mail - single mail
				PerformAction(n.Item as MailItem, action);
				// We may not have handled some notification automatically (if clicked from popup)
				OnNotificationHandled(new NotificationEventArgs(this, n));
			}
		}

		/// <summary>
		/// Only the reply branch awaits.
		/// </summary>
		private async void PerformAction(MailItem item, string action, string param = null)
		{
			if (item is null)
				return;

			switch (action)
			{
				case ACTION_REPLY:
				{
					await CommonOperations.PerformMailActionAsync(new List<IMail> { item },
						CommonOperations.MailActionType.Reply);
					break;
				}
				case ACTION_FLAG:
				{
					if (item is null)
						break;

					// Toggles only the Flagged bit and leaves the other flags intact.
					if ((item.Flags & MailFlags.Flagged) == MailFlags.Flagged)
						item.Flags &= ~MailFlags.Flagged;
					else
						item.Flags |= MailFlags.Flagged;
					break;
				}
				case ACTION_DELETE:
				{
					try
					{
						bool permanently = param == "permanently";
						// The second and third arguments are the negation and the value of the
						// permanent choice.
						BaseMoveToTrashCommandFactory.Create(new [] { item }, !permanently, permanently,
							Program.Settings.MarkMessagesReadMovedToTrash, Program.LongOperationService,
							CommonOperations.TrashFolderNotFoundDialog).SetUndoIfPossibleAndExecute();
					}
					catch (Exception ex) when (((ex as TargetInvocationException)?.InnerException ?? ex) is OperationException e)
					{
						Common.UI.MessageBox.Show(e.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}

					break;
				}
				default:
				{
					formMail.ShowMailForm(item);
					break;
				}
			}
		}

		public void PerformAction(string itemId, string action, string param = null)
		{
			// A blank id only restores the main form, if one is found.
			if (string.IsNullOrWhiteSpace(itemId))
			{
				var mainForm = UIUtils.FindMainForm();
				if (mainForm is null)
					return;

				mainForm.Restore();
				return;
			}

			var query = new MessageIdQuery(MessageId.FromEncodedString(itemId));
			// Searches each mail-capable account's all-items folder by decoded message id. The
			// break leaves only the inner loop, so one match per account is acted on.
			foreach (var account in Program.AccountManager.AccountsWithFolders.Where(a => (((IAccount)a).AccountType & AccountType.Mail) != 0))
				foreach (var item in account.FolderCache.AllItemFolder.CreateFilteredFolder(query).MailItems)
				{
					PerformAction(item, action, param);
					break;
				}
		}

		public IEnumerable<NotificationVisual> GetVisual(Notification n)
		{
			NotificationVisual ni;

			// A grouped notification with more than one item becomes a single summary visual. A
			// lone notification or a one-item group is rendered item by item below.
			var notificationsToSummarize = n is GroupedNotification arrayHolder ? arrayHolder.Items : new List<Notification> { n };
			if (n is GroupedNotification && notificationsToSummarize.Count > 1)
			{
				ni = NotificationVisual.WithAppLogo();
				ni.Caption = string.Format(Resources.UI.Notifications.YouHaveNewEmails, notificationsToSummarize.Count);

				// Lists the distinct senders, using the name when it is not blank and the address
				// otherwise.
				var senders = notificationsToSummarize.Select(u => u.Item).OfType<MailItem>().Select(mi => mi.Envelope.From).Distinct().ToList();
				ni.Text = Resources.UI.Controls_base.From + " " + String.Join(", ", senders.Select(a => !string.IsNullOrWhiteSpace(a.Name) ? a.Name : a.Address));

				var ownerAccounts = notificationsToSummarize.Select(not => not.Item as MailItem).Select(mi => mi?.GetMailAccount()?.Configuration?.AccountName);
				// Attribution is set only when every entry resolves to one and the same non-empty
				// account name. Null and mixed names leave it unset.
				if (ownerAccounts.Count() == notificationsToSummarize.Count) // All mails
					if (ownerAccounts.GroupBy(a => a).Count() == 1) // But same account
					{
						var ownerAccount = ownerAccounts.First();
						if (!string.IsNullOrEmpty(ownerAccount))
							ni.AttributionText = ownerAccount;
					}

				yield return ni;
			}
			else
			{
				foreach (var n2 in notificationsToSummarize)
				{
					if (n2.Item is NewMailsCount newMailsNotification)
					{
						var count = newMailsNotification.Value;

						var accountConfig = n2.Account?.Configuration;
						if (accountConfig is not null)
						{
							ni = new NotificationVisual
							{
								Image = AccountAvatarCache.GetAccountImage(n2.Account, new Size(256, 256)),
								ImageKey = $"account_{accountConfig.AccountName.Replace(' ', '_')}",
								AttributionText = accountConfig.AccountName,
							};
						}
						else
						{
							ni = NotificationVisual.WithAppLogo();
						}

						ni.Caption = string.Format(Resources.UI.Notifications.YouHaveNewEmails, count);

						yield return ni;
					}
					else if (n2.Item is MailItem mailItem)
					{
						ni = new NotificationVisual();

						var scale = Common.UI.ScaleUtils.Scale(null, new Size(16, 16));

						// Button actions use the same constants that PerformAction switches on.
						ni.Buttons.Add(new NotificationButton
						{
							Text = Resources.UI.Notifications.Reply,
							Action = ACTION_REPLY,
							Image = MultiResImageResources.Reply.GetSuitableImageForSize(scale, true),
							ImageKey = "reply_icon",
						});

						ni.Buttons.Add(new NotificationButton
						{
							Text = Resources.UI.Notifications.Flag,
							Action = ACTION_FLAG,
							Image = MultiResImageResources.FlagOutline.GetSuitableImageForSize(scale, true),
							ImageKey = "flag_icon",
						});

						ni.Buttons.Add(new NotificationButton
						{
							Text = Resources.UI.Notifications.Delete,
							Action = ACTION_DELETE,
							Image = MultiResImageResources.Trash.GetSuitableImageForSize(scale, true),
							ImageKey = "trash_icon",
						});

						MailAddress sender = mailItem.Envelope.From;
						ContactItem contact = Program.AccountManager.FindContactByEmailAndDisplayName(sender.Address, sender.Name, true, false).
							OrderBy(c => c.BaseCaption == null).ThenBy(c => c.Avatar == null).FirstOrDefault();

						// Uses the contact caption when the setting allows it, then the sender
						// name if it is not blank, then the address.
						ni.Caption = (Program.Settings.ShowNameFromContact ? contact?.BaseCaption : null) ??
							(sender.Name.Trim().Length > 0 ? sender.Name : sender.Address);

						ni.Text = (mailItem.EverSnoozed ? Resources.UI.Notifications.SnoozedMailSubjectPrefix + " " : string.Empty) +
							(string.IsNullOrEmpty(mailItem.Envelope.Subject.Trim()) ? Resources.UI.Controls_base.NoSubject : trimString(mailItem.Envelope.Subject));

						// Lets PerformAction find this mail again inside a grouped notification.
						ni.ItemId = mailItem.GetPersistentId();

						ni.AttributionText = mailItem.GetMailAccount()?.Configuration?.AccountName;

						UIAvatar avatar = AvatarHelper.GetAvatarWithFallback(contact, sender.Address, Program.AvatarManager, fallbackName: sender.Name);
						// Senders with a real avatar are keyed by address, and all others share
						// the "user_gray" key.
						ni.ImageKey = avatar != UIAvatar.Default ? sender.Address : "user_gray";
						ni.Image = avatar.Image;

						yield return ni;
					}
				}
			}
		}

		private string trimString(string str)
		{
			// Example: a 300-character subject is cut to its first 256 characters, while shorter
			// ones are returned unchanged.
			if (str.Length > 256)
			{
				return str.Substring(0, 256);
			}
			return str;
		}
	}
}
