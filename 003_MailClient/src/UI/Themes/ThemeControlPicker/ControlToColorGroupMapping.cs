/*
 * Works out which theme color group a Windows Forms control belongs to, for a picker that lets the
 * user point at part of the UI. A static table pairs control types with group keys and is matched
 * by type assignability, so subclasses of a listed type match as well. FindParent walks up from
 * the picked control to the nearest ancestor of a listed type, or to its form. MapControl then
 * lifts some matches one level higher, to the composite control that owns them. FindGroupByControl
 * chooses the key: context rules for the main form, the sidebar, the account wizard and tool strip
 * buttons come first, then the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Controls.ControlLinkLabel;
using MailClient.Common.UI.Controls.ControlPanelSwitcher;
using MailClient.Common.UI.Controls.ControlScrollbar;
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Controls.ControlTreeView;
using MailClient.ThemeEditor.Model;
using MailClient.UI.Controls;
using MailClient.UI.Controls.Calendar;
using MailClient.UI.Controls.ControlMessageDetail;
using MailClient.UI.Controls.ControlSidebar;
using MailClient.UI.Controls.ControlWidgetManager;
using MailClient.UI.Controls.Contact;
using MailClient.UI.Controls.IndexedAttachment;
using MailClient.UI.Controls.Mail;
using MailClient.UI.Controls.Note;
using MailClient.UI.Controls.WizardControls;
using MailClient.UI.Forms;
using MailClient.UI.Forms.NotificationForms;
using MailClient.UI.Wizard;
using Control = System.Windows.Forms.Control;
using Label = System.Windows.Forms.Label;

namespace MailClient.UI.Themes.ThemeControlPicker;

public static class ControlToColorGroupMapping
{
	/// <summary>
	/// Keys are compared with IsAssignableFrom, never by exact type, and several types share a
	/// group (both link types map to ElementaryLink). A repeated key would make the collection
	/// initializer throw when the class is first used.
	/// </summary>
	private static Dictionary<Type, string> basicControlTypeToGroup = new Dictionary<Type, string>
	{
		{
			typeof(ControlCategoryClouds),
			ColorGroupType.SpecialCategories
		},
		{
			typeof(ControlDateSelector),
			ColorGroupType.SpecialDateSelector
		},
		{
			typeof(ControlToolStripButton),
			ColorGroupType.ElementaryButtonsGeneralButtons
		},
		{
			typeof(ControlToolStripSeparator),
			ColorGroupType.ElementaryButtonsToolStripSeparator
		},
		{
			typeof(ControlDataGrid),
			ColorGroupType.ElementaryDatagrid
		},
		{
			typeof(ControlProgressBar),
			ColorGroupType.ElementaryProgressbar
		},
		{
			typeof(ControlWaiting),
			ColorGroupType.ElementarySpinningWheel
		},
		{
			typeof(ControlScrollBar),
			ColorGroupType.ElementaryScrollbar
		},
		{
			typeof(ControlPanelTabSwitcher),
			ColorGroupType.ElementaryTabControl
		},
		{
			typeof(SeparatorBox),
			ColorGroupType.ElementaryGroupbox
		},
		{
			typeof(Label),
			ColorGroupType.ElementaryLabel
		},
		{
			typeof(ControlLinkLabel),
			ColorGroupType.ElementaryLink
		},
		{
			typeof(Link),
			ColorGroupType.ElementaryLink
		},
		{
			typeof(ControlTextBox),
			ColorGroupType.ElementaryTextbox
		},
		{
			typeof(ControlTreeView),
			ColorGroupType.ElementaryTreeview
		},
		{
			typeof(ControlSearchHeader),
			ColorGroupType.FormsMainSearch
		},
		{
			typeof(controlConversations),
			ColorGroupType.FormsMainMessageList
		},
		{
			typeof(controlMessages),
			ColorGroupType.FormsMainMessageList
		},
		{
			typeof(ControlSidebarBoxesSelector),
			ColorGroupType.SpecialSidebarSelector
		},
		{
			typeof(ControlSidebarBox),
			ColorGroupType.SpecialSidebarBox
		},
		{
			typeof(ControlSidebar),
			ColorGroupType.SpecialSidebar
		},
		{
			typeof(ControlMessageDetail),
			ColorGroupType.SpecialMessages
		},
		{
			typeof(controlCalendar),
			ColorGroupType.SpecialCalendarCalendar
		},
		{
			typeof(ControlCalendarTasks),
			ColorGroupType.SpecialCalendarTasks
		},
		{
			typeof(ControlLetterSelector),
			ColorGroupType.SpecialContactsSelector
		},
		{
			typeof(ControlContactBusinessCards),
			ColorGroupType.SpecialContactsBusinessCards
		},
		{
			typeof(ControlAttachmentsMail),
			ColorGroupType.SpecialAttachments
		},
		{
			typeof(ControlAttachmentsNonMail),
			ColorGroupType.SpecialAttachments
		},
		{
			typeof(ControlIndexedAttachmentCards),
			ColorGroupType.SpecialAttachmentCards
		},
		{
			typeof(ControlWidgetManager),
			ColorGroupType.SpecialWidgets
		},
		{
			typeof(ControlItemCardsNonGeneric),
			ColorGroupType.SpecialCards
		},
		{
			typeof(ControlInformationBar),
			ColorGroupType.FormsMainInformationBar
		},
		{
			typeof(ContextMenuStrip),
			ColorGroupType.SpecialContextMenu
		},
		{
			typeof(MailClient.UI.Wizard.Wizard),
			ColorGroupType.WizardHeader
		},
		{
			typeof(Header),
			ColorGroupType.WizardHeader
		},
		{
			typeof(wizardInitial),
			ColorGroupType.AccountWizard
		},
		{
			typeof(FormGenericNotification),
			ColorGroupType.FormsNotifications
		},
		{
			typeof(FormPopup),
			ColorGroupType.FormsPopups
		}
	};

	/// <summary>
	/// Returns the control that stands for the pick. For example, a ControlToolStripButton inside a
	/// ControlSidebarBoxesSelector returns the selector, and a grid inside controlMessages or
	/// controlConversations returns the list control. Otherwise it returns the nearest mapped
	/// ancestor, or null.
	/// </summary>
	public static Control MapControl(Control control)
	{
		Control control2 = FindParent(control);
		// The search starts at the match's Parent, so it finds the next mapped ancestor above
		// control2 rather than control2 again. If control2 is null, null is passed and null comes
		// back.
		Control parentControl = FindParent(control2?.Parent);
		if (control2 is ControlToolStripButton && parentControl is ControlSidebarBoxesSelector)
		{
			return parentControl;
		}

		if (control2 is ControlDataGrid && (parentControl is controlMessages || parentControl is controlConversations))
		{
			return parentControl;
		}

		// This rule tests the control that was passed in, not control2.
		if (control is ControlTextBox && parentControl is ControlSearchHeader)
		{
			return parentControl;
		}

		return control2;
	}

	/// <summary>
	/// A null argument returns null straight away. Each level scans the whole table, and the Form
	/// test comes after it, so a form type listed in the table is found either way. If neither a
	/// mapped type nor a form is reached, the result is null.
	/// </summary>
	public static Control FindParent(Control control)
	{
		for (; control != null; control = control.Parent)
		{
			Type type = control.GetType();
			if (basicControlTypeToGroup.Any((KeyValuePair<Type, string> i) => i.Key.IsAssignableFrom(type)))
			{
				return control;
			}

			if (control is Form)
			{
				return control;
			}
		}

		return null;
	}

	/// <summary>
	/// control must not be null, because GetType is called on it first. The rules are tried in
	/// order and the first match returns, so the context rules override the table.
	/// </summary>
	public static string FindGroupByControl(Control control)
	{
		Type type = control.GetType();
		if (control.FindForm() is formMain)
		{
			bool flag = false;
			// Looks for any ControlSidebar among all ancestors, not only the direct parent.
			for (Control parent = ((Control)control).Parent; parent != null; parent = parent.Parent)
			{
				if (parent is ControlSidebar)
				{
					flag = true;
					break;
				}
			}

			// Inside the sidebar only grids and calendars get their own groups. Other controls
			// fall through to the main-form and general rules.
			if (flag)
			{
				if (control is ControlDataGrid)
				{
					return ColorGroupType.SpecialSidebarDatagrid;
				}

				if (control is controlCalendar)
				{
					return ColorGroupType.SpecialSidebarCalendar;
				}
			}

			// A grid or tree view on the main form but outside the sidebar gets the main-form
			// group instead of the table's generic one.
			if (control is ControlDataGrid)
			{
				return ColorGroupType.FormsMainDatagrid;
			}

			if (control is ControlTreeView)
			{
				return ColorGroupType.FormsMainTreeview;
			}
		}
		else if (control.FindForm() is MailClient.UI.Forms.wizardInitial && control is ControlItemCardsNonGeneric)
		{
			// Item cards on the account wizard form get their own group. Elsewhere they reach the
			// table's SpecialCards entry.
			return ColorGroupType.AccountWizardCards;
		}

		if (control is formMail)
		{
			return ColorGroupType.FormsMail;
		}

		if (control is formSendMail)
		{
			return ColorGroupType.FormsSendMail;
		}

		if (control is MailClient.UI.Forms.wizardInitial)
		{
			return ColorGroupType.AccountWizard;
		}

		// Tool strip buttons never reach the table. They are classed by where they sit and how
		// they are styled.
		if (control is ControlToolStripButton controlToolStripButton)
		{
			// FindForm's result is cast with as, so on a form that is not a BorderlessForm the
			// right side is null.
			if (controlToolStripButton.Parent == (control.FindForm() as MailClient.Common.UI.Forms.BorderlessForm)?.CaptionToolStrip)
			{
				return ColorGroupType.FormsMenuButton;
			}

			if (controlToolStripButton.ToolStripStyle)
			{
				// The underline check comes before the highlight check, so an underlined button
				// that is also highlighted gets the underline group.
				if (controlToolStripButton is ControlToolStripUnderlinedButton)
				{
					return ColorGroupType.ElementaryButtonsToolStripButtonsUnderline;
				}

				if (controlToolStripButton.IsHighlighted)
				{
					return ColorGroupType.ElementaryButtonsToolStripButtonsHighlight;
				}

				return ColorGroupType.ElementaryButtonsToolStripButtons;
			}

			if (controlToolStripButton.IsHighlighted)
			{
				return ColorGroupType.ElementaryButtonsGeneralButtonsHighlight;
			}

			return ColorGroupType.ElementaryButtonsGeneralButtons;
		}

		// Fallback: the first entry whose key is assignable from the runtime type wins, in the
		// table's enumeration order.
		foreach (KeyValuePair<Type, string> item in basicControlTypeToGroup)
		{
			if (item.Key.IsAssignableFrom(type))
			{
				return item.Value;
			}
		}

		// null means no group applies to this control.
		return null;
	}
}
