namespace MailClient.UI.Controls.MainViewControls;

public interface IItemsViewControl
{
}
