using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.Mail;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Query.TextConversion;

namespace MailClient.UI.Controls.TextBox;

/// <summary>
/// A box of recipients: addresses separated by ", ". Each recipient is kept as a block (a contact, an
/// address or text as typed); the blocks and the text of the box are kept in step.
/// </summary>
public class ControlContactTextBox : ControlTextBoxWithControl
{
	private const string Separator = ", ";
	private static readonly char[] EntrySeparators = { ',', ';' };

	private List<TextBlock> blocks = new List<TextBlock>();
	private int suppressChanged;

	/// <summary>
	/// How a contact is shown in the box: its name, with the address when one is given.
	/// </summary>
	public string GetContactDisplayString(ContactItem contact, string? address)
	{
		string name = contact.BaseCaption ?? string.Empty;
		if (string.IsNullOrEmpty(address))
		{
			return contact.Caption;
		}
		return string.IsNullOrEmpty(name) || name == address ? address! : MailAddress.Create(name, address!).ToDisplayString();
	}

	/// <summary>
	/// Whether the list of suggestions may be wider than the box.
	/// </summary>
	public bool AllowSuggestionWidthExceed { get; set; }

	/// <summary>
	/// What the line breaks of pasted text are replaced with (null keeps them).
	/// </summary>
	public string? ClipboardNewLineReplaceString { get; set; }

	/// <summary>
	/// The recipients of the box as blocks, in their order. Text typed in the box since the blocks were
	/// set comes back as plain blocks; setting the list rewrites the text of the box.
	/// </summary>
	public List<TextBlock> TextBlocks
	{
		get
		{
			var result = new List<TextBlock>();
			var known = new List<TextBlock>(blocks);
			foreach (string entry in SplitEntries(Text))
			{
				TextBlock? block = known.FirstOrDefault(b => b.Text == entry);
				if (block != null)
				{
					known.Remove(block);
				}
				result.Add(block ?? new TextBlock { Text = entry });
			}
			blocks = result;
			return new List<TextBlock>(result);
		}
		set
		{
			blocks = new List<TextBlock>(value ?? new List<TextBlock>());
			Text = string.Join(Separator, blocks.Select(b => b.Text));
		}
	}

	/// <summary>
	/// Adds the addresses after (or before) the ones in the box.
	/// </summary>
	public void AddMailAddresses(IEnumerable<MailAddress> addresses, bool appendToEnd = true, bool callChanged = true)
	{
		var added = addresses.Where(a => a != null).Select(a => (TextBlock)new MailAddressTextBlock(a.ToDisplayString(), a)).ToList();
		AddBlocks(added, appendToEnd, callChanged);
	}

	/// <summary>
	/// Adds one address at the end of the box. An address already in the box is not added again when
	/// <paramref name="validateRecipients"/> is set.
	/// </summary>
	public void AddMailAddress(MailAddress address, bool validateRecipients = true, bool callChanged = true)
	{
		if (address == null || (validateRecipients && ContainsAddress(address)))
		{
			return;
		}
		AddBlocks(new List<TextBlock> { new MailAddressTextBlock(address.ToDisplayString(), address) }, true, callChanged);
	}

	/// <summary>
	/// Adds a contact at the end of the box (shown by its name). A contact whose address is already in
	/// the box is not added again when <paramref name="validateRecipients"/> is set.
	/// </summary>
	public void AddContact(ContactItem contact, bool validateRecipients = true)
	{
		AddContacts(new[] { contact }, validateRecipients);
	}

	/// <summary>
	/// Adds contacts at the end of the box.
	/// </summary>
	public void AddContacts(IEnumerable<ContactItem> contacts, bool validateRecipients = true)
	{
		var added = new List<TextBlock>();
		foreach (ContactItem contact in contacts.Where(c => c != null))
		{
			var block = new ContactTextBlock(this, contact);
			if (validateRecipients && block.Email != null && ContainsAddress(block.Email))
			{
				continue;
			}
			added.Add(block);
		}
		AddBlocks(added, true, true);
	}

	/// <summary>
	/// Adds a contact with the one of its addresses that was chosen. A pasted entry is added even when
	/// the address is already in the box.
	/// </summary>
	public void AddContactFromEmail(ContactItem contact, MailAddress email, bool pasted = false)
	{
		if (!pasted && ContainsAddress(email))
		{
			return;
		}
		AddBlocks(new List<TextBlock> { new ContactTextBlock(this, contact, email) }, true, true);
	}

