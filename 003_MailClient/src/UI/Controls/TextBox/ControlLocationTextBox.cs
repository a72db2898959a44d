using System.ComponentModel;
using MailClient.Storage.Application;

namespace MailClient.UI.Controls.TextBox;

/// <summary>
/// The location box of events and tasks: plain text, or a location resource (a room) shown by
/// its name and kept with its address. Suggestions are offered while typing.
/// </summary>
public class ControlLocationTextBox : ControlSuggestionTextBox<Suggestion>
{
	/// <summary>The kind of item whose location the box holds.</summary>
	[DefaultValue(ItemType.Unknown)]
	public ItemType ItemType { get; set; } = ItemType.Unknown;

	/// <summary>
	/// Puts a location resource in the box: its name shown, its address kept with it. The name is
	/// selected when <paramref name="selected"/> is set.
	/// </summary>
	public void AddUri(string displayName, Uri address, bool selected)
	{
		TextBlocks = new List<Common.UI.Controls.ControlTextBox.TextBlock> { new UriTextBlock(displayName ?? address.ToString(), address) };
		if (selected)
			Select(0, Text.Length);
	}

	/// <summary>A chosen suggestion with an address becomes a location resource, any other its caption.</summary>
	protected override void ChooseSuggestion(Suggestion suggestion, ConfirmationSource confirmationSource)
	{
		if (suggestion.Value is Uri address)
			AddUri(suggestion.Caption, address, selected: false);
		else
			Text = suggestion.Caption;
	}
}
