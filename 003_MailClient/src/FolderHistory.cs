using MailClient.Accounts;
using MailClient.ErrorReporter;

namespace MailClient;

/// <summary>The folders used last for moving (or copying) items, kept in the settings.</summary>
public class FolderHistory : FolderHistoryBase
{
	private readonly MailClient.Settings.Settings settings;
	private readonly IErrorReporterFactory errorReporterFactory;
	private readonly AccountManager accountManager;

	public FolderHistory(int maxCount, MailClient.Settings.Settings settings, IErrorReporterFactory errorReporterFactory, AccountManager accountManager, FolderHistoryType type)
		: base(maxCount, type)
	{
		this.settings = settings;
		this.errorReporterFactory = errorReporterFactory;
		this.accountManager = accountManager;
	}
}
