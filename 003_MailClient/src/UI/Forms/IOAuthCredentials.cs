/*
 * Declares an empty interface, which types can implement as a marker.
 */
namespace MailClient.UI.Forms;

public interface IOAuthCredentials
{
}
