namespace MailClient.Authentication;

public class FormOAuthAuthentication : System.Windows.Forms.Form
{
}
