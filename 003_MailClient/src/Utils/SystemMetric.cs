namespace MailClient.Utils;

public enum SystemMetric
{
	SM_MAXIMUMTOUCHES,
}
