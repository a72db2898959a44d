/*
 * Builds the color group tree once and keeps it in a static cache. Each public static field of
 * ColorGroupType is read as a '/'-separated path, and each segment is found or created as a child
 * of the previous node, so paths that share a prefix merge into one branch. The shared Global
 * group is then appended to the root.
 */
using System;
using System.Linq;
using System.Reflection;

namespace MailClient.ThemeEditor.Model
{
	public static class ColorGroupTree
	{
		static ColorGroup cachedGroupsRoot;

		public static ColorGroup ReadTree()
		{
			if (cachedGroupsRoot != null)
				return cachedGroupsRoot;

			var type = typeof(ColorGroupType);

			// The root's empty Type makes top-level paths start without a slash, e.g. "forms/main"
			// rather than "/forms/main".
			cachedGroupsRoot = new ColorGroup("");

			var fields = type.GetFields(BindingFlags.Public | BindingFlags.Static);
			foreach (var field in fields)
			{
				var lvl1s = (field.GetValue(null) as string)?.Split('/') ?? Array.Empty<string>();
				var group = cachedGroupsRoot;
				foreach (string lvl1 in lvl1s)
				{
					group = TryCreate(lvl1, group);
				}
			}

			cachedGroupsRoot.SubGroups.Add(ColorGroup.Global);

			return cachedGroupsRoot;
		}

		private static ColorGroup TryCreate(string name, ColorGroup parent)
		{
			var lvl1 = parent.SubGroups.FirstOrDefault(s => s.Type == name);
			if (lvl1 != null)
				return lvl1;

			lvl1 = new ColorGroup(name);
			parent.SubGroups.Add(lvl1);
			lvl1.ParentGroup = parent;
			return lvl1;
		}
	}
}
