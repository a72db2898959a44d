using System.ComponentModel;
using MailClient.Mail;
using MailClient.Storage.Query.TextConversion;
using MailClient.UI.Controls.TextBox;

namespace MailClient.Storage.Application.Contact;

/// <summary>
/// A box for one e-mail address, typed as plain text, with suggestions of contacts and addresses
/// as the user types. What is suggested is set by <see cref="ShowContactName"/>,
/// <see cref="ShowRecipientsHistory"/> and <see cref="ShowSentSuggestions"/>.
/// </summary>
public class ControlContactPlainTextBox : ControlSuggestionTextBox<ControlContactPlainTextBox.ContactSuggestion>
{
	/// <summary>Whether a suggestion of a contact shows its name (else only the address).</summary>
	[DefaultValue(true)]
	public bool ShowContactName { get; set; } = true;

	/// <summary>Whether addresses from the history of recipients are suggested.</summary>
	[DefaultValue(true)]
	public bool ShowRecipientsHistory { get; set; } = true;

	/// <summary>Whether addresses the user has sent mail to are suggested.</summary>
	[DefaultValue(true)]
	public bool ShowSentSuggestions { get; set; } = true;

	/// <summary>Shows the suggestions, leaving out the kinds the box is set not to suggest.</summary>
	public override void SetSuggestions(ContactSuggestion[] suggestions)
	{
		var shown = (suggestions ?? Array.Empty<ContactSuggestion>())
			.Where(s => (ShowRecipientsHistory || s.Origin != ContactSuggestionOrigin.RecipientsHistory)
				&& (ShowSentSuggestions || s.Origin != ContactSuggestionOrigin.Sent))
			.Select(s => ShowContactName || s.Address == null ? s : new ContactSuggestion(s.Address.Address, s.Detail, s.Value, s.Score, s.Origin))
			.ToArray();
		base.SetSuggestions(shown);
	}

	/// <summary>The chosen suggestion's address goes into the box.</summary>
	protected override void ChooseSuggestion(ContactSuggestion suggestion, ConfirmationSource confirmationSource)
	{
		Text = suggestion.Address?.Address ?? suggestion.Caption;
	}

	/// <summary>Where a suggestion comes from.</summary>
	public enum ContactSuggestionOrigin
	{
		Contact,
		RecipientsHistory,
		Sent,
	}

	/// <summary>
	/// A suggested contact and/or address: its value is a <see cref="ContactWithAddress"/>, a
	/// <see cref="ContactItem"/> or a <see cref="MailAddress"/>.
	/// </summary>
	public class ContactSuggestion : Suggestion
	{
		public ContactSuggestion(string caption, string details, object value, double score, ContactSuggestionOrigin origin)
			: base(caption, details, value, score)
		{
			Origin = origin;
		}

		public ContactSuggestionOrigin Origin { get; }

		/// <summary>The address of the suggestion, when it has one.</summary>
		public MailAddress? Address => (Value as ContactWithAddress)?.Address ?? Value as MailAddress;
	}
}
