namespace MailClient.Storage.Application.Contact;

public class ChannelInfo
{
}
