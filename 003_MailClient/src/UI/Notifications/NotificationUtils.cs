using System;
using System.Collections.Generic;

namespace MailClient.UI.Notifications
{
	static class NotificationUtils
	{
		/// <summary>
		/// Translates dictionary into a **URL** encoded string parameters.
		/// E.g. 'foo=asd&amp;bar=xyz' translated from  {{"foo","asd"},{"bar","xyz"}}
		/// </summary>
		public static string EncodeDictionary(IDictionary<string, object> dict)
		{
			var sb = new System.Text.StringBuilder();
			foreach (var kv in dict)
			{
				if (sb.Length > 0)
				{
					sb.Append("&");
				}

				// Keys and values are percent-encoded, so '&' and '=' inside them cannot break the
				// format; a null value becomes an empty one, e.g. {"a", null} gives "a=".
				sb.AppendFormat("{0}={1}", Uri.EscapeDataString(kv.Key), Uri.EscapeDataString(kv.Value?.ToString() ?? String.Empty));
			}

			return sb.ToString();
		}

		/// <summary>
		/// Decodes **URL** parameters string to string dictionary
		/// </summary>
		public static Dictionary<string, string> DecodeDictionary(string encoded)
		{
			var ht = new Dictionary<string, string>();
			// encoded must not be null. Pairs with an empty key, such as those from "&&", are
			// skipped.
			foreach (var kv_pair in  encoded.Split('&'))
			{
				var kv = kv_pair.Split('=');
				// A pair with no '=' keeps its key with a null value, e.g. "flag" gives {"flag",
				// null}; any text after a second '=' is dropped.
				string key = kv.Length >= 1 ? kv[0] : null;
				string value = kv.Length >= 2 ? kv[1] : null;

				if (!String.IsNullOrEmpty(key))
				{
					// For a repeated key the last value wins.
					ht[Uri.UnescapeDataString(key)] = value == null ? null : Uri.UnescapeDataString(value);
				}
			}

			return ht;
		}
		
		/// <summary>
		/// Gets the contained notifications.
		/// Returns single notification or a list of notifications for grouped
		/// notifications.
		/// </summary>
		public static IEnumerable<Notification> GetContainedNotifications(Notification notification)
		{
			// A grouped notification yields its items rather than itself; any other notification,
			// including null, is yielded as is.
			if (notification is GroupedNotification groupedNotification)
			{
				foreach (var item in groupedNotification.Items)
				{
					yield return item;
				}
			}
			else
			{
				yield return notification;
			}
		}
	}
}
