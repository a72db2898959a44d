namespace MailClient.Storage.Application.Template;

public class TemplateList
{
}
