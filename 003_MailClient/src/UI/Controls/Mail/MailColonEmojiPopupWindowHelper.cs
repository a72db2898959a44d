/*
 * Shows a popup list of emoji while the compose editor reports a colon suggestion, and writes the
 * picked emoji back into the message. Setting Browser moves the UpdateSuggestion and
 * CancelSuggestion subscriptions to the new editor. Each update trims the typed value, filters the
 * English short-code table, and then fills, sizes and shows the list. Enter, Tab or a mouse click
 * inserts the selected emoji and closes the popup. Escape stops the editor's suggestion and closes
 * it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using HtmlEditorControl;
using MailClient.Common.UI;

namespace MailClient.UI.Controls.Mail;

/// <summary>
/// The emoji list of the compose editor: while the user types after ':' it offers the emoji whose
/// short code holds the typed text; picking one writes the emoji into the message.
/// </summary>
public class MailColonEmojiPopupWindowHelper : PopupWindowHelper
{
	private const int MaxSuggestions = 10;

	private readonly ListBox list = new ListBox { BorderStyle = BorderStyle.None, IntegralHeight = false, Width = 240 };
	private HtmlEditorBrowser? browser;
	private Point position;

	public MailColonEmojiPopupWindowHelper(IContainer container)
		: base(container)
	{
		list.MouseClick += (s, e) => ChooseSelected();
		list.KeyDown += List_KeyDown;
		AssignControl(list);
	}

	/// <summary>
	/// Whether the list waits for two typed characters before it opens.
	/// </summary>
	[DefaultValue(false)]
	public bool AtLeastTwoCharacters { get; set; }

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
			// Unsubscribing from the old editor first stops an editor that has been replaced from
			// still opening or closing this popup.
			if (browser != null)
			{
				browser.UpdateSuggestion -= Browser_UpdateSuggestion;
				browser.CancelSuggestion -= Browser_CancelSuggestion;
			}
			browser = value;
			if (browser != null)
			{
				browser.UpdateSuggestion += Browser_UpdateSuggestion;
				browser.CancelSuggestion += Browser_CancelSuggestion;
			}
		}
	}

	private void Browser_UpdateSuggestion(object? sender, HtmlEditorBrowser.UpdateSuggestionEventArgs e)
	{
		if (e.Type != HtmlEditorBrowser.SuggestionType.ColonEmoji)
		{
			return;
		}
		// Trimming ':' and ' ' from both ends turns ":smi:" into "smi", so a typed closing colon
		// does not spoil the match. An empty or one-character value closes the list when
		// AtLeastTwoCharacters is set.
		string value = (e.Value ?? string.Empty).Trim(':', ' ');
		if (value.Length < (AtLeastTwoCharacters ? 2 : 1) || browser == null)
		{
			Close();
			return;
		}
		// A key matches when it contains the text anywhere. Keys that start with the text rank 0
		// and come before keys that only contain it, which rank 1. Each group is then sorted by
		// key ignoring case, and at most ten are kept.
		List<KeyValuePair<string, string>> suggestions = MailClient.Emoji.ShortCodes.LangToNameToCode["en"]
			.Where(p => p.Key.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0)
			.OrderBy(p => p.Key.StartsWith(value, StringComparison.OrdinalIgnoreCase) ? 0 : 1)
			.ThenBy(p => p.Key, StringComparer.OrdinalIgnoreCase)
			.Take(MaxSuggestions)
			.ToList();
		if (suggestions.Count == 0)
		{
			Close();
			return;
		}
		position = e.Bottom;
		list.BeginUpdate();
		list.Items.Clear();
		list.Items.AddRange(suggestions.Select(p => (object)new EmojiItem(p.Key, p.Value)).ToArray());
		list.SelectedIndex = 0;
		list.EndUpdate();
		// IntegralHeight is false, so the height is exactly one row per item plus 4 pixels. For
		// example, 3 items at an ItemHeight of 15 give 49.
		list.Height = suggestions.Count * list.ItemHeight + 4;
		AssignControl(list);
		if (!Visible)
		{
			Show(browser, position);
		}
	}

	private void Browser_CancelSuggestion(object? sender, EventArgs e)
	{
		Close();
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
		if (list.SelectedItem is not EmojiItem item || browser == null)
		{
			return;
		}
		browser.SetColonUnicodeEmoji(item.Emoji);
		Close();
	}

	/// <summary>
	/// The list sets no DisplayMember, so the ListBox shows each item's ToString: the emoji, two
	/// spaces, then the short code between colons.
	/// </summary>
	private sealed class EmojiItem
	{
		public EmojiItem(string name, string emoji)
		{
			Name = name;
			Emoji = emoji;
		}

		public string Name { get; }

		public string Emoji { get; }

		public override string ToString() => Emoji + "  :" + Name + ":";
	}
}
