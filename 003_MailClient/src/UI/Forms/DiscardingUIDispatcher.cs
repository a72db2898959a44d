namespace MailClient.UI.Forms;

public enum DiscardingUIDispatcher
{
	Instance,
}
