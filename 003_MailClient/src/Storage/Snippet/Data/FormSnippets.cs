namespace MailClient.Storage.Snippet.Data;

public class FormSnippets : System.Windows.Forms.Form
{
}
