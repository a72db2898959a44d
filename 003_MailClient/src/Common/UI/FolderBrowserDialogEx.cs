namespace MailClient.Common.UI;

public class FolderBrowserDialogEx
{
}
