namespace MailClient.UI.Controls.SettingsControls;

/// <summary>
/// What is left of the artificial intelligence quota of the user, and when it is refilled.
/// </summary>
public class RemainingQuota
{
	public RemainingQuota(AiQuotaType type, long remainingAiTokens, DateTime? refillDate)
	{
		Type = type;
		RemainingAiTokens = remainingAiTokens;
		RefillDate = refillDate;
	}

	/// <summary>
	/// The kind of quota (of a customer, an anonymous user, the demo...).
	/// </summary>
	public AiQuotaType Type { get; }

	public long RemainingAiTokens { get; }

	/// <summary>
	/// When the quota is refilled, or null when it is not.
	/// </summary>
	public DateTime? RefillDate { get; }
}
