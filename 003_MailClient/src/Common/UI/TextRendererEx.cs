namespace MailClient.Common.UI;

public class TextRendererEx
{
}
