/*
 * Hands out the system clock as an IDateTimeService, reading DateTime.UtcNow afresh on each
 * access.
 */
namespace MailClient.Avatar;

public static class DateTimeServiceFactory
{
	/// <summary>The system clock.</summary>
	public static IDateTimeService CreateFromSystem() => new SystemDateTimeService();

	private sealed class SystemDateTimeService : IDateTimeService
	{
		public DateTime UtcNow => DateTime.UtcNow;
	}
}
