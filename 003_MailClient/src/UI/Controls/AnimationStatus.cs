namespace MailClient.UI.Controls;

public class AnimationStatus
{
}
