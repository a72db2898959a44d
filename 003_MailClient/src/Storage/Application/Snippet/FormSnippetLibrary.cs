namespace MailClient.Storage.Application.Snippet;

public class FormSnippetLibrary : System.Windows.Forms.Form
{
}
