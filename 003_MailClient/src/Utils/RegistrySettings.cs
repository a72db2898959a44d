/*
 * Keeps registry-style settings in NSUserDefaults, where a backslash-separated subkey path such as
 * "A\B" maps to nested dictionaries under the top-level key "A". Reads walk the path with GetNode
 * and fall back to a default value. Writes go through GetOrCreateMutableNode, which swaps
 * immutable dictionaries on the path for mutable copies, applies the change and then stores the
 * top-level dictionary again. Each change calls SetNeedsSynchronization, which arms a one-shot
 * timer so that changes coalesce into one timestamp write and one Synchronize call. mainLock
 * guards access to defaults, and syncLock guards the scheduling flag.
 */
using Foundation;
using MailClient.ErrorReporter;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Windows.Forms.Mac;

namespace MailClient.Utils
{
	public static class RegistrySettings
	{
		/// <summary>
		/// Serializes access to defaults between the public members and the timer callback.
		/// </summary>
		private static object mainLock = new();

		/// <summary>
		///   How much time can pass before we try to save registry data to the disk.
		///   Setting this to 0 will cause synchronization to be performed immedietly after
		///   registry has been changed.
		///   This only applies to new registry changes. If some registry changes was already done
		///   but was not yet synchronized after the time, synchronization will be done once the
		///   time is up.
		/// </summary>
		private static int syncMinInterval = 200;

		/// <summary>
		/// True from the moment the timer is armed until its callback starts; while it is set,
		/// further changes arm no new timer.
		/// </summary>
		private static bool syncScheduled = false;

		private static object syncLock = new();
		private static Timer syncTimer = new(SyncTimerCallback);

		private static NSUserDefaults? _defaults;

		public const string ShowProfileManagerKey = "ShowProfileManager";
		public const string LastRunningVersion = "LastRunningVersion";

		public static IErrorReporterFactory ErrorReporterFactory
		{
			[return: NotNull]
			get;
			set;
		}

		public static string? FakedExecutablePath { get; set; }

		private static string TimestampKey = "__LastModified__";
		private static NSUserDefaults defaults => _defaults ??= NSUserDefaults.StandardUserDefaults;

		internal static NSUserDefaults GetSuite()
		{
			string? bundleId = NSBundle.MainBundle.BundleIdentifier;
			// For a bundle identifier "x.y.app" the suite name is "x.y.shared".
			return new NSUserDefaults(bundleId.Substring(0, bundleId.LastIndexOf('.')) + ".shared", NSUserDefaultsType.SuiteName);
		}

		public static T GetValue<T>(string key, T defaultValue, string? subKey = null)
		{
			lock (mainLock)
			{
				var node = GetNode(subKey);
				if (node == null)
				{
					return defaultValue;
				}
				else
				{
					return node.GetValue(key, defaultValue);
				}
			}
		}

		public static void SetValue<T>(string key, T newValue, string? subKey = null)
		{
			lock (mainLock)
			{
				GetOrCreateMutableNode(subKey, node => node.SetValue(key, newValue));
				SetNeedsSynchronization(key, subKey);
			}
		}

		/// <summary>
		/// Returns null as soon as a segment is missing or is not a dictionary, so GetValue then
		/// yields its default.
		/// </summary>
		private static NSObject? GetNode(string? path)
		{
			var node = (NSObject)defaults;
			var keys = string.IsNullOrEmpty(path) ? Array.Empty<string>() : path.Split('\\');
			foreach (var key in keys)
			{
				if (node.ValueForKey((NSString)key) is NSDictionary dict)
				{
					node = dict;
				}
				else
				{
					return null;
				}
			}
			return node;
		}

