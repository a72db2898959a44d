namespace MailClient.Protocols.Gdata;

public class GdataCalendarAccount
{
}
