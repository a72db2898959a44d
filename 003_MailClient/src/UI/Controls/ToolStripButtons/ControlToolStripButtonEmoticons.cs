using System.ComponentModel;
using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Emoticons.Emoticons;
using MailClient.UI.Controls.Chat;
using MailClient.UI.Controls.Emoticons;

namespace MailClient.UI.Controls.ToolStripButtons;

/// <summary>
/// The emoticon button: its drop-down is the emoticon picker. A picked text emoticon is reported
/// through EmoticonSelected, any other pick (emoji, GIF, sticker) through ItemSelected.
/// </summary>
public class ControlToolStripButtonEmoticons : ControlToolStripButton
{
	private readonly ControlEmoticonTabs picker;
	private readonly ToolStripControlHost pickerHost;

	public ControlToolStripButtonEmoticons()
	{
		picker = new ControlEmoticonTabs();
		picker.ItemSelected += Picker_ItemSelected;
		pickerHost = new ToolStripControlHost(picker) { AutoSize = false, Size = picker.Size, Margin = Padding.Empty, Padding = Padding.Empty };
		DropDownSplit = false;
		DropDownOpening += (s, e) =>
		{
			if (!DropDownItems.Contains(pickerHost))
				DropDownItems.Add(pickerHost);
			picker.CustomEmojis = CustomEmojis;
			picker.MaxEmojiVersion = MaxEmojiVersion;
			picker.ShowFirstTab();
			if (ShouldSetFocus)
				picker.Focus();
		};
	}

	/// <summary>
	/// The custom emoji of the chat service, offered in the picker when enabled.
	/// </summary>
	[Browsable(false)]
	public CustomEmojiList CustomEmojis { get; } = new CustomEmojiList(new Dictionary<string, string>());

	/// <summary>
	/// The newest emoji version offered; null for all.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public int? MaxEmojiVersion { get; set; }

	/// <summary>
	/// True when the picker takes the keyboard focus when it opens.
	/// </summary>
	[DefaultValue(false)]
	public bool ShouldSetFocus { get; set; }

	/// <summary>
	/// Raised when a text emoticon (e.g. ":-)") was picked.
	/// </summary>
	public event EventHandler<EmoticonSelectedEventArgs>? EmoticonSelected;

	/// <summary>
	/// Raised when an emoji, GIF or sticker was picked.
	/// </summary>
	public event EventHandler<ItemSelectedEventArgs>? ItemSelected;

	private void Picker_ItemSelected(object? sender, ItemSelectedEventArgs e)
	{
		DropDown?.Close();
		Emoticon? emoticon = e.Kind == ItemKind.Emoji ? Program.EmoticonManager.GetEmoticon(e.ItemText) : null;
		if (emoticon != null && EmoticonSelected != null)
			EmoticonSelected(this, new EmoticonSelectedEventArgs(emoticon));
		else
			ItemSelected?.Invoke(this, e);
	}
}
