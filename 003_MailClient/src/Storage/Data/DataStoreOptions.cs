namespace MailClient.Storage.Data;

public enum DataStoreOptions
{
	CreateIfNotExists,
	DisableCompactor,
	WriteAheadLog,
}
