/*
 * Declares a public class that has no members of its own.
 */
namespace MailClient.Import;

public class ImportTargetSearchFolder
{
}
