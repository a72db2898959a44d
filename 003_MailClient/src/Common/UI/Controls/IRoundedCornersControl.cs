namespace MailClient.Common.UI.Controls;

public interface IRoundedCornersControl
{
}
