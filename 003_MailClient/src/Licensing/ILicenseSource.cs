using System.Windows.Forms;
using MailClient.Licensing.Restrictions;
using MailClient.Protocols.AI;

namespace MailClient.Licensing;

/// <summary>Where the licence and its restrictions come from, and how they are shown to the user.</summary>
public interface ILicenseSource : IDisposable
{
	/// <summary>The restrictions of the licence.</summary>
	IEnumerable<Restriction> Restrictions { get; }

	/// <summary>Takes the program offline when the licence says so, before the accounts go online.</summary>
	void SetInitialOnlineState();

	/// <summary>Checks the licence (with its server where there is one) and applies the result.</summary>
	void Validate();

	void ShowLicenseForm();

	TRestrictionType GetRestriction<TRestrictionType>() where TRestrictionType : Restriction;

	void ShowRestrictedFeatureMessage(IWin32Window owner, FeatureRestriction.RestrictedFeature feature);

	void ShowAccountCountRestrictedMessage(IWin32Window owner, int accountCount);

	void RequestTrial();

	void ShowAIError(IWin32Window owner, AIException exception);
}
