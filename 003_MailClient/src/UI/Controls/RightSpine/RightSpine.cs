namespace MailClient.UI.Controls.RightSpine;

public class RightSpine
{
}
