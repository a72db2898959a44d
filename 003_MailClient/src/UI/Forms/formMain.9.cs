/*
 * Handles what follows a mail search in the main form. Warnings for the two information bars are
 * computed on thread-pool threads and passed back through SafeBeginInvoke, and they are applied
 * only if the same filter is still active. The code also saves a search folder's column properties
 * to settings and clears the last filtered folder when its view is shown again. Other parts focus
 * the search box, find the folder control and folder list for the active item type, and refresh
 * that type by synchronizing it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Mail;
using MailClient.Storage.Mail.Query;
using MailClient.Storage.Query;
using MailClient.Storage.Query.TextConversion;
using MailClient.Storage.Synchronization;
using MailClient.UI.Controls;
using MailClient.UI.Controls.Folders;

namespace MailClient.UI.Forms
{
	public partial class formMain : BorderlessBaseFormWithToolbar, IToolStripEditable
	{
		/// <summary>
		/// A maxReached result takes precedence over the incomplete-search warning on the first
		/// bar, while the junk check on the second bar runs whatever that outcome.
		/// </summary>
		private void afterSearchMailAction(AggregatedFolderHelper filteredFolderHelper, FolderRestrictionType folderRestriction, QueryTextAndFolders textAndFolders, bool maxReached)
		{
			if (maxReached)
			{
				controlInformationBar.SetQuestionBar("", MailClient.Resources.UI_base.SearchTooManyFolders);
			}
			else if (MailClient.Program.Settings.ShowIncompleteSearchWarning)
			{
				// The count can touch many folders, so it runs on a pool thread, and only the bar
				// update returns to the UI thread.
				ThreadPool.QueueUserWorkItem(delegate
				{
					int numItemsThatCantBeSearched = 0;
					// If storage is disposed during the count, the count stays 0, so the bar is
					// cleared instead of showing a warning.
					try
					{
						DownloadStateQuery query = new DownloadStateQuery(MailDownloadState.Full);
						// The number of items in the searched physical folders that match the
						// download-state query becomes the figure shown in the warning.
						numItemsThatCantBeSearched = SumSatisfyingItemsInPhysicalFolders(textAndFolders, query);
					}
					catch (ObjectDisposedException)
					{
					}
					this.SafeBeginInvoke(delegate
					{
						// A result whose filter has been replaced by a newer search is dropped, so
						// a stale count never overwrites the bar.
						if (activeFilterFolder == filteredFolderHelper)
						{
							formMain formMain = this;
							if (numItemsThatCantBeSearched > 0)
							{
								// The tuple carries the view provider and the searched folders,
								// using an empty array when those are null, as the bar's payload
								// for its options action.
								formMain.controlInformationBar.SetQuestionBar(string.Empty, string.Format(MailClient.Resources.UI.Forms.SearchResultsIncomplete, numItemsThatCantBeSearched), MailClient.Resources.UI.Forms.ShowOptions, MultiResImageResources.Info, new Tuple<IViewProvider, IEnumerable<Folder>>(filteredFolderHelper, textAndFolders.Folders ?? Array.Empty<Folder>()));
							}
							else
							{
								formMain.controlInformationBar.SetQuestionBar(null);
							}
						}
					});
				});
			}
			else
			{
				controlInformationBar.SetQuestionBar(null);
			}
			// Junk and spam are counted only when they are excluded from the filter and the search
			// is limited to accessible folders.
			if (!includeJunkInFilter && folderRestriction == FolderRestrictionType.AccessibleFolders)
			{
				ThreadPool.QueueUserWorkItem(delegate
				{
					int numJunkItemsFound = 0;
					GlobalFolderCollection globalFolders = MailClient.Program.AccountManager.GlobalFolders;
					try
					{
						QueryCondition query;
						bool ignoreDefaultCondition;
						// The text is parsed with the search header's default condition, so the
						// count uses the same criteria as the main search.
						query = QueryTextConverter.StringToQuery(textAndFolders.Text, ItemType.Mail, controlSearchHeader.GetDefaultCondition(), out ignoreDefaultCondition);
						// Matches are added across the Junk and then the Spam global folders, and
						// a null folder list counts as empty.
						foreach (Folder junkFolder in globalFolders[SpecialFolderType.Junk].QueryTextAndFolders?.Folders ?? Array.Empty<Folder>())
						{
							numJunkItemsFound += junkFolder.MailItems.GetCount(query);
						}
						foreach (Folder junkFolder2 in globalFolders[SpecialFolderType.Spam].QueryTextAndFolders?.Folders ?? Array.Empty<Folder>())
						{
							numJunkItemsFound += junkFolder2.MailItems.GetCount(query);
						}
					}
					catch (ObjectDisposedException)
					{
					}
					this.SafeBeginInvoke(delegate
					{
						if (activeFilterFolder == filteredFolderHelper)
						{
							formMain formMain = this;
							if (numJunkItemsFound > 0)
							{
								formMain.controlInformationBar2.SetQuestionBar(string.Empty, string.Format(MailClient.Resources.UI.Forms.ItemsFoundInJunk, numJunkItemsFound), MailClient.Resources.UI.Controls_base.ShowAllItems, MultiResImageResources.Trash, filteredFolderHelper);
							}
							else
							{
								formMain.controlInformationBar2.SetQuestionBar(null);
							}
						}
					});
				});
			}
		}

		private void ColumnsFolder_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only a change to the "properties" bag is relevant, and every other property name
			// returns at once.
			if (!(e.PropertyName == "properties"))
			{
				return;
			}
			Folder folder = sender as Folder;
			if (folder != null)
			{
				// Each key starting with "columns_" is saved with a "Search_" prefix, for example
				// "columns_order" becomes "Search_columns_order".
				foreach (KeyValuePair<string, object> item in folder.dataObject.Properties.Where((KeyValuePair<string, object> p) => p.Key.StartsWith("columns_")))
				{
					Program.Settings.SetDynamicKeyStringValue("Search_" + item.Key, item.Value.ToString());
				}
			}
		}

		private void UpdateSearchOnFolderChange(IViewProvider viewProvider)
		{
			// lastFilteredFolder is cleared before the callback runs, so the callback fires only
			// once for that folder.
			if (viewProvider != null && viewProvider == lastFilteredFolder)
			{
				lastFilteredFolder = null;
				afterSearchActivated?.Invoke();
			}
		}

		public void ShowSearch()
		{
			ItemType itemType = CurrentItemType();
			// An item type of 0 means there is nothing searchable, so the search box is left
			// alone.
			if (itemType != 0)
			{
				try
				{
					string queryText = controlSearchHeader.Text;
					// The converted result is discarded, and a conversion failure is swallowed so
					// that malformed text never stops the search box from opening.
					QueryTextConverter.CanonicalSearch(queryText, itemType, Program.CategoryManager, GetDefaultCondition());
				}
				catch (QueryTextConverter.QueryConversionException)
				{
				}
				// History-on-focus is turned off only while focusing and then restored, so the
				// search dropdown opens instead of the history list.
				bool showHistoryOnFocus = controlSearchHeader.MainSearchTextBox.ShowHistoryOnFocus;
				controlSearchHeader.MainSearchTextBox.ShowHistoryOnFocus = false;
				controlSearchHeader.MainSearchTextBox.Focus();
				controlSearchHeader.MainSearchTextBox.ShowHistoryOnFocus = showHistoryOnFocus;
				controlSearchHeader.MainSearchTextBox.ShowSearchDropDown(showAllResults: true);
			}
		}

		public string GetDefaultCondition()
		{
			return controlSearchHeader.GetDefaultCondition();
		}

		internal ControlFoldersBase GetActiveControlFolders(DisplayItemType? itemType = null)
		{
			// Any item type not listed here yields null, and callers must handle that.
			return (itemType ?? activatedItemType) switch
			{
				DisplayItemType.Mail => leftSpine1.ControlMailFolders, 
				DisplayItemType.Event => leftSpine1.ControlEventFolders, 
				DisplayItemType.Task => leftSpine1.ControlTaskFolders, 
				DisplayItemType.Contact => leftSpine1.ControlContactFolders, 
				DisplayItemType.Note => leftSpine1.ControlNoteFolders, 
				DisplayItemType.IndexedAttachment => leftSpine1.ControlIndexedAttachmentsFolders, 
				DisplayItemType.Chat => leftSpine1.ControlChatFolders, 
				_ => null, 
			};
		}

		private IList<Folder> GetActiveFolders()
		{
			List<Folder> list = new List<Folder>();
			ControlFoldersBase activeControlFolders = GetActiveControlFolders();
			if (activeControlFolders != null)
			{
				FolderSelectHandler folderSelectHandlerByType = GetFolderSelectHandlerByType(activeControlFolders.DefaultFolderType);
				if (activeControlFolders.CheckedFolders != null)
				{
					foreach (Folder checkedFolder in activeControlFolders.CheckedFolders)
					{
						// A folder select handler may replace each checked folder, and the
						// original folder is used when there is no handler or no override.
						list.Add(folderSelectHandlerByType?.OverrideFolder(checkedFolder) ?? checkedFolder);
					}
				}
				if (activeControlFolders.SelectedFolder != null)
				{
					Folder folder = folderSelectHandlerByType?.OverrideFolder(activeControlFolders.SelectedFolder) ?? activeControlFolders.SelectedFolder;
					// The selected folder is removed before it is inserted, so it appears once and
					// always sits first, even when it is also checked.
					list.Remove(folder);
					list.Insert(0, folder);
				}
			}
			return list;
		}

		private void stripButton_Refresh_Click(object sender, EventArgs e)
		{
			ControlFoldersBase controlFoldersBase = null;
			switch (activatedItemType)
			{
			case DisplayItemType.Mail:
				// Mail refresh runs the full send/receive and returns, which skips the per-account
				// sync below.
				sendReceiveAll();
				return;
			case DisplayItemType.Event:
				controlFoldersBase = leftSpine1.ControlEventFolders;
				eventFolderSelectHandler?.Synchronize();
				break;
			case DisplayItemType.Task:
				controlFoldersBase = leftSpine1.ControlTaskFolders;
				taskFolderSelectHandler?.Synchronize();
				break;
			case DisplayItemType.Contact:
				controlFoldersBase = leftSpine1.ControlContactFolders;
				contactFolderSelectHandler?.Synchronize();
				break;
			case DisplayItemType.Note:
				controlFoldersBase = leftSpine1.ControlNoteFolders;
				noteFolderSelectHandler?.Synchronize();
				break;
			}
			// The account owning the selected folder is synchronized as well when it supports it,
			// and unhandled types leave the control null, so nothing is synced.
			ISynchronizableAccount synchronizableAccount = controlFoldersBase?.SelectedFolder?.Account as ISynchronizableAccount;
			if (synchronizableAccount != null)
			{
				synchronizableAccount.Synchronize(SynchronizationPriority.Normal);
			}
		}
	}
}
