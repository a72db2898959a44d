/*
 * Maps a composite theme color object to one group named by parentGroup, holding a ThemeProperty
 * for each public instance property of its type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MailClient.ThemeEditor.Model.Mapping
{
	public class ComposedMapping : IMapping
	{
		#region Public Methods

		public Dictionary<string, List<ThemeProperty>> Map(PropertyInfo property, object parentObject, string parentGroup)
		{
			Type type = property.PropertyType;
			var attribute = property.GetCustomAttribute(typeof(MailClient.Common.UI.Themes.SerializeAsType), true);

			if (attribute != null)
			{
				// SerializeAsType replaces the declared type, so only that type's properties are
				// exposed.
				type = ((MailClient.Common.UI.Themes.SerializeAsType)attribute).TargetType;
			}

			var sourceObj = property.GetValue(parentObject);

			if (sourceObj == null)
			{
				// A null property value produces no mapping; ToolStripMapping skips null results.
				return null;
			}

			var themeProperties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public).Select(p => new ThemeProperty(p, sourceObj)).ToList();

			var mapping =
				new Dictionary<string, List<ThemeProperty>>
				{
					{ parentGroup, themeProperties }
				};

			return mapping;
		}

		#endregion Public Methods
	}
}
