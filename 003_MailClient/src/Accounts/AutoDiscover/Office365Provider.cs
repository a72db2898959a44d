using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace MailClient.Accounts.AutoDiscover;

/// <summary>
/// The autodiscover service of Microsoft 365, which answers for every domain hosted there (it
/// asks for the account's sign-in).
/// </summary>
public class Office365Provider : XmlProviderAutodiscover
{
	private static readonly Uri ServiceUri = new Uri("https://outlook.office365.com/autodiscover/autodiscover.xml");

	/// <summary>Microsoft 365 is not found through the directory.</summary>
	protected override IEnumerable<Uri> GetScpUris(string domainName, string ldapPath, int maxHops)
	{
		yield break;
	}

	protected override Task<IEnumerable<Uri>> GetCandidateUrisAsync(string domain, CancellationToken cancellationToken)
	{
		return Task.FromResult<IEnumerable<Uri>>(new[] { ServiceUri });
	}
}
