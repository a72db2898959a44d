/*
 * Main window code for creating the form, loading and disposing it, tracking application
 * activation and keeping list and tree styles current. Static factory methods set the startup item
 * type plus a folder, folder path or chat key, and OnLoad uses these to choose the first view
 * after it has subscribed to global events and built the layout. Dispose and FormClosed detach the
 * handlers that OnLoad and other code attached, so the closed form stops receiving callbacks from
 * long-lived sources. WndProc and OnResize share the callActivatedOnRestore flag to report
 * activation once the window leaves the minimized state. A midnight timer, time-change and wake
 * events all lead to RefreshGroupsEverywhere so date-based grouping stays correct.
 */
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Controls.ControlTreeView;
using MailClient.Common.UI.Controls.SplitterEx;
using MailClient.Common.UI.Forms;
using static MailClient.Common.UI.Forms.BorderlessForm;
using static MailClient.Common.UI.Forms.DPIScalableForm;
using MailClient.Common.UI.Themes;
using MailClient.Dictionaries;
using MailClient.Licensing.Restrictions;
using MailClient.Protocols;
using MailClient.Protocols.ZaltaVex;
using MailClient.Protocols.OnlineMeeting;
using MailClient.Resources.IM;
using MailClient.Settings;
using MailClient.Storage.Application;
using static MailClient.Storage.Data.KeyValueStore;
using MailClient.UI.Categories;
using MailClient.UI.Controls;
using MailClient.UI.Controls.Folders;
using MailClient.UI.Controls.MainViewControls;
using MailClient.UI.Forms;
using MailClient.UI.Schedule;
using MailClient.UI.Shortcuts;
using MailClient.UI.UndoManager;
using MailClient.UI.UndoManager.Actions;
using MailClient.UI.UndoManager.Actions.TaskUndoActions;
using MailClient.UI.UndoManager.ItemTransfers;
using MailClient.Updates;
using MailClient.Utils;
using MailClient.Widget;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

using ValueStoredEventArgs = MailClient.Settings.Settings.ValueStoredEventArgs;
using MailClient.UI.Controls.tplItems;
namespace MailClient.UI.Forms
{
	public partial class formMain : BorderlessBaseFormWithToolbar, IToolStripEditable
	{

		/// <summary>
		/// Puts Tag and Move to Folder just before Delete in the default toolbar and removes both
		/// from the hidden list. Example: with Delete at index 3, Tag goes to 3, Move to Folder to
		/// 4 and Delete moves to 5; without Delete they go to 0 and 1. Dispose detaches this
		/// handler from the contact, note and task loaders.
		/// </summary>
		private void ToolStripItemsLoader_GettingDefaultConfig(object sender, ToolStripItemsLoader.DefaultConfigEventArgs e)
		{
			int index = e.DefaultItemsToShow.IndexOf(stripButton_Delete);
			e.DefaultItemsToShow.Insert(index >= 0 ? index : 0, stripButton_Tag);
			e.DefaultItemsToShow.Insert(index >= 0 ? index + 1 : 1, stripButton_MoveToFolder);
			e.DefaultItemsToHide.Remove(stripButton_Tag);
			e.DefaultItemsToHide.Remove(stripButton_MoveToFolder);
		}

		/// <summary>
		/// OnLoad activates the chat folders and then opens this key with
		/// controlChatFolders.OpenNode, if the active folder control is of that type.
		/// </summary>
		public static formMain CreateNewChat(string key)
		{
			return new formMain
			{
				startupItemType = DisplayItemType.Chat,
				startupChatFolderPath = key
			};
		}

		public static formMain CreateNew(ItemType itemType, Folder folder)
		{
			// Reverse lookup in displayItemTypeToItemType: First throws InvalidOperationException
			// when no display type maps to itemType, and when several do, the first in enumeration
			// order wins.
			return CreateNew(displayItemTypeToItemType.Where(kvp => kvp.Value == itemType).Select(kvp => kvp.Key).First(), folder);
		}

