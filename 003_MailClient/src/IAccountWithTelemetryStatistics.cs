namespace MailClient;

/// <summary>An account that can report how its protocol is used, for the anonymous usage statistics.</summary>
public interface IAccountWithTelemetryStatistics
{
	/// <param name="withoutEmailContent">Whether the statistics must leave out anything of the messages' content.</param>
	void EnableTelemetry(bool withoutEmailContent);

	void DisableTelemetry(bool withoutEmailContent);

	/// <summary>The statistics gathered since they were enabled; null when there are none.</summary>
	Dictionary<string, object>? GetTelemetryStatistics();
}
