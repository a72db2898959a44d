namespace MailClient.Protocols;

public class DummyInteractionController
{
}
