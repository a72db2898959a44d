/*
 * Why an update check runs: by hand, at launch or closure, or daily.
 */
namespace MailClient.Updates;

public enum UpdateReason
{
	ManualCheckOptionalUpdate,
	ManualCheckUpdate,
	ManualReportUsage,
	OnAppClosure,
	OnAppLaunch,
	Startup,
	UpdateRequestEveryDay,
}
