namespace MailClient.UI;

public class CMINVOKECOMMANDINFO
{
}
