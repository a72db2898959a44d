namespace MailClient.Common.UI.Controls;

public class ControlItemCardsNonGeneric
{
}