		/// <summary>
		/// In OnLoad a startup folder takes priority over a folder path or a chat key.
		/// </summary>
		public static formMain CreateNew(DisplayItemType displayItemType, Folder folder)
		{
			return new formMain
			{
				startupItemType = displayItemType,
				startupFolder = folder
			};
		}

		public static formMain CreateNew(ItemType itemType, string folderPath)
		{
			// Same reverse lookup as the folder overload, with the same behaviour when nothing
			// matches.
			return CreateNew(displayItemTypeToItemType.Where(kvp => kvp.Value == itemType).Select(kvp => kvp.Key).First(), folderPath);
		}

		/// <summary>
		/// OnLoad resolves the path to a folder only after the folders for this display type have
		/// been activated.
		/// </summary>
		public static formMain CreateNew(DisplayItemType displayItemType, string folderPath)
		{
			return new formMain
			{
				startupItemType = displayItemType,
				startupFolderPath = folderPath
			};
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Completes a deferred activation: WndProc sets the flag when the application is
			// activated while the window is still minimized.
			if (WindowState != FormWindowState.Minimized && callActivatedOnRestore)
			{
				UIUtils.OnApplicationActivated();
			}
		}

		protected override void WndProc(ref Message m)
		{
			// A zero WParam means the application is losing activation. Otherwise the window state
			// is read before base.WndProc runs, so it is the state from before any restore.
			if (m.Msg == 28) // WM_ACTIVATEAPP
			{
				var oldState = GetHwndState();
				if ((int)m.WParam == 0) // not activated
				{
					UIUtils.OnApplicationDeactivated();
				}
				// When window is restored from minimized state, it receives both the restore to non-minimized state and the WM_ACTIVATEAPP message. Only the former occurs when activated via taskbar button or toolstrip.
				else if (oldState != FormWindowState.Minimized)
				{
					UIUtils.OnApplicationActivated();
				}
				else
				{
					// Activation is reported later from OnResize, once the window is no longer
					// minimized.
					callActivatedOnRestore = true;
				}
			}

			// The base handler always runs, so default processing still happens for every message,
			// including this one.
			base.WndProc(ref m);
		}

		/// <summary>
		/// Folder controls lose TabStop while InitializeGui1 and the base creation run, so they
		/// cannot take focus then, and they get it back afterwards.
		/// </summary>
		protected override void OnCreateControl()
		{
			// disable setting focus in the tree views before the form is fully loaded to prevent flicker
			foreach (ControlFoldersBase cf in GetAllControlFolders())
			{
				cf.TabStop = false;
			}

			// Initialize GUI part #1 (before the rest of the OnCreateControl since that method bubbles down to the form controls)
			InitializeGui1();
			base.OnCreateControl();
			foreach (ControlFoldersBase cf in GetAllControlFolders())
			{
				cf.TabStop = true;
			}
		}

		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);

