/*
 * An empty public class with no members, state or behaviour.
 */
namespace MailClient;

public class TranslateHelperLoader
{
}
