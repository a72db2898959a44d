namespace MailClient.Avatar;

public class AvatarUpdatedEventArgs : EventArgs
{
}
