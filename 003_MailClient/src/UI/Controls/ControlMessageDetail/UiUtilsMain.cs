/*
 * A static class that declares no members, so nothing can call into it.
 */
namespace MailClient.UI.Controls.ControlMessageDetail;

public static class UiUtilsMain
{
}
