namespace MailClient.UI.DataObjects;

public class ComVisibleDataObjectWrapper
{
}
