/*
 * Applies the values of a color theme to Windows Forms controls. One shared private IThemeSetter
 * instance holds the general rules, and the static methods forward to it. When no theme is given,
 * the control's active theme is fetched from ThemeManager. The general path runs in three steps:
 * the common CommonThemeSetter pass, then one branch of a type-based if/else chain, then a second,
 * independent chain. The main-form and sidebar entry points give grids, tree views, calendars and
 * cards other color sets first. Sidebar falls back to main form, and main form falls back to the
 * general path.
 */
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Controls.ControlScrollbar;
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.Common.UI.Controls.ControlTreeView;
using MailClient.Common.UI.Themes;
using MailClient.Common.UI.Themes.ItemCardsColors;
using MailClient.Settings;
using MailClient.UI.Controls;
using MailClient.UI.Controls.Calendar;
using MailClient.UI.Controls.ControlMessageDetail;
using MailClient.UI.Controls.Contact;
using MailClient.UI.Controls.Freebusy;
using MailClient.UI.Controls.IndexedAttachment;
using MailClient.UI.Controls.Note;
using MailClient.UI.Controls.WizardControls;
using MailClient.UI.Controls.Chat;
using MailClient.UI.Wizard;

namespace MailClient.UI.Themes;

public static class ThemeSetter
{
	/// <summary>
	/// Implements IThemeSetter. The static class exposes it through ThemeSetterInstance.
	/// </summary>
	private class ThemeSetterInst : IThemeSetter
	{
		public void SetThemeForControl(Control control)
		{
			SetThemeForControl(control, ThemeManager.Instance.GetActiveTheme(control));
		}

