using MailClient.VObject.CalendarParameters;
using MailClient.VObject.Properties;

namespace MailClient.VObject.CalendarProperties;

/// <summary>An ATTENDEE of an event or task.</summary>
public class Attendee : CalAddressProperty
{
	public Attendee(System.Uri address)
		: base("ATTENDEE", address)
	{
	}

	internal Attendee(string rawValue, IEnumerable<Parameter>? parameters)
		: base("ATTENDEE", rawValue, parameters)
	{
	}

	/// <summary>The participation status (PARTSTAT), e.g. ACCEPTED; NEEDS-ACTION when absent.</summary>
	public string PartStat
	{
		get => GetParameter(ParameterNames.PartStat) ?? "NEEDS-ACTION";
		set => SetParameter(ParameterNames.PartStat, value);
	}

	/// <summary>The ROLE, e.g. REQ-PARTICIPANT (the default).</summary>
	public string Role
	{
		get => GetParameter(ParameterNames.Role) ?? "REQ-PARTICIPANT";
		set => SetParameter(ParameterNames.Role, value);
	}
}
