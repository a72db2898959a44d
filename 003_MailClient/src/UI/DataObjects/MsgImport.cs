namespace MailClient.UI.DataObjects;

public class MsgImport
{
}