		/// <summary>
		/// With an empty path the action runs on defaults itself and nothing is stored back.
		/// </summary>
		private static void GetOrCreateMutableNode(string? key, Action<NSObject> action)
		{
			var node = (NSObject)defaults;
			var keys = string.IsNullOrEmpty(key) ? Array.Empty<string>() : key.Split('\\');
			NSMutableDictionary? immutableDict = null;
			foreach (var seg in keys)
			{
				var nent = (NSString)seg;
				NSMutableDictionary? ex;
				if (node.ValueForKey(nent) is NSDictionary dict)
				{
					ex = dict as NSMutableDictionary;
					if (ex == null)
					{
						ex = (NSMutableDictionary)dict.MutableCopy();
						node.SetValueForKey(ex, nent);
						SetNeedsSynchronization(key, null);
					}
				}
				else
				{
					ex = new NSMutableDictionary();
					node.SetValueForKey(ex, nent);
					SetNeedsSynchronization(key, null);
				}
				node = ex;
				// Remembers the dictionary under the first path segment, which contains every
				// deeper change.
				if (immutableDict == null)
				{
					immutableDict = node as NSMutableDictionary;
				}
			}
			action(node);
			// Removes the top-level dictionary and stores it again, so the nested change passes
			// through defaults rather than staying only in the held dictionary.
			if (immutableDict != null)
			{
				string keyLaw = keys[0];
				defaults.RemoveObject(keyLaw);
				defaults[keyLaw] = immutableDict;
			}
		}

		public static void RemoveSubkey(string key)
		{
			var segments = key.Split('\\');
			if (segments.Length == 0)
			{
				return;
			}
			var name = segments[^1];
			// For "A\B\C" the name is "C" and the parent is "A\B"; a key without a backslash has
			// the root as its parent.
			var parent = string.Join('\\', segments, 0, segments.Length - 1);
			lock (mainLock)
			{
				var node = GetNode(parent);
				if (node != null)
				{
					// Clears the entry by setting it to null under the parent; nothing happens
					// when the parent path does not exist.
					GetOrCreateMutableNode(parent, node => node.SetValue<string>(name, null));
					SetNeedsSynchronization(key, null);
				}
			}
		}

		public static string[] GetSubkeys(string subKey)
		{
			List<string> result = new List<string>();
			lock (mainLock)
			{
				// subKey is looked up as one top-level key, not split into a path; only entries
				// whose values are dictionaries count as subkeys.
				NSDictionary? dictionary = string.IsNullOrEmpty(subKey) ? defaults.ToDictionary() : defaults.DictionaryForKey(subKey);
				if (dictionary != null)
				{
					foreach (var key in dictionary.Keys)
					{
						if (dictionary[key] is NSDictionary)
						{
							result.Add(key.ToString());
						}
					}
				}
			}
			return result.ToArray();
		}

		public static string[] GetSubkeyValues(string subKey)
		{
			lock (mainLock)
			{
				NSDictionary? dictionary = string.IsNullOrEmpty(subKey) ? defaults.ToDictionary() : defaults.DictionaryForKey(subKey);
				if (dictionary != null)
				{
					// Returns every entry name, whether it holds a value or a nested dictionary.
					return dictionary.Keys.Select(x => x.ToString()).ToArray();
				}
			}
			return Array.Empty<string>();
		}

		public static void Clear()
		{
		}

		public static void SetNeedsSynchronization(string key, string? subKey)
		{
			// We don't need to start a timer for timestamp modifications in the root key.
			if (subKey == null && key == TimestampKey) return;

			lock (syncLock)
			{
				if (!syncScheduled)
				{
					syncScheduled = true;
					// Due in syncMinInterval milliseconds with no period, so it fires once.
					syncTimer.Change(syncMinInterval, Timeout.Infinite);
				}
			}
		}

		private static void SyncTimerCallback(object? state)
		{
			lock (syncLock)
			{
				// Cleared before waiting on mainLock, so a change made during this sync arms a new
				// round.
				syncScheduled = false;
			}

			lock (mainLock)
			{

				// Written directly rather than through SetValue, so it does not schedule another
				// sync.
				defaults.SetValueForKey((NSString)DateTime.UtcNow.Ticks.ToString(), (NSString)TimestampKey);
#pragma warning disable CS0618 // Type or member is obsolete
				defaults.Synchronize();
#pragma warning restore CS0618 // Type or member is obsolete
			}
		}
	}
}
