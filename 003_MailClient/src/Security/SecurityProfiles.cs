using MailClient.Storage.Data;

namespace MailClient.Security;

/// <summary>
/// The security profiles (signing and encryption settings) that account data of versions before
/// 9.1 refers to; they are kept in the same data store.
/// </summary>
public class SecurityProfiles
{
	public SecurityProfiles(DataStore dataStore)
	{
		DataStore = dataStore;
	}

	/// <summary>The data store the profiles are kept in.</summary>
	public DataStore DataStore { get; }
}
