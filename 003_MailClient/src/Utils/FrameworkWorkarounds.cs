using System;
using System.Reflection;

namespace MailClient.Utils
{
	class FrameworkWorkarounds
	{
		/// <summary>
		/// Fix for Microsoft breaking http: and https: uri schemes by introducing ability for default
		/// authentication via logged user and setting UseDefaultCredentials property type from bool to bool?
		///
		/// https://connect.microsoft.com/VisualStudio/feedback/details/495145/uri-breaks-with-schemename-http-exception-with-app-config-string
		/// </summary>
		public static void FixUriSchemes()
		{
			// GetSyntax and m_Flags are non-public UriParser members; if either is not found by
			// reflection the whole fix is skipped.
			var getSyntaxMethod = typeof(UriParser).GetMethod("GetSyntax", BindingFlags.Static | BindingFlags.NonPublic);
			var fieldInfo = typeof(UriParser).GetField("m_Flags", BindingFlags.Instance | BindingFlags.NonPublic);
			if (getSyntaxMethod != null && fieldInfo != null)
			{
				foreach (var scheme in new[] { "http", "https" })
				{
					var httpUri = (UriParser)getSyntaxMethod.Invoke(null, new object[] { scheme });
					if (httpUri != null)
					{
						// Current flag value
						var flagValue = (int)fieldInfo.GetValue(httpUri);
						// Update flag
						if ((flagValue & 0x1000000) != 0)
						{
							// Clears both bits of the 0x3000000 mask, but only when the 0x1000000
							// bit is set.
							fieldInfo.SetValue(httpUri, flagValue & ~0x3000000);
						}
					}
				}
			}
		}

		/// <summary>
		/// Intentionally empty; callers can invoke it without any effect.
		/// </summary>
		public static void FixDefaultProxy()
		{
		}

		/// <summary>
		/// Clears time zone cache on .NET introduction of bug DST that becomes invalid after few days.
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Event args</param>
		internal static void SystemEvents_TimeChanged(object sender, EventArgs e)
		{
			// Drops cached time zone data so later conversions reload the current rules after a
			// system time change.
			TimeZoneInfo.ClearCachedData();
		}
	}
}
