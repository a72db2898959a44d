using System.Drawing;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Mail;
using MailClient.Protocols.AI;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Application.Snippet;
using MailClient.Storage.Application.Template;
using MailClient.Storage.Query;
using MailClient.UI.Commands;
using MailClient.UI.Forms;

namespace MailClient.UI.Mail;

/// <summary>
/// Operations on mails started from the user interface: replying and forwarding, opening,
/// saving, moving to the junk folder, the inbox or the archive.
/// </summary>
public static class CommonOperations
{
	/// <summary>
	/// The ways of answering or passing on a mail.
	/// </summary>
	public enum MailActionType
	{
		Reply,
		ReplyAll,
		ReplyWithAI,
		ReplyAllWithAI,
		ReplyWithQuickText,
		ReplyAllWithQuickText,
		Forward,
		ForwardWithCustomSetting,
		ForwardAsAttachment,
		ForwardAsOriginal,
		Resend,
	}

	/// <summary>
	/// Opens the windows that reply to, forward or resend the mails (all mails in one window
	/// when they are forwarded as attachments). The additional parameters are those of the
	/// action: the kind of AI reply and its text, or the quick text to reply with.
	/// </summary>
	public static async Task<List<formSendMail>> PerformMailActionAsync(IEnumerable<IMail> mails, MailActionType action, IWin32Window? owner, Template? template = null, Snippet? signature = null, bool restore = true, params object[] additionalParameters)
	{
		List<IMail> list = mails.Where(m => m != null).Distinct().ToList();
		var forms = new List<formSendMail>();
		if (list.Count == 0)
			return forms;

		if (action == MailActionType.ForwardAsAttachment)
		{
			forms.Add(formSendMail.CreateForwardAsAttachment(list, template, signature));
		}
		else
		{
			foreach (IMail mail in list)
			{
				bool toAll = action is MailActionType.ReplyAll or MailActionType.ReplyAllWithAI or MailActionType.ReplyAllWithQuickText;
				formSendMail? form = action switch
				{
					MailActionType.Reply or MailActionType.ReplyAll => await formSendMail.CreateReplyAsync(mail, toAll, owner!, template!, signature!),
					MailActionType.ReplyWithAI or MailActionType.ReplyAllWithAI => await formSendMail.CreateReplyAsync(mail, toAll, owner!, template!, signature!,
						additionalParameters.OfType<ReplyWithAI>().Select(r => (ReplyWithAI?)r).FirstOrDefault() ?? ReplyWithAI.Reply,
						additionalParameters.OfType<string>().FirstOrDefault()!),
					MailActionType.ReplyWithQuickText or MailActionType.ReplyAllWithQuickText => await formSendMail.CreateReplyAsync(mail, toAll, owner!, template!,
						additionalParameters.OfType<Snippet>().FirstOrDefault() ?? signature!),
					MailActionType.Forward or MailActionType.ForwardWithCustomSetting => await formSendMail.CreateForwardAsync(mail, owner!, template!, signature!),
					MailActionType.ForwardAsOriginal => await formSendMail.CreateForwardAsOriginalAsync(mail),
					MailActionType.Resend when mail is MailItem item => await formSendMail.ResendAsync(item, owner!),
					_ => null,
				};
				if (form != null)
					forms.Add(form);
			}
		}

		foreach (formSendMail form in forms)
		{
			form.Show();
			if (restore && form.WindowState == FormWindowState.Minimized)
				form.WindowState = FormWindowState.Normal;
		}
		return forms;
	}

	/// <summary>
	/// Opens the mails, each in its window (drafts in the compose window).
	/// </summary>
	public static void OpenMultiple(IEnumerable<MailItem> mails, IWin32Window? owner, IViewProvider? viewProvider, ViewModifiers? viewModifiers)
	{
		foreach (MailItem mail in mails.ToList())
		{
			if (mail.IsDraft)
				_ = formSendMail.CreateDraftAsync(mail, owner!).ContinueWith(t => t.Result?.Show(), TaskScheduler.FromCurrentSynchronizationContext());
			else
				formMail.ShowMailForm(mail, viewProvider, viewModifiers ?? ViewModifiers.Default, null);
		}
	}

