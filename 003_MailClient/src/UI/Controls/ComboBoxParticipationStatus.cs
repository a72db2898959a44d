namespace MailClient.UI.Controls;

public class ComboBoxParticipationStatus
{
}
