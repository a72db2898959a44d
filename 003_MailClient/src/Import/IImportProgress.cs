namespace MailClient.Import;

/// <summary>Where an import reports what it does and how far it got.</summary>
public interface IImportProgress
{
	/// <summary>What is being imported now.</summary>
	void SetStatus(string status);

	/// <summary>How far the import got: <paramref name="done"/> of <paramref name="total"/>.</summary>
	void SetProgress(long done, long total);

	/// <summary>How far the import got, in units of work: <paramref name="completed"/> of <paramref name="total"/>.</summary>
	void Report(int completed, int total);

	/// <summary>The window that dialogs of the import belong to (null: none).</summary>
	object DialogOwner { get; }
}
