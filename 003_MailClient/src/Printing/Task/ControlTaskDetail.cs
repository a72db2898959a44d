namespace MailClient.Printing.Task;

public class ControlTaskDetail
{
}
