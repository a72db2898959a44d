/*
 * An enum with two options: Auto (0, the default) and Classified.
 */
namespace MailClient.UI.Forms;

public enum MailClassificationTabsDefaultOptions
{
	Auto,
	Classified,
}
