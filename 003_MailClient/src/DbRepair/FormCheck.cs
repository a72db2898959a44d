using System.Windows.Forms;
using MailClient.UI.Forms;

namespace MailClient.DbRepair;

/// <summary>
/// The splash screen while the profile's databases are checked and repaired before the program
/// goes on starting; Finished says when the check is over (Succeeded: every database is sound).
/// </summary>
public class FormCheck : FormSplashScreen
{
	private readonly string location;
	private readonly bool checkAll;
	private Label? labelStatus;

	public FormCheck(string location, bool checkAll)
	{
		this.location = location;
		this.checkAll = checkAll;
		labelStatus = new Label
		{
			Dock = DockStyle.Bottom,
			AutoSize = false,
			Height = 20,
			TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
			BackColor = System.Drawing.Color.Transparent,
			ForeColor = GrayColor,
			Text = MailClient.Resources.UI.Forms.DatabaseCheckChecking,
		};
		panelContent.Controls.Add(labelStatus);
	}

	public event EventHandler? Finished;

	public bool Succeeded { get; private set; }

	/// <summary>What the check found, once it is finished.</summary>
	public string Report { get; private set; } = string.Empty;

	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		Task.Run(() => DatabaseCheck.CheckAndRepair(location, checkAll)).ContinueWith(task =>
		{
			if (task.IsFaulted)
			{
				Succeeded = false;
				Report = task.Exception!.GetBaseException().Message;
			}
			else
			{
				Succeeded = task.Result.All(r => r.Succeeded);
				Report = DatabaseCheck.Describe(location, task.Result);
			}
			Finished?.Invoke(this, EventArgs.Empty);
		}, TaskScheduler.FromCurrentSynchronizationContext());
	}

	/// <summary>Takes the check's status line away, leaving the plain splash screen.</summary>
	public override void CleanSplashScreen()
	{
		if (labelStatus == null)
			return;
		panelContent.Controls.Remove(labelStatus);
		labelStatus.Dispose();
		labelStatus = null;
	}
}
