/*
 * Keeps the startup profiles, each a name and database path, in the registry, and launches the
 * program on a chosen profile. A singleton created on first access loads the Profiles subkeys and
 * falls back to a default profile built from the DBLocation setting. It also makes sure some entry
 * is marked default. Add, Remove and ChangeDefaultToProfile edit the sorted set and then rewrite
 * every registry subkey through SaveProfiles. Add and Remove also raise ProfilesChanged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using MailClient.UI;
using MailClient.Utils;

namespace MailClient.Accounts
{
	internal class ProfileManager
	{
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1066:Implement IEquatable when overriding Equals", Justification = "Derived record of this record doesn't need comparison")]
		public record StartupProfile(string Name, string Path, bool IsDefault = false)
		{
			/// <summary>
			/// Only the default profile shows the localized default label in parentheses after its
			/// name.
			/// </summary>
			public string DisplayName =>
				IsDefault
					? Name + " (" + Resources.UI.Forms.DefaultProfile + ")"
					: Name;
		}

		const string ProfilesKey = "Profiles";
		const string PathValueName = "Path";
		const string IsDefaultValueName = "IsDefault";

		public const string LastStartedProfileRegistryKey = "LastStartedProfilePath";

		static ProfileManager? instance;

		/// <summary>
		/// Creating the instance also reads the registry, so the first access does that work.
		/// </summary>
		public static ProfileManager Instance
		{
			get {
				if (instance == null)
					instance = new ProfileManager();

				return instance;
			}
		}

		/// <summary>
		/// A default profile sorts first, and the rest sort by name and then path using
		/// culture-sensitive CompareTo. Records equal in all three fields compare as 0, so exact
		/// duplicates are dropped. Because IsDefault is part of the sort key, changing it means
		/// removing the record and adding a new one.
		/// </summary>
		public SortedSet<StartupProfile> Profiles { get; init; } = new(Comparer<StartupProfile>.Create((x, y) => {
			if (x.Name == y.Name && x.Path == y.Path && x.IsDefault == y.IsDefault)
				return 0;

			if (x.IsDefault)
				return -1;

			if (y.IsDefault)
				return 1;

			var nameComparison = x.Name.CompareTo(y.Name);
			if (nameComparison == 0)
				return x.Path.CompareTo(y.Path);

			return nameComparison;
		}));

		public event EventHandler<EventArgs>? ProfilesChanged;

		ProfileManager()
		{
			try {
				// Each subkey name is the profile name, and its values give the path and default
				// flag, with an empty path and false as the defaults.
				foreach (string key in RegistrySettings.GetSubkeys(ProfilesKey)) {
					string path = RegistrySettings.GetValue(PathValueName, string.Empty, $@"{ProfilesKey}\{key}");
					bool isDefault = RegistrySettings.GetValue(IsDefaultValueName, false, $@"{ProfilesKey}\{key}");

					Profiles.Add(new(key, path, isDefault));
				}

				if (Profiles.Count == 0)
					Profiles.Add(DefaultProfile());
			} catch {
				Profiles.Add(DefaultProfile());
			}

			// With no default, every profile sorts by name, so the first by name is swapped for a
			// default copy, which then moves to the front.
			if (!Profiles.Any(p => p.IsDefault)) {
				var firstProfile = Profiles.First();

				Profiles.Remove(firstProfile);
				Profiles.Add(new(firstProfile.Name, firstProfile.Path, true));
			}
		}

		static StartupProfile DefaultProfile()
		{
			// Uses the DBLocation value when it is non-empty, and otherwise the fallback from
			// CommonSettings.
			string path = RegistrySettings.GetValue("DBLocation", string.Empty);
			if (string.IsNullOrEmpty(path))
				path = CommonSettings.DefaultDBLocationFallbaack;

			return new(Resources.UI.Controls_base.Default, path, true);
		}

		public StartupProfile GetDefaultProfile()
		{
			return Profiles.First(p => p.IsDefault);
		}

		public StartupProfile? ProfileFromPath(string path)
		{
			if (string.IsNullOrWhiteSpace(path))
				return null;

			var fullPath = PathUtils.GetFullPath(path);

			// Both sides are expanded to full paths and compared ignoring case, so relative or
			// differently cased spellings of one path match.
			return Profiles.FirstOrDefault(p => PathUtils.GetFullPath(p.Path).Equals(fullPath, StringComparison.InvariantCultureIgnoreCase));
		}

		public StartupProfile Add(string name, string path, bool isDefault = false)
		{
			var profile = new StartupProfile(name, path, isDefault);
			Profiles.Add(profile);

			SaveProfiles();

			ProfilesChanged?.Invoke(this, EventArgs.Empty);

			return profile;
		}

		public void Remove(StartupProfile profile)
		{
			Profiles.Remove(profile);

			// Removing the default promotes the first remaining profile in sort order.
			if (profile.IsDefault)
				ChangeDefaultToProfile(Profiles.First(p => !p.IsDefault));

			SaveProfiles();

			ProfilesChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Unlike Add and Remove, this does not raise ProfilesChanged.
		/// </summary>
		public void ChangeDefaultToProfile(StartupProfile profile)
		{
			var oldDefault = Profiles.FirstOrDefault(p => p.IsDefault);

			// Record equality compares Name, Path and IsDefault, so passing the current default
			// does nothing.
			if (oldDefault == profile)
				return;

			if (oldDefault is not null)
				Profiles.Remove(oldDefault);

			Profiles.Remove(profile);

			if (oldDefault is not null)
				Profiles.Add(oldDefault with { IsDefault = false });

			Profiles.Add(profile with { IsDefault = true });

			SaveProfiles();
		}

		/// <summary>
		/// The profile path goes in as its own ArgumentList entry, so paths with spaces need no
		/// manual quoting.
		/// </summary>
		public static void LaunchProfile(StartupProfile profile)
		{
			var startInfo = new ProcessStartInfo(Program.ExecutablePath) {
				UseShellExecute = false,
				CreateNoWindow = true,
				RedirectStandardOutput = true,
			};
			startInfo.ArgumentList.Add("/dblocation");
			startInfo.ArgumentList.Add(profile.Path);

			Process.Start(startInfo);
		}

		public void SaveProfiles()
		{
			// Every existing subkey is deleted first, so renamed or removed profiles leave no
			// stale entries, and an empty set clears the list.
			foreach (string key in RegistrySettings.GetSubkeys(ProfilesKey))
				RegistrySettings.RemoveSubkey($@"{ProfilesKey}\{key}");

			if (Profiles.Count == 0)
				return;

			foreach (StartupProfile profile in Profiles) {
				RegistrySettings.SetValue(PathValueName, profile.Path, $@"{ProfilesKey}\{profile.Name}");
				// Non-default profiles pass null for IsDefault rather than false.
				RegistrySettings.SetValue(IsDefaultValueName, profile.IsDefault ? true : (bool?)null, $@"{ProfilesKey}\{profile.Name}");
			}
		}
	}
}
