using System.Collections.Immutable;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.UI.Commands;
using MailClient.Mail;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Application.Snippet;
using MailClient.Storage.Application.Template;
using MailClient.Storage.Mail;
using MailClient.UI.Controls.ControlMessageDetail;
using MailClient.UI.DataObjects;
using MailClient.UI.Forms;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.UI.Mail;

/// <summary>
/// What the windows do with messages: reply and forward, open, save, move to the junk folder or
/// back, attachments (open, save, preview), icons, and the checks of remote content.
/// </summary>
public partial class CommonOperations : BaseCommonOperations
{
	/// <summary>How a message is answered or passed on.</summary>
	public enum MailActionType
	{
		Reply,
		ReplyAll,
		Forward,
		/// <summary>Forwarded the way the user's setting says (quoted or attached).</summary>
		ForwardWithCustomSetting,
		ForwardAsAttachment,
		/// <summary>Forwarded unchanged (as it was received).</summary>
		ForwardAsOriginal,
		/// <summary>Sent again as a new message.</summary>
		Resend,
		/// <summary>A reply with a quick text (the quick text is the first additional parameter).</summary>
		ReplyWithQuickText,
		ReplyAllWithQuickText,
		/// <summary>A reply written by the AI (the variant and the contact are the additional parameters).</summary>
		ReplyWithAI,
		ReplyAllWithAI,
	}

	private CommonOperations()
	{
	}

	#region Reply and forward

	/// <summary>
	/// Answers or passes on messages: opens the compose window(s) for the action. Forwarding
	/// several messages as attachments makes one message; the other actions make one per
	/// message. Returns the windows opened, or null when none was.
	/// </summary>
	/// <param name="mails">The messages.</param>
	/// <param name="action">What to do.</param>
	/// <param name="owner">The window the new ones belong to.</param>
	/// <param name="template">The template to start from, or null for the account's.</param>
	/// <param name="signature">The signature, or null for the account's.</param>
	/// <param name="show">The windows are shown (otherwise only made).</param>
	/// <param name="additionalParameters">A quick text for the quick text replies; the AI variant
	/// and the contact for the AI replies.</param>
	public static async Task<List<formSendMail>> PerformMailActionAsync(IEnumerable<IMail> mails, MailActionType action, IWin32Window owner = null,
		Template template = null, Snippet signature = null, bool show = true, params object[] additionalParameters)
	{
		var list = (mails ?? Enumerable.Empty<IMail>()).Where(m => m != null).ToList();
		if (list.Count == 0)
			return null;
		additionalParameters ??= Array.Empty<object>();

		if (action == MailActionType.ForwardWithCustomSetting)
		{
			action = Program.Settings.OriginalMessageOnForwardStyleOptions is OriginalMessageOnForwardStyle.Attach or OriginalMessageOnForwardStyle.AttachAndDelete
				? MailActionType.ForwardAsAttachment
				: MailActionType.Forward;
		}

		var opened = new List<formSendMail>();
		if (action == MailActionType.ForwardAsAttachment)
		{
			var forward = formSendMail.CreateForwardAsAttachment(list, template, signature);
			if (forward == null)
				return null;
			ShowForm(forward, show);
			opened.Add(forward);
			return opened;
		}

		foreach (var mail in list)
		{
			formSendMail form = null;
			switch (action)
			{
				case MailActionType.Reply:
				case MailActionType.ReplyAll:
					form = await formSendMail.CreateReplyAsync(mail, action == MailActionType.ReplyAll, owner, template, signature).ConfigureAwait(true);
					break;
				case MailActionType.ReplyWithQuickText:
				case MailActionType.ReplyAllWithQuickText:
					form = await formSendMail.CreateReplyAsync(mail, action == MailActionType.ReplyAllWithQuickText, owner, template, signature).ConfigureAwait(true);
					if (form != null && additionalParameters.OfType<Snippet>().FirstOrDefault() is { } quickText)
					{
						var target = form;
						Marshalling.SafeBeginInvoke(target, () => target.AddQuickText(quickText));
					}
					break;
				case MailActionType.ReplyWithAI:
				case MailActionType.ReplyAllWithAI:
				{
					var variant = additionalParameters.OfType<MailClient.Protocols.AI.ReplyWithAI>().Cast<MailClient.Protocols.AI.ReplyWithAI?>().FirstOrDefault();
					string data = additionalParameters.OfType<string>().FirstOrDefault();
					form = await formSendMail.CreateReplyAsync(mail, action == MailActionType.ReplyAllWithAI, owner, template, signature, variant, data).ConfigureAwait(true);
					break;
				}
				case MailActionType.Forward:
					form = await formSendMail.CreateForwardAsync(mail, owner, template, signature).ConfigureAwait(true);
					break;
				case MailActionType.ForwardAsOriginal:
					form = await formSendMail.CreateForwardAsOriginalAsync(mail).ConfigureAwait(true);
					break;
				case MailActionType.Resend:
					if (mail is MailItem stored)
						form = await formSendMail.ResendAsync(stored, owner).ConfigureAwait(true);
					break;
			}
			if (form != null)
			{
				ShowForm(form, show);
				opened.Add(form);
			}
		}
		return opened.Count > 0 ? opened : null;
	}

