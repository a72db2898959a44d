/*
 * Base of the address properties: the raw value is parsed into a URI on each read of Address, and
 * CN and SENT-BY are read from and written to the parameters.
 */
using MailClient.VObject.CalendarParameters;
using MailClient.VObject.Properties;
using MailClient.VObject.Values;

namespace MailClient.VObject.CalendarProperties;

/// <summary>A property naming a calendar user (ORGANIZER, ATTENDEE): the address, with CN and SENT-BY.</summary>
public abstract class CalAddressProperty : Property
{
	protected CalAddressProperty(string name, string rawValue, IEnumerable<Parameter>? parameters)
		: base(name, parameters, rawValue)
	{
	}

	protected CalAddressProperty(string name, System.Uri address)
		: base(name, null, address.OriginalString)
	{
	}

	/// <summary>
	/// The raw text is trimmed and accepted as relative or absolute; text that gives no URI falls
	/// back to a mailto URI built from Mail.MailAddress.Invalid, so Address never returns null.
	/// </summary>
	public System.Uri Address
		=> System.Uri.TryCreate(RawValue.Trim(), UriKind.RelativeOrAbsolute, out var uri) ? uri : new System.Uri("mailto:" + Mail.MailAddress.Invalid.Address);

	public string? CommonName
	{
		get => GetParameter(ParameterNames.CommonName);
		set => SetParameter(ParameterNames.CommonName, value);
	}

	public System.Uri? SentBy
	{
		get => System.Uri.TryCreate(GetParameter(ParameterNames.SentBy) ?? string.Empty, UriKind.Absolute, out var uri) ? uri : null;
		set => SetParameter(ParameterNames.SentBy, value?.OriginalString);
	}

	public override IReadOnlyList<Value> Values => new Value[] { new CalAddress(Address) };
}
