namespace MailClient.UI.DataObjects;

public class FILEGROUPDESCRIPTOR
{
}
