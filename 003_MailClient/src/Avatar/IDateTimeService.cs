namespace MailClient.Avatar;

/// <summary>The clock, so that time can be given in tests.</summary>
public interface IDateTimeService
{
	DateTime UtcNow { get; }
}
