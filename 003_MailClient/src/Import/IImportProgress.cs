namespace MailClient.Import;

/// <summary>Where an import reports what it does and how far it got.</summary>
public interface IImportProgress
{
	/// <summary>What is being imported now.</summary>
	void SetStatus(string status);

	/// <summary>How far the import got: <paramref name="done"/> of <paramref name="total"/>.</summary>
	void SetProgress(long done, long total);
}
