/*
 * Keeps a type available for binary deserialization of stored objects. The Obsolete attribute with
 * error set makes any compiled reference fail, and each member that would use an instance throws
 * NotSupportedException.
 */
using MailClient.Storage.Data;

namespace MailClient.Licensing;

[Serializable]
[Obsolete("Only used by binary deserialier", true)]
public class OXLicensingAccountConfiguration : global::MailClient.AccountConfiguration
{
	public OXLicensingAccountConfiguration()
		: base(string.Empty, global::MailClient.Accounts.CredentialsConfiguration.None, false, 0)
	{
	}

	/// <summary>
	/// Throws so a deserialized instance can never be treated as a usable account.
	/// </summary>
	public override global::MailClient.AccountType AccountType
	{
		get
		{
			throw new NotSupportedException();
		}
	}

	public override string ProtocolName
	{
		get
		{
			throw new NotSupportedException();
		}
	}

	public override global::MailClient.Accounts.IAccount CreateAccount(DataStore localDataStore, DataStore roamingDataStore, global::MailClient.Accounts.IBindingAccount bindingAccount, global::MailClient.Accounts.IInteractionController interactionController)
	{
		throw new NotSupportedException();
	}
}
