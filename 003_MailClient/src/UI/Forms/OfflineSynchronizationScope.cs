/*
 * Three offline synchronization scopes; values run 0 to 2 in declaration order.
 */
namespace MailClient.UI.Forms;

public enum OfflineSynchronizationScope
{
	LastThreeMonths,
	None,
	WholeBody,
}
