namespace MailClient.UI;

public interface ILongOperationService
{
	/// <summary>Runs the operation, showing a window that can cancel it when it takes long; false when it was cancelled.</summary>
	bool InitOperation(string name, Action<CancellationToken> operation, bool noActivate = false);
}
