/*
 * Declares an interface with no members, so implementing it requires nothing.
 */
namespace MailClient.UI.Controls.Mail;

public interface IControlWithSubItemView
{
}
