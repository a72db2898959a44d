namespace HtmlEditorControl;

/// <summary>
/// The seven HTML font sizes of the font tag and execCommand('FontSize'); Default means none set.
/// </summary>
public enum HtmlFontSize
{
	Default = 0,
	XXSmall = 1,
	XSmall = 2,
	Small = 3,
	Medium = 4,
	Large = 5,
	XLarge = 6,
	XXLarge = 7
}
