namespace MailClient.UI.Controls.Folders;

public static class ScheduleDataObject
{
}
