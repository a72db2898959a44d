/*
 * License source used when no real licensing applies. It reports no restrictions, and its dialogs
 * and actions do nothing. Validate only enforces a beta expiry: after the later of a fixed cutoff
 * and three months past the assembly's commit date, it forces the account manager offline and
 * shows a message on the UI thread.
 */
using System.Windows.Forms;

namespace MailClient.Licensing;

public class NullLicenseSource : ILicenseSource, IDisposable
{
	public NullLicenseSource(LicensingManager licensingManager, IForcedOfflineController accountManager)
	{
		this.licensingManager = licensingManager;
		this.accountManager = accountManager;
	}

	public void Dispose()
	{
	}

	public void SetInitialOnlineState()
	{
	}

	public void Validate()
	{
		DateTime expirationDate = new DateTime(2022, 6, 15);
		// The expiry moves forward with newer builds, because the commit-based date replaces the
		// fixed one whenever it is later.
		DateTime commitExpirationDate = global::ThisAssembly.GitCommitDate.Date.AddMonths(3);
		if (expirationDate < commitExpirationDate)
		{
			expirationDate = commitExpirationDate;
		}
		if (DateTime.Now > expirationDate)
		{
			global::MailClient.Common.UI.Marshalling.SafeBeginInvoke(global::MailClient.Common.UI.Marshalling.InvokeForm, delegate()
			{
				// The application is forced offline before the message is shown, so it is already
				// offline while the box is open.
				this.accountManager.ForcedOffline = true;
				global::MailClient.Common.UI.MessageBox.Show(global::MailClient.UI.UIUtils.FindTopLevelForm(), string.Format("This Beta version of {0} was functional until {1}. Please update {0}. The application will now run in offline mode.", global::MailClient.BrandingUtils.BrandFullName, expirationDate.ToString("D")), global::MailClient.BrandingUtils.BrandFullName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			});
		}
	}

	public void ShowLicenseForm()
	{
	}

	public IEnumerable<global::MailClient.Licensing.Restrictions.Restriction> Restrictions
	{
		get
		{
			// An empty sequence, never null.
			yield break;
		}
	}

	public TRestrictionType GetRestriction<TRestrictionType>() where TRestrictionType : global::MailClient.Licensing.Restrictions.Restriction
	{
		// Always null, so LicensingManager registers nothing and every restriction check passes.
		return default(TRestrictionType);
	}

	public void ShowRestrictedFeatureMessage(IWin32Window owner, global::MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature feature)
	{
	}

	public void ShowAccountCountRestrictedMessage(IWin32Window owner, int accountCount)
	{
	}

	public void RequestTrial()
	{
	}

	public void ShowAIError(IWin32Window owner, global::MailClient.Protocols.AI.AIException exception)
	{
	}

	private readonly LicensingManager licensingManager;

	private readonly IForcedOfflineController accountManager;
}
