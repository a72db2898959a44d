namespace MailClient.Schedule.Imip;

public class Organizer
{
}
