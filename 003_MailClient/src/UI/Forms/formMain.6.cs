using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Common.UI.Controls.ControlToolStrip;
using static MailClient.Common.UI.Marshalling;
using MailClient.Common.UI.Themes;
using MailClient.Mail;
using MailClient.Reminders;
using MailClient.Security;
using MailClient.Settings;
using MailClient.Storage.Application;
using MailClient.UI.Controls;
using MailClient.UI.Controls.Chat;
using MailClient.UI.Controls.ControlSidebar;
using MailClient.UI.Controls.Folders;
using MailClient.UI.Controls.LeftSpine;
using MailClient.UI.Controls.MainViewControls;
using MailClient.UI.Controls.Note;
using MailClient.UI.Controls.RightSpine;
using MailClient.UI.Schedule;
using MailClient.UI.Shortcuts;
using MailClient.Utils;
using MailClient.Widget;


using System.Windows.Forms;
using System.Globalization;
using System.Net.Http;
using ControlSidebar = MailClient.UI.Controls.ControlSidebar.ControlSidebar;
using FormsResources = MailClient.Resources.UI.Forms;


#if MACOS
using CefGlueBrowser = MailClient.UI.Controls.CefGlueBrowser;
#endif


namespace MailClient.UI.Forms
{
	public partial class formMain : BorderlessBaseFormWithToolbar, IToolStripEditable
	{

		#region Event Handlers

		#region Left Spine Sidebar Boxes

		private void leftSpine1_BoxActivated(object? sender, EventArgs e)
		{
			KeyValuePair<DisplayItemType, SidebarBoxInfo> kvp = displayTypeToSidebarInfo.Where(kvp => kvp.Value == sender).FirstOrDefault();

			if (kvp.Value != null)
			{
				if (kvp.Key == DisplayItemType.Widget)
				{
					ActivateView(DisplayItemView.Widget, true);
				}
				else
				{
					ActivateFolders(kvp.Key, true);
				}
			}
		}

		private void leftSpine1_BoxExpanded(object? sender, EventArgs e)
		{
			expandedLeftBox = sender as LeftSpineSidebarBox;
			ControlFoldersBase? expandedFolders = expandedLeftBox?.ControlFolders;

			if (activeControlFolders != expandedFolders)
			{
				// Unsubscribe from node height changes
				if (activeControlFolders != null)
				{
					activeControlFolders.TreeView.NodePreferredHeightChanged -= new(TreeView_NodePreferredHeightChanged);
				}

				activeControlFolders = expandedFolders;

				// Subscribe to node height changes
				if (activeControlFolders != null)
				{
					activeControlFolders.TreeView.NodePreferredHeightChanged += new(TreeView_NodePreferredHeightChanged);
				}
			}

			SetTreeViewStylesForExpandedBox(includingFont: true);
			SetTouchInputScaleForExpandedBox();
		}

		private void leftSpine1_BoxCreated(object? sender, EventArgs e)
		{
			ControlFoldersBase? folders = ((LeftSpineSidebarBox)sender!).ControlFolders;

			if (folders != null)
			{
				folders.FolderSelecting += new EventHandler<FolderChangeEventArgs>(ControlFolders_FolderSelecting);
				folders.FolderSelect += new EventHandler<FolderChangeEventArgs>(ControlFolders_FolderSelect);
				folders.SelectedFolderClicked += new EventHandler<Folder>(ControlFolders_SelectedFolderClicked);
				folders.FolderCheck += new EventHandler<FolderChangeEventArgs>(ControlFolders_FolderCheck);
				folders.FoldersReset += new EventHandler<EventArgs>(ControlFolders_FoldersReset);
			}
		}

		private void leftSpine1_BoxRemoving(object? sender, EventArgs e)
		{
			ControlFoldersBase? folders = ((LeftSpineSidebarBox)sender!).ControlFolders;

			if (folders != null)
			{
				folders.FolderSelecting -= new EventHandler<FolderChangeEventArgs>(ControlFolders_FolderSelecting);
				folders.FolderSelect -= new EventHandler<FolderChangeEventArgs>(ControlFolders_FolderSelect);
				folders.SelectedFolderClicked -= new EventHandler<Folder>(ControlFolders_SelectedFolderClicked);
				folders.FolderCheck -= new EventHandler<FolderChangeEventArgs>(ControlFolders_FolderCheck);
				folders.FoldersReset -= new EventHandler<EventArgs>(ControlFolders_FoldersReset);
			}
		}

