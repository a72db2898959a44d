namespace MailClient.UI.Controls.RightSpine;

public class FlagCommand
{
}
