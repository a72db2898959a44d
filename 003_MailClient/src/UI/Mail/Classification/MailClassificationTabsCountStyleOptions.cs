/*
 * Declares an enum of three named styles: badge, dot and parenthesis.
 */
namespace MailClient.UI.Mail.Classification;

public enum MailClassificationTabsCountStyleOptions
{
	Badge,
	Dot,
	Parenthesis,
}