		/// <summary>
		/// Gets the main view control that displays the items of the given folders control
		/// </summary>
		private IMainViewControl? getMainViewControlByControlFolders(ControlFoldersBase folders)
		{
			ItemType itemType = itemTypeToFolderType.Where(kvp => kvp.Value == folders.DefaultFolderType).Select(kvp => kvp.Key).First();
			DisplayItemType displayItemType = displayItemTypeToItemType.Where(kvp => kvp.Value == itemType).Select(kvp => kvp.Key).First();
			DisplayItemView displayItemView = displayItemViewToDisplayItemType.Where(kvp => kvp.Value == displayItemType).Select(kvp => kvp.Key).First();

			if (displayItemViewToControl.TryGetValue(displayItemView, out Tuple<Type, Control>? viewInfo))
			{
				return viewInfo.Item2 as IMainViewControl;
			}

			return null;
		}

		#endregion

		#region Invitations

		private void invitations_InvitationCountChanged(object? sender, InvitationEventArgs e)
		{
			this.SafeBeginInvoke(
				() =>
				{
					if (e.InvitationCount > 0
						&& !Program.Settings.FirstTimeInvitationsDisplayed)
					{
						bool invitationsBoxLocated = SideBar.TryShowSidebarBox(typeof(ControlSidebarBoxInvitations)) != null;

						if (invitationsBoxLocated)
						{
							Program.Settings.ShowInvitationsInRightSpine = true;

							if (SideBar.Visible && SideBar.Minimized)
							{
								SideBar.Expand(true);
							}

							Program.Settings.FirstTimeInvitationsDisplayed = true;
						}
					}

					foreach (SidebarBoxInfo item in SideBar.BoxesInfo)
					{
						if (item.SidebarBoxType == typeof(ControlSidebarBoxInvitations))
						{
							if (SideBar.GetBoxByInfo(item) is ControlSidebarBoxInvitations invitations)
							{
								invitations.InvitationCount = e.InvitationCount;
							}
							break;
						}
					}
				});
		}

		#endregion

		#endregion

		#region Methods

		#region Left Menu Bar

		/// <summary>
		/// Gets top level parent of MailAccount (ie. [Account[Group]Account]) selected befor
		/// </summary>
		/// <returns></returns>
		public MailAccount? GetCurrentlySelectedMailAccount()
		{
			MailAccount? account = null;

			if (leftSpine1.ControlMailFolders.SelectedFolder is Folder selectedFolder)
			{
				account = selectedFolder.Account.GetBindingAccount<MailAccount>();
			}

			return account;
		}

		/// <summary>
		/// Gets last selected <paramref name="type"/> Folder. Works only with 3-panel-layout.
		/// </summary>
		/// <param name="type">FolderType</param>
		/// <returns>The selected Folder or null</returns>
		public Folder? GetCurrentlySelectedFolderOfType(FolderType type)
		{
			ItemType itemType = itemTypeToFolderType.Where(kvp => kvp.Value == type).Select(kvp => kvp.Key).First();
			DisplayItemType displayItemType = displayItemTypeToItemType.Where(kvp => kvp.Value == itemType).Select(kvp => kvp.Key).First();

			if (displayTypeToSidebarInfo.TryGetValue(displayItemType, out SidebarBoxInfo? sidebarBoxInfo))
			{
				if (leftSpine1.GetBoxByInfo(sidebarBoxInfo) is LeftSpineSidebarBox box)
				{
					ControlFoldersBase? controlFolders = box.ControlFolders;
					if (controlFolders == null)
					{
						return null;
					}

					Folder? folder = controlFolders.SelectedFolder;

					if (folder != null && !folder.IsPhysicalOrCategory && controlFolders.TreeView.SelectedNode is AccountGroupTreeNode)
					{
						return folder.QueryTextAndFolders?.Folders?.FirstOrDefault();
					}
					else
					{
						return folder;
					}
				}
			}

			return null;
		}



		/// <summary>
		/// Shows last configured accounts
		/// </summary>
		public void ShowAccounts()
		{
			if (!Program.AccountManager.Accounts.Any())
			{
				wizardInitial.NewAccount(DialogOwner());
			}
			else
			{
				formAccounts.ShowAccountProperties(null);
			}
		}

		/// <summary>
		/// Add given account
		/// </summary>
		public void AddAccount()
		{
			wizardInitial.NewAccount(DialogOwner());
		}

		private void ShowAddressBook()
		{
			formSelectContact form = new(MailClient.UI.Forms.formSelectContact.SelectContactType.BrowseList, true);

			form.Show();
		}

		/// <summary>
		/// Show Desktop Reminders
		/// </summary>
		private void ShowReminders()
		{
			DesktopReminderManager.ShowForm();
		}

