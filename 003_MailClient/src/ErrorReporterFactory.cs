using MailClient.ErrorReporter;

namespace MailClient;

/// <summary>
/// Makes error reporters that know the profile location, the application and hardware ids and the
/// user's email address, as far as they have been handed in.
/// </summary>
public class ErrorReporterFactory : IErrorReporterFactory
{
	private readonly string hwGuid;
	private string? dbLocation;
	private string? applicationGuid;
	private string? emailAddress;

	public ErrorReporterFactory(string hwGuid)
	{
		this.hwGuid = hwGuid;
	}

	public MailClient.ErrorReporter.ErrorReporter Create()
	{
		string directory = string.IsNullOrEmpty(dbLocation) ? DefaultReportDirectory : Path.Combine(dbLocation, "Reports");
		return new MailClient.ErrorReporter.ErrorReporter(directory, applicationGuid, hwGuid, emailAddress);
	}

	private static string DefaultReportDirectory => Path.Combine(Path.GetTempPath(), "MailClient", "Reports");

	public void RetrieveDbLocation(string dbLocation)
	{
		this.dbLocation = dbLocation;
	}

	public void RetrieveApplicationGuid(string applicationGuid)
	{
		this.applicationGuid = applicationGuid;
	}

	/// <summary>Takes the address of the first account that has one, to put into reports.</summary>
	public void RetrieveEmailAddress(MailClient.Accounts.AccountManager accountManager)
	{
		emailAddress = accountManager.AccountConfigurations
			.OfType<BindingAccountConfiguration>()
			.Select(c => c.EmailAddress?.ToString())
			.FirstOrDefault(a => !string.IsNullOrEmpty(a));
	}
}