	/// <summary>
	/// Opens the conversations, each in its window (its mails in the order of the fields).
	/// </summary>
	public static void OpenMultiple(IEnumerable<ConversationItem> conversations, IWin32Window? owner, IViewProvider? viewProvider, ViewModifiers? viewModifiers, SortField[]? sortFields)
	{
		foreach (ConversationItem conversation in conversations.ToList())
			formMail.ShowMailForm(conversation, viewProvider, viewModifiers ?? ViewModifiers.Default, sortFields);
	}

	/// <summary>
	/// Lets the user save the mail as an .eml file.
	/// </summary>
	public static void SaveAs(IWin32Window? owner, IMail mail, bool allowSaveAsDraft = true)
	{
		using var dialog = new SaveFileDialog { Filter = "E-mail (*.eml)|*.eml", FileName = FileNameOf(mail.Envelope.Subject) + ".eml" };
		if (dialog.ShowDialog(owner) == DialogResult.OK)
			WriteMail(mail, dialog.FileName);
	}

	/// <summary>
	/// Lets the user pick a folder and saves the mails there as .eml files.
	/// </summary>
	public static void SaveAs(IWin32Window? owner, IEnumerable<MailItem> mails)
	{
		List<MailItem> list = mails.ToList();
		if (list.Count == 0)
			return;
		if (list.Count == 1)
		{
			SaveAs(owner, list[0]);
			return;
		}
		using var dialog = new FolderBrowserDialog();
		if (dialog.ShowDialog(owner) != DialogResult.OK)
			return;
		foreach (MailItem mail in list)
			WriteMail(mail, UniquePath(dialog.SelectedPath, FileNameOf(mail.Subject) + ".eml"));
	}

	/// <summary>
	/// Lets the user pick a folder and saves the attachments of the mails there.
	/// </summary>
	public static void SaveAttachments(IWin32Window? owner, IEnumerable<MailItem> mails)
	{
		SaveAttachments(owner, mails.Where(m => m.HasAttachments).SelectMany(m => m.Attachments));
	}

	/// <summary>
	/// Lets the user pick a folder and saves the attachments there.
	/// </summary>
	public static void SaveAttachments(IWin32Window? owner, IEnumerable<Attachment> attachments)
	{
		List<Attachment> list = attachments.ToList();
		if (list.Count == 0)
			return;
		using var dialog = new FolderBrowserDialog();
		if (dialog.ShowDialog(owner) != DialogResult.OK)
			return;
		foreach (Attachment attachment in list)
			attachment.Save(UniquePath(dialog.SelectedPath, FileNameOf(attachment.FileName ?? "attachment")));
	}

	/// <summary>
	/// Saves the attachment to the file; without a file name the user picks one. prepareAttachment
	/// runs on the attachment first.
	/// </summary>
	public static void SaveAttachment(IWin32Window? owner, Attachment attachment, string? fileName, Action<Attachment>? prepareAttachment = null)
	{
		prepareAttachment?.Invoke(attachment);
		if (fileName == null)
		{
			using var dialog = new SaveFileDialog { FileName = FileNameOf(attachment.FileName ?? attachment.DisplayName ?? "attachment") };
			if (dialog.ShowDialog(owner) != DialogResult.OK)
				return;
			fileName = dialog.FileName;
		}
		attachment.Save(fileName);
	}

