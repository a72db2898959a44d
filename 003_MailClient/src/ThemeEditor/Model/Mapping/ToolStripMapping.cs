/*
 * Splits a tool strip color object into editor color groups by property name. Four known
 * properties map to ColorGroupType groups, and all others are ignored. Each matched property is
 * expanded through the mapping TypeMappingFactory picks for it, with nested groups merged in, or
 * added directly as one ThemeProperty when no mapping applies.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using MailClient.Common.UI.Controls.ControlToolStrip.Colors;
using MailClient.Common.UI.Themes;

namespace MailClient.ThemeEditor.Model.Mapping
{
	public class ToolStripMapping : IMapping
	{
		#region Public Methods

		public Dictionary<string, List<ThemeProperty>> Map(PropertyInfo property, object parentObject, string parentGroup)
		{
			Dictionary<string, List<ThemeProperty>> retVal = new Dictionary<string, List<ThemeProperty>>();

			var sourceObj = property.GetValue(parentObject);

			Type type = property.PropertyType;
			var attribute = property.GetCustomAttribute(typeof(MailClient.Common.UI.Themes.SerializeAsType), true);

			if (attribute != null)
			{
				type = ((MailClient.Common.UI.Themes.SerializeAsType)attribute).TargetType;
			}

			foreach (PropertyInfo p in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
			{
				// Names outside these four give null, and that property is skipped.
				var group = p.Name switch
				   {
					   "ButtonColors" => Model.ColorGroupType.ElementaryButtonsToolStripButtons,
					   "HighlightedButtonColors" => Model.ColorGroupType.ElementaryButtonsToolStripButtonsHighlight,
					   "SeparatorColor" => Model.ColorGroupType.ElementaryButtonsToolStripSeparator,
					   "UnderlinedButtonColors" => Model.ColorGroupType.ElementaryButtonsToolStripButtonsUnderline,
					   _ => null
				   };

				if (group != null)
				{
					IMapping mapping = TypeMappingFactory.GetMapping(p);

					if (mapping != null)
					{
						var newMapping = mapping.Map(p, sourceObj, group);

						if (newMapping != null)
						{
							// Merges nested groups into the result, appending when a group key
							// already exists.
							foreach (var item in newMapping)
							{
								if( !retVal.ContainsKey(item.Key) )
								{
									retVal[item.Key] = new List<ThemeProperty>();
								}

								retVal[item.Key].AddRange(item.Value);
							}
						}
					}
					else
					{
						if( !retVal.ContainsKey(group) )
						{
							retVal[group] = new List<ThemeProperty>();
						}
						
						// Simple values such as a separator color are edited directly inside the
						// group.
						retVal[group].Add(new ThemeProperty(p, sourceObj));
					}
				}
			}

			return retVal;
		}

		#endregion Public Methods
	}
}
