using MailClient.Storage.Data;

namespace MailClient;

/// <summary>The profile's main data file when there is none yet: an empty one.</summary>
public static class EmptyMainDatafileStorage
{
	/// <summary>Creates the store's main data file (main.dat), empty, if it is missing.</summary>
	public static void CreateMainDatafile(DataStore dataStore)
	{
		using var connection = dataStore.OpenConnection(DataStore.MainFileName);
	}
}
