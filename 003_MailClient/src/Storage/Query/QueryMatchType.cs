/*
 * Comparison modes for QueryCondition.Compare; Equal ignores case between two strings.
 */
namespace MailClient.Storage.Query;

public enum QueryMatchType
{
	Equal,
	Contains,
	ContainsIgnoreCase,
	Greater,
	Less,
}
