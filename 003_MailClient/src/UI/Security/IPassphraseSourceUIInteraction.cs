namespace MailClient.UI.Security;

public interface IPassphraseSourceUIInteraction
{
}
