namespace MailClient.UI.Schedule.Imip;

public class ImipUserInterfaceConfiguration
{
}
