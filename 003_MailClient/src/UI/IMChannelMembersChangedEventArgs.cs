namespace MailClient.UI;

public interface IMChannelMembersChangedEventArgs
{
}
