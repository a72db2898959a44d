namespace MailClient.UI.Controls;

public class BottomAnchoredHeightEffect
{
}
