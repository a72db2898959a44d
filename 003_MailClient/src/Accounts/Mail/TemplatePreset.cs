namespace MailClient.Accounts.Mail;

public class TemplatePreset
{
}
