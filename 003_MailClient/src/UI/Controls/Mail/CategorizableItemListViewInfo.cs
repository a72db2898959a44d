namespace MailClient.UI.Controls.Mail;

public class CategorizableItemListViewInfo<T1, T2, T3>
{
}
