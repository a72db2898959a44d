namespace MailClient.UI.Forms;

public class FormLongOperation : System.Windows.Forms.Form
{
	/// <summary>Runs the operation through the program's long operation service (this window shows when it takes long).</summary>
	public static bool InitOperation(string name, Action<CancellationToken> operation)
		=> Program.LongOperationService.InitOperation(name, operation);
}
