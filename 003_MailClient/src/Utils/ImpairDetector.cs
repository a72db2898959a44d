/*
 * Finds unbalanced enter/exit log lines. Process counts each marker line under the text that
 * follows the marker, reset lines clear keys, and WriteLine prints the keys whose enter and exit
 * counts differ.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace MailClient.Utils
{
	public class ImpairDetector
	{
		protected string enter;
		protected string exit;
		protected string reset;
		protected Dictionary<string, int> enters;
		protected Dictionary<string, int> exits;

		public ImpairDetector(string enter, string exit, string reset)
		{
			this.enter = enter;
			this.exit = exit;
			this.reset = reset;
			enters = new Dictionary<string, int>();
			exits = new Dictionary<string, int>();
		}

		public void Process(string line)
		{
			// A reset line clears its key from both counters, because each call falls back to the
			// reset check.
			Inc(line, enters, enter, reset);
			Inc(line, exits, exit, reset);
		}

		#region Private methods
		private void Inc(string line, Dictionary<string, int> dictionary, string prefix, string reset)
		{
			// Any null argument makes this counter skip the line.
			if (line == null || prefix == null || reset == null)
			{
				return;
			}
			var index = line.IndexOf(prefix);
			if (index != -1)
			{
				// The key is the text after the first marker, so 'x ENTER, Sync,A' counts under
				// 'Sync,A'.
				var key = line.Substring(index + prefix.Length);
				int count;
				if (!dictionary.TryGetValue(key, out count))
				{
					count = 0;
				}
				dictionary[key] = ++count;
			}
			else if ((index = line.IndexOf(reset)) != -1)
			{
				var key = line.Substring(index + reset.Length);
				dictionary.Remove(key);
				// For 'Sync,B', every key starting with 'Sync' is also dropped, while a key with
				// no comma removes only itself.
				var commaIndex = key.IndexOf(",", StringComparison.Ordinal);
				if (commaIndex != -1)
				{
					List<string> subkeys = new List<string>();
					var subkey = key.Substring(0, commaIndex);
					foreach (var pair in dictionary)
					{
						if (pair.Key.StartsWith(subkey))
						{
							subkeys.Add(pair.Key);
						}
					}
					foreach (var sk in subkeys)
					{
						dictionary.Remove(sk);
					}
				}
			}
		}

		public void WriteLine(TextWriter writer)
		{
			var entersCount = 0;
			foreach (var enter in enters)
			{
				int exit;
				if (!exits.TryGetValue(enter.Key, out exit))
				{
					exit = 0;
				}
				// Keys found only in exits are never reported; two enters and one exit print
				// 'Sync,A, 2/1'.
				if (enter.Value != exit)
				{
					entersCount++;
					writer.WriteLine($"{enter.Key}, {enter.Value}/{exit}");
				}
			}
			if (entersCount == 0)
			{
				writer.WriteLine("<None>");
			}
		}
		#endregion
	}
}
