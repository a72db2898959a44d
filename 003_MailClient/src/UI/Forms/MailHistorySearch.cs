using System.Threading;
using MailClient.Accounts;
using MailClient.Mail;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Mail;

namespace MailClient.UI.Forms;

/// <summary>
/// Finds the messages exchanged with a person (from them, or to them as a recipient) in the mail
/// folders of every account, newest first. Used by the communication and attachment history
/// windows.
/// </summary>
public static class MailHistorySearch
{
	/// <summary>The addresses of a contact (those it has; none for a contact without e-mail).</summary>
	public static IReadOnlyCollection<string> AddressesOf(ContactItem contact)
		=> contact?.Emails.Select(e => e.Email?.Address).Where(a => !string.IsNullOrWhiteSpace(a)).Distinct(StringComparer.OrdinalIgnoreCase).ToList()
			?? new List<string>();

	/// <summary>The messages from or to any of the addresses, newest first.</summary>
	public static List<MailItem> FindMessages(IEnumerable<string> addresses, CancellationToken cancellationToken)
	{
		var wanted = new HashSet<string>(addresses ?? Enumerable.Empty<string>(), StringComparer.OrdinalIgnoreCase);
		var found = new List<MailItem>();
		if (wanted.Count == 0)
			return found;

		var seen = new HashSet<Folder>();
		foreach (IAccountWithFolder account in Program.AccountManager.AccountsWithFolders)
		{
			foreach (Folder root in account.GetHomeSet(FolderType.Mail))
				Search(root, wanted, found, seen, cancellationToken);
		}
		return found.OrderByDescending(m => m.ReceivedDate).ToList();
	}

	/// <summary>Whether the message is from or to any of the addresses.</summary>
	public static bool Involves(IMail mail, ICollection<string> addresses)
	{
		var envelope = mail?.Envelope;
		if (envelope == null)
			return false;
		return Matches(envelope.From, addresses)
			|| Matches(envelope.Sender, addresses)
			|| (envelope.To?.Any(a => Matches(a, addresses)) ?? false)
			|| (envelope.CC?.Any(a => Matches(a, addresses)) ?? false)
			|| (envelope.Bcc?.Any(a => Matches(a, addresses)) ?? false);
	}

	private static bool Matches(MailAddress address, ICollection<string> addresses)
		=> address != null && !string.IsNullOrEmpty(address.Address) && addresses.Contains(address.Address);

	private static void Search(Folder folder, ICollection<string> addresses, List<MailItem> found, HashSet<Folder> seen, CancellationToken cancellationToken)
	{
		cancellationToken.ThrowIfCancellationRequested();
		if (!seen.Add(folder))
			return;
		if ((folder.Type & FolderType.Mail) != 0 && folder.IsPhysical && !folder.IsVirtual)
		{
			foreach (MailItem mail in folder.MailItems)
			{
				cancellationToken.ThrowIfCancellationRequested();
				if (Involves(mail, addresses))
					found.Add(mail);
			}
		}
		foreach (Folder subfolder in folder.Subfolders)
			Search(subfolder, addresses, found, seen, cancellationToken);
	}
}