		/// <summary>
		/// Shows the categories manager form
		/// </summary>
		private void ShowCategories()
		{
			using (FormCategories form = new FormCategories())
			{
				form.ShowDialog(DialogOwner());
			}
		}

		#endregion

		#region Folders

		/// <summary>
		/// Reload favorite folder node on Folders
		/// </summary>
		public void RefreshFavoriteFolders()
		{
			if (CurrentItemType().HasFlag(ItemType.Mail))
			{
				if (activeControlFolders is controlMailUserFolders mailFolders)
				{
					// reload the list of folders and preserve SelectedFolder
					settingSelectedFolder = true;
					Folder? folder = mailFolders.SelectedFolder;
					mailFolders.ReloadNodes();
					mailFolders.SelectedFolder = folder;
					settingSelectedFolder = false;
				}
			}
		}

		/// <summary>
		/// Show requested special folder, if anything selected
		/// </summary>
		public void ShowSpecialFolder(SpecialFolderType specialFolderType)
		{
			if (CurrentItemType().HasFlag(ItemType.Mail))
			{
				if (activeControlFolders is controlMailUserFolders mailFolders)
				{
					mailFolders.ShowSpecialFolder(specialFolderType);
				}
			}
		}

		/// <summary>
		/// Hide requested special folder, if empty
		/// </summary>
		public void HideSpecialFolderIfEmpty(SpecialFolderType specialFolderType)
		{
			if (CurrentItemType().HasFlag(ItemType.Mail))
			{
				if (activeControlFolders is controlMailUserFolders mailFolders)
				{
					mailFolders.HideSpecialFolderIfEmpty(specialFolderType);
				}
			}
		}

		/// <summary>
		/// Show and expand categories items in the folder tree
		/// </summary>
		public void ShowCategoryFolders()
		{
			ItemType itemType = CurrentItemType();
			if ((CurrentItemType() & (ItemType.Mail | ItemType.Note)) > 0)
			{
				(activeControlFolders as controlFolders)?.ShowAndExpandCategoryFolders();

				if (itemType == ItemType.Mail)
				{
					CommonSettings.ShowCategoryFolders = true;
				}
				else if (itemType == ItemType.Note)
				{
					CommonSettings.ShowNotesCategoryFolders = true;
				}
			}
		}

		#endregion

		/// <summary>
		/// Update formMain caption
		/// </summary>
		private void updateCurrentFolderInfo()
		{
			if (!IsFiltered)
			{
				ControlFoldersBase? foldersBase = GetActiveControlFolders();

				if (foldersBase != null)
				{
					FolderSelectHandler? folderSelectHandler = GetFolderSelectHandlerByType(foldersBase.DefaultFolderType);

					currentlySelectedFolder = folderSelectHandler?.OverrideFolder(foldersBase.SelectedFolder) ?? foldersBase.SelectedFolder;
				}
				else
				{
					currentlySelectedFolder = null;
				}
			}
			else
			{
				currentlySelectedFolder = null;
			}

			this.Text = GetCaptionText();
		}

		#region Information Bar Switching

		/// <summary>
		/// Toggles the required information bar if in parentPanel_PaneSwitcher so that it is shown / not shown
		/// </summary>
		private void SetInformationBar()
		{
			if (activatedItemView == DisplayItemView.Mail)
			{
				bool panelsSplit = Program.Settings.MailPanelPositionOptions != MailPanelPosition.Condensed;

				bool message = Program.Settings.MailPanelPositionOptions == MailPanelPosition.Preview;
				if (panelsSplit && !message)
				{
					controlInformationBar.Parent = controlInformationBar3.Parent = controlInformationBarRecoverEmails.Parent = ((ControlMainViewMail?)activeViewControl!).PanelMessages;
					controlInformationBar2.Parent = controlInformationBar.Parent;
				}
				else
				{
					Control newParent = controlPanelSwitcher1;

					controlInformationBar.Parent = controlInformationBar2.Parent =
						controlInformationBar3.Parent = controlInformationBarRecoverEmails.Parent = newParent;
				}
			}
			else if (activatedItemView == DisplayItemView.Contact
				|| activatedItemView == DisplayItemView.Event
				|| activatedItemView == DisplayItemView.Task
				|| activatedItemView == DisplayItemView.Note)
			{
				Control newParent = controlPanelSwitcher1;

				controlInformationBar.Parent = controlInformationBar2.Parent =
					controlInformationBar3.Parent = controlInformationBarRecoverEmails.Parent = newParent;
			}
		}

		#endregion

