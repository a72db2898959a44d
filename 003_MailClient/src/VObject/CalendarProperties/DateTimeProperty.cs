/*
 * Parses date and date-time property values through TryParseValue, again on every read; DateTime
 * falls back to DateTime.MinValue and Values to an empty list when the text does not parse.
 */
using System.Globalization;
using MailClient.VObject.CalendarParameters;
using MailClient.VObject.Properties;
using MailClient.VObject.Values;

namespace MailClient.VObject.CalendarProperties;

/// <summary>A property holding a date or a date and time (DTSTART, DTEND, DUE, ...).</summary>
public class DateTimeProperty : Property
{
	public DateTimeProperty(string name, IEnumerable<Parameter>? parameters, string rawValue)
		: base(name, parameters, rawValue)
	{
	}

	/// <summary>
	/// The value: in UTC when it is given in UTC or with a time zone; as written (unspecified kind)
	/// for a floating time or a date.
	/// </summary>
	public DateTime DateTime => TryParseValue(RawValue, Parameters, out var value) ? value.Value : DateTime.MinValue;

	/// <summary>Whether the value is a date without a time.</summary>
	public bool IsDate => TryParseValue(RawValue, Parameters, out var value) && value.IsDate;

	public override IReadOnlyList<Value> Values
		=> TryParseValue(RawValue, Parameters, out var value) ? new Value[] { value } : Array.Empty<Value>();

	internal static bool TryParseValue(string rawValue, IEnumerable<Parameter>? parameters, out DateTimeValue value)
	{
		value = null!;
		string text = rawValue.Trim();
		if (text.Length == 0)
			return false;
		// Dashes and colons are dropped so extended forms parse like basic ones; an 8-character
		// result in yyyyMMdd form is taken as a plain date.
		string compact = text.Replace("-", string.Empty).Replace(":", string.Empty);
		if (compact.Length == 8 && DateTime.TryParseExact(compact, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
		{
			value = new DateTimeValue(date, true);
			return true;
		}
		bool utc = compact.EndsWith("Z", StringComparison.OrdinalIgnoreCase);
		string local = utc ? compact.Substring(0, compact.Length - 1) : compact;
		// A fraction after the seconds is cut off before parsing, since neither format below
		// accepts one.
		int dot = local.IndexOf('.');
		if (dot > 0)
			local = local.Substring(0, dot);
		// Both formats need the literal T between date and time; the second accepts times without
		// seconds.
		if (!DateTime.TryParseExact(local, new[] { "yyyyMMddTHHmmss", "yyyyMMddTHHmm" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dateTime))
			return false;
		if (utc)
		{
			value = new DateTimeValue(DateTime.SpecifyKind(dateTime, DateTimeKind.Utc), false);
			return true;
		}
		// Only the first TZID parameter and its first value are used; a zone the system cannot
		// find leaves the time floating rather than failing the parse.
		string? tzid = parameters?.FirstOrDefault(p => p.Name == ParameterNames.TimeZoneId)?.Values.FirstOrDefault();
		if (!string.IsNullOrEmpty(tzid) && TryFindTimeZone(tzid!, out var zone))
		{
			value = new DateTimeValue(TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(dateTime, DateTimeKind.Unspecified), zone), false);
			return true;
		}
		value = new DateTimeValue(DateTime.SpecifyKind(dateTime, DateTimeKind.Unspecified), false);
		return true;
	}

	private static bool TryFindTimeZone(string id, out TimeZoneInfo zone)
	{
		try
		{
			// Quotes and slashes around the identifier are trimmed before the system lookup;
			// exception types other than the two caught here propagate to the caller.
			zone = TimeZoneInfo.FindSystemTimeZoneById(id.Trim('"', '/'));
			return true;
		}
		catch (Exception e) when (e is TimeZoneNotFoundException or InvalidTimeZoneException)
		{
			zone = null!;
			return false;
		}
	}
}
