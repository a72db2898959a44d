/*
 * Declares RuleType with two members, BlacklistAddresses and Client.
 */
namespace MailClient.UI.Forms;

public enum RuleType
{
	BlacklistAddresses,
	Client,
}