	/// <summary>
	/// Opens the attachment: a mail attachment in a mail window, any other in the application the
	/// system gives its type. Programs and scripts are opened only when the user confirms (the
	/// sender address is named in the question). prepareAttachment runs on the attachment first.
	/// </summary>
	public static void OpenAttachment(IWin32Window? owner, Attachment attachment, string? senderAddress, Action<Attachment>? prepareAttachment = null)
	{
		prepareAttachment?.Invoke(attachment);
		if (GetAttachmentType(attachment) == UIUtils.FileItemType.Email)
		{
			using Stream stream = attachment.ContentStream;
			using var buffer = new MemoryStream();
			stream.CopyTo(buffer);
			formMail.ShowMailForm(new MailParser(buffer.ToArray()));
			return;
		}
		string extension = Path.GetExtension(attachment.FileName ?? string.Empty);
		if (ExecutableExtensions.Contains(extension)
			&& MessageBox.Show(owner, string.Format("\"{0}\" from {1} is a program or a script and may harm your computer. Do you want to open it?", attachment.DisplayName ?? attachment.FileName, senderAddress ?? "an unknown sender"),
				Resources.UI.Controls_base.OpenAttachment, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
			return;
		string path = TemporaryFilesManager.GetTemporaryFileName(attachment.FileName ?? attachment.DisplayName ?? "attachment");
		attachment.Save(path);
		UIUtils.OpenFileInDefaultApp(path);
	}

	/// <summary>
	/// Opens the attachments one after another.
	/// </summary>
	public static void OpenAttachments(IWin32Window? owner, IEnumerable<Attachment> attachments, string? senderAddress)
	{
		foreach (Attachment attachment in attachments.ToList())
			OpenAttachment(owner, attachment, senderAddress);
	}

	/// <summary>
	/// Opens the attachment when its type has an application to open it, else lets the user save it.
	/// </summary>
	public static void OpenOrSaveAttachment(IWin32Window? owner, Attachment attachment, string? senderAddress = null, Action<Attachment>? prepareAttachment = null)
	{
		if (GetAttachmentType(attachment) != UIUtils.FileItemType.Unknown || Path.HasExtension(attachment.FileName ?? string.Empty))
			OpenAttachment(owner, attachment, senderAddress, prepareAttachment);
		else
			SaveAttachment(owner, attachment, null, prepareAttachment);
	}

	/// <summary>
	/// Shows the attachments in the Quick Look panel; false when it could not be opened.
	/// </summary>
	public static bool PreviewAttachments(IWin32Window? owner, List<Attachment> attachments)
	{
		var files = new List<string>();
		foreach (Attachment attachment in attachments)
		{
			string path = TemporaryFilesManager.GetTemporaryFileName(attachment.FileName ?? attachment.DisplayName ?? "attachment");
			attachment.Save(path);
			files.Add(path);
		}
		return MailClient.Common.UI.Preview.PreviewPanel.Show(files);
	}

	/// <summary>
	/// What kind of item the attachment holds, by its MIME type and its file name.
	/// </summary>
	public static UIUtils.FileItemType GetAttachmentType(Attachment attachment)
	{
		string mimeType = attachment.MimeType.ToLowerInvariant();
		string extension = Path.GetExtension(attachment.FileName ?? string.Empty).ToLowerInvariant();
		if (mimeType == "message/rfc822" || extension == ".eml")
			return UIUtils.FileItemType.Email;
		if (mimeType == "application/vnd.ms-outlook" || extension == ".msg")
			return UIUtils.FileItemType.OutlookMessage;
		if (mimeType == "text/calendar" || extension is ".ics" or ".vcs")
			return UIUtils.FileItemType.Ics;
		if (mimeType is "text/vcard" or "text/x-vcard" or "text/directory" || extension == ".vcf")
			return UIUtils.FileItemType.VCard;
		return UIUtils.FileItemType.Unknown;
	}

	/// <summary>
	/// The icon the system shows for files of the attachment's type.
	/// </summary>
	public static Image GetAttachmentIcon(Attachment attachment, IconReader.IconSize size)
	{
		return IconReader.GetFileIcon(attachment.FileName ?? attachment.DisplayName ?? "attachment", size, false);
	}

	private static readonly HashSet<string> ExecutableExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
	{
		".app", ".command", ".sh", ".pkg", ".dmg", ".jar", ".exe", ".bat", ".cmd", ".com", ".scr", ".js", ".vbs", ".ps1", ".msi",
	};

	/// <summary>
	/// Opens the mail in its window.
	/// </summary>
	public static void Open(IWin32Window? owner, MailItem mail) => Open(owner, null, ViewModifiers.Default, null, mail);

	/// <summary>
	/// Opens the mail in its window, which can step through the view it was opened from.
	/// </summary>
	public static void Open(IWin32Window? owner, IViewProvider? viewProvider, ViewModifiers viewModifiers, SortField[]? sortFields, MailItem mail)
	{
		formMail.ShowMailForm(mail, viewProvider, viewModifiers, sortFields);
	}

	/// <summary>
	/// Asked when items are deleted from a folder whose account has no trash folder: whether they
	/// may be deleted permanently.
	/// </summary>
	public static bool TrashFolderNotFoundDialog(Folder folder)
	{
		return MessageBox.Show(string.Format("The account of the folder \"{0}\" has no trash folder. Do you want to delete the items permanently?", folder.Name),
			Resources.UI.Controls_base.Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
	}

	/// <summary>
	/// Opens the rule manager of the account so that a rule for mails from the address is made.
	/// </summary>
	public static void ComposeRuleFromEmails(IWin32Window? owner, MailClient.Accounts.Rules.IServerRulesAccount account, MailAddress address)
	{
		formRuleManager.ShowRules(account, false);
	}

	/// <summary>
	/// Whether the user allowed remote content in mails from the address.
	/// </summary>
	public static bool IsUnsafeContentWhitelistedAddress(string? address)
	{
		return !string.IsNullOrEmpty(address) && Program.AccountManager.UnsafeContentWhitelistFolder.ContactItems
			.Any(c => c.Emails.Any(e => string.Equals(e.Email.Address, address, StringComparison.OrdinalIgnoreCase)));
	}

	/// <summary>
	/// Whether the address belongs to a contact in an address book.
	/// </summary>
	public static bool IsUnsafeContentWhitelistedContact(string? address)
	{
		Folder whitelist = Program.AccountManager.UnsafeContentWhitelistFolder;
		return Program.AccountManager.FindContactByEmail(address).Any(c => c.Folder != whitelist);
	}

	/// <summary>
	/// Moves the mails to the junk folder of their accounts (blocking their senders as asked);
	/// the move can be undone.
	/// </summary>
	public static void MoveToSpam(IEnumerable<MailItem> mails, MoveToSpamCommand.MoveToSpamType type)
	{
		new MoveToSpamCommand(mails, type).SetUndoIfPossibleAndExecute();
	}

	/// <summary>
	/// Moves the mails to the junk folder of their accounts.
	/// </summary>
	public static void MoveMessagesToSpam(IWin32Window? owner, IEnumerable<MailItem> mails)
	{
		MoveToSpam(mails, MoveToSpamCommand.MoveToSpamType.MoveToJunk);
	}

	/// <summary>
	/// Moves the mails out of the junk folder to the inbox of their accounts (unblocking their
	/// senders as asked); the move can be undone.
	/// </summary>
	public static void MoveToInbox(IEnumerable<MailItem> mails, MoveOutFromSpamCommand.MoveToInboxType type)
	{
		new MoveOutFromSpamCommand(mails, type).SetUndoIfPossibleAndExecute();
	}

	/// <summary>
	/// Moves the mails to the archive folder of their accounts (of the local archive when an
	/// account has none); the move can be undone.
	/// </summary>
	public static void MoveToArchive(IEnumerable<MailItem> mails)
	{
		foreach (IGrouping<Folder?, MailItem> group in mails.Where(m => m.Folder != null && m.Folder.IsArchivableFolder())
			.GroupBy(m => (m.Folder!.Account as BindingAccountBase)?.GetSpecialFolder(SpecialFolderType.Archive) ?? Program.AccountManager.ArchiveAccount.GetSpecialFolder(SpecialFolderType.Archive)))
		{
			if (group.Key != null)
				new MoveToFolderCommand<MailItem>(group, group.Key, null).SetUndoIfPossibleAndExecute();
		}
	}

	/// <summary>
	/// The icon of the state of the mail (unread, replied, forwarded, draft or read), tinted.
	/// </summary>
	public static Image GetMailIcon(object behaviour, MailItem mail, Size size, Color tint)
	{
		MailClient.Common.UI.ImageList.ImageList icon =
			mail.IsUnread ? MultiResImageResources.Unread
			: mail.IsDraft ? MultiResImageResources.Edit
			: mail.Flags.HasFlag(MailClient.Storage.Mail.MailFlags.ReplySent) ? MultiResImageResources.ReplyConv
			: mail.Flags.HasFlag(MailClient.Storage.Mail.MailFlags.ForwardSent) ? MultiResImageResources.Forward
			: MultiResImageResources.Read;
		return icon.GetSuitableImageForSizeRecolored(null, size, Color.Black, tint);
	}

	private static void WriteMail(IMail mail, string fileName)
	{
		using Stream source = new MailView(mail).Stream;
		using FileStream target = File.Create(fileName);
		source.CopyTo(target);
	}

	private static string FileNameOf(string? name)
	{
		string text = new string((name ?? string.Empty).Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c).ToArray()).Trim();
		return text.Length == 0 ? "mail" : text.Length > 100 ? text.Substring(0, 100) : text;
	}

	private static string UniquePath(string folder, string fileName)
	{
		string path = Path.Combine(folder, fileName);
		for (int n = 2; File.Exists(path); n++)
			path = Path.Combine(folder, Path.GetFileNameWithoutExtension(fileName) + " (" + n + ")" + Path.GetExtension(fileName));
		return path;
	}
}
