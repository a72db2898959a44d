namespace MailClient.UI.Controls.Mail;

public class MailPeekBodyEmptyCondition
{
}
