/*
 * Declares the enum RuleMoveResult with two members, RuleNotFound and ServerFailure.
 */
namespace MailClient.UI.Forms;

public enum RuleMoveResult
{
	RuleNotFound,
	ServerFailure,
}
