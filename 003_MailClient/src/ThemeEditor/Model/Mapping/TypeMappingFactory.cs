/*
 * Chooses how the theme editor expands a property. Simple values (int, Color, bool,
 * RoundedCorners) get no mapping and are edited directly. Tool strip colors get ToolStripMapping,
 * and the listed color types get ComposedMapping.
 */
using System.Reflection;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlToolStrip.Colors;
using MailClient.Common.UI.Themes.CalendarColors;
using MailClient.Common.UI.Themes.ContextMenuStripColors;
using MailClient.Common.UI.Themes.DataGridColors;
using MailClient.Common.UI.Themes.ItemCardsColors;
using MailClient.Common.UI.Themes.TreeViewColors;
using System;

namespace MailClient.ThemeEditor.Model.Mapping
{
	public static class TypeMappingFactory
	{
		#region Internal Fields

		internal static Type[] simpleTypes = new[] { typeof(int), typeof(System.Drawing.Color), typeof(bool), typeof(RoundedCorners) };

		#endregion Internal Fields

		#region Public Methods

		public static IMapping GetMapping(PropertyInfo property)
		{
			// An exact type match is required; types derived from these are not treated as simple.
			if (System.Linq.Enumerable.Contains(simpleTypes, property.PropertyType))
			{
				return null;
			}

			// Tool strip colors are checked first, so a type that also implements a listed color
			// interface still gets ToolStripMapping.
			if (typeof(IToolStripColors).IsAssignableFrom(property.PropertyType))
			{
				return new ToolStripMapping();
			}

			if ( 
			    typeof(IButtonBaseColors).IsAssignableFrom(property.PropertyType) ||
			    typeof(IDataGridColors).IsAssignableFrom(property.PropertyType) ||
			    typeof(IDataGridHeaderColors).IsAssignableFrom(property.PropertyType) ||
			    typeof(ITreeViewColors).IsAssignableFrom(property.PropertyType) ||
			    typeof(IItemCardsColors).IsAssignableFrom(property.PropertyType) ||
			    typeof(MenuColors).IsAssignableFrom(property.PropertyType) ||
			    typeof(ICalendarColors).IsAssignableFrom(property.PropertyType)
			)
			{
				return new ComposedMapping();
			}

			// Any other type returns null, which callers treat like a simple value.
			return null;
		}

		#endregion Public Methods
	}
}
