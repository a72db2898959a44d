namespace MailClient.UI.Notifications;

public class FormTelemetryNotification
{
}
