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
	public static async Task<List<formSendMail>> PerformMailActionAsync(IEnumerable<MailItem> mails, MailActionType action, IWin32Window? owner, Template? template = null, Snippet? signature = null, bool restore = true, params object[] additionalParameters)
	{
		List<MailItem> list = mails.Where(m => m != null).Distinct().ToList();
		var forms = new List<formSendMail>();
		if (list.Count == 0)
			return forms;

		if (action == MailActionType.ForwardAsAttachment)
		{
			forms.Add(formSendMail.CreateForwardAsAttachment(list.Cast<IMail>().ToList(), template, signature));
		}
		else
		{
			foreach (MailItem mail in list)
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
					MailActionType.Resend => await formSendMail.ResendAsync(mail, owner!),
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
		List<MailClient.Mail.Attachment> attachments = mails.Where(m => m.HasAttachments).SelectMany(m => m.Attachments).ToList();
		if (attachments.Count == 0)
			return;
		using var dialog = new FolderBrowserDialog();
		if (dialog.ShowDialog(owner) != DialogResult.OK)
			return;
		foreach (MailClient.Mail.Attachment attachment in attachments)
			attachment.Save(UniquePath(dialog.SelectedPath, FileNameOf(attachment.FileName ?? "attachment")));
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
