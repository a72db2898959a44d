/*
 * Flags a data store is opened with; DataStore tests them with HasFlag.
 */
namespace MailClient.Storage.Data;

[Flags]
public enum DataStoreOptions
{
	None = 0,
	CreateIfNotExists = 1,
	DisableCompactor = 2,
	WriteAheadLog = 4,
}
