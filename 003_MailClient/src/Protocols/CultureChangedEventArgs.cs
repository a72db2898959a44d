/*
 * Carries the culture that a culture change event reports to its handlers.
 */
using System.Globalization;

namespace MailClient.Protocols;

public class CultureChangedEventArgs : EventArgs
{
	public CultureChangedEventArgs(CultureInfo culture)
	{
		Culture = culture;
	}

	public CultureInfo Culture { get; }
}
