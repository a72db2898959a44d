namespace MailClient.Common.UI.Controls;

/// <summary>
/// A control that can draw its border with rounded corners.
/// </summary>
public interface IRoundedCornersControl
{
	bool AllowRoundedCorners { get; set; }
}