		public void SetThemeForControl(Control control, IColorTheme theme)
		{
			// Text boxes whose parent is a controlHeader skip the common pass. Every other control
			// gets it first, so the type-specific assignments below overwrite the values it set.
			if (!(control is ControlTextBox) || !(control.Parent is controlHeader))
			{
				CommonThemeSetter.SetThemeForControlWithoutOverride(control, theme);
			}

			if (control is ToolStrip && !(control is PopupWindowHelper) && !(theme is DefaultColorTheme) && !(theme is ZaltaVexColorTheme) && !(theme is ClassicColorTheme) && !(theme is SystemColorTheme))
			{
				((ToolStrip)control).Renderer = (ToolStripRenderer)theme.ToolStripRenderer;
			}
			else if (control is controlNavigation)
			{
				((Control)(controlNavigation)control).BackColor = theme.CalendarColors.MainNavigationBackground;
				((Control)(controlNavigation)control).ForeColor = theme.CalendarColors.MainNavigationForeground;
			}
			else if (control is controlCalendar)
			{
				((controlCalendar)control).CalendarColors = theme.CalendarColors;
			}
			else if (control is Header)
			{
				// Wizard header colors.
				control.BackColor = theme.WizardHeaderBackground;
				control.ForeColor = theme.WizardHeaderForeground;
			}
			else if (control is ControlDisplayContact)
			{
				control.ForeColor = theme.TextBoxForeground;
			}
			else if (control is ControlExpandablePanel)
			{
				ControlExpandablePanel controlExpandablePanel = (ControlExpandablePanel)(object)control;
				// Account wizard expandable boxes take their header, border, background and icon
				// colors from the theme.
				controlExpandablePanel.ExpandedColor = theme.AccountWizardBoxHeaderExpanded;
				controlExpandablePanel.CollapsedColor = theme.AccountWizardBoxHeaderCollapsed;
				controlExpandablePanel.ExpandedBorderColor = theme.AccountWizardBoxBorderExpanded;
				controlExpandablePanel.CollapsedBorderColor = theme.AccountWizardBoxBorderCollapsed;
				((Control)controlExpandablePanel).BackColor = theme.AccountWizardBoxBackground;
				controlExpandablePanel.IconColor = theme.AccountWizardBoxHeaderIconColor;
			}
			else if (control is ControlExpandablePanelContainer)
			{
				((ControlExpandablePanelContainer)(object)control).PanelSpacing = theme.AccountWizardBoxSpacing;
			}
			else if (control is ControlLetterSelector)
			{
				((ControlLetterSelector)(object)control).HoverColor = theme.ContactsSelectorItemBackground;
				((ControlLetterSelector)(object)control).HoverForeColor = theme.ContactsSelectorItemForeground;
				((ControlLetterSelector)(object)control).BorderColor = theme.LightLine;
				// Letter selector: hover and border colors come first, then its own foreground and
				// background.
				control.ForeColor = theme.ContactsSelectorForeground;
				control.BackColor = theme.ContactsSelectorBackground;
			}
			else if (control is controlHeader)
			{
				control.ForeColor = theme.MailSubject;
			}
			else if (control is ControlMessageDetail)
			{
				control.ForeColor = theme.MailSubject;
				control.BackColor = theme.MessagePanelBackground;
			}
			else if (control is ControlNoteDetail)
			{
				control.BackColor = theme.SendMailFormBackground;
			}
			else
			{
				// Only the first matching branch of this chain runs. For example, a ToolStrip that
				// is also one of the types below only gets the renderer branch or nothing.
				ControlAnimatedPopUp controlAnimatedPopUp = control as ControlAnimatedPopUp;
				if (controlAnimatedPopUp != null)
				{
					// The popup background goes through EnsureOpaqueOnWindows, not the plain theme
					// color.
					controlAnimatedPopUp.BackColor = CommonPaintUtils.EnsureOpaqueOnWindows(theme.PopupBackground);
					controlAnimatedPopUp.ForeColor = theme.PopupText;
				}
				else if (control is ControlNoteEditor)
				{
					control.BackColor = theme.SendMailFormBackground;
				}
				else if (control is ControlItemCardsNonGeneric)
				{
					// The general path uses CardsColors. The main-form path gives attachment and
					// business cards their own color sets instead.
					SetThemeForItemCards((ControlItemCardsNonGeneric)control, theme.CardsColors);
				}
				else if (control is ControlWaiting)
				{
					control.ForeColor = theme.SpinningWheelForeground;
				}
				else if (control is ControlProgressBar)
				{
					// The back color is set only when the bar asks for the themed color; otherwise
					// it is left as it is.
					if (((ControlProgressBar)(object)control).UseThemedBackColor)
					{
						control.BackColor = CommonPaintUtils.EnsureOpaque(theme.ProgressBarBackground);
					}
				}
				else if (control is CefWebBrowserEx)
				{
					((CefWebBrowserEx)control).UseNarrowScrollbars = (Program.TrySettings?.ScrollbarsStyleOptions == ScrollbarsStyleOptions.OverlayStyle ? true : (Program.TrySettings?.ScrollbarsStyleOptions == ScrollbarsStyleOptions.Auto && !theme.UseSystemScrollbar));
				}
				else if (control is ControlScrollBar)
				{
					// Same rule as for the embedded browser above. The overlay setting always
					// gives the slim style. Auto gives slim only when the theme does not use
					// system scrollbars. Any other setting, or no settings at all, gives the
					// system style. Example: Auto with UseSystemScrollbar false gives flag true,
					// so the bar is slim, not system, and hides itself.
					ControlScrollBar obj = (ControlScrollBar)control;
					bool flag = Program.TrySettings?.ScrollbarsStyleOptions == ScrollbarsStyleOptions.OverlayStyle || (Program.TrySettings?.ScrollbarsStyleOptions == ScrollbarsStyleOptions.Auto && !theme.UseSystemScrollbar);
					obj.UseSlimStyle = flag;
					obj.UseSystemStyle = !flag;
					// Auto-hide is left unchanged for scroll bars inside a ScrollPanel.
					if (!(((Control)obj).Parent is ScrollPanel))
					{
						obj.AutoHide = flag;
					}
				}
			}

			// This chain runs whatever branch above was taken. Each direct child of the combo's
			// grid is themed again through this whole method, with the same theme.
			if (control is ComboBoxWithDataGrid comboBoxWithDataGrid)
			{
				foreach (Control control2 in comboBoxWithDataGrid.DataGrid.Controls)
				{
					SetThemeForControl(control2, theme);
				}
			}
			else if (control is ControlFreebusy controlFreebusy)
			{
				// Free/busy column header background.
				controlFreebusy.ColumnHeaderBackColor = theme.CalendarColors.AllAttendeesFreebusyBackground;
			}
			else if (control is ControlToolStripButtonSendMessage chatSendButton)
			{
				// Corner radius of the chat send button.
				chatSendButton.RoundedCornerRadius = theme.ChatMessageSendButtonCornerRadius;
			}
		}
	}

