namespace MailClient.UI.Forms;

public interface IChatAIService
{
}
