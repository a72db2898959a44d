// Stand-in for the BugMe crash-report library's ReportEnvelope: what goes with a report when it is sent (time, ids, the user's address and description).
namespace BugMe.Report;

public class ReportEnvelope
{
	public ReportEnvelope(DateTime reportTime, string guid, string hardwareGuid, string email, string description)
	{
		ReportTime = reportTime;
		Guid = guid;
		HardwareGuid = hardwareGuid;
		Email = email;
		Description = description;
	}

	public DateTime ReportTime { get; }

	public string Guid { get; }

	public string HardwareGuid { get; }

	public string Email { get; }

	public string Description { get; }
}