	private static void ShowForm(formSendMail form, bool show)
	{
		if (form != null && show && !form.IsDisposed)
			form.Show();
	}

	#endregion

	#region Open, save, copy

	/// <summary>Opens a message in its own window (a draft in the compose window).</summary>
	public static void Open(IWin32Window owner, IMail mail) => Open(owner, null, MailClient.Storage.ViewModifiers.Default, null, mail);

	/// <summary>
	/// Opens a message in its own window, which can page through the view it was opened from
	/// (the provider, with its modifiers and order). A draft opens in the compose window.
	/// </summary>
	public static async void Open(IWin32Window owner, IViewProvider viewProvider, MailClient.Storage.ViewModifiers viewModifiers, MailClient.Storage.Query.SortField[] sortFields, IMail mail)
	{
		if (mail == null)
			return;
		if (mail is MailItem { IsDraft: true } draft && draft.Folder?.SpecialType is SpecialFolderType.Drafts or SpecialFolderType.Draft)
		{
			var form = await formSendMail.CreateDraftAsync(draft, owner).ConfigureAwait(true);
			form?.Show();
			return;
		}
		formMail.ShowMailForm(mail, viewProvider, viewModifiers, sortFields);
	}

	/// <summary>Saves a message as a file (.eml); a draft keeps its draft mark when <paramref name="allowSaveAsDraft"/>.</summary>
	public static void SaveAs(IWin32Window owner, IMail mail, bool allowSaveAsDraft = true)
	{
		if (mail == null)
			return;
		using var dialog = new SaveFileDialog
		{
			Filter = "E-mail message (*.eml)|*.eml|All files (*.*)|*.*",
			DefaultExt = "eml",
			FileName = SafeFileName(mail.Envelope.Subject, "message") + ".eml",
			OverwritePrompt = true,
		};
		if (dialog.ShowDialog(owner) != DialogResult.OK)
			return;
		try
		{
			WriteMessage(mail, dialog.FileName, allowSaveAsDraft && mail is MailItem { IsDraft: true });
		}
		catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
		{
			MessageBox.Show(owner, ex.Message, MailClient.Resources.UI.Forms.ErrorWhenSavingFile, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}

	/// <summary>Saves messages as files (.eml, named after their subjects) into a folder the user chooses.</summary>
	public static void SaveAs(IWin32Window owner, IEnumerable<IMail> mails)
	{
		var list = (mails ?? Enumerable.Empty<IMail>()).ToList();
		if (list.Count == 0)
			return;
		if (list.Count == 1)
		{
			SaveAs(owner, list[0]);
			return;
		}
		string folder = ChooseFolder(owner);
		if (folder == null)
			return;
		try
		{
			foreach (var mail in list)
				WriteMessage(mail, UniquePath(folder, SafeFileName(mail.Envelope.Subject, "message"), ".eml"), false);
		}
		catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
		{
			MessageBox.Show(owner, ex.Message, MailClient.Resources.UI.Forms.ErrorWhenSavingFile, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}

	private static void WriteMessage(IMail mail, string path, bool markAsDraft)
	{
		using var source = new MailView(mail).Stream;
		using var target = File.Create(path);
		if (markAsDraft)
		{
			// Mail programs open a message with this header as a draft to be sent.
			var header = System.Text.Encoding.ASCII.GetBytes("X-Unsent: 1\r\n");
			target.Write(header, 0, header.Length);
		}
		source.CopyTo(target);
	}

	/// <summary>Puts messages on the clipboard, to be pasted into a folder (moved when <paramref name="cut"/>).</summary>
	public static void CopyToClipboard(IEnumerable<MailItem> mails, bool cut)
	{
		var list = (mails ?? Enumerable.Empty<MailItem>()).ToList();
		if (list.Count == 0)
			return;
		Cursor.Current = Cursors.WaitCursor;
		try
		{
			var dataObject = MailDataObject.Create(list, list[0].Folder);
			dataObject.PreferredDropEffect = cut ? DragDropEffects.Move : DragDropEffects.Copy;
			try
			{
				Clipboard.SetDataObject(dataObject);
			}
			catch (ExternalException)
			{
				// The clipboard is locked by another program; the copy is dropped.
			}
		}
		finally
		{
			Cursor.Current = Cursors.Default;
		}
	}

	/// <summary>Saves a signature as an HTML file.</summary>
	public static void SaveSignatureAs(IWin32Window owner, Snippet signature)
	{
		if (signature == null)
			return;
		using var dialog = new SaveFileDialog
		{
			Filter = MailClient.Resources.UI.Forms.HTMLFile + " (*.html)|*.html|All files (*.*)|*.*",
			DefaultExt = "html",
			FileName = SafeFileName(signature.Name, "signature") + ".html",
			OverwritePrompt = true,
		};
		if (dialog.ShowDialog(owner) != DialogResult.OK)
			return;
		try
		{
			File.WriteAllText(dialog.FileName, SignatureHtml(signature), new System.Text.UTF8Encoding(false));
		}
		catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
		{
			MessageBox.Show(owner, ex.Message, MailClient.Resources.UI.Forms.ErrorWhenSavingFile, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}

	/// <summary>Saves signatures as HTML files (named after them) into a folder the user chooses.</summary>
	public static void SaveSignaturesAs(IWin32Window owner, IEnumerable<Snippet> signatures)
	{
		var list = (signatures ?? Enumerable.Empty<Snippet>()).ToList();
		if (list.Count == 0)
			return;
		string folder = ChooseFolder(owner);
		if (folder == null)
			return;
		try
		{
			foreach (var signature in list)
				File.WriteAllText(UniquePath(folder, SafeFileName(signature.Name, "signature"), ".html"), SignatureHtml(signature), new System.Text.UTF8Encoding(false));
		}
		catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
		{
			MessageBox.Show(owner, ex.Message, MailClient.Resources.UI.Forms.ErrorWhenSavingFile, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}

	/// <summary>The signature as a page: its styles in the head, its body in the body (as Snippet.FromStream reads it back).</summary>
	private static string SignatureHtml(Snippet signature)
		=> "<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + MailClient.HtmlConversion.HtmlConversion.HtmlEscape(signature.Name)
			+ "</title><style>" + signature.Styles + "</style></head><body>" + signature.Body + "</body></html>";

	private static string ChooseFolder(IWin32Window owner)
	{
		using var dialog = new FolderBrowserDialog { ShowNewFolderButton = true };
		return dialog.ShowDialog(owner) == DialogResult.OK ? dialog.SelectedPath : null;
	}

	/// <summary>A file name made of the text (characters not allowed in file names replaced), or the fallback.</summary>
	internal static string SafeFileName(string text, string fallback)
	{
		string name = (text ?? string.Empty).Trim();
		foreach (char c in Path.GetInvalidFileNameChars())
			name = name.Replace(c, '_');
		if (name.Length > 100)
			name = name.Substring(0, 100);
		return name.Length == 0 ? fallback : name;
	}

	/// <summary>A path in the folder for the name that no file has yet ("name (2).ext", ...).</summary>
	internal static string UniquePath(string folder, string name, string extension)
	{
		string path = Path.Combine(folder, name + extension);
		for (int i = 2; File.Exists(path); i++)
			path = Path.Combine(folder, $"{name} ({i}){extension}");
		return path;
	}

	#endregion

	#region Junk, inbox, archive, trash

	/// <summary>
	/// Asked when a message is deleted in a folder whose account has no trash folder: true
	/// deletes it for good.
	/// </summary>
	public static bool TrashFolderNotFoundDialog(Folder folder)
	{
		bool result = false;
		Marshalling.SafeInvoke(Marshalling.InvokeForm, () =>
		{
			result = MessageBox.Show(UIUtils.FindTopLevelForm(),
				$"The account of the folder \"{folder?.DisplayName}\" has no trash folder. Delete the messages permanently?",
				MailClient.Resources.UI.Forms.ErrorTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
		});
		return result;
	}

	/// <summary>
	/// Moves messages to the junk folder of their account; with a block-list choice, their senders
	/// (or their senders' domains) are put on the block list too.
	/// </summary>
	public static void MoveToSpam(IEnumerable<MailItem> mails, MoveToSpamCommand.MoveToSpamType type)
	{
		var list = (mails ?? Enumerable.Empty<MailItem>()).Where(m => m.Folder != null).ToList();
		if (list.Count == 0)
			return;

		if (type != MoveToSpamCommand.MoveToSpamType.Move)
		{
			var entries = list.Select(m => m.Envelope.From?.Address).Where(a => !string.IsNullOrEmpty(a))
				.Select(a => type == MoveToSpamCommand.MoveToSpamType.MoveAndBlacklistDomain ? "@" + a.Substring(a.LastIndexOf('@') + 1) : a)
				.Distinct(StringComparer.OrdinalIgnoreCase);
			BlockList.Add(entries);
		}

		MoveToSpecialFolder(list, SpecialFolderType.Junk, SpecialFolderType.Spam);
	}

	/// <summary>Moves messages to the junk folder, asking whether to block their senders too; false when nothing was moved.</summary>
	public static bool MoveMessagesToSpam(IWin32Window owner, IEnumerable<MailItem> mails)
	{
		var list = (mails ?? Enumerable.Empty<MailItem>()).ToList();
		if (list.Count == 0)
			return false;
		var answer = MessageBox.Show(owner, "Also block the senders of these messages?", "Move to junk",
			MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
		if (answer == DialogResult.Cancel)
			return false;
		MoveToSpam(list, answer == DialogResult.Yes ? MoveToSpamCommand.MoveToSpamType.MoveAndBlacklistEmail : MoveToSpamCommand.MoveToSpamType.Move);
		return true;
	}

	/// <summary>
	/// Moves messages out of the junk folder to the inbox of their account; with a choice, their
	/// senders (or domains) are taken off the block list.
	/// </summary>
	public static void MoveToInbox(IEnumerable<MailItem> mails, MoveOutFromSpamCommand.MoveToInboxType type)
	{
		var list = (mails ?? Enumerable.Empty<MailItem>()).Where(m => m.Folder != null).ToList();
		if (list.Count == 0)
			return;

		if (type != MoveOutFromSpamCommand.MoveToInboxType.Move)
		{
			var entries = list.Select(m => m.Envelope.From?.Address).Where(a => !string.IsNullOrEmpty(a))
				.Select(a => type == MoveOutFromSpamCommand.MoveToInboxType.MoveAndRemoveBlacklistedDomain ? "@" + a.Substring(a.LastIndexOf('@') + 1) : a)
				.Distinct(StringComparer.OrdinalIgnoreCase);
			BlockList.Remove(entries);
		}

		MoveToSpecialFolder(list, SpecialFolderType.Inbox);
	}

	/// <summary>Moves messages to the inbox, asking whether to take their senders off the block list; false when nothing was moved.</summary>
	public static bool MoveMessagesToInbox(IWin32Window owner, IEnumerable<MailItem> mails)
	{
		var list = (mails ?? Enumerable.Empty<MailItem>()).ToList();
		if (list.Count == 0)
			return false;
		var answer = MessageBox.Show(owner, "Also unblock the senders of these messages?", "Not junk",
			MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
		if (answer == DialogResult.Cancel)
			return false;
		MoveToInbox(list, answer == DialogResult.Yes ? MoveOutFromSpamCommand.MoveToInboxType.MoveAndRemoveBlacklistedEmail : MoveOutFromSpamCommand.MoveToInboxType.Move);
		return true;
	}

	/// <summary>Moves messages to the archive folder of their account (the archive account when it has none).</summary>
	public static void MoveToArchive(IEnumerable<MailItem> mails)
	{
		var list = (mails ?? Enumerable.Empty<MailItem>()).Where(m => m.Folder != null && m.Folder.IsArchivableFolder()).ToList();
		if (list.Count == 0)
			return;
		foreach (var group in list.GroupBy(m => m.Folder.Account))
		{
			Folder archive = (group.Key as MailClient.Accounts.IAccountWithFolder)?.GetSpecialFolder(SpecialFolderType.Archive)
				?? Program.AccountManager.ArchiveAccount.FolderCache.GetOrCreateFolder(group.First().Folder.Name, FolderType.Mail);
			MailClient.UI.Commands.BaseMoveToFolderCommandFactory.Create(group.ToList(), archive, null, Program.AccountManager, Program.Settings, Program.LongOperationService)
				.SetUndoIfPossibleAndExecute();
		}
	}

	/// <summary>Moves messages to the first of the special folders their account has, as a command that can be undone.</summary>
	private static void MoveToSpecialFolder(IReadOnlyList<MailItem> mails, params SpecialFolderType[] types)
	{
		foreach (var group in mails.GroupBy(m => m.Folder.Account))
		{
			var account = group.Key as MailClient.Accounts.IAccountWithFolder;
			Folder target = account == null ? null : types.Select(t => account.GetSpecialFolder(t)).FirstOrDefault(f => f != null);
			if (target == null)
				continue;
			MailClient.UI.Commands.BaseMoveToFolderCommandFactory.Create(group.Where(m => !ReferenceEquals(m.Folder, target)).ToList(), target, null,
				Program.AccountManager, Program.Settings, Program.LongOperationService).SetUndoIfPossibleAndExecute();
		}
	}

	#endregion

	#region Remote content

	/// <summary>True when the sender's address is on the list of senders whose remote content is shown.</summary>
	public static bool IsUnsafeContentWhitelistedAddress(string address)
	{
		if (string.IsNullOrEmpty(address))
			return false;
		return Program.AccountManager.UnsafeContentWhitelistFolder.ContactItems
			.Any(c => c.Emails.Any(e => string.Equals(e.Email?.Address, address, StringComparison.OrdinalIgnoreCase)));
	}

	/// <summary>True when the sender is one of the user's contacts.</summary>
	public static bool IsUnsafeContentWhitelistedContact(string address)
		=> !string.IsNullOrEmpty(address) && Program.AccountManager.FindContactByEmail(address).Any();

	/// <summary>
	/// Whether the remote content of the message being answered is asked about (showDialog) and
	/// whether it is shown without asking (displayContent), by the privacy settings.
	/// </summary>
	public static (bool showDialog, bool displayContent) ComposeShowUnsafeContent(IMail originalMail)
	{
		var settings = Program.Settings;
		string from = originalMail?.Envelope.From?.Address;
		bool whitelisted = (settings.PrivacyExternalContentBlockExceptionsOptions.HasFlag(PrivacyExternalContentBlockExceptionsOptions.AllowFromWhiteListed) && IsUnsafeContentWhitelistedAddress(from))
			|| (settings.PrivacyExternalContentBlockExceptionsOptions.HasFlag(PrivacyExternalContentBlockExceptionsOptions.AllowFromContact) && IsUnsafeContentWhitelistedContact(from))
			|| (originalMail is MailItem stored && stored.Flags.HasFlag(MailFlags.DisplayUnsafeContent));
		return settings.PrivacyExternalContentOption switch
		{
			PrivacyExternalContentOption.Enabled => (false, true),
			PrivacyExternalContentOption.BlockAll => (false, false),
			PrivacyExternalContentOption.BlockAsk => (!whitelisted, whitelisted),
			_ => (false, whitelisted),
		};
	}

	/// <summary>
	/// Handles a navigation in a view that shows mail content: links the user clicks open outside
	/// (the browser, or a new message for mailto:) and the navigation is cancelled (true). The
	/// program's own pages load.
	/// </summary>
	public static bool HandleBrowseAction(object browser, MailClient.Common.UI.Controls.CefWebBrowserEx.BrowseEventArgs e)
	{
		string url = e?.Url;
		if (string.IsNullOrEmpty(url))
			return false;
		if (url.StartsWith("msg:", StringComparison.OrdinalIgnoreCase) || url.StartsWith("about:", StringComparison.OrdinalIgnoreCase)
			|| url.StartsWith("data:", StringComparison.OrdinalIgnoreCase) || url.StartsWith("chrome", StringComparison.OrdinalIgnoreCase)
			|| url.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase))
			return false;
		// Only navigations the user started leave the view; redirects inside a page are blocked.
		if (!e.UserGesture && e.IsRedirect)
			return true;
		if (url.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase))
			UIUtils.ShowNewMessage(url);
		else if (url.StartsWith("http:", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https:", StringComparison.OrdinalIgnoreCase)
			|| url.StartsWith("ftp:", StringComparison.OrdinalIgnoreCase) || url.StartsWith("tel:", StringComparison.OrdinalIgnoreCase))
			UIUtils.OpenUrl(url);
		return true;
	}

	#endregion

	/// <summary>
	/// Marks work that runs while the user goes on, under the given text, until the returned task is
	/// disposed.
	/// </summary>
	public static MailClient.UI.Forms.BackgroundTask ExecuteAsBackgroundTask(string text)
	{
		return new MailClient.UI.Forms.BackgroundTask(text);
	}
}
