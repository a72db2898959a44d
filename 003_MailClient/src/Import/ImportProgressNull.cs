/*
 * Every member does nothing and DialogOwner gives null, so an import can run with no window.
 */
namespace MailClient.Import;

/// <summary>Progress that nobody watches.</summary>
public class ImportProgressNull : IImportProgress
{
	public void SetStatus(string status)
	{
	}

	public void SetProgress(long done, long total)
	{
	}

	public void Report(int completed, int total)
	{
	}

	public object DialogOwner => null;
}
