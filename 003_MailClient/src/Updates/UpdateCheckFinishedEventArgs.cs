/*
 * Carries the result of an update check: the offered version and its files.
 */
namespace MailClient.Updates;

public class UpdateCheckFinishedEventArgs : EventArgs
{
	public UpdateCheckFinishedEventArgs(UpdateInfo updateInfo)
	{
		UpdateInfo = updateInfo;
	}

	public UpdateInfo UpdateInfo { get; }
}
