/*
 * Four values from 0 to 3; NeverToAll equals BlockAll (1), so the two compare equal.
 */
namespace MailClient.UI.Controls.ControlMessageDetail;

public enum PrivacyExternalContentOption
{
	AllowSafeContentOnly,
	BlockAll,
	BlockAsk,
	Enabled,
	NeverToAll = BlockAll,
}
