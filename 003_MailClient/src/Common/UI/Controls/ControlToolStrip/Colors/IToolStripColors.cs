namespace MailClient.Common.UI.Controls.ControlToolStrip.Colors;

/// <summary>
/// The colors of a tool strip.
/// </summary>
public interface IToolStripColors
{
	IButtonBaseColors ButtonColors { get; }
}