			// The search header is repainted on activation and on deactivation, but only while
			// headerColorMismatch is set.
			if (headerColorMismatch)
			{
				controlSearchHeader.Invalidate();
			}
		}

		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);

			if (headerColorMismatch)
			{
				controlSearchHeader.Invalidate();
			}
		}

		/// <summary>
		/// Handlers on static and singleton sources are removed here so they no longer reference or
		/// call into the disposed form. The global subscriptions are removed only outside design
		/// mode, matching OnLoad, which subscribes only then.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				animator?.Dispose();

				// Skipped when FormClosed has already disposed and cleared invitations.
				if (invitations != null)
					invitations.InvitationCountChanged -= invitations_InvitationCountChanged;
				if (activeControlFolders != null)
					activeControlFolders.TreeView.NodePreferredHeightChanged -= TreeView_NodePreferredHeightChanged;
				splitterLeft.SplitterMoving -= splitterLeft_SplitterMoving;
				splitterRight.SplitterMoving -= splitterRight_SplitterMoving;

				if (folderSelectHandlers != null)
				{
					foreach (var handler in folderSelectHandlers)
					{
						handler.Dispose();
					}
				}

				if (!UIUtils.DesignMode)
				{
					Program.AccountManager.OnlineChanged -= AccountManager_OnlineChanged;
					UndoManager.UndoManager.Instance.UndoRedoStateChanged -= UndoManager_UndoRedoStateChanged;
					CultureChanger.Instance.CultureChanged -= application_CultureChanged;
					ShortcutManager.ShortcutsChanged -= ShortcutManager_ShortcutsChanged;
					CommonTouchManager.TouchInputEnabledChanged -= CommonTouchManager_TouchInputEnabledChanged;
					UISettingsManager.SettingsChanged -= SettingsManager_SettingsChanged;
					GUIStatus.Instance.ErrorsChanged -= GUIStatus_ErrorsChanged;
					GUIStatus.Instance.SendingReceiving -= Instance_SendingReceiving;
					GUIStatus.Instance.SendingReceivingFinished -= Instance_SendingReceivingFinished;
					SystemEvents.SystemWokeUp -= SystemEvents_SystemWokeUp;
					SystemEvents.TimeChanged -= SystemEvents_TimeChanged;
					UIUtils.MessagesSent -= UIUtils_MessagesSent;
					ProfileManager.Instance.ProfilesChanged -= ProfilesChanged;
				}
				controlSearchHeader.MainSearchTextBox.ViewProviderNeeded -= controlSearchHeader_ViewProviderNeeded;
				categoriesMenuPart.CategoryChanged -= stripButton_Category_CategoriesChanged;
				toolStripItemsLoader_Contact.GettingDefaultConfig -= ToolStripItemsLoader_GettingDefaultConfig;
				toolStripItemsLoader_Note.GettingDefaultConfig -= ToolStripItemsLoader_GettingDefaultConfig;
				toolStripItemsLoader_Task.GettingDefaultConfig -= ToolStripItemsLoader_GettingDefaultConfig;
				// The map of views to controls is emptied here, before components and the base
				// class are disposed.
				displayItemViewToControl.Clear();
				components?.Dispose();
			}
			base.Dispose(disposing);
		}

		protected override void OnLoad(EventArgs e)
		{
			// avoid running this code in Visual Studio designer (OnLoad event is missing from the designer!)
			if (UIUtils.DesignMode)
			{
				return;
			}

			// default gives the enum value 0, and only SetStartupLayoutFromSettings can change it.
			// The restriction check after the try runs only when it did.
			var feature = default(FeatureRestriction.RestrictedFeature);
			try
			{
				Program.Logger?.SetMainForm(this);

				Program.AccountManager.OnlineChanged += AccountManager_OnlineChanged;
				UndoManager.UndoManager.Instance.UndoRedoStateChanged += UndoManager_UndoRedoStateChanged;
				CultureChanger.Instance.CultureChanged += application_CultureChanged;
				ShortcutManager.ShortcutsChanged += ShortcutManager_ShortcutsChanged;
				CommonTouchManager.TouchInputEnabledChanged += CommonTouchManager_TouchInputEnabledChanged;
				UISettingsManager.SettingsChanged += SettingsManager_SettingsChanged;
				GUIStatus.Instance.ErrorsChanged += GUIStatus_ErrorsChanged;
				GUIStatus.Instance.SendingReceiving += Instance_SendingReceiving;
				GUIStatus.Instance.SendingReceivingFinished += Instance_SendingReceivingFinished;
				SystemEvents.SystemWokeUp += SystemEvents_SystemWokeUp;
				SystemEvents.TimeChanged += SystemEvents_TimeChanged;
				ProfileManager.Instance.ProfilesChanged += ProfilesChanged;

				StartMidnightTimer();
				UIUtils.MessagesSent += UIUtils_MessagesSent;

				SetInitialLayout();

				InitializeGui2();

				// Initial means the form was not made by a factory method, so the layout comes
				// from saved settings. Otherwise the order is folder, then folder path, then chat
				// key, then the type's default selection.
				if (startupItemType != DisplayItemType.Initial)
				{
					if (startupFolder != null)
					{
						ActivateFolders(startupItemType);
						expandedLeftBox?.ControlFolders?.SelectFolderOrDefault(startupFolder);
					}
					else if (!string.IsNullOrEmpty(startupFolderPath))
					{
						ActivateFolders(startupItemType);
						// The path is resolved against whatever folder control the expanded left
						// box holds after activation, and a null result is still passed to
						// SelectFolderOrDefault.
						Folder folder = expandedLeftBox?.ControlFolders?.GetFolderFromVirtualPath(startupFolderPath);
						expandedLeftBox?.ControlFolders?.SelectFolderOrDefault(folder);
					}
					else if (startupChatFolderPath != null)
					{
						ActivateFolders(startupItemType);
						if (expandedLeftBox?.ControlFolders is controlChatFolders cf)
						{
							cf.OpenNode(startupChatFolderPath);
						}
					}
					else
					{
						// With no folder, path or key, the second argument asks ActivateFolders
						// for the default selection of the type.
						ActivateFolders(startupItemType, true);
					}
				}
				else
				{
					// Activate category or physical folder node
					SetStartupLayoutFromSettings(out feature);
				}

				// The base class raises Load only after layout and startup selection are finished.
				base.OnLoad(e);

				activeViewControl?.RefreshView();
				SetTouchInputScale();
				SetUIFont();
				// Set only after load succeeds. OnDpiChanged checks it so a DPI change during load
				// does not save the sidebar state.
				guiInitialized = true;
				if (BrandingUtils.Features.HasFlag(ApplicationFeatures.InjectWelcomeMail))
				{
					InjectWelcomeMail();
				}

				SetFocusedControl();
				Reminders.Common.ReloadCalendarSettings(Program.Settings);
			}
			catch (Exception ex)
			{
				// Exceptions go to the program-wide handler, and the restriction check, main-form
				// registration and profile menu below still run.
				Program.ExceptionHandler(ex);
			}

			if (feature != 0)
			{
				Program.LicensingManager.IsFeatureRestricted(this, feature);
			}

			// The form registers itself as the application's main form only when none is set or
			// the current one is disposed, so an earlier live window keeps that role.
			if (Program.Context.MainForm == null || Program.Context.MainForm.IsDisposed)
			{
				Program.Context.MainForm = this;
			}

			// Runs outside the try, so an exception here is not passed to
			// Program.ExceptionHandler.
			UpdateProfilesMenu();
		}

		private void UIUtils_MessagesSent(object sender, UIUtils.MessagesSentEventArgs e)
		{
			// The active view is told about sent messages only when an undo-send option is on.
			if (Program.Settings.UndoSendOptions != UndoSendOption.None)
			{
				activeViewControl?.PerformCommand(FormMainCommand.NotifyMessagesSent, e);
			}
		}

		/// <summary>
		/// Used for telemetry. Returns an individual tag for each different UI part.
		/// </summary>
		public override string GetTelemetryTag(Control control)
		{
			// Toolbar buttons and context menus get the current item view as their tag, so their
			// usage is counted per view.
			if (control is ControlToolStripButton || control is ContextMenuStrip)
			{
				return activatedItemView.ToString();
			}
			else
			{
				return base.GetTelemetryTag(control);
			}
		}

		protected override AccessibleObject CreateAccessibilityInstance()
		{
			return new MainFormAccessibleObject(this);
		}

		private void GUIStatus_ErrorsChanged(object sender, ErrorsChangedEventArgs e)
		{
			// The error count is shown as the button text. A count of zero or less hides the
			// button.
			if (e.NewCount > 0)
			{
				stripButton_Operations.Text = e.NewCount.ToString();
				stripButton_Operations.Visibility = ToolStripItemVisibility.Display;
			}
			else
			{
				stripButton_Operations.Visibility = ToolStripItemVisibility.Hide;
			}
		}

		private void Instance_SendingReceiving(object sender, EventArgs e)
		{
			// The refresh button is animated from the start of send/receive until the finished
			// event stops it.
			animator.Animate(stripButton_Refresh);
		}

		private void Instance_SendingReceivingFinished(object sender, EventArgs e)
		{
			animator.StopAnimaton();
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			if (UIUtils.DesignMode)
			{
				return;
			}

			// Nothing is started on a form that was disposed before it was shown.
			if (IsDisposed)
			{
				return;
			}

			// The daily update-request timer starts only when the branding enables that feature.
			if (BrandingUtils.Features.HasFlag(ApplicationFeatures.SendUpdateRequestEveryDay))
			{
				timerUpdateRequest.Start();
			}
		}

		/// <summary>
		/// Builds "current - brand". Example: folder Inbox in account Work gives "Inbox - Work -
		/// Brand". The account suffix is added only when the account folder is a different object
		/// from the selected folder, so an account root is not named twice. With nothing found, the
		/// brand alone is returned.
		/// </summary>
		protected override string GetCaptionText()
		{
			string caption = BrandingUtils.BrandName;
			string current = null;

			// If filtering is active, we are showing Search Results folder and should display its name as it's set as the current folder
			if (IsFiltered)
			{
				current = Resources.UI.Forms.SearchResults;
			}
			else if (currentlySelectedFolder != null && currentlySelectedFolder.IsPhysicalOrCategory)
			{
				current = currentlySelectedFolder.DisplayName;

				var af = currentlySelectedFolder.AccountFolder;
				if (af != null && !ReferenceEquals(af, currentlySelectedFolder))
				{
					current += $" - {af.DisplayName}";
				}
			}
			else
			{
				var controlFolders = GetActiveControlFolders();
				if (controlFolders != null && controlFolders.TreeView.SelectedNode != null)
				{
					current = controlFolders.TreeView.SelectedNode.Text;
				}
			}

			if (current != null)
			{
				caption = $"{current} - {caption}";
			}

			return caption;
		}

		/// <summary>
		/// Marking the event handled stops the default delegate from drawing over the caption.
		/// </summary>
		protected override void OnDrawCaption(DrawCaptionEventArgs args)
		{
			// let the whole framework know this is handled so the default delegate doesn't override this
			args.Handled = true;
		}

		protected override void OnSystemColorsChanged(EventArgs e)
		{
			base.OnSystemColorsChanged(e);
			// The theme is reloaded so colours from system settings follow the change.
			ThemeManager.Instance.ReloadTheme();
		}

		/// <summary>
		/// When accounts are added and the active controlFolders has no selection, a handler is
		/// attached that waits for a folder of the new account. It then detaches itself and selects
		/// the default folder. Only one handler is attached per change, because the loop exits
		/// after the first one.
		/// </summary>
		private void Accounts_CollectionChanged(object sender, MailClient.Collections.NotifyCollectionChangedEventArgs<MailClient.Accounts.IAccount> e)
		{
			if (e.NewItems != null)
			{
				foreach (var account in e.NewItems)
				{
					var controlFolders = GetActiveControlFolders() as controlFolders;
					if (controlFolders != null && controlFolders.SelectedFolder == null)
					{
						// Declared as null first so the lambda can refer to itself and
						// unsubscribe.
						EventHandler<FolderEventArgs> folderAdded = null;
						folderAdded = new EventHandler<FolderEventArgs>(( sender2,  e2) =>
						{
							var accountOfAddedFolder = e2.Folder.Account;
							// Walks up the binding chain to the account bound directly to the
							// account manager. A binding account that is not IAccountWithFolder
							// becomes null and ends the walk.
							while (accountOfAddedFolder is MailClient.Accounts.IBindableAccount bindable)
							{
								var bindingAccount = bindable.BindingAccount;
								if (ReferenceEquals(bindingAccount, Program.AccountManager))
								{
									break;
								}
								else
								{
									accountOfAddedFolder = bindingAccount as MailClient.Accounts.IAccountWithFolder;
								}
							}

							if (accountOfAddedFolder == account)
							{
								controlFolders.FolderAdded -= folderAdded;
								controlFolders.SelectDefaultFolder();
							}
						});
						controlFolders.FolderAdded += folderAdded;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Sets the touch caption button's checked state and repaints only the title strip, which
		/// is Padding.Top high. The layout is then suspended while splitters, grids and the tree
		/// are restyled.
		/// </summary>
		private void CommonTouchManager_TouchInputEnabledChanged(object sender, EventArgs e)
		{
			foreach (CaptionButtonInfo button in AdditionalButtons)
			{
				if (button.Tag == "touchInput")
				{
					button.Checked = CommonTouchManager.TouchInputEnabled;
					Invalidate(new Rectangle(0, 0, Width, Padding.Top));
				}
			}

			SuspendLayout();
			SetTouchInputScale();
			SetDatagridsStyles();
			SetTreeViewStylesForExpandedBox();
			ResumeLayout();
		}

		private void timerMidnight_Tick(object sender, EventArgs e)
		{
			RefreshGroups();
		}

		private void timerUpdateRequest_Tick(object sender, EventArgs e)
		{
			UpdateManager.Instance.CheckAsync(false, false, UpdateReason.UpdateRequestEveryDay);
		}

		private void Settings_ValueStored(object sender, ValueStoredEventArgs e)
		{
			// Setting updated - we need to set the switch manually at least here since we're not using a binding
			// (binding connected and non-connected list controls causes some troubles)
			if (e.Key == "MarkMessagesRecent")
			{
				// Queued with SafeBeginInvoke so the mail folder control is changed on the form's
				// thread.
				Marshalling.SafeBeginInvoke(this, () => leftSpine1.ControlMailFolders.ShowRecent = Program.Settings.MarkMessagesRecent);
			}
		}

		/// <summary>
		/// Refreshes groups everywhere. Called after each midnight.
		/// </summary>
		public void RefreshGroups()
		{
			// The timer is stopped before refreshing and restarted afterwards, so the next
			// interval is measured to the next midnight.
			timerMidnight.Stop();
			RefreshGroupsEverywhere();
			eventFolderSelectHandler?.RefreshFiltering();
			StartMidnightTimer();
		}

		private void StartMidnightTimer()
		{
			DateTime now = DateTime.Now;
			// Example: at 23:59:30 there are 30,000 ms left, so the interval is 31,000 and the
			// timer fires at 00:00:01, after the date has changed. Max keeps the value from going
			// negative.
			timerMidnight.Interval = (int)Math.Max(0, (now.Date.AddDays(1) - now).TotalMilliseconds) + 1000;
			timerMidnight.Start();
		}

		/// <summary>
		/// After resume the clock may have jumped, so this is handled like a time change.
		/// </summary>
		private void SystemEvents_SystemWokeUp(object sender, EventArgs e)
		{
			// Time may have changed after resume
			SystemEvents_TimeChanged(sender, e);
		}

		private void SystemEvents_TimeChanged(object sender, EventArgs e)
		{
			// The timer is stopped at once. Clearing the culture cache, refreshing and restarting
			// run on the form's thread through SafeInvoke.
			timerMidnight.Stop();
			Marshalling.SafeInvoke(this, () =>
			{
				// Clear cached date/time formats
				Thread.CurrentThread.CurrentCulture.ClearCachedData();

				RefreshGroupsEverywhere();
				eventFolderSelectHandler?.RefreshFiltering();
				StartMidnightTimer();
			});
		}

		private void RefreshGroupsEverywhere()
		{
			// Only views whose handle exists are refreshed. After them the side bar reloads its
			// box data.
			foreach (var pair in displayItemViewToControl.Values)
			{
				if (pair.Item2 is IMainViewControl mvc && pair.Item2.IsHandleCreated)
				{
					mvc.RefreshGroups();
				}
			}

			SideBar.RefreshBoxData();
		}

		/// <summary>
		/// With grid lines on, mail lists use ListStyle and other lists TableStyle; with grid lines
		/// off, the style is None. Non-mail item lists follow AllowInCellEditing, and turning it
		/// off also disables all editing in the grid. All changes sit between BeginUpdate and
		/// EndUpdate.
		/// </summary>
		private void SetDatagridsStyles()
		{
			var dg = (activeViewControl as IDataGridContainer)?.DataGrid;
			if (dg != null)
			{
				dg.BeginUpdate();
				if (Program.Settings.ShowGridLinesInLists)
				{
					dg.GridStyle = (activatedItemType == DisplayItemType.Mail) ? ControlDataGrid.GridStyleFormat.ListStyle : ControlDataGrid.GridStyleFormat.TableStyle;
				}
				else
				{
					dg.GridStyle = ControlDataGrid.GridStyleFormat.None;
				}

				UIUtils.SetCommonDataGridStyles(dg);

				if (activatedItemType != DisplayItemType.Mail && (dg.Parent is controlItemList dgi))
				{
					bool editable = Program.Settings.AllowInCellEditing;
					dgi.Editable = editable;

					if (!editable)
					{
						dg.EditableMode = ControlDataGrid.EditableModeType.DisableAll;
					}
				}
				activeViewControl?.RefreshView();
				dg.EndUpdate();
			}
		}

		private void SetTouchInputScale()
		{
			SetTouchInputScaleForExpandedBox();
			// Both splitters get the same width, a base of 5 scaled for touch input.
			splitterLeft.Width = splitterRight.Width = CommonTouchManager.TouchScale(5);
			splitterLeft.Invalidate();
			splitterRight.Invalidate();
		}

		private void SetTouchInputScaleForExpandedBox()
		{
			var cf = expandedLeftBox?.ControlFolders;
			if (cf != null)
			{
				// Touch input adds a scaled node padding of 6. Otherwise the padding is 0.
				cf.TreeView.NodePadding = CommonTouchManager.TouchInputEnabled ? CommonTouchManager.TouchScale(6) : 0;
			}
		}

		/// <summary>
		/// The DPI path passes false because the font is then scaled automatically. The font is
		/// assigned only when it differs, which avoids needless relayout.
		/// </summary>
		private void SetTreeViewStylesForExpandedBox(bool includingFont = true)
		{
			var cf = expandedLeftBox?.ControlFolders;
			if (cf != null)
			{
				if (includingFont)
				{
					var unscaledNewFont = UIUtils.GetFontFromSettingsWithOverridden(UIUtils.FontType.FolderList);
					var newFont = ScaleUtils.ScaleFont(this, unscaledNewFont);
					if (!FontCache.FontsEqual(newFont, cf.Font))
					{
						cf.Font = newFont;
					}
				}

				// While this flag is set, TreeView_NodePreferredHeightChanged ignores the height
				// changes below and does not write them back into the settings.
				settingTreeViewPreferredNodeHeight = true;

				cf.TreeView.AllowPreferredNodeHeightChange = true;
				// The row height limits 18 and 48 and the setting are scaled for DPI first and
				// then for touch input.
				cf.TreeView.MinPreferredNodeHeight = CommonTouchManager.TouchScaleSmall(ScaleUtils.Scale(this, 18));
				cf.TreeView.MaxPreferredNodeHeight = CommonTouchManager.TouchScaleSmall(ScaleUtils.Scale(this, 48));
				cf.TreeView.PreferredNodeHeight = CommonTouchManager.TouchScaleSmall(ScaleUtils.Scale(this, Program.Settings.FolderListsRowHeight));
				cf.TreeView.Indent = Program.Settings.FolderListsIndent;

				settingTreeViewPreferredNodeHeight = false;

				if (!BrandingUtils.Features.HasFlag(ApplicationFeatures.FolderColors))
				{
					cf.TreeView.UseTintedColorFor = TreeViewUseTintedColorFor.None;
				}
				else
				{
					// For InboxAndSelectedFolder, a folder control whose default folder is Inbox
					// uses SelectedFolder, and any other uses SelectedAndInbox. InboxOnly always
					// maps to SelectedAndInbox.
					cf.TreeView.UseTintedColorFor = Program.Settings.UseFolderColorForSelectedOption switch
					{
						UseFolderColorFor.None => TreeViewUseTintedColorFor.None,
						UseFolderColorFor.SelectedFolder => TreeViewUseTintedColorFor.SelectedFolder,
						UseFolderColorFor.InboxAndSelectedFolder => cf.DefaultFolderType == FolderType.Inbox ? TreeViewUseTintedColorFor.SelectedFolder : TreeViewUseTintedColorFor.SelectedAndInbox,
						UseFolderColorFor.InboxOnly => TreeViewUseTintedColorFor.SelectedAndInbox,
						_ => TreeViewUseTintedColorFor.None,
					};
				}
			}
		}

		private void TreeView_NodePreferredHeightChanged(object sender, EventArgs e)
		{
			if (settingTreeViewPreferredNodeHeight)
			{
				return;
			}

			// Reverses the DPI and touch scaling before saving and truncates the result. Example:
			// height 36 at a 1.5 scale factor with touch off stores 24.
			float value = ((ControlTreeView)sender).PreferredNodeHeight / ScaleUtils.GetScaleFactor(this).Width;
			if (CommonTouchManager.TouchInputEnabled)
			{
				value /= CommonTouchManager.TouchInputScaleFactorSmall;
			}
			Program.Settings.FolderListsRowHeight = (int)value;
		}

		protected override void OnDpiChanged(MailClient.Common.UI.Forms.DPIScalableForm.DpiChangedEventArgs e)
		{
			base.OnDpiChanged(e);

			int hh = GetCommonHeaderHeight();

			if (leftSpine1 != null)
			{
				leftSpine1.HeaderHeight = rightSpine.HeaderHeight = hh;
				SetTreeViewStylesForExpandedBox(false); // don't scale the font, it's automatic
				SetDatagridsStyles();
				splitterLeft.MinSize = leftSpine1.MinimizedWidth;
				splitterRight.MinSize = rightSpine.MinimizedWidth - splitterRight.SplitterSize / 2; // workaround right button being mispositioned after dpi change
				// The maximized widths are scaled by the DPI ratio, multiplying before dividing in
				// integers. Example: 300 moving from 96 to 144 DPI becomes 450.
				leftSpine1.MaximizedWidth = leftSpine1.MaximizedWidth * e.DeviceDpiNew / e.DeviceDpiOld;
				rightSpine.MaximizedWidth = rightSpine.MaximizedWidth * e.DeviceDpiNew / e.DeviceDpiOld;
			}

			// The sidebar state is saved only once OnLoad has finished.
			if (guiInitialized)
			{
				SaveSidebarStateAndSize();
			}
		}

		/// <summary>
		/// Reapplies the localized texts that are not refreshed by themselves, calls
		/// afterSearchActivated again, and reloads fonts and dictionaries. The edit-note text is
		/// reset only when that button sits at the top.
		/// </summary>
		private void application_CultureChanged(object sender, EventArgs e)
		{
			Text = Application.ProductName;
			foreach (CaptionButtonInfo button in AdditionalButtons)
			{
				if (button.Tag == "touchInput")
				{
					button.ToolTipCaption = Resources.UI.Forms.TouchInput;
				}
			}

			if (afterSearchActivated != null)
			{
				afterSearchActivated();
			}

			if (stripButton_EditNote.Position == ToolStripItemPosition.Top)
			{
				stripButton_EditNote.Text = Resources.UI.Controls_base.EditNote;
			}

			controlSearchHeader.SearchPlaceholderText = Resources.UI.Controls_base.SearchWithHelp;

			menuItem_ChatStatus_NotAvailable.Text = Resources.IM.IM_base.NotAvailable;

			SetUIFont();
			DictionaryManager.ReloadFiles();
			Invalidate(true);
		}

		/// <summary>
		/// Detaches the settings, account and server-settings handlers. Disposing invitations and
		/// setting it to null makes Dispose skip its unsubscribe.
		/// </summary>
		private void formMain_FormClosed(object sender, FormClosedEventArgs e)
		{
			ServerSettings.Instance.ServerSettingsImported -= ServerSettings_Imported;
			Program.AccountManager.Accounts.CollectionChanged -= Accounts_CollectionChanged;
			Program.Settings.ValueStored -= Settings_ValueStored;

			if (invitations != null)
			{
				invitations.Dispose();
				invitations = null;
			}
		}
	}
}
