using System.Windows.Forms;
using MailClient.Common.UI.Controls;
using MailClient.Storage.Application.Snippet;
using MailClient.Storage.Data;
using MailClient.Storage.Snippet.Data;
using MailClient.UI.Forms;

namespace MailClient;

/// <summary>The user's snippets, kept in the profile's data store.</summary>
public class SnippetList : BaseSnippetList
{
	public SnippetList(DataStore dataStore)
		: base(dataStore)
	{
	}

	/// <summary>
	/// The menu items of the quick texts (in their order); clicking one runs the action with it.
	/// </summary>
	public ToolStripItem[] QuickTextMenuItems(Action<Snippet> action)
	{
		return SortedQuickTexts
			.Select(quickText => (ToolStripItem)new ToolStripMenuItemEx(quickText.Name, null, (s, e) => action(quickText)) { Tag = quickText })
			.ToArray();
	}

	/// <summary>
	/// Stores the signature's content on the server that keeps it; a signature of this computer
	/// has nothing to store there. False when the server did not take it.
	/// </summary>
	public async Task<bool> SaveServerSignatureContentAsync(Snippet signature, string content)
	{
		if (signature.Account is not IServerSignaturesAccount account)
			return true;
		return await account.SetSignatureContentAsync(signature, content, CancellationToken.None).ConfigureAwait(false);
	}

	/// <summary>
	/// Reads the signatures of the accounts' servers again: those read before from an account are
	/// replaced by the ones its server keeps now.
	/// </summary>
	public async Task RefreshServerSignaturesAsync(IEnumerable<IServerSignaturesAccount> accounts, CancellationToken cancellationToken)
	{
		foreach (var account in accounts)
		{
			cancellationToken.ThrowIfCancellationRequested();
			var signatures = await account.GetSignaturesAsync(cancellationToken).ConfigureAwait(false);
			foreach (var old in Signatures.Where(s => ReferenceEquals(s.Account, account)).ToList())
				Remove(old);
			int order = Signatures.Count;
			foreach (var (name, html) in signatures)
			{
				var signature = new Snippet(SnippetType.Signature, name, order++, true, html, string.Empty) { Account = account };
				Add(signature);
			}
		}
	}
}
