namespace MailClient.UI.Controls;

public class CreateFilteredFolderArgs
{
}
