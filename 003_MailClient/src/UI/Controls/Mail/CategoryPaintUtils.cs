namespace MailClient.UI.Controls.Mail;

public static class CategoryPaintUtils
{
}
