namespace MailClient.UI.Controls.Tasks;

public interface IRecurringItem
{
}