		/// <summary>
		/// Fires all FolderSelectHandlers' AfterPanelActivated(DisplayItemView),
		/// making them update their status according to the new panel.
		/// </summary>
		private void FolderSelectHandlersAfterPanelActivated()
		{
			if (folderSelectHandlers != null)
			{
				foreach (FolderSelectHandler? handler in folderSelectHandlers)
				{
					handler?.AfterPanelActivated(activatedItemView);
				}
			}
		}

		/// <summary>
		/// Sets focus to either the messages list or the main details, basing on activePanel
		/// </summary>
		private void SetFocusedControl()
		{
			(activeViewControl as Control)?.Focus();
		}

		private void UpdateActionsMenuTitle()
		{
			if (activatedItemView == DisplayItemView.Mail)
			{
				this.menuItem_Actions.Text = FormsResources.Message;
			}
			else if (activatedItemView == DisplayItemView.Event)
			{
				this.menuItem_Actions.Text = FormsResources.Event;
			}
			else if (activatedItemView == DisplayItemView.Task)
			{
				this.menuItem_Actions.Text = FormsResources.Task;
			}
			else if (activatedItemView == DisplayItemView.Contact)
			{
				this.menuItem_Actions.Text = FormsResources.Contact;
			}
			else if (activatedItemView == DisplayItemView.Note)
			{
				this.menuItem_Actions.Text = FormsResources.Note;
			}
			else if (activatedItemView == DisplayItemView.Chat)
			{
				this.menuItem_Actions.Text = FormsResources.Chat;
			}
			else
			{
				this.menuItem_Actions.Text = FormsResources.Actions;
			}
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (MainFormClosing != null)
			{
				MainFormClosingEventArgs closingArgs;

				if (closingFromFileExitMenu)
				{
					closingArgs = new MainFormClosingEventArgs(formMain.MainCloseReason.FileExit);
				}
				else
				{
					closingArgs = new MainFormClosingEventArgs((formMain.MainCloseReason)e.CloseReason);
				}

				MainFormClosing.Invoke(this, closingArgs);

				e.Cancel = closingArgs.Cancel;

				Program.Logger?.WmDebugWriteLine($"formMain.OnFormClosing {e.Cancel}");

				if (e.Cancel)
					return;
			}

			if (activatedItemView == DisplayItemView.Note)
			{
				ControlNoteDetail? controlNoteDetail = (activeViewControl as ControlMainViewNote)?.NoteList.BoundNoteDetail;

				// this should trigger saving note changes before closing
				if (controlNoteDetail?.AnythingChanged == true)
				{
					controlNoteDetail.SaveNoteAsync(this.Close, null, false);
					e.Cancel = true;
					return;
				}
			}

			base.OnFormClosing(e);
		}
		#region Settings

