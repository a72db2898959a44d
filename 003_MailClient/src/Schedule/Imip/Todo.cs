namespace MailClient.Schedule.Imip;

public class Todo
{
}
