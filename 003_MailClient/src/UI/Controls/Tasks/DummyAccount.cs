/*
 * An empty class, with no members or behaviour of its own.
 */
namespace MailClient.UI.Controls.Tasks;

public class DummyAccount
{
}
