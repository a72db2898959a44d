namespace MailClient.UI.Controls;

public static class NestedFilter
{
}
