namespace MailClient.HtmlOperations;

/// <summary>
/// Unit of a CSS font size.
/// </summary>
public enum GraphicsUnit
{
	Pixel,
	Point
}