		/// <summary>
		/// Activate saved settings
		/// </summary>
		private void SettingsManager_SettingsChanged(object? sender, EventArgs e)
		{
			ApplySettings((formSettings)sender!);
		}
		private void ApplySettings(formSettings? form = null)
		{
			form?.SetReloading(true);

			#region Toolbar

			toolStrip_Center.ItemsAlignment = CommonSettings.ToolbarAlignment_Main == default
				? ToolStripAlignment.Left
				: ToolStripAlignment.Center;

			#endregion
			#region Menu commands

			bool aiEnabled = BrandingUtils.Features.HasFlag(ApplicationFeatures.AI) && Program.Settings.EnableArtificialIntelligence;
			menuItem_Reply_ReplyWithAI.Available = aiEnabled;
			menuItem_ReplyAll_ReplyWithAI.Available = aiEnabled;
			menuItem_Actions_Reply_ReplyWithAI.Available = aiEnabled;
			menuItem_Actions_ReplyAll_ReplyWithAI.Available = aiEnabled;

			#endregion

			#region Widgets
			if (form != null)
			{
				if (form.RemovedWidgets.Count > 0 || form.AddedWidgets.Count > 0 || form.ChangedWidgets.Count > 0)
				{
					bool deviceIsSmartPhone = false;
					ControlMainViewWidget? widgetView = displayItemViewToControl.Values.Where(v => v.Item2 is ControlMainViewWidget).Select(v => v.Item2).FirstOrDefault() as ControlMainViewWidget;
					if (widgetView == null)
					{
						widgetView = new ControlMainViewWidget();
						widgetView.WidgetsControl.LoadWidgets();
						deviceIsSmartPhone = true;
					}

					foreach (WidgetPattern pattern in form.RemovedWidgets)
					{
						widgetView.WidgetsControl.RemoveWidgetPattern(pattern);
					}
					foreach (WidgetPattern pattern in form.AddedWidgets)
					{
						widgetView.WidgetsControl.AddWidgetPattern(pattern);
					}
					foreach (WidgetPattern pattern in form.ChangedWidgets)
					{
						widgetView.WidgetsControl.ChangeWidgetPattern(pattern);
					}

					if (deviceIsSmartPhone)
					{
						widgetView.Dispose();
					}
				}
			}

			#endregion

			#region Locale Change
			CultureInfo selectedCulture = new CultureInfo(Program.Settings.GetCulture(Thread.CurrentThread.CurrentCulture.Name));
			if (!object.Equals(selectedCulture, Thread.CurrentThread.CurrentUICulture))
			{
				this.Refresh();
				Utils.CultureChanger.Instance.ChangeCulture(selectedCulture);
			}
			#endregion

			#region Themes - Dark/Light
			ThemeManager.Instance.InitTheme();
			#endregion Themes

			#region Sidebar

			if (!RightSidebarForceMinimized)
			{
				bool userDefinedEnabled = Program.Settings.SidebarStateOptions != SidebarState.Disabled;
				bool userDefinedMinimized = Program.Settings.SidebarStateOptions == SidebarState.Minimized;

				// sidebar visibility
				if (rightSpine.Visible != userDefinedEnabled)
				{
					rightSpine.Visible
						= splitterRight.Visible
						= userDefinedEnabled;
				}
				if (userDefinedEnabled)
				{
					if (userDefinedMinimized)
					{
						rightSpine.Minimize();
					}
					else
					{
						rightSpine.Expand(animate: false);
					}
				}
			}
			#endregion

			#region Calendar week numbers

			bool showWeekNumbers = UIUtils.DesignMode || Program.Settings.ShowWeekNumbers;
			leftSpine1.DateSelector.RecalculateRightArrowLocation(showWeekNumbers);

			#endregion

			SetDatagridsStyles(); // show item lines
			SetTreeViewStylesForExpandedBox(true);

			activeViewControl?.RefreshView();
			activeViewControl?.RefreshData();

			rightSpine.ApplySettings();

			LoadSettings(); // item paddings, fonts

			// refresh display types using the toolbar
			GetToolStripLoader()?.Load();

			// refresh shortcuts
			ShortcutManager.ChangeShortcutsForForm(this);

			// apply sidebar settings
			UpdateRightSidebarState();
			UpdateLeftSidebarState();

			form?.SetReloading(false);
		}

		private void UpdateHideSelections(DisplayItemType displayItemType)
		{
			foreach (KeyValuePair<DisplayItemType, SidebarBoxInfo> kvp in displayTypeToSidebarInfo)
			{
				if (leftSpine1.IsFoldersControlCreated(kvp.Value))
				{
					if (leftSpine1.GetFoldersByBoxInfo(kvp.Value) is ControlFoldersBase folders)
					{
						folders.HideSelection = displayItemType != kvp.Key;
					}
				}
			}
		}

		/// <summary>
		/// Try to unhide sidebar if sidebar settings are enabled
		/// </summary>
		private void tryShowSidebar()
		{
			bool userDefinedEnabled = Program.Settings.SidebarStateOptions != SidebarState.Disabled;

			if (!rightSpine.Visible && userDefinedEnabled && RightSidebarVisible)
			{
				rightSpine.Visible = splitterRight.Visible = true;
			}
		}

		private IEnumerable<ControlFoldersBase> GetAllControlFolders()
		{
			IEnumerable<SidebarBoxInfo> sidebarBoxInfos = displayTypeToSidebarInfo.Values;
			foreach (SidebarBoxInfo boxInfo in sidebarBoxInfos)
			{
				if (leftSpine1.IsFoldersControlCreated(boxInfo))
				{
					if (leftSpine1.GetFoldersByBoxInfo(boxInfo) is ControlFoldersBase controlFolders)
					{
						yield return controlFolders;
					}
				}
			}
		}
		#endregion

		#region Shortcut manager
		private void ShortcutManager_ShortcutsChanged(object? sender, ShortcutsChangedEventArgs e)
		{
			ShortcutManager.ApplyShortcuts(this, e.ShortcutsChanged);

			Keys customShortcut = ShortcutManager.GetCustomShortcut(GetType(), nameof(MailClient.Shortcuts.Actions.FollowUp));
			this.menuItem_Actions_FollowUp.ShortcutKeys = (int)customShortcut == -1 ? Keys.None : customShortcut;
		}
		#endregion
		#endregion
	}
}
