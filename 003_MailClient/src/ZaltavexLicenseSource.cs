using Licensing.Zaltavex;

namespace MailClient;

public class ZaltavexLicenseSource
{
	/// <summary>
	/// The licence last verified with the Zaltavex server (ZaltavexLicensingClient.Verify); null while none has
	/// been verified, so nothing reads as licensed without a real verified licence.
	/// </summary>
	public ZaltavexLicense? License { get; private set; }

	/// <summary>
	/// The trial runs while no licence is verified and a trial start is stored (as zaltaVikLicenseSource keeps it).
	/// </summary>
	public bool DemoMode => License == null && Program.Settings.LicenseDemoStart != 0;

	/// <summary>
	/// Thirty days from the stored trial start; a start later than now counts as now, so moving the clock does
	/// not lengthen the trial.
	/// </summary>
	public DateTime DemoModeExpiration
	{
		get
		{
			DateTime start = DateTime.FromBinary(Program.Settings.LicenseDemoStart);
			if (start > DateTime.UtcNow)
			{
				start = DateTime.UtcNow;
			}
			return start.AddDays(30);
		}
	}
}
