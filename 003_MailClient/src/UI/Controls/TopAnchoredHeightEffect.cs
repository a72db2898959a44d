namespace MailClient.UI.Controls;

public class TopAnchoredHeightEffect
{
}
