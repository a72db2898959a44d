namespace MailClient.Common.UI.Controls.ControlToolStrip.Colors;

public class MenuColors
{
}
