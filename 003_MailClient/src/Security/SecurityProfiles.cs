namespace MailClient.Security;

public class SecurityProfiles
{
}
