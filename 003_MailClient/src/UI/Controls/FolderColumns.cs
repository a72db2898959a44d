namespace MailClient.UI.Controls;

public static class FolderColumns
{
}
