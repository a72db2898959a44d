/*
 * Routes instant messaging between the accounts and the UI through one process-wide instance,
 * which Initialize creates and Uninitialize tears down. The instance subscribes to every IM
 * account reachable from the account manager, including accounts nested in binding accounts, and
 * follows later additions and removals. Account events are re-raised on Marshalling.InvokeForm.
 * Incoming message batches are first stored in the account's IMHistory, so listeners receive
 * persisted IMMessage objects. The UI also calls it to open chats, read and delete history, send
 * messages and chat states, handle attachments and show profiles. Instance throws until Initialize
 * has run.
 */
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Logging;
using MailClient.UI;
using MailClient.Common.UI;
using MailClient.Streams;
using MailClient.Resources.UI;
using MailClient.SkypeInterop;
using MailClient.Utils;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using MailClient.UI.Forms;
using MailClient.Storage.Application.IM;
using MailClient.Attachments;
using System.Linq;
using MailClient.Collections;
using MailClient.Common;
using MailClient.Contact;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.IM
{
	public class IMManager
	{
		private static IMManager instance;
		/// <summary>
		/// Instance decides whether to throw by checking initialized, not whether instance is null.
		/// </summary>
		private static bool initialized;
		private static readonly object instanceLock = new object();

		private readonly IMFileTransferManager imFileTransferManager;
		private readonly AutomaticStatusChanger automaticStatusChanger;

		public IMFileTransferManager FileTransferManager { get { return imFileTransferManager; } }
		public AutomaticStatusChanger AutomaticStatusChanger { get { return automaticStatusChanger; } }

		/// <summary>
		/// Backed by settings, not a field. The setter raises ChatShowOnlineUsersOnlyChanged only
		/// when the stored value actually changes, so assigning the current value is silent.
		/// </summary>
		public bool ChatShowOnlineUsersOnly
		{
			get { return Program.Settings.GetContactListShowOnlyOnline(false); }
			set
			{
				if (value != Program.Settings.GetContactListShowOnlyOnline(false))
				{
					Program.Settings.SetContactListShowOnlyOnline(value);
					ChatShowOnlineUsersOnlyChanged?.Invoke(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// IMStatusChanged, IMMessageReceived, IMMessageSent, IMMessagesReceived and
		/// IMChatStateChanged fire on Marshalling.InvokeForm when they come from account events.
		/// LastReadChanged fires on whatever thread the account raises it.
		/// </summary>
		public event EventHandler<IMContactAndStatusEventArgs> IMStatusChanged;
		public event EventHandler<IMMessageEventArgs> IMMessageReceived;
		public event EventHandler<ItemWithAccountEventArgs<IIMMessage>> IMMessagesReceived;
		public event EventHandler<IMMessageEventArgs> IMMessageSent;
		public event EventHandler<IMHistoryDeletedEventArgs> IMHistoryDeleted;
		public event EventHandler<IMChatStateChangedEventArgs> IMChatStateChanged;
		public event EventHandler<ContactIM> LastReadChanged;
		public event EventHandler ChatWindowActivated;
		public event EventHandler ChatShowOnlineUsersOnlyChanged;

		/// <summary>
		/// Unlike the other raisers, this passes on the sender it is given. Account_StatusChanged
		/// passes this manager.
		/// </summary>
		internal void OnIMStatusChanged(object sender, IMContactAndStatusEventArgs e)
		{
			IMStatusChanged?.Invoke(sender, e);
		}

		protected void OnIMMessageReceived(IMMessageEventArgs e)
		{
			IMMessageReceived?.Invoke(this, e);
		}

		protected void OnIMMessageSent(IMMessageEventArgs e)
		{
			IMMessageSent?.Invoke(this, e);
		}

		protected void OnIMHistoryDeleted(IMHistoryDeletedEventArgs e)
		{
			IMHistoryDeleted?.Invoke(this, e);
		}

		protected void OnIMChatStateChanged(IMChatStateChangedEventArgs e)
		{
			IMChatStateChanged?.Invoke(this, e);
		}

		/// <summary>
		/// Throws InvalidOperationException before Initialize, and again once Uninitialize has
		/// cleared initialized.
		/// </summary>
		public static IMManager Instance
		{
			get
			{
				if (!initialized)
					throw new InvalidOperationException("IMManager hasn't been initialized.");
				return instance;
			}
		}
		/// <summary>
		/// Returns false when control is not inside a main form. Otherwise the form decides whether
		/// the chat for channel and thread is open.
		/// </summary>
		public bool IsConversationActive(Control control, IContact channel, string thread)
		{
			bool conversationActive = false;

			formMain frmMain = UIUtils.FindMainForm(control);
			if (frmMain != null)
			{
				conversationActive = frmMain.IsChatOpen(channel, thread);
			}

			return conversationActive;
		}

		/// <summary>
		/// Each message goes through StoreMessage, which raises a sent or received event for that
		/// message. IMMessagesReceived is then raised once with all the stored objects, even when
		/// msgs is empty. Messages without the Received flag are included as well.
		/// </summary>
		public void ProcessIncomingIMMessage(IIMAccount account, IEnumerable<IIMMessage> msgs)
		{
			var messagesToNotify = new List<IIMMessage>();
			foreach (var msg in msgs)
			{
				var message = StoreMessage(account, msg);

				messagesToNotify.Add(message);
			}

			IMMessagesReceived?.Invoke(this, new ItemWithAccountEventArgs<IIMMessage>(account, messagesToNotify));
		}

		public void ProcessChatStateChange(IMChatStateChangedEventArgs e)
		{
			OnIMChatStateChanged(e);
		}

		/// <summary>
		/// The work is queued with SafeBeginInvoke, so this returns before any chat is shown;
		/// execution-context flow is suppressed while it is queued. A contact with no PrimaryIM
		/// does nothing. A Skype contact opens through SkypeListener instead of the in-app chat
		/// control.
		/// </summary>
		public void StartChat(Control control, IIMAccount account, IContact contact, string thread = null,
			bool includeSearchResults = false)
		{
			using (ExecutionContext.SuppressFlow())
			{
				Marshalling.SafeBeginInvoke(Marshalling.InvokeForm, () =>
				{
					ContactIM contactIM = contact?.PrimaryIM;

					if (contactIM == null)
						return;

					if (contactIM.IMType == IMType.Skype)
					{
						SkypeListener.OpenChatWindow(contactIM.Uin);
						return;
					}
					ShowChatControl(control, account, contact, thread, includeSearchResults);
				});
			}
		}

		public void ShowMessage(Control control, IContact channel, string messageId)
		{
			formMain frmMain = UIUtils.FindMainForm(control);
			frmMain?.ShowMessage(channel, messageId);
		}

		/// <summary>
		/// A null control does nothing. If control is not inside a main form, any main form is used
		/// instead. A null or empty thread shows the plain chat, and otherwise the thread view is
		/// shown.
		/// </summary>
		private void ShowChatControl(Control control, IIMAccount account, IContact contact, string thread,
			bool includeSearchResults)
		{
			if (control != null)
			{
				var parentForm = UIUtils.FindMainForm(control) ?? UIUtils.FindMainForm();
				if (parentForm != null)
				{
					// Restore window if minimized.
					CommonUIUtils.Restore(parentForm);
					if (string.IsNullOrEmpty(thread))
					{
						parentForm.ShowChat(contact);
					}
					else
					{
						parentForm.ShowThread(account, contact, thread, includeSearchResults);
					}
				}			
			}
		}

		public void OnSelectedChannelChanged()
		{
			ChatWindowActivated?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Each history helper builds a fresh IMHistory for the account; nothing is cached. ToList
		/// enumerates the whole result before returning.
		/// </summary>
		public List<IMMessage> GetHistoryForContact(IIMAccount account, ContactIM contactIM,
			CancellationToken cancellationToken = default(CancellationToken))
		{
			return new IMHistory(account).FindIMMessages(
				contactIM.IMType,
				contactIM.ContactOid,
				cancellationToken).ToList();
		}

		/// <summary>
		/// Paged variant: initialDate and maxMessages are passed straight to IMHistory, which also
		/// sets isComplete.
		/// </summary>
		public List<IMMessage> GetHistoryForContact(IIMAccount account, ContactIM contactIM,
			DateTime initialDate, int maxMessages, out bool isComplete)
		{
			return new IMHistory(account).FindIMMessages(
				contactIM.IMType,
				contactIM.ContactOid,
				initialDate,
				maxMessages,
				out isComplete).ToList();
		}

		public ulong GetIMMessagesCount(IIMAccount account, ContactIM contactIM)
		{
			return new IMHistory(account).GetIMMessagesCount(
				contactIM.IMType,
				contactIM.ContactOid);
		}

		public ulong GetThreadRepliesCount(IIMAccount account, ContactIM contactIM, string thread, bool includeSearchResults)
		{
			return new IMHistory(account).GetThreadRepliesCount(
				contactIM.IMType,
				contactIM.ContactOid,
				thread,
				includeSearchResults
			);
		}

		public IEnumerable<IMMessage> GetThreadReplies(IIMAccount account, ContactIM contactIM, string thread,
			bool includeSearchResults)
		{
			return new IMHistory(account).GetThreadReplies(contactIM.IMType, contactIM.ContactOid, thread,
				includeSearchResults);
		}

		/// <summary>
		/// Returns false without calling completed when account is null or disconnected. True only
		/// means the message was handed to the account; the outcome arrives through completed.
		/// </summary>
		public bool SendMessage(IIMAccount account, IIMMessage msg, Action<Commands.CompletionEventArgs> completed)
		{
			if (account != null && account.IsConnected())
			{
				account.SendMessage(msg, completed);

				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Both lookups show their own error box and return null, so this method simply stops on
		/// failure. On success the content is written to a temporary file named after the
		/// attachment. That file opens in the built-in viewer when it is supported, and otherwise
		/// in the default application.
		/// </summary>
		public void OpenAttachment(ulong attachmentOid, IIMAccount account, IWin32Window owner)
		{
			var message = GetAttachmentMessage(attachmentOid, account, owner);
			if (message == null)
				return;

			var attachment = GetAttachment(attachmentOid, message, account, owner);
			if (attachment == null)
				return;

			string tempPath = TemporaryFilesManager.GetTemporaryFileName(attachment.Filename, true);

			DownloadAttachment(attachment, attachmentOid, tempPath);

			if (!UIUtils.OpenFileIfSupported(owner, tempPath, null))
			{
				// Opening file in the default application.
				UIUtils.OpenFileInDefaultApp(tempPath);
			}
		}

		public void DownloadAttachment(ulong attachmentOid, IIMAccount account, IWin32Window owner)
		{
			var message = GetAttachmentMessage(attachmentOid, account, owner);
			if (message == null)
				return;

			var attachment = GetAttachment(attachmentOid, message, account, owner);
			if (attachment == null)
				return;

			using (var saveFileDialog = new SaveFileDialog())
			{
				saveFileDialog.FileName = attachment.Filename;
				// For "report.pdf" the extension is ".pdf", giving the filter "*.pdf|*.pdf|…
				// (*.*)|*.*". A name without an extension gives an empty ext, so the first filter
				// becomes "*|*".
				var ext = Path.GetExtension(attachment.Filename) ?? string.Empty;
				saveFileDialog.Filter = $"*{ext}|*{ext}|{Resources.UI.Forms.AllFiles} (*.*)|*.*";
				saveFileDialog.DefaultExt = ext;
				// Cancelling the dialog writes nothing.
				if (saveFileDialog.ShowDialog() == DialogResult.OK)
				{
					DownloadAttachment(attachment, attachmentOid, saveFileDialog.FileName);
				}
			}
		}

		/// <summary>
		/// File.Create truncates any existing file at filePath. The content is copied with a
		/// 65536-byte buffer. The attachment is disposed afterwards when it implements IDisposable,
		/// so callers must not use it after this call.
		/// </summary>
		private void DownloadAttachment(IAttachment att, ulong attachmentOid, string filePath)
		{
			using (var stream = File.Create(filePath))
			using (var contentStream = att.ContentStream)
			{
				contentStream.CopyTo(stream, 65536);
			}

			(att as IDisposable)?.Dispose();
		}

		/// <summary>
		/// An unknown attachment oid shows an error and returns null. A missing account folder or
		/// message returns null without a message box.
		/// </summary>
		IIMMessage GetAttachmentMessage(ulong attachmentOid, IIMAccount account, IWin32Window owner)
		{
			IAttachmentRepositoryItem attachmentInfo =
				account.ItemRepositories.AttachmentRepository.FindByOid(attachmentOid);
			if (attachmentInfo == null)
			{
				MessageBox.Show(owner, Resources.UI.Chat.AttachmentNotFoundMessage,
					Resources.UI.Chat.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return null;
			}

			var message = account.FolderCache.AccountFolder?.ChatMessageItems.FindItemByOid(attachmentInfo.AttachmentsItemOid);
			return message;
		}

		/// <summary>
		/// Finds the attachment on the message by oid, then runs account.EnsureDownloaded inside a
		/// progress dialog. It returns that result, or null when the attachment is not found or the
		/// download is cancelled or fails.
		/// </summary>
		IAttachment GetAttachment(ulong attachmentOid, IIMMessage message, IIMAccount account, IWin32Window owner)
		{
			var attachment = message.Attachments.FirstOrDefault(att => (ulong)att.Oid == attachmentOid);
			if (attachment == null)
			{
				MessageBox.Show(owner, Resources.UI.Chat.AttachmentNotFoundMessage,
					Resources.UI.Chat.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return null;
			}

			var progressReporter = new StreamHelper.ProgressReporter { ReportingPeriod = TimeSpan.FromMilliseconds(100) };
			// form is assigned only after the handler is built, and the closure reads it.
			// ProgressChanged therefore copies it and checks it for null.
			formProgress form = null;
			var loadStarted = DateTime.UtcNow;
			IAttachment att = null;
			formProgress.DoWorkHandler handler = (owner_, worker, args, ct) =>
			{
				int total = 0;
				var lastUpdate = DateTime.UtcNow;

				void ProgressChanged(long contentSize, int bytesRead)
				{
					// A contentSize of -1 switches the dialog to indeterminate progress and does
					// not count the bytes.
					if (contentSize == -1)
					{
						var progressForm = form;
						if (progressForm == null)
							return;

						// mark the progress as indeterminate
						Marshalling.SafeBeginInvoke(progressForm, () =>
						{
							form.SetDeterministicProgress(false);
						});

						return;
					}

					total += bytesRead;
					// Uses the running total, so 32768 bytes read of 131072 gives 25. Reports are
					// throttled to one per 100 ms.
					var pct = (int)(((double)total / contentSize) * 100);
					var now = DateTime.UtcNow;
					if (lastUpdate < now.AddMilliseconds(-100))
					{
						lastUpdate = now;
						worker.ReportProgress(pct);
					}
				}

				// Reports 0 with the attachment filename as user state before the download starts.
				worker.ReportProgress(0, attachment.Filename);

				try
				{
					att = account.EnsureDownloaded(message, attachment, ct,
						(contentSize, bytesRead) => ProgressChanged(contentSize, bytesRead));
				}
				catch (OperationCanceledException)
				{
				}
				catch (Exception ex)
				{
					// Errors other than cancellation are shown from inside the worker with owner_
					// as the parent, and att stays null.
					MessageBox.Show(owner_, string.Format(Resources.UI.Chat.MessageAttachmentDownloadError, ex.Message));
				}

				// Set on every path, including success. A non-null att, not the dialog outcome, is
				// what tells the caller the download worked.
				args.Cancel = true;
			};
			form = new formProgress(Resources.UI.Chat.FileDownloading, handler, true);

			using (form)
			{
				form.StartPosition = FormStartPosition.CenterParent;
				form.ShowDialogWithDelay(owner, 1000);
			}

			return att;
		}

		/// <summary>
		/// Routes by the Received flag: a message without it takes the sent path and raises
		/// IMMessageSent instead of IMMessageReceived.
		/// </summary>
		private IMMessage StoreMessage(IIMAccount account, IIMMessage msg)
		{
			if (!msg.Flags.HasFlag(IMFlags.Received))
				return StoreSentMessage(account, msg);

			return StoreReceivedMessage(account, msg);
		}

		private IMMessage StoreSentMessage(IIMAccount account, IIMMessage msg)
		{
			var message = msg as IMMessage;
			// An IMMessage whose DataObject already has a positive Oid is not stored again.
			// Anything else, including other IIMMessage implementations and nulls from the cast,
			// is added through IMHistory, which returns the stored IMMessage.
			if (message?.DataObject.Oid > 0)
			{
				// already saved
			}
			else
			{
				message = new IMHistory(account).AddIMMessage(msg);
			}

			OnIMMessageSent(new IMMessageEventArgs(account, message));

			return message;
		}

		private IMMessage StoreReceivedMessage(IIMAccount account, IIMMessage msg)
		{
			var message = msg as IMMessage;
			if (message?.DataObject.Oid > 0)
			{
				// already saved
			}
			else
			{
				message = new IMHistory(account).AddIMMessage(msg);
			}

			OnIMMessageReceived(new IMMessageEventArgs(account, message));

			return message;
		}

		/// <summary>
		/// Same connection check as SendMessage. The account method takes state before thread.
		/// </summary>
		public bool SendChatStateChangeNotification(IIMAccount account, ContactIM user, string thread, ChatStateType state)
		{
			if (account != null && account.IsConnected())
			{
				account.SendChatStateChangeNotification(user, state, thread);

				return true;
			}

			return false;
		}

		/// <summary>
		/// Sets the static state before building anything. Initialize then assigns the same object
		/// to instance again. The constructor subscribes to the top-level account collection first,
		/// then attaches every existing IM account; enumerating GetAllIMAccounts also hooks each
		/// binding account's own collection.
		/// </summary>
		private IMManager()
		{
			initialized = true;
			instance = this;

			imFileTransferManager = new IMFileTransferManager();

			automaticStatusChanger = new AutomaticStatusChanger
			{
				UseAutoStatusChanging = Program.Settings.AutoStatusChanging,
				AwayStatusChangeInterval = Program.Settings.AutoAwayInterval,
				NAStatusChangeInterval = Program.Settings.AutoNAInterval
			};

			Program.AccountManager.Accounts.CollectionChanged += Accounts_CollectionChanged;

			foreach (var account in GetAllIMAccounts(Program.AccountManager.Accounts, false))
			{
				if (account != null)
					AttachAccount(account);
			}
		}

		/// <summary>
		/// Does nothing when already initialized. The end-to-end encryption key manager is
		/// initialised only on the call that creates the instance.
		/// </summary>
		public static void Initialize()
		{
			lock (instanceLock)
			{
				if (initialized)
					return;

				instance = new IMManager();
				Program.EndToEndEncryptionKeyManager.Initialize();
			}
		}

		/// <summary>
		/// Under the lock, disposes the status changer, clears initialized and logs the caller's
		/// stack trace. instance is nulled after the lock is released.
		/// </summary>
		public static void Uninitialize()
		{
			lock (instanceLock)
			{
				if (!initialized)
					return;

				instance.automaticStatusChanger.Dispose();

				initialized = false;

				Log.WriteLine("IMManager is uninitializing...");
				Log.WriteLine(Environment.StackTrace);
			}

			instance = null;
		}

		/// <summary>
		/// Serves both the top-level collection and every binding account's sub-collection, so
		/// nested changes reach the same logic. Added accounts are attached and hooked recursively;
		/// removed ones are unhooked recursively and detached.
		/// </summary>
		private void Accounts_CollectionChanged(object sender, NotifyCollectionChangedEventArgs<IAccount> e)
		{
			if (e.NewItems != null)
			{
				foreach (var account in GetAllIMAccounts(e.NewItems, false))
				{
					AttachAccount(account);
				}
			}

			if (e.OldItems != null)
			{
				foreach (var account in GetAllIMAccounts(e.OldItems, true))
				{
					DetachAccount(account);
				}
			}
		}

		/// <summary>
		/// A lazy iterator: binding collections are hooked or unhooked only as the caller
		/// enumerates, so every nested binding is reached only if the results are fully enumerated.
		/// It recurses depth first. An account that is both a binding account and an IM account
		/// yields its sub-accounts before itself.
		/// </summary>
		IEnumerable<IIMAccount> GetAllIMAccounts(IEnumerable<IAccount> accounts, bool removeCallback)
		{
			foreach (IAccount account in accounts)
			{
				if (account is IBindingAccount binding)
				{
					if (removeCallback)
						binding.Accounts.CollectionChanged -= Accounts_CollectionChanged;
					else
						binding.Accounts.CollectionChanged += Accounts_CollectionChanged;

					foreach (var subAccount in GetAllIMAccounts(binding.Accounts, removeCallback))
					{
						yield return subAccount;
					}
				}

				if (account is IIMAccount imAccount)
				{
					yield return imAccount;
				}
			}
		}

		private void AttachAccount(IIMAccount account)
		{
			account.StatusChanged += Account_StatusChanged;
			account.MessageReceived += Account_MessageReceived;
			account.ChatStateChanged += Account_ChatStateChanged;
			account.LastReadChanged += Account_LastReadChanged;
		}

		/// <summary>
		/// Removes exactly the four handlers AttachAccount adds. The extra binding unsubscribe has
		/// no effect if GetAllIMAccounts already removed it, because removing an absent delegate
		/// does nothing.
		/// </summary>
		private void DetachAccount(IIMAccount account)
		{
			account.StatusChanged -= Account_StatusChanged;
			account.MessageReceived -= Account_MessageReceived;
			account.ChatStateChanged -= Account_ChatStateChanged;
			account.LastReadChanged -= Account_LastReadChanged;

			if (account is IBindingAccount binding)
			{
				binding.Accounts.CollectionChanged -= Accounts_CollectionChanged;
			}
		}

		/// <summary>
		/// The UI event is queued asynchronously. The notification is added right away on the
		/// raising thread, using new event args built from the same account, contact and status.
		/// </summary>
		private void Account_StatusChanged(object sender, IMContactAndStatusEventArgs e)
		{
			using (ExecutionContext.SuppressFlow())
			{
				Marshalling.SafeBeginInvoke(Marshalling.InvokeForm, () =>
				{
					OnIMStatusChanged(this, e);
				});
				MailClient.UI.Notifications.Notifier.Instance.AddNotification(new IMContactAndStatusEventArgs(e.Account, e.Contact, e.Status));
			}
		}

		/// <summary>
		/// Storing and raising events happen in work queued to Marshalling.InvokeForm, not on the
		/// thread that raised the account event.
		/// </summary>
		private void Account_MessageReceived(object sender, ItemWithAccountEventArgs<IIMMessage> e)
		{
			using (ExecutionContext.SuppressFlow())
			{
				Marshalling.SafeBeginInvoke(Marshalling.InvokeForm, () => { ProcessIncomingIMMessage((IIMAccount)e.Account, e.Items); });
			}
		}

		private void Account_ChatStateChanged(object sender, IMChatStateChangedEventArgs e)
		{
			using (ExecutionContext.SuppressFlow())
			{
				Marshalling.SafeBeginInvoke(Marshalling.InvokeForm, () => { ProcessChatStateChange(e); });
			}
		}

		private void Account_LastReadChanged(object sender, ContactIM e)
		{
			LastReadChanged?.Invoke(sender, e);
		}

		public static ExtendedOnlineStatus GetItemStatus(IIMAccount account, ContactIM contactIM)
		{
			return account.GetUinOnlineStatus(contactIM);
		}

		/// <summary>
		/// Displays profile for given account and uin.
		/// If uin is null, current account profile is displayed.
		/// </summary>
		/// <param name="account">Account uin of which will be displayed.</param>
		/// <param name="uin">Uin to be displayed.</param>
		public static void ShowProfile(IIMAccount account, string uin = null)
		{
			// Waits for GetProfile as a long operation with a loading message. A null profile
			// shows an error and opens no form.
			var contact = Program.LongOperationService.AwaitTaskAsLongOperation(
				Resources.UI.Forms.FormIMProfileLoadingProfile,
				ct => account.GetProfile(uin, ct));

			if (contact == null)
			{
				MessageBox.Show(
					UIUtils.FindMainForm(),
					Resources.UI.Forms.RetrievingUserProfileFailed,
					Resources.UI.Forms.ErrorTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				return;
			}

			new FormIMProfile(account, contact, uin) { StartPosition = FormStartPosition.CenterScreen }.Show();
		}

		/// <summary>
		/// Clears both the local IMHistory store and each account's own history for every local IM
		/// account. IMHistoryDeleted is then raised once, with no uin, unlike the per-contact
		/// overload.
		/// </summary>
		public void DeleteMessageHistory()
		{
			foreach (var account in Program.AccountManager.LocalIMAccounts)
			{
				new IMHistory(account).DeleteHistory();
				account.DeleteHistory(null, null);
			}

			OnIMHistoryDeleted(new IMHistoryDeletedEventArgs());
		}

		/// <summary>
		/// Deletes that contact's history in every local IM account, not only the one the contact
		/// belongs to.
		/// </summary>
		public void DeleteMessageHistory(IMType type, string uin)
		{
			foreach (var account in Program.AccountManager.LocalIMAccounts)
			{
				new IMHistory(account).DeleteHistory(type, uin);
				account.DeleteHistory(type, uin);
			}

			OnIMHistoryDeleted(new IMHistoryDeletedEventArgs(uin));
		}
	}
}
