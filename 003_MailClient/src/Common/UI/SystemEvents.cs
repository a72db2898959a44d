using System.Runtime.InteropServices;

namespace MailClient.Common.UI;

/// <summary>
/// Notifications about the system: clock and time zone changes, regional settings changes and the
/// computer waking up. They come from the system's events (Microsoft.Win32.SystemEvents).
/// </summary>
public static class SystemEvents
{
	private static readonly object syncRoot = new object();
	private static bool hooked;
	private static EventHandler timeChanged;
	private static EventHandler localeChanged;
	private static EventHandler systemWokeUp;

	public static event EventHandler TimeChanged
	{
		add
		{
			lock (syncRoot)
			{
				Hook();
				timeChanged += value;
			}
		}
		remove
		{
			lock (syncRoot)
			{
				timeChanged -= value;
			}
		}
	}

	public static event EventHandler LocaleChanged
	{
		add
		{
			lock (syncRoot)
			{
				Hook();
				localeChanged += value;
			}
		}
		remove
		{
			lock (syncRoot)
			{
				localeChanged -= value;
			}
		}
	}

	public static event EventHandler SystemWokeUp
	{
		add
		{
			lock (syncRoot)
			{
				Hook();
				systemWokeUp += value;
			}
		}
		remove
		{
			lock (syncRoot)
			{
				systemWokeUp -= value;
			}
		}
	}

	private static void Hook()
	{
		if (hooked)
		{
			return;
		}
		hooked = true;
		try
		{
			Microsoft.Win32.SystemEvents.TimeChanged += (sender, e) => timeChanged?.Invoke(sender, e);
			Microsoft.Win32.SystemEvents.UserPreferenceChanged += (sender, e) =>
			{
				if (e.Category == Microsoft.Win32.UserPreferenceCategory.Locale)
				{
					System.Globalization.CultureInfo.CurrentCulture.ClearCachedData();
					localeChanged?.Invoke(sender, EventArgs.Empty);
				}
			};
			Microsoft.Win32.SystemEvents.PowerModeChanged += (sender, e) =>
			{
				if (e.Mode == Microsoft.Win32.PowerModes.Resume)
				{
					systemWokeUp?.Invoke(sender, EventArgs.Empty);
				}
			};
		}
		catch (Exception ex) when (ex is InvalidOperationException || ex is ExternalException || ex is NotSupportedException)
		{
			// No system event window can be created (no desktop session); nothing will be raised.
		}
	}
}
