using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using HtmlEditorControl;
using MailClient.Common.UI;
using MailClient.Mail;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Query.TextConversion;

namespace MailClient.UI.Controls.Mail;

/// <summary>
/// The @mention list of the compose editor: while the user types after '@' it offers the people the
/// window knows (asked for through <see cref="DefaultSuggestions"/>), filtered by the typed text;
/// picking one writes the mention into the message. It also reports mentions added to or removed
/// from the message.
/// </summary>
public class MailAtMentionPopupWindowHelper : PopupWindowHelper
{
	private const int MaxSuggestions = 10;

	private readonly ListBox list = new ListBox { BorderStyle = BorderStyle.None, IntegralHeight = false, Width = 320 };
	private HtmlEditorBrowser? browser;
	private string currentValue = string.Empty;
	private Point position;

	public MailAtMentionPopupWindowHelper(IContainer container)
		: base(container)
	{
		list.DisplayMember = nameof(Suggestion.Caption);
		list.MouseClick += (s, e) => ChooseSelected();
		list.KeyDown += List_KeyDown;
		AssignControl(list);
	}

	/// <summary>
	/// A person offered in the list, with the contact when there is one.
	/// </summary>
	public class Suggestion
	{
		public Suggestion(ContactWithAddress contact)
		{
			Contact = contact;
		}

		public ContactWithAddress Contact { get; }

		public string Caption => Contact.Contact != null ? Contact.Contact.Caption + " <" + Contact.Address.Address + ">" : Contact.Address.ToDisplayString();
	}

	public class DefaultSuggestionsEventArgs : EventArgs
	{
		/// <summary>The people to offer; handlers add to it.</summary>
		public List<ContactWithAddress> Suggestions { get; } = new List<ContactWithAddress>();
	}

	public class ContactChosenEventArgs : EventArgs
	{
		public ContactChosenEventArgs(MailAddress email, ContactItem? contact)
		{
			Email = email;
			Contact = contact;
		}

		public MailAddress Email { get; }

		public ContactItem? Contact { get; }
	}

	public class MentionAddedEventArgs : EventArgs
	{
		public MentionAddedEventArgs(MailAddress email)
		{
			Email = email;
		}

		public MailAddress Email { get; }
	}

	public class MentionRemovedEventArgs : EventArgs
	{
		public MentionRemovedEventArgs(MailAddress email)
		{
			Email = email;
		}

		public MailAddress Email { get; }
	}

	/// <summary>Asks for the people to offer.</summary>
	public event EventHandler<DefaultSuggestionsEventArgs>? DefaultSuggestions;

	/// <summary>Raised when the user picked a person from the list.</summary>
	public event EventHandler<ContactChosenEventArgs>? ContactChosen;

	/// <summary>Raised when a mention appeared in the message (typed, pasted or picked).</summary>
	public event EventHandler<MentionAddedEventArgs>? MentionAdded;

	/// <summary>Raised when a mention was removed from the message.</summary>
	public event EventHandler<MentionRemovedEventArgs>? MentionRemoved;

	/// <summary>
	/// The editor the list works for.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public HtmlEditorBrowser? Browser
	{
		get => browser;
		set
		{
			if (browser != null)
			{
				browser.StartSuggestion -= Browser_StartSuggestion;
				browser.UpdateSuggestion -= Browser_UpdateSuggestion;
				browser.CancelSuggestion -= Browser_CancelSuggestion;
				browser.NewAtMention -= Browser_NewAtMention;
				browser.RemoveAtMention -= Browser_RemoveAtMention;
			}
			browser = value;
			if (browser != null)
			{
				browser.StartSuggestion += Browser_StartSuggestion;
				browser.UpdateSuggestion += Browser_UpdateSuggestion;
				browser.CancelSuggestion += Browser_CancelSuggestion;
				browser.NewAtMention += Browser_NewAtMention;
				browser.RemoveAtMention += Browser_RemoveAtMention;
			}
		}
	}

