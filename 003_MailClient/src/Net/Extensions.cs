/*
 * Reports whether a network interface lists any DNS server that is not a loopback address. A null
 * list, an empty list or a list of only loopback entries gives false.
 */
using System.Net;
using System.Net.NetworkInformation;

namespace MailClient.Net;

static class Extensions
{
	public static bool HasNonLoopbackDns(this IPInterfaceProperties ipProperties)
	{
		var dnsAddresses = ipProperties.DnsAddresses;

		if (dnsAddresses != null && dnsAddresses.Count > 0)
		{
			foreach (var address in dnsAddresses)
			{
				if (!IPAddress.IsLoopback(address))
				{
					return true;
				}
			}
		}

		return false;
	}
}
