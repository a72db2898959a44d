namespace MailClient.UI.Schedule.Imip;

public static class ImipUserInterface
{
}
