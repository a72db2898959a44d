/*
 * Handles the main window's folder-selection events and its text search filter. Events from any
 * folder tree are routed to the handler registered for that tree's default folder type, and the
 * last selected folder is saved as a settings key. Search-header events run RefreshFilter and
 * Filter. These build an aggregated folder from the query text and the folder scope, keep it in
 * activeFilterFolder and pass it to the mail, event or task handler and to the active view;
 * ResetFilter undoes all of this. Information-bar answers act only while their prompt's search is
 * still the active filter.
 */
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Protocols;
using MailClient.Protocols.Exchange;
using MailClient.QuickActions;
using MailClient.Resources;
using MailClient.Resources.UI;
using MailClient.Security;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Mail.Data;
using MailClient.Storage.Mail.Query;
using MailClient.Storage.Query;
using MailClient.Storage.Query.TextConversion;
using MailClient.Storage.Synchronization;
using MailClient.Storage.Views;
using MailClient.UI.Controls;
using MailClient.UI.Controls.Folders;
using MailClient.UI.Controls.LeftSpine;
using MailClient.UI.Controls.MainViewControls;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace MailClient.UI.Forms
{
	public partial class formMain
	{
		/// <summary>
		/// Scans the list in order and returns the first non-null handler of the given type. It
		/// returns null when the list is null or nothing matches, and the event forwarders below
		/// then drop the event through their null-conditional call.
		/// </summary>
		internal FolderSelectHandler GetFolderSelectHandlerByType(FolderType type)
		{
			if (folderSelectHandlers != null)
			{
				foreach (FolderSelectHandler handler in folderSelectHandlers)
				{
					if (handler != null && handler.FolderType == type)
					{
						return handler;
					}
				}
			}
			return null;
		}

		internal void SelectFolder(Folder folder)
		{
			FolderType folderType = folder.Type;
			DisplayItemType displayItemType;
			// Maps the folder type to a display type; any type not listed falls back to Initial.
			switch (folderType)
			{
				case FolderType.Mail:
					displayItemType = DisplayItemType.Mail;
					break;
				case FolderType.Contact:
					displayItemType = DisplayItemType.Contact;
					break;
				case FolderType.Event:
					displayItemType = DisplayItemType.Event;
					break;
				case FolderType.Note:
					displayItemType = DisplayItemType.Note;
					break;
				case FolderType.Task:
					displayItemType = DisplayItemType.Task;
					break;
				case FolderType.Chat:
					displayItemType = DisplayItemType.Chat;
					break;
				default:
					displayItemType = DisplayItemType.Initial;
					break;
			}
			DisplayItemType type = displayItemType;
			// Folders are activated before the selection is set. For the Initial fallback,
			// activation is the only effect.
			ActivateFolders(type, false);
			if (type != DisplayItemType.Initial)
			{
				// If the expanded left box or its folder control is missing, the folder is not
				// selected.
				ControlFoldersBase controlFolders = expandedLeftBox?.ControlFolders;
				if (controlFolders != null)
				{
					controlFolders.SelectedFolder = folder;
					return;
				}
			}
		}

		/// <summary>
		/// Saves the selection as a settings key; the order of the checks decides which key wins.
		/// Physical or category folders, and folders in trees other than mail and indexed
		/// attachments, save their path. Global Unread and Flagged save fixed names, search folders
		/// save their path, and virtual folders save their virtual path. Global special folders
		/// save "SpecialFolderType.&lt;name&gt;", e.g. the global Inbox gives
		/// "SpecialFolderType.Inbox". If nothing matches, no key is written and the earlier one
		/// stays.
		/// </summary>
		private void StoreActiveFolder(ControlFoldersBase folders)
		{
			var selectedFolder = folders.SelectedFolder;
			if (selectedFolder == null)
			{
				return;
			}
			if (selectedFolder.IsPhysicalOrCategory)
			{
				Program.Settings.SetLastSelectedFolder(selectedFolder.Path);
				return;
			}
			if (folders != leftSpine1.ControlMailFolders && folders != leftSpine1.ControlIndexedAttachmentsFolders)
			{
				Program.Settings.SetLastSelectedFolder(selectedFolder.Path);
				return;
			}
			// Read here but used only after the global Unread, Flagged and search-folder checks
			// have had their turn.
			var selectedVirtualFolder = folders.SelectedFolderVirtualPath;
			if (leftSpine1.ControlMailFolders.GetSpecialFolder(SpecialFolderType.GlobalUnread) == selectedFolder)
			{
				Program.Settings.SetLastSelectedFolder("GlobalUnread");
				return;
			}
			if (leftSpine1.ControlMailFolders.GetSpecialFolder(SpecialFolderType.GlobalFlagged) == selectedFolder)
			{
				Program.Settings.SetLastSelectedFolder("GlobalFlagged");
				return;
			}
			if (selectedFolder.Account == Program.AccountManager.SearchFolderAccount)
			{
				Program.Settings.SetLastSelectedFolder(selectedFolder.Path);
				return;
			}
			if (!string.IsNullOrEmpty(selectedVirtualFolder))
			{
				Program.Settings.SetLastSelectedFolder(selectedVirtualFolder);
				return;
			}
			var specialTypes = new List<SpecialFolderType>
			{
				SpecialFolderType.Inbox,
				SpecialFolderType.Drafts,
				SpecialFolderType.Junk,
				SpecialFolderType.Outbox,
				SpecialFolderType.Sent,
				SpecialFolderType.Trash
			};
			// Compares by reference against the global aggregate folders, so an account's own
			// Inbox does not match here.
			foreach (SpecialFolderType type in specialTypes)
			{
				if (Program.AccountManager.GlobalFolders[type] == selectedFolder)
				{
					Program.Settings.SetLastSelectedFolder($"SpecialFolderType.{type}");
					return;
				}
			}
		}

		/// <summary>
		/// The selection is stored first. Any typed search is then cleared, so the new folder opens
		/// unfiltered.
		/// </summary>
		private void AfterFoldersSelected(ControlFoldersBase folders)
		{
			StoreActiveFolder(folders);
			controlSearchHeader.ClearFilter();
			updateCurrentFolderInfo();
		}

		/// <summary>
		/// Same as a selection, but a checked folder is not saved as the last selection.
		/// </summary>
		private void FolderChecked(ControlFoldersBase folders)
		{
			controlSearchHeader.ClearFilter();
			updateCurrentFolderInfo();
		}

		/// <summary>
		/// Each forwarder casts the sender to ControlFoldersBase, which throws for any other sender
		/// type. It then dispatches by the tree's default folder type rather than by the folder
		/// involved.
		/// </summary>
		private void ControlFolders_FolderSelect(object sender, FolderChangeEventArgs e)
		{
			var folders = (ControlFoldersBase)sender;
			GetFolderSelectHandlerByType(folders.DefaultFolderType)?.FolderSelect(folders, e);
		}

		private void ControlFolders_SelectedFolderClicked(object sender, Folder f)
		{
			var folders = (ControlFoldersBase)sender;
			GetFolderSelectHandlerByType(folders.DefaultFolderType)?.SelectedFolderClicked(folders, f);
		}

		private void ControlFolders_FolderSelecting(object sender, FolderChangeEventArgs e)
		{
			var folders = (ControlFoldersBase)sender;
			GetFolderSelectHandlerByType(folders.DefaultFolderType)?.FolderSelecting(folders, e);
		}

		private void ControlFolders_FolderCheck(object sender, FolderChangeEventArgs e)
		{
			var folders = (ControlFoldersBase)sender;
			GetFolderSelectHandlerByType(folders.DefaultFolderType)?.FolderCheck(folders, e);
		}

		private void ControlFolders_FoldersReset(object sender, EventArgs e)
		{
			var folders = (ControlFoldersBase)sender;
			GetFolderSelectHandlerByType(folders.DefaultFolderType)?.FoldersReset(folders, e);
		}

		/// <summary>
		/// Opens the recovery dialog only when the bar's object is a Folder. Cancel is set whether
		/// or not the dialog was shown.
		/// </summary>
		private void controlInformationBarRecoverEmails_ActionNeeded(object sender, ControlInformationBar.ActionResultEventArgs e)
		{
			var folder = e.Object as Folder;
			if (folder != null)
			{
				using (var formRecoverEmails = new formRecoverEmails(folder))
				{
					formRecoverEmails.ShowDialog(this);
				}
			}
			e.Cancel = true;
		}

		private void controlSearchHeader_FilterChanged(object sender, EventArgs e)
		{
			RefreshFilter();
		}

		/// <summary>
		/// Both information bars are blanked after the reset, which clears their question bars.
		/// </summary>
		private void controlSearchHeader_FilterClear(object sender, EventArgs e)
		{
			ResetFilter();
			controlInformationBar.SetInformationBar("");
			controlInformationBar2.SetInformationBar("");
		}

		/// <summary>
		/// Turns the typed query into a saved search folder. It refuses when any folder in scope is
		/// itself a search folder, or when the scope hit its folder limit. Both cases throw a
		/// QueryConversionException, which is caught below and shown in a message box.
		/// </summary>
		private void controlSearchHeader_CreateFilteredFolderNeeded(object sender, ControlSearchHeader.CreateFilteredFolderArgs e)
		{
			try
			{
				var folders = QueryTextConverter.GetFoldersFromRestrictionType(controlSearchHeader.GetFolderRestrictionType(),
					GetActiveFolders(), controlSearchHeader.GetCustomFolderSelection(CurrentItemType()), CurrentItemType(),
					out bool maxReached);
				if (folders != null && folders.Any(f => f.QueryTextAndFolders != null))
				{
					throw new QueryTextConverter.QueryConversionException(UI_base.CannotCreateSearchFolderFromSearchFolder);
				}
				if (maxReached)
				{
					throw new QueryTextConverter.QueryConversionException(UI_base.SearchTooManyFolders);
				}
				// Junk inclusion is passed as false here, whatever the live filter's setting is.
				var strAndFolders = new QueryTextAndFolders(
					QueryTextConverter.CanonicalSearch(e.QueryText, CurrentItemType(), Program.CategoryManager),
					folders,
					CommonSettings.IncludeArchiveInSearch,
					false);
				var filteredFolder = UIUtils.CreateFilteredFolder(this, CurrentItemType(), strAndFolders, folders);
				if (filteredFolder != null)
				{
					// Search folders are made visible before the new folder is selected in the
					// active tree.
					CommonSettings.ShowSearchFolders = true;
					ControlFoldersBase controlFolders = GetActiveControlFolders();
					if (controlFolders != null)
					{
						controlFolders.SelectedFolder = filteredFolder;
					}
				}
			}
			catch (QueryTextConverter.QueryConversionException ex)
			{
				MailClient.Common.UI.MessageBox.Show(this, string.Format(MailClient.Resources.UI.Forms.CannotCreateSearchFolderFromFilterMessage, ex.Message),
					MailClient.Resources.UI.Forms.CannotCreateSearchFolderCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void controlSearchHeader_UseServerSearchChanged(object sender, EventArgs e)
		{
			viewModifiers.UseServerSearch = controlSearchHeader.UseServerSearch;
		}

		/// <summary>
		/// Hands out the active view's provider, or null when no view is active.
		/// </summary>
		private void controlSearchHeader_ViewProviderNeeded(object sender, ViewProviderEventArgs e)
		{
			e.ViewProvider = activeViewControl?.ViewProvider;
		}

		private void controlSearchHeader_SearchFocusChanged(object sender, EventArgs e)
		{
			PerformLayout();
		}

		/// <summary>
		/// Acts only if the bar's object is a pair whose first item is still the current filter
		/// folder, so answers to a prompt from an earlier search are ignored. Cancelling the dialog
		/// sets e.Cancel.
		/// </summary>
		private void controlInformationBar_ActionNeeded(object sender, ControlInformationBar.ActionResultEventArgs e)
		{
			var search = e.Object as Tuple<IViewProvider, IEnumerable<Folder>>;
			if (search != null && activeFilterFolder == search.Item1 && e.ActionResult == ControlInformationBar.ActionRestultKind.Action2)
			{
				using (var form = new FormIncompleteSearch())
				{
					if (form.ShowDialog(this) == DialogResult.OK)
					{
						switch (form.Action)
						{
							case FormIncompleteSearch.ActionType.DontShow:
								Program.Settings.ShowIncompleteSearchWarning = false;
								break;
							case FormIncompleteSearch.ActionType.DownloadAlways:
								// For each enabled non-Exchange account folder, sync that is
								// neither complete messages nor headers is raised to headers with
								// whole-body scope. A receive is then started, even when the mode
								// was already enough.
								Action<Folder> setDownloadAlways = (Folder accountFolder) =>
								{
									if (accountFolder.Account.Configuration.Enabled && !(accountFolder.Account is ExchangeAccount))
									{
										if (accountFolder.OfflineSynchronizationMode != OfflineSynchronizationMode.CompleteMessages
											&& accountFolder.OfflineSynchronizationMode != OfflineSynchronizationMode.Headers)
										{
											accountFolder.OfflineSynchronizationMode = OfflineSynchronizationMode.Headers;
											accountFolder.OfflineSynchronizationScope = OfflineSynchronizationScope.WholeBody;
										}
										Program.AccountManager.Receive(accountFolder.Account);
									}
								};
								// A null folder list means the search covered everything, so every
								// account's mail home set is used.
								if (search.Item2 == null)
								{
									foreach (var account in Program.AccountManager.AccountsWithFolders)
									{
										foreach (Folder inboxFolder in account.GetHomeSet(FolderType.Mail))
										{
											setDownloadAlways(inboxFolder);
										}
									}
								}
								else
								{
									// Grouping by account folder handles each account once,
									// however many of its folders were searched; folders with no
									// account folder are skipped.
									foreach (var folderGroup in search.Item2.GroupBy(f => f.AccountFolder))
									{
										if (folderGroup.Key != null)
										{
											setDownloadAlways(folderGroup.Key);
										}
									}
								}
								break;
							case FormIncompleteSearch.ActionType.DownloadNow:
								IEnumerable<Folder> allFolders;
								if (search.Item2 == null)
								{
									var folders = new List<Folder>();
									// Declared as null first so the lambda can call itself. It
									// collects the mail subfolders below each root and recurses
									// only into mail folders; the roots themselves are not added.
									Action<Folder> enumSubFolders = null;
									enumSubFolders = parent =>
									{
										foreach (Folder folder in parent.Subfolders)
										{
											if (folder.Type.HasFlag(FolderType.Mail))
											{
												folders.Add(folder);
												enumSubFolders?.Invoke(folder);
											}
										}
									};
									foreach (var account in Program.AccountManager.AccountsWithFolders)
									{
										foreach (Folder inboxFolder in account.GetHomeSet(FolderType.Mail))
										{
											enumSubFolders(inboxFolder);
										}
									}
									allFolders = folders;
								}
								else
								{
									allFolders = search.Item2;
								}
								// The prefetch runs as a long operation. Each folder's mail view
								// uses the current view modifiers and is sorted by received date.
								LongOperationService service = new LongOperationService(this);
								service.InitOperation(Controls_base.Preparing, () =>
								{
									foreach (Folder folder in allFolders)
									{
										using (var view = folder.CreateMailView(DiscardingUIDispatcher.Instance, CancellationToken.None,
											viewModifiers, new[] { MailSort.ReceivedDate }))
										{
											// Items are grouped by their own folder so each
											// folder's store gets one complete, high-priority
											// prefetch. A failure shows its exception message, or
											// a generic text when there is none.
											view.GroupBy(f => f.Folder).ToList().ForEach(g =>
											{
												g.Key.MailItems.Prefetch(g, PrefetchType.Complete, SynchronizationPriority.High, ce =>
												{
													if (ce.CompletionStatus == CompletionStatus.Failure)
													{
														MailClient.Common.UI.MessageBox.Show(ce.Exception?.Message ?? MailClient.Resources.UI.Forms.UnknownError, MailClient.Resources.UI.Forms.ErrorTitle,
															MessageBoxButtons.OK, MessageBoxIcon.Error);
													}
												});
											});
										}
									}
								}, false);
								break;
						}
					}
					else
					{
						e.Cancel = true;
					}
				}
			}
		}

		/// <summary>
		/// Action2 on the second bar re-runs the current filter with junk included. The flag stays
		/// set until ResetFilter clears it.
		/// </summary>
		private void controlInformationBar2_ActionNeeded(object sender, ControlInformationBar.ActionResultEventArgs e)
		{
			if (activeFilterFolder == e.Object && e.ActionResult == ControlInformationBar.ActionRestultKind.Action2)
			{
				includeJunkInFilter = true;
				RefreshFilter();
			}
		}

		private bool IsFiltered
		{
			get
			{
				return activeFilterFolder != null;
			}
		}

		/// <summary>
		/// Set by Filter from the canonical query text and cleared by ResetFilter.
		/// </summary>
		public QueryCondition ActiveFilterQuery { get; private set; }

		/// <summary>
		/// Old questions are removed first. On success both information bars are cleared; a
		/// conversion error is shown in the first bar only.
		/// </summary>
		private void RefreshFilter()
		{
			controlInformationBar.SetQuestionBar(null);
			controlInformationBar2.SetQuestionBar(null);
			try
			{
				Filter();
				controlInformationBar.SetInformationBar("");
				controlInformationBar2.SetInformationBar("");
			}
			catch (QueryTextConverter.QueryConversionException ex)
			{
				controlInformationBar.SetInformationBar(ex.Message);
			}
		}

		/// <summary>
		/// Clears every piece of filter state that Filter sets: the junk flag, the filter folder,
		/// the query and the handler filters. It then sends an empty search to the active view and
		/// resets an items view's search.
		/// </summary>
		private void ResetFilter()
		{
			controlInformationBar.SetQuestionBar(null);
			controlInformationBar2.SetQuestionBar(null);
			includeJunkInFilter = false;
			activeFilterFolder = null;
			ActiveFilterQuery = null;
			mailFolderSelectHandler?.SetFilter(null);
			eventFolderSelectHandler?.SetFilter(null);
			taskFolderSelectHandler?.SetFilter(null);
			updateCurrentFolderInfo();
			activeViewControl?.PerformCommand(FormMainCommand.Search, string.Empty);
			if (activeViewControl is IItemsViewControl)
			{
				((IItemsViewControl)activeViewControl).ResetSearch();
			}
		}

		private void Filter()
		{
			// Basic checks and preparatory actions
			if (IsDisposed || Disposing)
			{
				return;
			}
			// Empty search text removes the filter folder and the handler filters, then stops.
			if (string.IsNullOrEmpty(controlSearchHeader.Text))
			{
				activeFilterFolder = null;
				mailFolderSelectHandler?.SetFilter(null);
				taskFolderSelectHandler?.SetFilter(null);
				eventFolderSelectHandler?.SetFilter(null);
				return;
			}
			// Text containing a colon, such as "from:bob", is logged as an advanced search.
			Program.Telemetry?.AddTimedEntry(controlSearchHeader.Text.Contains(":") ? "AdvancedSearch" : "Search", false);
			ItemType itemType = CurrentItemType();
			if (itemType == ItemType.Event && activatedItemView == DisplayItemView.Event)
			{
				// Agenda view cannot display search results based on query text.
				stripButton_Agenda_Click(null, EventArgs.Empty);
			}
			bool isArchiveIncluded = CommonSettings.IncludeArchiveInSearch;
			FolderRestrictionType folderRestriction = controlSearchHeader.GetFolderRestrictionType();

			// Create aggregated folder from search results. 
			List<Folder> filterFolders;
			// Resolves the folders in scope; maxReached is later passed on to the mail result
			// notice.
			filterFolders = QueryTextConverter.GetFoldersFromRestrictionType(folderRestriction,
				GetActiveFolders(), controlSearchHeader.GetCustomFolderSelection(itemType), itemType, out bool maxReached);
			// The canonical text includes the default condition, and junk is included only after
			// the user asked for it through the second bar.
			string queryText = QueryTextConverter.CanonicalSearch(controlSearchHeader.Text, itemType, Program.CategoryManager, GetDefaultCondition());
			var strAndFolders = new QueryTextAndFolders(queryText, filterFolders, isArchiveIncluded, includeJunkInFilter);

			// The previous filter is dropped from the handlers before the new aggregate is built.
			activeFilterFolder = null;
			mailFolderSelectHandler?.SetFilter(null);
			taskFolderSelectHandler?.SetFilter(null);
			eventFolderSelectHandler?.SetFilter(null);
			var filteredFolderHelper = new AggregatedFolderHelper(Program.AccountManager);
			// The aggregate has one virtual folder that carries the query and the folders it
			// searches.
			filteredFolderHelper.Add(new Folder(itemType, filteredFolderHelper) { QueryTextAndFolders = strAndFolders }, true);
			// Retain info about search scope for the case user re-selects existing filtering physical folder
			Folder selectedFolder = null;
			// For an exact-folder scope, an empty folder list falls back to all folders and
			// exactly one folder becomes the selection. Other scopes take the single active
			// folder. With two active folders, for example, nothing is selected.
			if (folderRestriction == FolderRestrictionType.ExactFolder)
			{
				if (strAndFolders.Folders == null || strAndFolders.Folders.Count == 0)
				{
					folderRestriction = FolderRestrictionType.AllFolders;
				}
				else if (strAndFolders.Folders.Count == 1)
				{
					selectedFolder = strAndFolders.Folders.First();
				}
			}
			else
			{
				var folders = GetActiveFolders();
				if (folders.Count == 1)
				{
					selectedFolder = folders[0];
				}
			}
			// A folder scope is kept only for scopes other than all folders.
			Folder currentFolderScope = null;
			if (folderRestriction != FolderRestrictionType.AllFolders && selectedFolder != null)
			{
				currentFolderScope = selectedFolder;
			}

			// Create folder for column settings
			Folder columnsFolder = new Folder((IAccountWithFolder)null, FolderType.All, "Search");
			columnsFolder.PropertyChanged += ColumnsFolder_PropertyChanged;
			foreach (var c in Program.Settings.GetValuesWithPrefix("Search_columns_"))
			{
				columnsFolder.dataObject.Properties[c.Key.Substring(7)] = c.Value;
			}
			// Outgoing columns are used when the single selected folder is a Sent, Outbox or
			// Drafts folder. The global aggregates of those have no special type, so they are
			// checked by reference below.
			var selectedSpecialType = selectedFolder?.SpecialType ?? SpecialFolderType.None;
			if (selectedSpecialType == SpecialFolderType.Sent || selectedSpecialType == SpecialFolderType.Outbox || selectedSpecialType == SpecialFolderType.Drafts)
			{
				columnsFolder.dataObject.Properties["outgoingColumnConfig"] = true;
			}
			if (selectedSpecialType == SpecialFolderType.None && selectedFolder != null)
			{
				if (selectedFolder == Program.AccountManager.GlobalFolders[SpecialFolderType.Sent]
					|| selectedFolder == Program.AccountManager.GlobalFolders[SpecialFolderType.Outbox]
					|| selectedFolder == Program.AccountManager.GlobalFolders[SpecialFolderType.Drafts])
				{
					columnsFolder.dataObject.Properties["outgoingColumnConfig"] = true;
				}
			}


			// filterQuery keeps the aggregate's query as it is before the event or task narrowing
			// below.
			activeFilterFolder = filteredFolderHelper;
			filterQuery = filteredFolderHelper.Query;
			lastFilteredFolder = filteredFolderHelper;
			// Runs once the filtered view is shown (and again when its texts are relocalized): a
			// mail search tells about matches that could not be searched or that lie in junk.
			void AfterSearchActivated()
			{
				if (itemType == ItemType.Mail)
				{
					afterSearchMailAction(filteredFolderHelper, folderRestriction, strAndFolders, maxReached);
				}
			}
			// Stored so the action can run later; it only does something for mail searches.
			afterSearchActivated = AfterSearchActivated;

			bool noSpecialSubset;
			// The out flag is not used here.
			ActiveFilterQuery = QueryTextConverter.StringToQuery(queryText, itemType, out noSpecialSubset);

			// Filter query in the active view
			switch (itemType)
			{
				case ItemType.Event:
					filteredFolderHelper.Query = BooleanQuery.MatchAll(eventFolderSelectHandler?.AgendaEventFolderHelper.Query, filterQuery);
					break;
				case ItemType.Task:
					filteredFolderHelper.Query = BooleanQuery.MatchAll(taskFolderSelectHandler?.SelectedTaskFolderHelper.Query, filterQuery);
					break;
			}
			// Handle special subsets of queries created by swiching particular folders
			if (activeViewControl?.SubViewQuery != null)
			{
				filteredFolderHelper.Query = BooleanQuery.MatchAll(filteredFolderHelper.Query, activeViewControl.SubViewQuery);
			}

			// Only mail, event and task handlers receive the filter.
			if (itemType == ItemType.Mail)
			{
				mailFolderSelectHandler?.SetFilter(filteredFolderHelper);
			}
			else if (itemType == ItemType.Event)
			{
				eventFolderSelectHandler?.SetFilter(filteredFolderHelper);
			}
			else if (itemType == ItemType.Task)
			{
				taskFolderSelectHandler?.SetFilter(filteredFolderHelper);
			}
			// A chat search limited to the current folder searches the open channel. Other views
			// get the text and the filter folder, and they get the columns folder only when there
			// is no folder scope.
			if (itemType == ItemType.Chat && controlSearchHeader.GetFolderRestrictionType() is FolderRestrictionType.CurrentFolder)
			{
				if (activeViewControl is ControlMainViewChat chatView)
				{
					chatView.SetCurrentChannelSearch(controlSearchHeader.Text, lastFilteredFolder);
				}
			}
			else if (activeViewControl is IItemsViewControl itemsViewControl)
			{
				itemsViewControl.SetSearch(controlSearchHeader.Text, lastFilteredFolder, currentFolderScope, currentFolderScope == null ? columnsFolder : currentFolderScope);
			}
		}

		/// <summary>
		/// Counts mail items matching the query across the search's physical folders. A null folder
		/// list falls back to the folders of the global mail folder's own search. Nested search
		/// folders are counted recursively, folders that are not mail folders are skipped, and a
		/// folder reached twice is counted twice. For example, Inbox plus a search folder over Sent
		/// and Archive gives the sum of the Inbox, Sent and Archive counts.
		/// </summary>
		private int SumSatisfyingItemsInPhysicalFolders(QueryTextAndFolders textAndFolders, QueryCondition query)
		{
			int count = 0;
			IEnumerable<Folder> folders = textAndFolders.Folders ?? Program.AccountManager.GlobalFolders[ItemType.Mail].QueryTextAndFolders?.Folders;
			foreach (var folder in folders ?? Array.Empty<Folder>())
			{
				if (folder.QueryTextAndFolders != null)
				{
					count += SumSatisfyingItemsInPhysicalFolders(folder.QueryTextAndFolders, query);
				}
				else if (folder.Type.HasFlag(FolderType.Mail))
				{
					count += folder.MailItems.GetCount(query);
				}
			}
			return count;
		}
	}
}
