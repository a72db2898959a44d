namespace MailClient.UI.Schedule;

public class IcsExport<T>
{
}
