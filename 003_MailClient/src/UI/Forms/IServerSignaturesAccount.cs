using MailClient.Storage.Application.Snippet;

namespace MailClient.UI.Forms;

/// <summary>An account whose server keeps the user's signatures (they show among the local ones).</summary>
public interface IServerSignaturesAccount
{
	/// <summary>The signatures the server keeps: their names and HTML.</summary>
	Task<IReadOnlyList<(string Name, string Html)>> GetSignaturesAsync(CancellationToken cancellationToken);

	/// <summary>
	/// Stores the signature's HTML on the server (empty HTML clears it); false when the server
	/// did not take it.
	/// </summary>
	Task<bool> SetSignatureContentAsync(Snippet signature, string html, CancellationToken cancellationToken);
}
