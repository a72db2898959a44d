namespace MailClient.Common.UI.Controls.ControlToolStrip.Colors;

public interface IButtonBaseColors
{
}
