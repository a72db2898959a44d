using System.Windows.Forms;
using MailClient.Resources;

namespace MailClient.Licensing;

/// <summary>Tells the user how long the trial or a subscription still runs and offers to get a licence.</summary>
public static class FormLicensesInfo
{
	/// <summary>
	/// Shows <paramref name="text"/> (the days left are already in it); <paramref name="subscriptionType"/>
	/// names the subscription that ends, if it is one. Choosing to get a licence opens the licence
	/// form of <paramref name="source"/>.
	/// </summary>
	public static void ShowLicenseInfo(IWin32Window owner, string text, int daysRemaining, string? subscriptionType = null, ILicenseSource? source = null)
	{
		string title = string.IsNullOrEmpty(subscriptionType) ? Application.ProductName : string.Format(Licensing_base.zaltaVikLicense, subscriptionType);
		MessageBoxIcon icon = daysRemaining <= 1 ? MessageBoxIcon.Warning : MessageBoxIcon.Information;
		if (source == null)
		{
			System.Windows.Forms.MessageBox.Show(owner, text, title, MessageBoxButtons.OK, icon);
			return;
		}
		if (System.Windows.Forms.MessageBox.Show(owner, text + Environment.NewLine + Environment.NewLine + Licensing_base.zaltaVikGetALicense + "?", title, MessageBoxButtons.YesNo, icon) == DialogResult.Yes)
			source.ShowLicenseForm();
	}
}
