/*
 * Declares a public class with no members, so it holds no state.
 */
namespace MailClient.UI.Controls;

public class RemoteImageHandler
{
}
