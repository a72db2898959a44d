using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Contact;

namespace MailClient.UI.Notifications;

/// <summary>
/// A file that someone offers over a chat account, waiting for the user to accept or decline it.
/// The notification handler shows it and hands <see cref="Data"/> back to the account, which needs
/// it to answer the offer.
/// </summary>
public class FileTransferInfo
{
	public FileTransferInfo(IIMAccount account, ContactIM from, string fileName, long size, string description, object data, DateTime date, IMType type)
	{
		Account = account;
		From = from;
		FileName = fileName;
		Size = size;
		Description = description;
		Data = data;
		Date = date;
		Type = type;
	}

	/// <summary>The chat account that received the offer.</summary>
	public IIMAccount Account { get; }

	/// <summary>The chat identity of the sender; offers from one sender share a pop-up.</summary>
	public ContactIM From { get; }

	/// <summary>The name of the file as the sender gave it (may hold no directory).</summary>
	public string FileName { get; }

	/// <summary>The size in bytes, or 0 when the sender did not tell it.</summary>
	public long Size { get; }

	/// <summary>The sender's description of the file, or null.</summary>
	public string Description { get; }

	/// <summary>The protocol's own data of the offer, passed back when it is accepted or declined.</summary>
	public object Data { get; }

	/// <summary>When the offer arrived.</summary>
	public DateTime Date { get; }

	/// <summary>The messaging service of the offer.</summary>
	public IMType Type { get; }

	public override string ToString() => $"{From?.DisplayName}: {FileName}";
}
