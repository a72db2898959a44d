namespace MailClient.Common.UI;

public class ChatChannelActionType
{
}
