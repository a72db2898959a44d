namespace MailClient.Common.UI.Controls.ControlToolStrip;

/// <summary>
/// Where a button's text goes relative to its image.
/// </summary>
public enum ButtonTextAlignment
{
	/// <summary>The text is under the image.</summary>
	Below,
	/// <summary>The text is beside the image.</summary>
	Beside,
}
