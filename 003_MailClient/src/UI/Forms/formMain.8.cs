/*
 * Keeps the left and right sidebars and the central panel sized sensibly as the sidebars are
 * minimized, expanded or dragged by their splitters, and saves their state and DPI-independent
 * widths to settings. A splitter mouse-down sets splitterMouseDown, and the matching SplitterMoved
 * clears it, so the MinimizedChanged handlers skip their own resizing while a drag is in progress.
 * settingSplitterPosition guards the moved handlers against re-entry when they rewrite SplitX. The
 * remaining members switch conversation mode across every view, cycle keyboard focus between the
 * main panes, restore sidebar state from settings, rebuild the profiles menu and open a calendar
 * at a date.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Web;
using System.Windows.Forms;

using MailClient.Accounts;
using MailClient.Attachments;
using MailClient.Common;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlPanelSwitcher;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Controls.SplitterEx;
using MailClient.Import;
using MailClient.Mail;
using MailClient.Security;
using MailClient.Settings;
using MailClient.Storage.Application;
using MailClient.UI.Controls;
using MailClient.UI.Controls.Folders;
using MailClient.UI.Controls.LeftSpine;
using MailClient.UI.Controls.MainViewControls;
using MailClient.UI.Controls.RightSpine;
using MailClient.UI.Controls.ToolStripButtons;
using MailClient.Widget;

namespace MailClient.UI.Forms
{
	/// <summary>
	/// Summary description for formMain.
	/// </summary>
	public partial class formMain : BorderlessBaseFormWithToolbar, IToolStripEditable
	{
		#region general

		private void SaveSidebarStateAndSize()
		{
			bool rightSpineMinimized = rightSpine.Minimized;
			Program.Settings.LeftSpineMinimized = leftSpine1.Minimized;
			// A hidden right sidebar is saved as Hidden whether or not it is minimized.
			Program.Settings.SidebarStateOptions = !rightSpine.Visible
				? SidebarState.Hidden
				: rightSpineMinimized
					? SidebarState.Minimized
					: SidebarState.Expanded;
			if (!leftSpine1.Minimized)
			{
				// Widths are stored normalized to 96 DPI, so 300 px at 144 DPI is saved as 200;
				// the integer division truncates.
				Program.Settings.SetLeftSpineWidth(leftSpine1.MaximizedWidth * 96 / leftSpine1.GetDeviceDpi());
			}

			if (Program.Settings.SidebarStateOptions == SidebarState.Expanded)
			{
				// The right width is saved only when expanded, so a minimized width never
				// overwrites the remembered expanded width.
				Program.Settings.SetSidebarWidth(rightSpine.MaximizedWidth * 96 / rightSpine.GetDeviceDpi());
			}

			Program.Settings.ForceSave();
		}

		private void rightSpine_MinimizedChanged(object sender, EventArgs e)
		{
			// Events raised before the GUI is initialized are ignored, so setup does not resize
			// panels or save settings.
			if (!guiInitialized)
				return;

			// During a splitter drag the splitter handlers own the widths, so this block is
			// skipped.
			if (!splitterMouseDown)
			{
				SuspendLayout();
				int oldWidth = rightSpine.Width;
				rightSpine.Width = rightSpine.Minimized ? rightSpine.MinimizedWidth : rightSpine.MaximizedWidth;
				// prevent too small view data panel
				if (!rightSpine.Minimized && controlPanelSwitcher1.Width < minPanelWidth)
				{
					if (!leftSpine1.Minimized)
					{
						// The amount to reclaim is the centre panel's shortfall plus how much the
						// right spine just grew. For example, min 400, panel 380, old 40 and new
						// 240 give 20 + 200 = 220.
						int maximize = minPanelWidth - controlPanelSwitcher1.Width - oldWidth + rightSpine.Width;
						int maximizeLeft;
						// The left spine takes the whole amount if it stays above its minimized
						// boundary. Otherwise the amount is split in proportion to the widths:
						// with left 250 and right 240, the left gives 250*220/490 = 112 and the
						// right gives back the other 108.
						if (maximize < leftSpine1.Width - leftSpine1.MinimizedWidthBoundary)
							maximizeLeft = maximize;
						else
							maximizeLeft = (leftSpine1.Width * maximize) / (rightSpine.Width + leftSpine1.Width);
						leftSpine1.Width -= maximizeLeft;
						rightSpine.Width -= maximize - maximizeLeft;
					}
					else
					{
						// With the left spine minimized there is nothing to borrow from, so the
						// centre panel is simply forced to the minimum width.
						controlPanelSwitcher1.Width = minPanelWidth;
					}
				}

				ResumeLayout();
				panelMain.Invalidate();
			}

			// Force-minimized or hidden states are not persisted, so the user's own choice
			// survives.
			if (!RightSidebarForceMinimized && RightSidebarVisible)
			{
				SaveSidebarStateAndSize();
			}

			PerformLayout();
		}

		private void leftSpine1_MinimizedChanged(object sender, System.EventArgs e)
		{
			if (!guiInitialized)
				return;

			if (!splitterMouseDown)
			{
				// prevent too small view data panel
				int oldWidth = leftSpine1.Width;
				leftSpine1.Width = leftSpine1.Minimized ? leftSpine1.MinimizedWidth : leftSpine1.MaximizedWidth;
				if (!leftSpine1.Minimized && controlPanelSwitcher1.Width < minPanelWidth)
				{
					if (!rightSpine.Minimized)
					{
						// Here the amount to reclaim is only the growth of the left spine, not the
						// panel's shortfall.
						int maximize = leftSpine1.Width - oldWidth;
						int maximizeRight;
						if (maximize < rightSpine.Width - rightSpine.MinimizedWidthBoundary)
							maximizeRight = maximize;
						else
							maximizeRight = (rightSpine.Width * maximize) / (rightSpine.Width + leftSpine1.Width);
						rightSpine.Width -= maximizeRight;
						leftSpine1.Width -= maximize - maximizeRight;
					}
					// The centre panel is set to the minimum width even after borrowing from the
					// right spine.
					controlPanelSwitcher1.Width = minPanelWidth;
				}
				panelMain.Invalidate();
			}

			if (!LeftSidebarForceMinimized && LeftSidebarVisible)
			{
				SaveSidebarStateAndSize();
			}

			PerformLayout();
		}

		private void splitterLeft_SplitterMoving(object sender, SplitterEventArgs e)
		{
			// The sidebar is resized live only in Obvious mode.
			if (splitterLeft.SplitterMode == SplitterEx.SplitterModes.Obvious)
			{
				int desiredWidth = e.SplitX - leftSpine1.Left;
				// Dragging to within the minimized boundary snaps the splitter to the minimized
				// width instead of shrinking further.
				if (desiredWidth <= leftSpine1.MinimizedWidthBoundary)
				{
					e.SplitX = leftSpine1.MinimizedWidth;
				}
				else
				{
					leftSpine1.Width = desiredWidth;
				}
				panelMain.Invalidate();
				splitterLeft.Invalidate();
			}
		}

		private void splitterLeft_SplitterMoved(object sender, SplitterEventArgs e)
		{
			// The drag ends here, so the MinimizedChanged handlers resume their own resizing.
			splitterMouseDown = false;
			panelMain.Invalidate();
			splitterLeft.Invalidate();
			// to avoid recursion
			if (settingSplitterPosition > 0)
				return;

			try
			{
				// Writing e.SplitX below can raise this event again; the counter makes the nested
				// call return early.
				settingSplitterPosition++;

				int desiredWidth = e.SplitX - leftSpine1.Left;
				if (desiredWidth <= leftSpine1.MinimizedWidthBoundary)
				{
					e.SplitX = leftSpine1.MinimizedWidth;
					return;
				}

				// The dragged width becomes the remembered expanded width used when the spine is
				// next expanded.
				leftSpine1.MaximizedWidth = desiredWidth;

				if (!LeftSidebarForceMinimized)
				{
					SaveSidebarStateAndSize();
				}
			}
			finally
			{
				settingSplitterPosition--;
			}
		}

		private void splitterRight_SplitterMoving(object sender, SplitterEventArgs e)
		{
			if (splitterRight.SplitterMode == SplitterEx.SplitterModes.Obvious)
			{
				// The right spine's width is measured from its fixed right edge back to the
				// splitter.
				int desiredWidth = rightSpine.Right - e.SplitX;
				if (desiredWidth <= rightSpine.MinimizedWidthBoundary)
				{
					e.SplitX = rightSpine.Right - rightSpine.MinimizedWidth;
				}
				else
				{
					rightSpine.Width = desiredWidth;
				}
				panelMain.Invalidate();
				splitterRight.Invalidate();
			}
		}

		private void splitterRight_SplitterMoved(object sender, SplitterEventArgs e)
		{
			splitterMouseDown = false;
			panelMain.Invalidate();
			splitterRight.Invalidate();
			// to avoid recursion
			if (settingSplitterPosition > 0)
				return;

			try
			{
				settingSplitterPosition++;

				int desiredWidth = rightSpine.Right - e.SplitX;
				if (desiredWidth <= rightSpine.MinimizedWidthBoundary)
				{
					e.SplitX = rightSpine.Right - rightSpine.MinimizedWidth;
					return;
				}

				rightSpine.MaximizedWidth = desiredWidth;

				if (!RightSidebarForceMinimized)
				{
					SaveSidebarStateAndSize();
				}
			}
			finally
			{
				settingSplitterPosition--;
			}
		}

		private void splitter_MouseDown(object sender, MouseEventArgs e)
		{
			splitterMouseDown = true;
		}

		private void activeViewControl_SelectedItemsChanged(object sender, System.EventArgs e)
		{
			updateButtonsEnabledState();
		}

		private void activeViewControl_FolderChanged(object sender, ViewProviderEventArgs e)
		{
			// The toolstrip is suspended so the search update and button update produce a single
			// layout pass.
			toolStrip_Center.SuspendLayout();
			UpdateSearchOnFolderChange(e.ViewProvider);
			UpdateToolbarButtons(e.ViewProvider);
			toolStrip_Center.ResumeLayout();
			// With no active view the search header is hidden.
			controlSearchHeader.Visible = activeViewControl?.ShowSearchBox ?? false;
		}
		#endregion

		private void SetUseConversations(ConversationsModeOptions mode)
		{
			bool oldMode = leftSpine1.ControlMailFolders.UseConversations;
			leftSpine1.ControlMailFolders.UseConversations = (mode == ConversationsModeOptions.Threads);
			// The filter is reset only when the conversation mode actually changes.
			if (oldMode != leftSpine1.ControlMailFolders.UseConversations)
				this.ResetFilter();

			// Every created main view, not just the active one, receives the new mode.
			foreach (Control c in displayItemViewToControl.Values.Select(v => v.Item2))
			{
				if (c is IMainViewControl mainView)
					mainView.PerformCommand(FormMainCommand.SetConversations, mode);
			}

			if (Program.UnreadBadge != null)
				Program.UnreadBadge.UseConversations = (mode == ConversationsModeOptions.Threads);

			SetDatagridsStyles();
			CommonSettings.ConversationsMode = mode;
		}

		private void SelectMainUIView(Control activeControl, bool next)
		{
			if (activeControl == null)
				return;

			List<Control> views;
			if (activeViewControl is ControlMainViewMail activeViewMail)
			{
				views = new List<Control>()
				{
					leftSpine1, activeViewMail.DataGrid, activeViewMail.MessageDetail
				};
			}
			else
			{
				views = new List<Control>()
				{
					leftSpine1, controlPanelSwitcher1
				};
			}

			// Walks up the parent chain from the focused control until it finds one of the listed
			// panes, or reaches the form itself.
			Control currentView = null;
			Control checkParent = activeControl;
			do
			{
				if (views.Contains(checkParent))
				{
					currentView = checkParent;
					break;
				}
				checkParent = checkParent.Parent;
			} while (!(checkParent is null) && !ReferenceEquals(checkParent, this));

			if (null == currentView)
			{
				// Focus outside every pane goes to the first pane, the left spine.
				views[0].Focus();
				return;
			}
			int indx = views.IndexOf(currentView);
			int newIndx = 0;
			// Moving backward wraps around: with three panes, previous from index 0 gives 2, and
			// next from 2 gives (2+1)%3 = 0.
			if (!next)
			{
				newIndx = indx - 1;
				if (newIndx < 0)
				{
					newIndx = views.Count - 1;
				}
			}
			else
			{
				newIndx = (indx + 1) % views.Count;
			}
			views[newIndx].Focus();

		}

		private void UpdateRightSidebarState()
		{
			// The splitter is hidden together with the sidebar. A Hidden state matches no switch
			// case, so the sidebar is neither minimized nor expanded.
			rightSpine.Visible = splitterRight.Visible = (Program.Settings.SidebarStateOptions != SidebarState.Hidden);
			switch (Program.Settings.SidebarStateOptions)
			{
				case SidebarState.Minimized:
					rightSpine.Minimize();
					break;
				case SidebarState.Expanded:
					rightSpine.Expand(true);
					break;
			}
			panelMain.Invalidate();
		}

		private void UpdateLeftSidebarState()
		{
			// This reverses the 96 DPI normalization used when saving: a stored 200 at 144 DPI
			// becomes 300 px.
			int width = (Program.Settings.GetLeftSpineWidth(defaultSidebarMaxWidth) * this.GetDeviceDpi()) / 96;
			leftSpine1.MaximizedWidth = width;
			if (Program.Settings.LeftSpineMinimized || LeftSidebarForceMinimized)
			{
				leftSpine1.Minimize();
			}
			else
			{
				leftSpine1.Expand(guiInitialized);
			}
			// Width is set explicitly after Minimize or Expand so it matches the restored state.
			leftSpine1.Width = leftSpine1.Minimized ? leftSpine1.MinimizedWidth : width;
		}

		public void ShowQuickActionsToolstripButton()
		{
			// The button is only promoted when the branding includes the Quick Actions feature.
			if (!BrandingUtils.Features.HasFlag(ApplicationFeatures.QuickActions))
				return;

			stripButton_QuickActions.Position = ToolStripItemPosition.Regular;
			var regularItems = toolStripItemsLoader_Mail.Items
				.Where(item => item.Position == ToolStripItemPosition.Regular && !(item is ControlToolStripSeparator));
			var hiddenItems = toolStripItemsLoader_Mail.Items
				.Where(item => item.Position == toolStripItemsLoader_Mail.HiddenItemPosition && !(item is ControlToolStripSeparator));
			// Separators are left out of both lists; the saved layout records which items are
			// regular and which are hidden.
			toolStripItemsLoader_Mail.Save(regularItems, hiddenItems);
		}

		internal void GoToCalendar(Folder calendar, DateTime dt)
		{
			// The event view is activated first, so the folder lookup and the date apply to the
			// view just shown.
			ActivateView(DisplayItemView.Event, true);

			if (activeControlFolders != null && calendar != null)
			{
				FolderTreeNode node = activeControlFolders.GetNodeFromFolder(calendar);
				// A calendar that is already checked is left untouched.
				if (node != null && !node.Checked)
					node.Checked = true;
			}

			if (activeViewControl is ControlMainViewEvent)
				(activeViewControl as ControlMainViewEvent).ControlCalendar.SelectedDate = dt;
		}

		private void ProfilesChanged(object sender, EventArgs e)
		{
			UpdateProfilesMenu();
		}

		private void UpdateProfilesMenu()
		{
			menuItem_Profiles.DropDownItems.Clear();

			foreach (var profile in ProfileManager.Instance.Profiles)
			{
				// Each menu item's handler captures its own profile from the loop.
				var item = new ToolStripMenuItemEx(profile.Name, null, (s, e) =>
				{
					ProfileManager.LaunchProfile(profile);
				});

				menuItem_Profiles.DropDownItems.Add(item);
			}

			// The menu appears only when there is more than one profile to choose between.
			menuItem_Profiles.Visible = menuItem_Profiles.DropDownItems.Count > 1;
		}

		private void UpdateActiveProfileInMenu()
		{
			foreach (ToolStripMenuItem dropDownItem in menuItem_Profiles.DropDownItems)
			{
				// The active profile is found from the database location. If none matches, the
				// name is null and no item is checked.
				dropDownItem.Checked = dropDownItem.Text == ProfileManager.Instance.ProfileFromPath(Program.DbLocation)?.Name;
			}
		}
	}
}
