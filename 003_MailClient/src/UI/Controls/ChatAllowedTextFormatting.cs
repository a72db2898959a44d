namespace MailClient.UI.Controls;

/// <summary>
/// The text formatting a chat service accepts in a message. None allows plain text only;
/// NoFormatting stands for "no restriction", i.e. every editor formatting tool may be used.
/// </summary>
[Flags]
public enum ChatAllowedTextFormatting
{
	None = 0,
	Bold = 1 << 0,
	Italic = 1 << 1,
	Underline = 1 << 2,
	Strikethrough = 1 << 3,
	Emoticons = 1 << 4,
	Font = 1 << 5,
	TextAlign = 1 << 6,
	InsertTable = 1 << 7,
	Indent = 1 << 8,
	Outdent = 1 << 9,
	UnorderedList = 1 << 10,
	OrderedList = 1 << 11,
	InsertLink = 1 << 12,
	NoFormatting = 1 << 30,
}
