namespace MailClient.ThemeEditor.Model.Mapping;

/// <summary>
/// Which corners of a themed element are rounded.
/// </summary>
[Flags]
public enum RoundedCorners
{
	None = 0,
	TopLeft = 1,
	TopRight = 2,
	BottomLeft = 4,
	BottomRight = 8,
	Top = TopLeft | TopRight,
	Bottom = BottomLeft | BottomRight,
	All = Top | Bottom,
}
