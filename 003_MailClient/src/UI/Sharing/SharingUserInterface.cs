namespace MailClient.UI.Sharing;

public static class SharingUserInterface
{
}
