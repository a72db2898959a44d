/*
 * Reports whether any network connection is up, and passes the system's availability changes on to
 * its own subscribers as OnlineStatusEventArgs with a null sender. The system event is hooked only
 * while at least one subscriber is registered, and both accessors hold a lock on the type.
 */
using System.Net.NetworkInformation;
using MailClient.Accounts;

namespace MailClient.Net;

/// <summary>Whether a network is reachable, and a notice when that changes.</summary>
public static class NetworkAvailability
{
	private static EventHandler<OnlineStatusEventArgs>? networkAvailabilityChanged;

	public static bool IsNetworkAvailable => NetworkInterface.GetIsNetworkAvailable();

	public static event EventHandler<OnlineStatusEventArgs> NetworkAvailabilityChanged
	{
		add
		{
			lock (typeof(NetworkAvailability))
			{
				// Hooks the system event only for the first subscriber, so it is never hooked
				// twice.
				if (networkAvailabilityChanged == null)
					NetworkChange.NetworkAvailabilityChanged += OnNetworkAvailabilityChanged;
				networkAvailabilityChanged += value;
			}
		}
		remove
		{
			lock (typeof(NetworkAvailability))
			{
				networkAvailabilityChanged -= value;
				if (networkAvailabilityChanged == null)
					NetworkChange.NetworkAvailabilityChanged -= OnNetworkAvailabilityChanged;
			}
		}
	}

	private static void OnNetworkAvailabilityChanged(object? sender, NetworkAvailabilityEventArgs e)
		=> networkAvailabilityChanged?.Invoke(null, new OnlineStatusEventArgs(e.IsAvailable));
}