	/// <summary>
	/// Appends text as typed at the end of the box.
	/// </summary>
	public void AddText(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return;
		}
		List<TextBlock> current = TextBlocks;
		Text += text;
		blocks = current;
	}

	/// <summary>
	/// Removes the recipients with these addresses from the box.
	/// </summary>
	public void RemoveMailAddresses(IEnumerable<MailAddress> addresses)
	{
		var removed = new HashSet<string>(addresses.Where(a => a != null).Select(a => a.Address), StringComparer.OrdinalIgnoreCase);
		TextBlocks = TextBlocks.Where(b => GetAddresses(b).All(a => !removed.Contains(a.Address))).ToList();
	}

	/// <summary>
	/// Every address of the box with the contact it was chosen from (none for typed addresses). Text
	/// that is no address is left out.
	/// </summary>
	public List<ContactWithAddress> GetContactsWithAddresses()
	{
		var result = new List<ContactWithAddress>();
		foreach (TextBlock block in TextBlocks)
		{
			ContactItem? contact = (block as ContactTextBlock)?.Contact;
			result.AddRange(GetAddresses(block).Select(a => new ContactWithAddress(contact, a)));
		}
		return result;
	}

	/// <summary>
	/// The recipients as text to be read with <see cref="MailAddressCollection.FromDisplay"/>, with a
	/// distribution list given by its own name.
	/// </summary>
	public string GetTextWithDistributionLists()
	{
		return string.Join(Separator, TextBlocks.Select(b => b switch
		{
			ContactTextBlock contact when contact.Email != null => contact.Email.ToDisplayString(),
			MailAddressTextBlock address => address.Address.ToDisplayString(),
			_ => b.Text,
		}));
	}

	/// <summary>
	/// The recipients as text to be read with <see cref="MailAddressCollection.FromDisplay"/>, with each
	/// distribution list replaced by the addresses of its members.
	/// </summary>
	public string GetTextWithExpandedDistributionLists()
	{
		return string.Join(Separator, TextBlocks.Select(b => b switch
		{
			ContactTextBlock contact when contact.Email == null && contact.Contact.Members.Any() => string.Join(Separator, contact.Contact.Members.Where(m => !string.IsNullOrEmpty(m.Email)).Select(m => MailAddress.Create(m.CommonName, m.Email!).ToDisplayString())),
			ContactTextBlock contact when contact.Email != null => contact.Email.ToDisplayString(),
			MailAddressTextBlock address => address.Address.ToDisplayString(),
			_ => b.Text,
		}));
	}

	protected override void OnTextChanged(TextChangedEventArgs e)
	{
		if (suppressChanged == 0)
		{
			base.OnTextChanged(e);
		}
	}

	protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
	{
		// Pasted lines become entries of the box.
		if (ClipboardNewLineReplaceString != null && (keyData == (Keys.Control | Keys.V) || keyData == (Keys.Shift | Keys.Insert)) && Clipboard.ContainsText())
		{
			SelectedText = Clipboard.GetText().Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", ClipboardNewLineReplaceString);
			return true;
		}
		return base.ProcessCmdKey(ref msg, keyData);
	}

	private void AddBlocks(List<TextBlock> added, bool appendToEnd, bool callChanged)
	{
		if (added.Count == 0)
		{
			return;
		}
		List<TextBlock> current = TextBlocks;
		if (!callChanged)
		{
			suppressChanged++;
		}
		try
		{
			TextBlocks = appendToEnd ? current.Concat(added).ToList() : added.Concat(current).ToList();
		}
		finally
		{
			if (!callChanged)
			{
				suppressChanged--;
			}
		}
	}

	private bool ContainsAddress(MailAddress address)
	{
		return TextBlocks.SelectMany(GetAddresses).Any(a => string.Equals(a.Address, address.Address, StringComparison.OrdinalIgnoreCase));
	}

	private static IEnumerable<MailAddress> GetAddresses(TextBlock block)
	{
		switch (block)
		{
			case ContactTextBlock contact:
				if (contact.Email != null)
				{
					return new[] { contact.Email };
				}
				return contact.Contact.Members.Where(m => !string.IsNullOrEmpty(m.Email)).Select(m => MailAddress.Create(m.CommonName, m.Email!)).ToList();
			case MailAddressTextBlock address:
				return new[] { address.Address };
			default:
				return MailAddressCollection.TryParseFromDisplay(block.Text, out MailAddressCollection parsed) ? parsed : Enumerable.Empty<MailAddress>();
		}
	}

	/// <summary>
	/// The entries of the text, split at ',' and ';' outside quoted names and angle brackets.
	/// </summary>
	private static IEnumerable<string> SplitEntries(string? text)
	{
		var entries = new List<string>();
		var current = new System.Text.StringBuilder();
		bool quoted = false;
		int angle = 0;
		foreach (char c in text ?? string.Empty)
		{
			if (c == '"')
			{
				quoted = !quoted;
			}
			else if (!quoted && c == '<')
			{
				angle++;
			}
			else if (!quoted && c == '>' && angle > 0)
			{
				angle--;
			}
			else if (!quoted && angle == 0 && EntrySeparators.Contains(c))
			{
				entries.Add(current.ToString());
				current.Clear();
				continue;
			}
			current.Append(c);
		}
		entries.Add(current.ToString());
		return entries.Select(s => s.Trim()).Where(s => s.Length > 0).ToList();
	}

	private bool noInteraction;

	/// <summary>
	/// True for a box shown only as a sample (the theme editor's preview): it takes no input and no focus.
	/// </summary>
	[System.ComponentModel.DefaultValue(false)]
	public bool NoInteraction
	{
		get => noInteraction;
		set
		{
			noInteraction = value;
			ReadOnly = value;
			TabStop = !value;
			Cursor = value ? Cursors.Default : Cursors.IBeam;
		}
	}

	/// <summary>Raised when a suggestion is picked for the box.</summary>
	public event EventHandler<SuggestionChosenEventArgs>? SuggestionChosen;

	protected virtual void OnSuggestionChosen(SuggestionChosenEventArgs e)
	{
		SuggestionChosen?.Invoke(this, e);
	}
}
