/*
 * Sorts the public properties of a color theme into color group paths so the editor can list, for
 * each group node, the properties to edit. The constructor reflects over the theme's runtime type
 * and passes each property to AddThemeProperty. That method first tries a fixed table keyed by
 * property name, then falls back to the Group attribute on the IColorTheme member of the same
 * name. Properties whose type has a mapping are stored hidden, and their expansion is added under
 * paths returned by the mapping. GetProperties then looks a group up by its FullPath.
 */
using MailClient.Common.UI.Themes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MailClient.ThemeEditor.Model
{
	public class ThemeGroupMapping
	{
		/// <summary>
		/// Cached Type objects used by MappingByGroup to find the interface property and to compare
		/// the attribute's exact type.
		/// </summary>
		static Type iColorType = typeof(IColorTheme);
		static Type groupAttributeType = typeof(Group);

		/// <summary>
		/// Maps a group path to the properties shown under it; a list is created the first time
		/// each path is used.
		/// </summary>
		Dictionary<string, List<ThemeProperty>> propertyToGroups;
		SerializableColorTheme theme;

		public IColorTheme Theme => theme;

		/// <summary>
		/// Properties are read from the runtime type of the theme, so public properties a subclass
		/// adds are mapped too.
		/// </summary>
		public ThemeGroupMapping(SerializableColorTheme theme)
		{
			this.theme = theme;
			var type = theme.GetType();
			propertyToGroups = new Dictionary<string, List<ThemeProperty>>();

			foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				AddThemeProperty(property);
			}
		}

		/// <summary>
		/// Name-based table checked before attributes. An unlisted name returns string.Empty, which
		/// AddThemeProperty takes as the signal to fall back. The global entries use
		/// ColorGroup.Global.FullPath, which is "global" while that group has no parent.
		/// </summary>
		string MappingByPropertyName(PropertyInfo property)
		{
			return property.Name switch
			{
				// forms
				"SendMailFormBackground" => ColorGroupType.FormsSendMail,
				"ReadMailFormBackground" => ColorGroupType.FormsMail,
				"MainFormBackgroundStart" => ColorGroupType.FormsMain,
				"MainFormBackgroundEnd" => ColorGroupType.FormsMain,
				"MainFormHeader" => ColorGroupType.FormsMain,
				"MainFormHeaderActive" => ColorGroupType.FormsMain,
				"ShowMainFormHorizontalTopLine" => ColorGroupType.FormsMain,
				"ShowMainFormVerticalSplitterLines" => ColorGroupType.FormsMain,

				// information bar
				"InformationBarBackground" => ColorGroupType.SpecialInformationBar,
				"InformationBarForeground" => ColorGroupType.SpecialInformationBar,
				"MainFormInformationBarBackground" => ColorGroupType.FormsMainInformationBar,
				"MainFormInformationBarForeground" => ColorGroupType.FormsMainInformationBar,

				// link
				"Link" => ColorGroupType.ElementaryLink,

				// label
				"Label" => ColorGroupType.ElementaryLabel,
				"LabelDisabled" => ColorGroupType.ElementaryLabel,

				// popup animation
				"PopupBackground" => ColorGroupType.SpecialPopupAnimation,
				"PopupText" => ColorGroupType.SpecialPopupAnimation,

				// tool strip
				"ToolStripColors" => ColorGroupType.ElementaryButtonsToolStrip,

				// sidebar slector
				"SidebarSelectorButtonColors" => ColorGroupType.SpecialSidebarSelector,

				// buttons
				"ButtonColors" => ColorGroupType.ElementaryButtonsGeneralButtons,
				"HighlightedButtonColors" => ColorGroupType.ElementaryButtonsGeneralButtonsHighlight,

				// context menu
				"MenuColors" => ColorGroupType.SpecialContextMenu,

				// group header
				"GroupHeaderBackground" => ColorGroupType.ElementaryGroupbox,
				"GroupHeaderForeground" => ColorGroupType.ElementaryGroupbox,

				// calendar
				"CalendarColors" => ColorGroupType.SpecialCalendarCalendar,
				"CalendarTasksDraggedTaskPointer" => ColorGroupType.SpecialCalendarTasks,
				"CalendarTasksHeaderBackground" => ColorGroupType.SpecialCalendarTasks,

				// sidebar calendar
				"SidebarCalendarColors" => ColorGroupType.SpecialSidebarCalendar,
				"SidebarCalendarUpperPanelAddNewEventForeColor" => ColorGroupType.SpecialSidebarCalendar,

				// form caption buttons
				"FormCaptionButtonBackgroundChecked" => ColorGroupType.FormsMenuCaptionButtons,
				"FormCaptionButtonBackgroundOver" => ColorGroupType.FormsMenuCaptionButtons,
				"FormCaptionButtonBackgroundPressed" => ColorGroupType.FormsMenuCaptionButtons,
				"FormCaptionButtonColors" => ColorGroupType.FormsMenuButton,

				// wizard header
				"WizardHeaderBackground" => ColorGroupType.WizardHeader,
				"WizardHeaderForeground" => ColorGroupType.WizardHeader,

				// wizard cards
				"WizardCardsColors" => ColorGroupType.AccountWizardCards,

				// attachment cards
				"AttachmentCardsColors" => ColorGroupType.SpecialAttachmentCards,

				// spinning wheel
				"SpinningWheelForeground" => ColorGroupType.ElementarySpinningWheel,

				// general
				"RoundedCornersRadius" => ColorGroupType.ElementaryGeneral,
				"PlaceholderText" => ColorGroupType.ElementaryGeneral,
				"FocusedInputControlBorder" => ColorGroupType.ElementaryGeneral,
				"UnfocusedInputControlBorder" => ColorGroupType.ElementaryGeneral,

				// global
				"IsDarkTheme" => ColorGroup.Global.FullPath,
				"Author" => ColorGroup.Global.FullPath,
				"Name" => ColorGroup.Global.FullPath,
				"Screenshot" => ColorGroup.Global.FullPath,

				// known exceptions where attributes don't match to the actual behavior in code
				"HighlightColor" => ColorGroupType.ElementaryGeneral,
				"OptionSelectorButtonColors" => ColorGroupType.SpecialOptionSelector,

				_ => string.Empty
			};
		}

		/// <summary>
		/// Reads the Group attribute from the IColorTheme member with the same name as the theme
		/// property, then translates its ThemeGroup value into a path through the switch below.
		/// </summary>
		string MappingByGroup(PropertyInfo property)
		{
			// Stays the enum's zero value when IColorTheme has no such property or it has no Group
			// attribute, and that value still goes through the same switch.
			Common.UI.Themes.ThemeGroup themeGroup = 0;

			var prop = iColorType.GetProperty(property.Name, BindingFlags.Public | BindingFlags.Instance);
			if (prop != null)
			{
				var attrs = prop.GetCustomAttributes(groupAttributeType, true);
				// Only the first attribute is used, and only when its type is exactly Group; an
				// attribute of a type derived from Group is ignored.
				if (attrs.Length > 0 && attrs[0].GetType() == groupAttributeType)
				{
					var attr = (Group)attrs[0];
					themeGroup = attr.ThemeGroup;
				}
			}

			// Unlisted ThemeGroup values yield string.Empty, which AddThemeProperty treats as
			// unmapped.
			return themeGroup switch
			{
				// forms
				Common.UI.Themes.ThemeGroup.Form => ColorGroupType.FormsGeneral,

				// messages
				Common.UI.Themes.ThemeGroup.TopMessageList => ColorGroupType.FormsMainMessageList,
				Common.UI.Themes.ThemeGroup.MessageView => ColorGroupType.SpecialMessages,
				Common.UI.Themes.ThemeGroup.MailReadView => ColorGroupType.SpecialMessages,
				Common.UI.Themes.ThemeGroup.CurrentMessageList => ColorGroupType.FormsMainSearch,
				Common.UI.Themes.ThemeGroup.ConnectionDetail => ColorGroupType.SpecialMessages,

				// datagrid
				Common.UI.Themes.ThemeGroup.Datagrid => ColorGroupType.ElementaryDatagrid,
				Common.UI.Themes.ThemeGroup.SidebarSearch => ColorGroupType.FormsMainDatagrid,
				Common.UI.Themes.ThemeGroup.MainFormDataGrid => ColorGroupType.SpecialSidebarDatagrid,
				Common.UI.Themes.ThemeGroup.MessageViewAttachmentListDataGrid => ColorGroupType.ElementaryDatagrid,

				// sidebar
				Common.UI.Themes.ThemeGroup.Sidebar => ColorGroupType.SpecialSidebar,
				Common.UI.Themes.ThemeGroup.Box => ColorGroupType.SpecialSidebarBox,

				// cards
				Common.UI.Themes.ThemeGroup.Card => ColorGroupType.FormsPopups,

				// treeview
				Common.UI.Themes.ThemeGroup.Treeview => ColorGroupType.ElementaryTreeview,

				// textbox
				Common.UI.Themes.ThemeGroup.Textbox => ColorGroupType.ElementaryTextbox,

				// main form treeview
				Common.UI.Themes.ThemeGroup.EmailSidebar => ColorGroupType.FormsMainTreeview,
				Common.UI.Themes.ThemeGroup.SidebarMessageView => ColorGroupType.FormsMainTreeview,

				// attachments
				Common.UI.Themes.ThemeGroup.ScheduleMeetingRequestMessage => ColorGroupType.SpecialAttachments,

				// categories
				Common.UI.Themes.ThemeGroup.TaskBarAndTaskCategories => ColorGroupType.SpecialCategories,

				// notifications
				Common.UI.Themes.ThemeGroup.NotificationCard => ColorGroupType.FormsNotifications,

				// date selector
				Common.UI.Themes.ThemeGroup.PopupCalendar => ColorGroupType.SpecialDateSelector,

				// contact
				Common.UI.Themes.ThemeGroup.ContactPicker => ColorGroupType.SpecialContactsSelector,
				Common.UI.Themes.ThemeGroup.MessageViewBusinessCard => ColorGroupType.SpecialContactsBusinessCards,

				// collections
				Common.UI.Themes.ThemeGroup.Collections => ColorGroupType.SpecialCards,

				// widgets
				Common.UI.Themes.ThemeGroup.Widgets => ColorGroupType.SpecialWidgets,

				// progress bar
				Common.UI.Themes.ThemeGroup.ProgressBar => ColorGroupType.ElementaryProgressbar,

				// scroll bar
				Common.UI.Themes.ThemeGroup.ScrollBar => ColorGroupType.ElementaryScrollbar,

				// tab control
				Common.UI.Themes.ThemeGroup.TabControl => ColorGroupType.ElementaryTabControl,

				// wizard cards
				Common.UI.Themes.ThemeGroup.WizardCards => ColorGroupType.AccountWizard,

				// slider
				Common.UI.Themes.ThemeGroup.Slider => ColorGroupType.SpecialSlider,

				// chat
				Common.UI.Themes.ThemeGroup.ChatView => ColorGroupType.SpecialChat,

				_ => string.Empty
			};
		}

		/// <summary>
		/// Stores one theme property under its group path. The name table wins over the attribute,
		/// and if both give an empty string the property is skipped, so no group ever lists it.
		/// </summary>
		void AddThemeProperty(PropertyInfo property)
		{
			string propToGroup = MappingByPropertyName(property);
			if (propToGroup == string.Empty)
			{
				propToGroup = MappingByGroup(property);
			}

			if (!propToGroup.IsNullOrEmpty())
			{
				// Creates the list for the first property on a path; later properties on the same
				// path are appended.
				if (!propertyToGroups.ContainsKey(propToGroup))
				{
					propertyToGroups[propToGroup] = new List<ThemeProperty>();
				}
				// A non-null type mapping keeps the property but hides it, and the entries
				// returned by Map are listed in its place.
				var mapping = Mapping.TypeMappingFactory.GetMapping(property);
				if (mapping == null)
				{
					propertyToGroups[propToGroup].Add(new ThemeProperty(property, theme));
				}
				else
				{
					propertyToGroups[propToGroup].Add(new ThemeProperty(property, theme) { Visible = false });
					// Map receives the current group path and returns entries keyed by group path.
					// Each key's properties are appended to that path's list, which is created if
					// needed, so entries can land on paths other than propToGroup.
					var newGroups = mapping.Map(property, theme, propToGroup);
					if (newGroups != null)
					{
						foreach (var key in newGroups)
						{
							if (!propertyToGroups.ContainsKey(key.Key))
							{
								propertyToGroups[key.Key] = new List<ThemeProperty>();
							}
							propertyToGroups[key.Key].AddRange(key.Value);
						}
					}
				}
			}
		}

		/// <summary>
		/// Looks the group up by FullPath, so the group must carry the same path string used as a
		/// key here, as nodes from ColorGroupTree do. A group with no entry gets a new empty list.
		/// </summary>
		public List<ThemeProperty> GetProperties(ColorGroup group, bool includeInvisible = false)
		{
			if (propertyToGroups.TryGetValue(group.FullPath, out var themeProperties))
			{
				// With includeInvisible true, hidden entries are returned as well, such as
				// original properties replaced by Map output. The non-short-circuit | gives the
				// same result as || here.
				var result = themeProperties.Where(p => p.Visible | includeInvisible).ToList();
				// Sorts a new list by Name, so the stored order is left untouched.
				result.Sort((a, b) => a.Name.CompareTo(b.Name));
				return result;
			}
			return new List<ThemeProperty>();
		}
	}
}
