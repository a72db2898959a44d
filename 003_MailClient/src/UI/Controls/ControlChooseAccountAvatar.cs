namespace MailClient.UI.Controls;

public class ControlChooseAccountAvatar
{
}
