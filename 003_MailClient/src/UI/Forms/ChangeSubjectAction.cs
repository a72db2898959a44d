namespace MailClient.UI.Forms;

public class ChangeSubjectAction
{
}
