/*
 * An exception type adding no members to Exception; only its type tells it apart.
 */
namespace MailClient.UI.Controls.ControlMessageDetail;

public class HttpResponseMessageException : Exception
{
}