	/// <summary>
	/// Shared instance used by every static overload.
	/// </summary>
	public static IThemeSetter ThemeSetterInstance => themeSetter;

	private static IThemeSetter themeSetter = new ThemeSetterInst();

	/// <summary>
	/// Resolves the active theme for the control, then applies it.
	/// </summary>
	public static void SetThemeForControl(Control control)
	{
		SetThemeForControl(control, ThemeManager.Instance.GetActiveTheme(control));
	}

	/// <summary>
	/// Forwards to the shared instance, so the general rules apply.
	/// </summary>
	public static void SetThemeForControl(Control control, IColorTheme theme)
	{
		themeSetter.SetThemeForControl(control, theme);
	}

	/// <summary>
	/// Only one branch runs. Grids and tree views here skip the general path entirely. Card
	/// controls and ControlFilterAndFolderHeader get the common pass and then their own handling.
	/// </summary>
	public static void SetThemeForControlOnMainForm(Control control, IColorTheme theme)
	{
		if (control is ControlDataGrid controlDataGrid)
		{
			// Main-form grid and header colors, plus the highlight color.
			CommonThemeSetter.SetThemeForDataGrid(controlDataGrid, theme.MainFormDataGridColors, theme.MainFormDataGridHeaderColors);
			controlDataGrid.HighLightColor = theme.HighlightColor;
		}
		else if (control is ControlTreeView controlTreeView)
		{
			// Tree view colors, plus the colors of the in-place edit box.
			CommonThemeSetter.SetThemeForTreeView(controlTreeView, theme.MainFormTreeViewColors);
			controlTreeView.EditingTextBoxForeColor = theme.TextBoxForeground;
			controlTreeView.EditingTextBoxBackColor = theme.TextBoxBackground;
		}
		else if (control is ControlIndexedAttachmentCards cards)
		{
			CommonThemeSetter.SetThemeForControlWithoutOverride(control, theme);
			// Attachment cards use AttachmentCardsColors, not the general CardsColors.
			SetThemeForItemCards(cards, theme.AttachmentCardsColors);
		}
		else if (control is ControlContactBusinessCards cards2)
		{
			CommonThemeSetter.SetThemeForControlWithoutOverride(control, theme);
			// Business cards use BusinessCardsColors.
			SetThemeForItemCards(cards2, theme.BusinessCardsColors);
		}
		else if (control is ControlFilterAndFolderHeader controlFilterAndFolderHeader)
		{
			CommonThemeSetter.SetThemeForControlWithoutOverride(control, theme);
			// The common pass comes first, so the header's UpdateTheme runs after it.
			controlFilterAndFolderHeader.UpdateTheme();
		}
		else
		{
			SetThemeForControl(control, theme);
		}
	}

	/// <summary>
	/// Sidebar grids take sidebar cell colors but the main-form header colors. Calendars take the
	/// sidebar calendar colors. Every other control takes the main-form route.
	/// </summary>
	public static void SetThemeForControlOnSidebar(Control control, IColorTheme theme)
	{
		if (control is ControlDataGrid controlDataGrid)
		{
			CommonThemeSetter.SetThemeForDataGrid(controlDataGrid, theme.SidebarDataGridColors, theme.MainFormDataGridHeaderColors);
			controlDataGrid.HighLightColor = theme.HighlightColor;
		}
		else if (control is controlCalendar controlCalendar)
		{
			controlCalendar.CalendarColors = theme.SidebarCalendarColors;
		}
		else
		{
			SetThemeForControlOnMainForm(control, theme);
		}
	}

	/// <summary>
	/// Copies the background and foreground and the six card-specific colors from one color set.
	/// Callers choose which set to use.
	/// </summary>
	public static void SetThemeForItemCards(ControlItemCardsNonGeneric control, IItemCardsColors colors)
	{
		((Control)control).BackColor = colors.Background;
		((Control)control).ForeColor = colors.CardsForeground;
		control.CardBackground = colors.CardsBackground;
		control.CardSelectedBackground = colors.CardsSelectedBackground;
		control.CardSelectedInactiveBackground = colors.CardsSelectedInactiveBackground;
		control.CardBorder = colors.CardsBorder;
		control.CardSelectedBorder = colors.CardsSelectedBorder;
		control.HorizontalLine = colors.CardsHorizontalLine;
	}
}
