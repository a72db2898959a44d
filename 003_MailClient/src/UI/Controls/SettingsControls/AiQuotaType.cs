/*
 * Names the kind of quota that a RemainingQuota reports, among three values.
 */
namespace MailClient.UI.Controls.SettingsControls;

public enum AiQuotaType
{
	AnonymousZaltavik,
	Customer,
	DemoMode,
}
