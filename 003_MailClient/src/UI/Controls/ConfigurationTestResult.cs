namespace MailClient.UI.Controls;

/// <summary>
/// The outcome of a configuration test.
/// </summary>
public class ConfigurationTestResult
{
	public ConfigurationTestResult(ConfigurationTestResultCode code, string? message = null)
	{
		Code = code;
		Message = message;
	}

	public ConfigurationTestResultCode Code { get; }

	/// <summary>
	/// What went wrong, when the server told.
	/// </summary>
	public string? Message { get; }
}
