namespace MailClient.Protocols.Gdata;

public class GdataCalendarAccountConfiguration
{
}