	/// <summary>
	/// Pastes the text of the clipboard into the mention being typed. False when the list is closed
	/// or the clipboard holds no text.
	/// </summary>
	public bool Paste()
	{
		if (!Visible || browser == null || !Clipboard.ContainsText())
		{
			return false;
		}
		string text = Clipboard.GetText().Replace("\r", " ").Replace("\n", " ");
		browser.SetTextWithSuggestions(HtmlEditorBrowser.SuggestionType.AtMention, currentValue + text);
		return true;
	}

	private void Browser_StartSuggestion(object? sender, HtmlEditorBrowser.StartSuggestionEventArgs e)
	{
		if (e.Type != HtmlEditorBrowser.SuggestionType.AtMention)
		{
			return;
		}
		currentValue = string.Empty;
		position = e.Bottom;
		RefreshList();
	}

	private void Browser_UpdateSuggestion(object? sender, HtmlEditorBrowser.UpdateSuggestionEventArgs e)
	{
		if (e.Type != HtmlEditorBrowser.SuggestionType.AtMention)
		{
			return;
		}
		currentValue = e.Value ?? string.Empty;
		position = e.Bottom;
		RefreshList();
	}

	private void Browser_CancelSuggestion(object? sender, EventArgs e)
	{
		Close();
	}

	private void Browser_NewAtMention(object? sender, HtmlEditorBrowser.NewAtMentionEventArgs e)
	{
		if (TryGetAddress(e.Url, out MailAddress address))
		{
			MentionAdded?.Invoke(this, new MentionAddedEventArgs(address));
		}
	}

	private void Browser_RemoveAtMention(object? sender, HtmlEditorBrowser.RemoveAtMentionEventArgs e)
	{
		if (TryGetAddress(e.Url, out MailAddress address))
		{
			MentionRemoved?.Invoke(this, new MentionRemovedEventArgs(address));
		}
	}

	private void RefreshList()
	{
		var args = new DefaultSuggestionsEventArgs();
		DefaultSuggestions?.Invoke(this, args);
		string filter = currentValue.Trim();
		List<Suggestion> suggestions = args.Suggestions
			.Where(c => c?.Address != null)
			.GroupBy(c => c.Address.Address, StringComparer.OrdinalIgnoreCase)
			.Select(g => g.FirstOrDefault(c => c.Contact != null) ?? g.First())
			.Select(c => new Suggestion(c))
			.Where(s => filter.Length == 0 || s.Caption.IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) >= 0)
			.Take(MaxSuggestions)
			.ToList();

		if (suggestions.Count == 0 || browser == null)
		{
			Close();
			return;
		}

		list.BeginUpdate();
		list.Items.Clear();
		list.Items.AddRange(suggestions.ToArray());
		list.SelectedIndex = 0;
		list.EndUpdate();
		list.Height = Math.Max(1, suggestions.Count) * list.ItemHeight + 4;
		AssignControl(list);
		if (!Visible)
		{
			Show(browser, position);
		}
	}

	private void List_KeyDown(object? sender, KeyEventArgs e)
	{
		switch (e.KeyCode)
		{
			case Keys.Enter:
			case Keys.Tab:
				ChooseSelected();
				e.Handled = true;
				break;
			case Keys.Escape:
				browser?.StopSuggestion();
				Close();
				e.Handled = true;
				break;
		}
	}

	private void ChooseSelected()
	{
		if (list.SelectedItem is not Suggestion suggestion || browser == null)
		{
			return;
		}
		MailAddress address = suggestion.Contact.Address;
		string text = suggestion.Contact.Contact?.Caption ?? (string.IsNullOrEmpty(address.Name) ? address.Address : address.Name!);
		browser.SetAtMention(text, address.ToDisplayString(), "mailto:" + address.Address);
		Close();
		ContactChosen?.Invoke(this, new ContactChosenEventArgs(address, suggestion.Contact.Contact));
	}

	private static bool TryGetAddress(string? url, out MailAddress address)
	{
		address = null!;
		if (url == null || !url.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase))
		{
			return false;
		}
		string value = Uri.UnescapeDataString(url.Substring(7));
		int query = value.IndexOf('?');
		if (query >= 0)
		{
			value = value.Substring(0, query);
		}
		return MailAddress.TryCreate(value, out address!);
	}
}
