namespace MailClient.Updates;

/// <summary>
/// Checks for, downloads and installs new versions, and carries the licensing data and remote
/// settings that the update server hands back.
/// </summary>
public interface IUpdateManager
{
	event Action RemoteSettingsUpdated;

	event EventHandler<UpdateCheckFinishedEventArgs> UpdateCheckFinished;

	ManualResetEvent UpdateFinishedEvent { get; }

	bool UpdateCheckPending { get; }

	bool UpdateServerReached { get; }

	string UpdateServerError { get; }

	string? LicensingData { get; }

	string ClientTag { get; }

	string UpdateUrl { get; set; }

	void CheckAsync(bool userInvoked, bool silent = false, UpdateReason reason = UpdateReason.ManualCheckUpdate);

	void UpdateByService();

	string GetUpdateURL();

	string GeneratePersonalString(bool skipFieldsFromDb = false);

	void RunSetup(IEnumerable<UpdateFileItem> files, bool fullUI, bool exit = true);
}
