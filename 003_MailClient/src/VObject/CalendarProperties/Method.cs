/*
 * METHOD property values, always stored upper-case; the parsing constructor also trims the raw
 * text.
 */
using MailClient.VObject.Properties;

namespace MailClient.VObject.CalendarProperties;

/// <summary>The iTIP METHOD of a calendar (REQUEST, REPLY, CANCEL, ...).</summary>
public class Method : TextProperty
{
	public Method(string method)
		: base("METHOD", null, method.ToUpperInvariant())
	{
	}

	internal Method(string rawValue, IEnumerable<Parameter>? parameters)
		: base("METHOD", parameters, rawValue.Trim().ToUpperInvariant())
	{
	}

	/// <summary>
	/// Each of these static properties builds a new Method on every access, so the instances are
	/// never shared.
	/// </summary>
	public static Method Publish => new("PUBLISH");

	public static Method Request => new("REQUEST");

	public static Method Reply => new("REPLY");

	public static Method Add => new("ADD");

	public static Method Cancel => new("CANCEL");

	public static Method Refresh => new("REFRESH");

	public static Method Counter => new("COUNTER");

	public static Method DeclineCounter => new("DECLINECOUNTER");

	/// <summary>
	/// Converts to the stored, upper-cased text.
	/// </summary>
	public static explicit operator string(Method method) => method.Text;
}
