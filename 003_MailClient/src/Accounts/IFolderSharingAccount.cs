using MailClient.Storage.Application;

namespace MailClient.Accounts;

/// <summary>An account whose server lets the user open the folders other users share with them.</summary>
public interface IFolderSharingAccount
{
	/// <summary>Opens the shared folder of the invitation in the account and gives it.</summary>
	Task<Folder> AcceptSharingInvitationAsync(SharingInvitationInfo invitation, CancellationToken cancellationToken);
}
