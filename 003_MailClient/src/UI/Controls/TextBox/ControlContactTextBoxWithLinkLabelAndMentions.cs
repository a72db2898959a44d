using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.Mail;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Query.TextConversion;

namespace MailClient.UI.Controls.TextBox;

/// <summary>
/// The To box of the compose window: besides the recipients typed or chosen, it holds the people
/// @mentioned in the message, which leave the box again when their mention is removed.
/// </summary>
public class ControlContactTextBoxWithLinkLabelAndMentions : ControlContactTextBoxWithLinkLabel
{
	private readonly List<TextBlock> mentionBlocks = new List<TextBlock>();

	/// <summary>
	/// Adds a mentioned person at the end of the box, as the contact when one is known.
	/// </summary>
	public void AddMention(MailAddress address, ContactItem? contact = null, bool validateRecipients = true)
	{
		if (address == null)
		{
			return;
		}
		if (validateRecipients && GetContactsWithAddresses().Any(c => string.Equals(c.Address.Address, address.Address, StringComparison.OrdinalIgnoreCase)))
		{
			return;
		}
		TextBlock block = contact != null ? new ContactTextBlock(this, contact, address) : new MailAddressTextBlock(address.ToDisplayString(), address);
		mentionBlocks.Add(block);
		TextBlocks = TextBlocks.Concat(new[] { block }).ToList();
	}

	/// <summary>
	/// Removes a person that was added by a mention; recipients added otherwise stay.
	/// </summary>
	public void RemoveMention(MailAddress address)
	{
		List<TextBlock> current = TextBlocks;
		List<TextBlock> removed = mentionBlocks.Where(b => current.Contains(b) && string.Equals(GetMentionAddress(b)?.Address, address?.Address, StringComparison.OrdinalIgnoreCase)).ToList();
		if (removed.Count == 0)
		{
			return;
		}
		mentionBlocks.RemoveAll(removed.Contains);
		TextBlocks = current.Where(b => !removed.Contains(b)).ToList();
	}

	/// <summary>
	/// The mentioned people still in the box.
	/// </summary>
	public List<ContactWithAddress> GetMentions()
	{
		List<TextBlock> current = TextBlocks;
		return mentionBlocks.Where(current.Contains)
			.Select(b => new ContactWithAddress((b as ContactTextBlock)?.Contact, GetMentionAddress(b)!))
			.Where(c => c.Address != null)
			.ToList();
	}

	private static MailAddress? GetMentionAddress(TextBlock block)
	{
		return block switch
		{
			ContactTextBlock contact => contact.Email,
			MailAddressTextBlock address => address.Address,
			_ => null,
		};
	}
}
