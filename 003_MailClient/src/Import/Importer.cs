namespace MailClient.Import;

/// <summary>Reads data of another program (or an older version) and puts it into the import target.</summary>
public abstract class Importer : IDisposable
{
	/// <summary>Imports into the target, reporting to the progress; stops at cancellation.</summary>
	public abstract void Import(CancellationToken cancellationToken, IImportTarget target, IImportProgress progress);

	public virtual void Dispose()
	{
	}
}
