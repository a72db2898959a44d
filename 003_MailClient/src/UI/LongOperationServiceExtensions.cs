namespace MailClient.UI;

public static class LongOperationServiceExtensions
{
	/// <summary>
	/// Runs the operation; without the form it runs right here on the calling thread (a dialog
	/// opened from the UI thread that the operation itself needs would hang).
	/// </summary>
	public static bool InitOperation(this LongOperationService service, string name, Action<CancellationToken> operation, bool showLongOperationForm)
	{
		if (showLongOperationForm)
			return service.InitOperation(name, operation);
		operation(CancellationToken.None);
		return true;
	}
}
