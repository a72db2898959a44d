namespace MailClient.Common.UI.TaskDialog;

public class TaskDialogButton
{
}
