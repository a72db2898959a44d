namespace MailClient.Storage.Widget;

public enum WidgetType
{
	RSS,
	Web,
}
