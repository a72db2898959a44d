/*
 * Subscribes a calendar feed URL as a calendar folder under a WebCal account. The five-argument
 * Subscribe looks for the account by configuration UID, then by account name, and creates one if
 * neither matches. It then stops if the URL is not absolute or matches the URL stored on an
 * existing subfolder. Otherwise it creates a shared calendar folder whose unique id is the URL and
 * starts a full synchronization. The one-argument overload rewrites webcal and webcals schemes to
 * http and https and delegates with fresh GUIDs and a fixed group name.
 */
using System;
using System.Linq;
using MailClient.Protocols.WebCal;

namespace MailClient.Accounts
{
	internal static class InternetCalendars
	{
		/// <summary>
		/// uid may be null, since it is only compared and stored. When localizedName is given it
		/// becomes the display name, flagged through displayNameIsTemporary.
		/// </summary>
		public static void Subscribe(AccountManager accountManager, string uid, string group, string name, string? localizedName, string url)
		{
			if (accountManager == null)
				throw new ArgumentNullException(nameof(accountManager));

			if (group == null)
				throw new ArgumentNullException(nameof(group));

			if (name == null)
				throw new ArgumentNullException(nameof(name));

			if (url == null)
				throw new ArgumentNullException(nameof(url));

			// A UID match is tried first, and the group name is only a fallback.
			var account = accountManager.Accounts.OfType<WebCalAccount>().Where(a => a.Configuration.ConfigurationUID == uid).FirstOrDefault();
			if (account == null)
				account = accountManager.Accounts.OfType<WebCalAccount>().Where(a => a.Configuration.AccountName == group).FirstOrDefault();

			if (account == null) {
				// A new configuration takes the group as its account name and keeps the requested
				// UID, so a later call with the same uid finds it.
				var configuration = new WebCalAccountConfiguration(group, true) { ConfigurationUID = uid };
				account = (WebCalAccount)Program.AccountManager.Add(configuration, "InternetCalendars");
			}

			// The URL is checked only after the account lookup, so an invalid URL still leaves a
			// newly created account in place.
			if (!Uri.TryCreate(url, UriKind.Absolute, out var uri))
				return;

			var existingFolders = account?.FolderCache.AccountFolder?.Subfolders;
			if (existingFolders != null) {
				foreach (var folder in existingFolders) {
					// Duplicates match on scheme, host, port, path and query, ignoring case and
					// any fragment. Subfolders whose unique id is not an absolute URL are skipped.
					if (folder.dataObject.UniqueId is string existing && Uri.TryCreate(existing, UriKind.Absolute, out var existingUri) &&
						Uri.Compare(uri, existingUri, UriComponents.HttpRequestUrl, UriFormat.SafeUnescaped, StringComparison.InvariantCultureIgnoreCase) == 0) {

						return;
					}
				}
			}

			var folderObject = new Storage.Application.Folder(account!, Storage.Application.FolderType.Calendar, name, '/', Storage.FolderFlags.SubscriberCompose | Storage.FolderFlags.Shared );
			if (localizedName != null) {
				folderObject.dataObject.Properties["displayName"] = localizedName;
				folderObject.dataObject.Properties["displayNameIsTemporary"] = true;
			}

			// The raw URL string is stored, not the parsed Uri, and the duplicate check above
			// parses it again.
			folderObject.dataObject.UniqueId = url;

			var accountFolder = ((SynchronizableAccount)account)?.FolderCache.AccountFolder;
			if (accountFolder is null) {
				return;
			}
			var subscribedFolder = accountFolder.CreateFolder(folderObject);
			// CreateFolder may return null, in which case no synchronization starts.
			subscribedFolder?.Synchronize(full: true, flagsOnly: false);
		}

		public static void Subscribe(AccountManager accountManager, string url)
		{
			// Throws for a relative or malformed URL, whereas the overload it calls returns
			// quietly.
			var uri = new Uri(url, UriKind.Absolute);
			if (uri.Scheme.Equals("webcals", StringComparison.OrdinalIgnoreCase)) {
				url = string.Concat("https".AsSpan(), url.AsSpan(7));
			} else if (uri.Scheme.Equals("webcal", StringComparison.OrdinalIgnoreCase)) {
				url = string.Concat("http".AsSpan(), url.AsSpan(6));
			}

			// Each call gets a new random uid, so the account is found by the "Internet Calendars"
			// name. The folder name is also a random GUID, and the URL doubles as the display
			// name.
			Subscribe(accountManager, Guid.NewGuid().ToString(), "Internet Calendars", Guid.NewGuid().ToString(), url, url);
		}
	}
}
