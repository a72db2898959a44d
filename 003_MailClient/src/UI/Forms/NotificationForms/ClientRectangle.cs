/*
 * Declares a static class with no members, state or behaviour.
 */
namespace MailClient.UI.Forms.NotificationForms;

public static class ClientRectangle
{
}
