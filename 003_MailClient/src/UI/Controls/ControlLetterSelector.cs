namespace MailClient.UI.Controls;

public class ControlLetterSelector
{
}
