/*
 * Converts between DateTime and decimal seconds since 1970 UTC.
 */
using System.Globalization;

namespace MailClient.Accounts.IM;

/// <summary>A moment of a chat service, as seconds since 1970 (UTC) with a fraction.</summary>
public readonly struct Timestamp
{
	private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	public Timestamp(decimal totalSeconds)
	{
		TotalSeconds = totalSeconds;
	}

	public decimal TotalSeconds { get; }

	/// <summary>
	/// The cast truncates to whole ticks: 1.5 seconds gives 15,000,000 ticks.
	/// </summary>
	public DateTime ToDateTime() => Epoch.AddTicks((long)(TotalSeconds * TimeSpan.TicksPerSecond));

	public static Timestamp Parse(DateTime time)
	{
		// Converts to UTC first; decimal division keeps the tick fraction exactly.
		return new Timestamp((decimal)(time.ToUniversalTime() - Epoch).Ticks / TimeSpan.TicksPerSecond);
	}

	/// <summary>
	/// Invariant culture keeps a period as the decimal separator.
	/// </summary>
	public override string ToString() => TotalSeconds.ToString(CultureInfo.InvariantCulture);
}
