using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using MailClient.Accounts;
using MailClient.Accounts.AutoDiscover;
using MailClient.Accounts.Mail;
using MailClient.Common;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.HtmlOperations;
using MailClient.Mail;
using MailClient.Mail.Classification;
using MailClient.Protocols.Jabber;
using MailClient.Security;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Mail.Data;
using MailClient.Storage.Query;
using MailClient.UI.Controls;
using MailClient.UI.Controls.Folders;
using MailClient.UI.Controls.MainViewControls;
using MailClient.UI.Mail;
using MailClient.UI.Mail.Classification;
using MailClient.UI.Rules;
using MailClient.Widget;
using CommonOperations = MailClient.UI.Mail.Classification.CommonOperations;

namespace MailClient.UI.Forms;

[AppContextForm]
public partial class formMain : BorderlessBaseFormWithToolbar, IToolStripEditable
{
	internal class MainFormAccessibleObject : CommonControlAccessibleObject
	{
		private readonly formMain owner;

		/// <summary>
		/// Screen readers get the current caption text as the window's help string.
		/// </summary>
		public override string Help => owner.GetCaptionText();

		public MainFormAccessibleObject(formMain owner)
			: base(owner)
		{
			this.owner = owner;
		}
	}

	private class ToolStripPair
	{
		public ControlToolStripButton Button { get; private set; }

		public ToolStripMenuItem MenuItem { get; private set; }

		public ToolStripPair(ControlToolStripButton button, ToolStripMenuItem menuItem)
		{
			Button = button;
			MenuItem = menuItem;
		}
	}

	public class MainFormClosingEventArgs : CancelEventArgs
	{
		public MainCloseReason CloseReason { get; private set; }

		public MainFormClosingEventArgs(MainCloseReason reason)
		{
			CloseReason = reason;
		}
	}

	internal abstract class FolderSelectHandler : IDisposable
	{
		protected readonly formMain formMain;

		public FolderType FolderType { get; private set; }

		public DisplayItemType DisplayItemType { get; private set; }

		public virtual bool SupportsFolderSelection { get; } = true;

		public virtual void SelectedFolderClicked(ControlFoldersBase sender, Folder folder)
		{
			if (OverrideFolder(folder) is Folder folder2)
			{
				(formMain.getMainViewControlByControlFolders(sender) as IItemsViewControl)?.SelectedFolderClicked(folder2);
			}
		}

		public virtual void FolderSelect(ControlFoldersBase sender, FolderChangeEventArgs e)
		{
			Folder folder = OverrideFolder(e.Folder);
			MethodInvoker act = delegate
			{
				// Refreshing applies only while this handler's item kind is the active one. It is
				// skipped while the form itself is setting the selected folder.
				if (formMain.activatedItemType == DisplayItemType)
				{
					if (formMain.guiInitialized && SupportsFolderSelection && !formMain.settingSelectedFolder)
					{
						formMain.RefreshActiveViewByFolder(folder);
					}
					formMain.AfterFoldersSelected(sender);
				}
			};
			// The folder is handled only when its type has this handler's flag, or when the
			// handler does not select by folder at all. Otherwise the view is cleared, once the
			// GUI is up.
			if ((folder != null && (folder.Type & FolderType) != 0) || !SupportsFolderSelection)
			{
				if (e.SelectByMouse)
				{
					// A mouse click on another kind's folder tree switches the active panel first
					// and then returns focus to the tree.
					if (formMain.activatedItemType != DisplayItemType)
					{
						formMain.ActivateFolders(DisplayItemType, true);
						sender.Focus();
					}
					formMain.SetFocusedControl();
					e.FocusAfterSelect = false;
				}
				// Built after FocusAfterSelect may have been cleared above, so mouse selections
				// pass false on.
				FolderChangeEventArgs fce = new FolderChangeEventArgs(folder, e.Checked, e.SelectByMouse, e.FocusAfterSelect);
				act();
				// Both information bars belong to the previous folder and are hidden before the
				// new folder is applied.
				formMain.controlInformationBar3.SetQuestionBar(null);
				formMain.controlInformationBarRecoverEmails.SetQuestionBar(null);
				FolderSelectInternal(sender, fce);
			}
			else if (formMain.guiInitialized)
			{
				act();
				SetFolders(sender, null, null);
			}
		}

		public virtual void FoldersReset(ControlFoldersBase sender, EventArgs e)
		{
			(formMain.getMainViewControlByControlFolders(sender) as IItemsViewControl)?.WaitForSetFolderAsync();
			// Runs before the active view is refreshed, so a subclass can apply the reset folder
			// first.
			FoldersResetInternal(sender, e);
			if (formMain.activatedItemType == DisplayItemType)
			{
				// The refresh uses the folder selected in the expanded left box, not the sender,
				// after passing it through OverrideFolder.
				Folder folder = OverrideFolder(formMain.expandedLeftBox?.ControlFolders?.SelectedFolder);
				if (formMain.guiInitialized)
				{
					formMain.RefreshActiveViewByFolder(folder);
				}
				formMain.AfterFoldersSelected(sender);
			}
		}

		public virtual void FolderSelecting(ControlFoldersBase sender, FolderChangeEventArgs e)
		{
		}

		public virtual void FolderCheck(ControlFoldersBase sender, FolderChangeEventArgs e)
		{
			if (formMain.guiInitialized && formMain.activatedItemType == DisplayItemType)
			{
				formMain.FolderChecked(sender);
			}
		}

		public virtual Folder OverrideFolder(Folder folder)
		{
			return folder;
		}

		public virtual void Synchronize()
		{
		}

		protected virtual void SelectedFolderClickedInternal(ControlFoldersBase sender, FolderChangeEventArgs e)
		{
		}

		protected virtual void FolderSelectInternal(ControlFoldersBase sender, FolderChangeEventArgs e)
		{
		}

		protected virtual void FoldersResetInternal(ControlFoldersBase sender, EventArgs e)
		{
		}

		public virtual void AfterPanelActivated(DisplayItemView type)
		{
		}

		protected virtual void SetFolders(ControlFoldersBase sender, IViewProvider provider, Folder folder = null)
		{
			IItemsViewControl obj = formMain.getMainViewControlByControlFolders(sender) as IItemsViewControl;
			// SetFolderNew is passed the folder only if it is physical or a category; otherwise it
			// gets null.
			obj?.SetFolderNew(((folder != null && folder.IsPhysicalOrCategory) ? folder : null));
			obj?.SetFolderColumns(folder);
			obj?.SetFolder(provider, null);
		}

		public virtual void Dispose()
		{
		}

		public FolderSelectHandler(formMain formMain, FolderType folderType, DisplayItemType displayItemType)
		{
			this.formMain = formMain;
			FolderType = folderType;
			DisplayItemType = displayItemType;
		}
	}

	private class MailFolderSelectHandler : FolderSelectHandler
	{
		private Folder currentFolder;

		private HashSet<Folder> mailClassificationChangedSubscribedFolders = new HashSet<Folder>();

		private bool mailClassificationEnabled;

		private DateTime? controlInformationBar3DisplayedAt;

		public MailFolderSelectHandler(formMain formMain)
			: base(formMain, FolderType.Mail, DisplayItemType.Mail)
		{
		}

		/// <summary>
		/// Unhooks from the selected folder so that folder no longer keeps this handler alive.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
			if (currentFolder != null)
			{
				currentFolder.PropertyChanged -= CurrentFolder_PropertyChanged;
			}
		}

		protected override void FolderSelectInternal(ControlFoldersBase sender, FolderChangeEventArgs e)
		{
			base.FolderSelectInternal(sender, e);
			// The property-change handler moves from the old folder to the new one. The flag is
			// reset so that the new folder's classification state is evaluated fresh.
			if (currentFolder != e.Folder)
			{
				if (currentFolder != null)
				{
					mailClassificationEnabled = false;
					currentFolder.PropertyChanged -= CurrentFolder_PropertyChanged;
				}
				currentFolder = e.Folder;
				currentFolder.PropertyChanged += CurrentFolder_PropertyChanged;
			}
			// e.Folder is not null here. FolderSelect calls this only for a folder whose type
			// matches, because mail handlers support folder selection.
			e.Folder.Synchronize(full: false, flagsOnly: false);
			IItemsViewControl obj = formMain.getMainViewControlByControlFolders(sender) as IItemsViewControl;
			obj?.SetFolderNew(e.Folder.IsPhysicalOrCategory == true ? e.Folder : null);
			obj?.SetFolderColumns(e.Folder);
			obj?.SetFolder(e.Folder, null);
			Program.Settings.SetDynamicKeyStringValue(lastSelectedFolderSettingsKeys[DisplayItemType.Mail], e.Folder.Path);
			ClearMailClassificationChangedSubscribedFolders();
			controlInformationBar3DisplayedAt = null;
			if (CommonOperations.AreMailClassificationsEnabled(e.Folder) && formMain.activeFilterFolder == null)
			{
				mailClassificationEnabled = true;
				CheckMissingMailClassifications();
			}
			if (e.Folder.SupportsRecoverEmails)
			{
				formMain.controlInformationBarRecoverEmails.SetQuestionBar(null, MailClient.Resources.UI.Forms.RecoverMessagesInfoBarText, MailClient.Resources.UI.Forms.RecoverMessagesInfoBarAction, MultiResImageResources.Info, e.Folder);
			}
		}

		private void CurrentFolder_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (currentFolder == null)
			{
				return;
			}
			// Only changes to "properties" can switch classification on or off for the folder.
			if (e.PropertyName == "properties")
			{
				// mailClassificationEnabled makes this react only to a change of state: enabling
				// starts one check, disabling hides the bar once, and repeated notifications in
				// the same state do nothing.
				if (CommonOperations.AreMailClassificationsEnabled(currentFolder))
				{
					if (mailClassificationEnabled)
					{
						return;
					}
					mailClassificationEnabled = true;
					ClearMailClassificationChangedSubscribedFolders();
					// The work runs on the form's thread, and only when no filter is active and
					// the mail view is shown.
					Marshalling.SafeBeginInvoke(formMain, delegate
					{
						if (formMain.activeFilterFolder == null && formMain.activatedItemView == DisplayItemView.Mail)
						{
							currentFolder?.Synchronize(full: true, flagsOnly: false);
							formMain.controlInformationBar3.SetQuestionBar(null);
							CheckMissingMailClassifications();
						}
					});
				}
				else if (mailClassificationEnabled)
				{
					mailClassificationEnabled = false;
					ClearMailClassificationChangedSubscribedFolders();
					Marshalling.SafeBeginInvoke(formMain, delegate
					{
						formMain.controlInformationBar3.SetQuestionBar(null);
					});
				}
			}
		}

		private void ClearMailClassificationChangedSubscribedFolders()
		{
			lock (mailClassificationChangedSubscribedFolders)
			{
				if (mailClassificationChangedSubscribedFolders.Count > 0)
				{
					foreach (Folder mailClassificationChangedSubscribedFolder in mailClassificationChangedSubscribedFolders)
					{
						mailClassificationChangedSubscribedFolder.MailClassificationChanged -= Folder_MailClassificationChanged;
					}
				}
				mailClassificationChangedSubscribedFolders.Clear();
			}
		}

		private void CheckMissingMailClassifications(Folder fromFolder = null)
		{
			Folder currentFolder = this.currentFolder;
			if (currentFolder == null)
			{
				return;
			}
			IViewProvider activeFilterFolder = formMain.activeFilterFolder;
			DateTime? displayedAt = controlInformationBar3DisplayedAt;
			// The folder, filter and bar timestamp are read here on the UI thread. The background
			// work and the UI callback compare against these copies and drop their result if the
			// user has since switched folder or filter.
			Task.Run(delegate
			{
				// Another selection may have happened between scheduling and running; a stale
				// check would subscribe to and classify the wrong folders.
				if (this.currentFolder != currentFolder)
				{
					return;
				}
				MailClassificationQuery mailClassificationQuery = new MailClassificationQuery((MailClassification)(-1));
				// The set is emptied before the new scan fills it, so the subscriptions below
				// match only this scan's result.
				ClearMailClassificationChangedSubscribedFolders();
				QueryTextAndFolders queryTextAndFolders = currentFolder.QueryTextAndFolders;
				bool any;
				if (queryTextAndFolders != null)
				{
					HashSet<Folder> hashSet = new HashSet<Folder>();
					any = CheckUnclassifieds(queryTextAndFolders, mailClassificationQuery, hashSet);
					if (hashSet.Count > 0)
					{
						lock (mailClassificationChangedSubscribedFolders)
						{
							foreach (Folder current in hashSet)
							{
								mailClassificationChangedSubscribedFolders.Add(current);
							}
						}
					}
				}
				else
				{
					any = currentFolder.ConversationItems.HasAny(mailClassificationQuery);
					if (any)
					{
						lock (mailClassificationChangedSubscribedFolders)
						{
							mailClassificationChangedSubscribedFolders.Add(currentFolder);
						}
					}
				}
				if (!any)
				{
					if (displayedAt.HasValue)
					{
						TimeSpan timeSpan = DateTime.Now - displayedAt.Value;
						// A bar that has been visible for less than 10 seconds stays up for the
						// rest of that time. For example, shown 3.5 s ago gives a delay of 10000 -
						// 3500 = 6500 ms before hiding.
						if (timeSpan.TotalSeconds < 10.0)
						{
							Task.Delay(10000 - (int)timeSpan.TotalMilliseconds).ContinueWith(delegate
							{
								HideInformationBar();
							});
							return;
						}
					}
					HideInformationBar();
					return;
				}
				// The set is shared between background tasks and UI-thread callbacks, so every
				// read and write of it takes this lock.
				lock (mailClassificationChangedSubscribedFolders)
				{
					foreach (Folder mailClassificationChangedSubscribedFolder in mailClassificationChangedSubscribedFolders)
					{
						mailClassificationChangedSubscribedFolder.MailClassificationChanged += Folder_MailClassificationChanged;
						// The folder whose change event started this check is not classified
						// again, so a classification result does not restart classifying the same
						// folder.
						if (mailClassificationChangedSubscribedFolder != fromFolder && mailClassificationChangedSubscribedFolder.IsPhysical == true)
						{
							MailAccount bindingAccount = mailClassificationChangedSubscribedFolder.Account.GetBindingAccount<MailAccount>();
							// Background classification runs only for physical folders whose
							// account uses a separate folder tree, or whose synchronizable account
							// has ClassifyOffline true or null.
							if (bindingAccount != null && (bindingAccount.MailConfiguration.UseSeparateFolderTree || (mailClassificationChangedSubscribedFolder.Account is ISynchronizableMailAccount { ClassifyOffline: not false })))
							{
								bindingAccount.ClassifyMailsAsync(mailClassificationChangedSubscribedFolder);
							}
						}
					}
				}
				Marshalling.SafeBeginInvoke(formMain, delegate
				{
					// The form may have changed folder or filter while the query ran; in that case
					// this result no longer applies and is dropped.
					if (this.currentFolder != currentFolder || formMain.activeFilterFolder != activeFilterFolder)
					{
						return;
					}
					// The bar is offered only in the mail view, and only for physical, Gmail
					// all-mail or label folders, or the inbox.
					if (any && formMain.activatedItemView == DisplayItemView.Mail && (this.currentFolder.IsPhysical || this.currentFolder.IsGmailAllOrLabelFolder() || this.currentFolder.SpecialType == SpecialFolderType.Inbox))
					{
						ImmutableHashSet<string> visibleTabs = CommonOperations.GetVisibleTabs(this.currentFolder).VisibleTabs;
						if (visibleTabs != null)
						{
							bool all = visibleTabs.Contains("all");
							bool primary = visibleTabs.Contains("primary");
							string text;
							// "all" without "primary" and "primary" without "all" each get their
							// own text. Both tabs, or neither, use the combined text.
							if (all && !primary)
							{
								text = MailClient.Resources.Classification_base.SomeUnclassifiedMessagesInfobarAll;
							}
							else if (!all && primary)
							{
								text = MailClient.Resources.Classification_base.SomeUnclassifiedMessagesInfobarPrimary;
							}
							else
							{
								text = MailClient.Resources.Classification_base.SomeUnclassifiedMessagesInfobarAllPrimary;
							}
							formMain.controlInformationBar3.SetQuestionBar(string.Empty, text, MultiResImageResources.Info);
							controlInformationBar3DisplayedAt = DateTime.Now;
							return;
						}
					}
					// Reached when nothing is unclassified, when the view or folder kind does not
					// qualify, or when no visible tabs are known.
					formMain.controlInformationBar3.SetQuestionBar(null);
					controlInformationBar3DisplayedAt = null;
					ClearMailClassificationChangedSubscribedFolders();
				});
				void HideInformationBar()
				{
					Marshalling.SafeBeginInvoke(formMain, delegate
					{
						// The bar is hidden only if it still belongs to the same folder and
						// filter; a newer check may already own it.
						if (this.currentFolder == currentFolder && formMain.activeFilterFolder == activeFilterFolder && formMain.controlInformationBar3.Visible)
						{
							formMain.controlInformationBar3.SetQuestionBar(null);
							controlInformationBar3DisplayedAt = null;
							ClearMailClassificationChangedSubscribedFolders();
						}
					});
				}
			});
		}

		/// <summary>
		/// Recurses into virtual folders that carry their own query, and adds to the set each mail
		/// folder that has a matching item. Null Folders falls back to the global mail folder list;
		/// if that is also null, nothing is checked. Every folder is visited, without stopping at
		/// the first hit, so the set is complete.
		/// </summary>
		internal static bool CheckUnclassifieds(QueryTextAndFolders textAndFolders, QueryCondition query, HashSet<Folder> unclassifiedFolders)
		{
			bool result = false;
			IReadOnlyList<Folder> readOnlyList = textAndFolders.Folders ?? Program.AccountManager.GlobalFolders[ItemType.Mail].QueryTextAndFolders?.Folders;
			IEnumerable<Folder> enumerable = readOnlyList;
			foreach (Folder item in enumerable ?? Array.Empty<Folder>())
			{
				if (item.QueryTextAndFolders != null)
				{
					result |= CheckUnclassifieds(item.QueryTextAndFolders, query, unclassifiedFolders);
				}
				else if (item.Type.HasFlag(FolderType.Mail))
				{
					bool flag = item.ConversationItems.HasAny(query);
					result |= flag;
					if (flag)
					{
						unclassifiedFolders.Add(item);
					}
				}
			}
			return result;
		}

		private void Folder_MailClassificationChanged(object sender, EventArgs e)
		{
			Marshalling.SafeBeginInvoke(formMain, delegate
			{
				if (formMain.activeFilterFolder == null)
				{
					CheckMissingMailClassifications(sender as Folder);
				}
			});
		}

		protected override void FoldersResetInternal(ControlFoldersBase sender, EventArgs e)
		{
			base.FoldersResetInternal(sender, e);
			Folder selectedFolder = sender.SelectedFolder;
			if (selectedFolder != null && selectedFolder.Type.HasFlag(FolderType.Mail))
			{
				SetFolders(sender, selectedFolder, selectedFolder);
				Program.Settings.SetDynamicKeyStringValue(lastSelectedFolderSettingsKeys[DisplayItemType.Mail], selectedFolder.Path);
			}
			else if (formMain.guiInitialized)
			{
				SetFolders(sender, null, null);
			}
		}

		public override void AfterPanelActivated(DisplayItemView type)
		{
			// Subscriptions are dropped on every panel change. They are rebuilt only when the mail
			// view is shown without a filter.
			ClearMailClassificationChangedSubscribedFolders();
			if (type == DisplayItemView.Mail && formMain.activeFilterFolder == null)
			{
				controlInformationBar3DisplayedAt = null;
				bool valueOrDefault = currentFolder != null && CommonOperations.AreMailClassificationsEnabled(currentFolder);
				if (valueOrDefault)
				{
					mailClassificationEnabled = true;
					CheckMissingMailClassifications();
				}
				if (currentFolder?.SupportsRecoverEmails == true)
				{
					formMain.controlInformationBarRecoverEmails.SetQuestionBar(null, MailClient.Resources.UI.Forms.RecoverMessagesInfoBarText, MailClient.Resources.UI.Forms.RecoverMessagesInfoBarAction, MultiResImageResources.Info, currentFolder);
				}
			}
			else
			{
				formMain.controlInformationBar3.SetQuestionBar(null);
				formMain.controlInformationBarRecoverEmails.SetQuestionBar(null);
			}
		}

		public void SetFilter(AggregatedFolderHelper filterFolderHelper)
		{
			ClearMailClassificationChangedSubscribedFolders();
			// A null helper means the filter was removed, so the classification check for the
			// current folder runs again.
			if (filterFolderHelper == null)
			{
				controlInformationBar3DisplayedAt = null;
				bool valueOrDefault = currentFolder != null && CommonOperations.AreMailClassificationsEnabled(currentFolder);
				if (valueOrDefault)
				{
					mailClassificationEnabled = true;
					CheckMissingMailClassifications();
				}
			}
			else
			{
				formMain.controlInformationBar3.SetQuestionBar(null);
			}
		}

		public override void Synchronize()
		{
			// Going online is set before send and receive, so every mail account is included.
			Program.AccountManager.UserOnline = true;
			Program.AccountManager.SendAndReceiveAll(onlyMailAccounts: true);
		}

		/// <summary>
		/// An account's root folder has no mail view of its own, so selecting it shows that
		/// account's inbox.
		/// </summary>
		public override Folder OverrideFolder(Folder folder)
		{
			if (folder != null && folder.SpecialType == SpecialFolderType.Root && folder.Account != null)
			{
				return folder.Account.GetSpecialFolder(SpecialFolderType.Inbox, false);
			}
			return base.OverrideFolder(folder);
		}
	}

	internal partial class EventFolderSelectHandler : FolderSelectHandler
	{
		private AggregatedFolderHelper filteredEventFolderHelper;
	}

	/// <summary>
	/// The indexer throws for kinds without an entry, such as Initial and Widget. Only kinds listed
	/// here can store a last selected folder.
	/// </summary>
	private static readonly Dictionary<DisplayItemType, string> lastSelectedFolderSettingsKeys = new Dictionary<DisplayItemType, string>
	{
		{
			DisplayItemType.Mail,
			"LastSelectedMailFolder"
		},
		{
			DisplayItemType.Event,
			"LastSelectedEventFolder"
		},
		{
			DisplayItemType.Task,
			"LastSelectedTaskFolder"
		},
		{
			DisplayItemType.Contact,
			"LastSelectedContactFolder"
		},
		{
			DisplayItemType.Note,
			MailClient.UI.Controls.Note.NoteConstants.LastSelectedNoteFolder
		},
		{
			DisplayItemType.IndexedAttachment,
			IndexedAttachmentConstants.LastSelectedFolder
		},
		{
			DisplayItemType.Chat,
			"LastSelectedChatFolder"
		}
	};

	private static readonly Dictionary<DisplayItemView, DisplayItemType> displayItemViewToDisplayItemType = new Dictionary<DisplayItemView, DisplayItemType>
	{
		{
			DisplayItemView.Initial,
			DisplayItemType.Initial
		},
		{
			DisplayItemView.Widget,
			DisplayItemType.Widget
		},
		{
			DisplayItemView.Mail,
			DisplayItemType.Mail
		},
		{
			DisplayItemView.Event,
			DisplayItemType.Event
		},
		{
			DisplayItemView.Task,
			DisplayItemType.Task
		},
		{
			DisplayItemView.Contact,
			DisplayItemType.Contact
		},
		{
			DisplayItemView.Note,
			DisplayItemType.Note
		},
		{
			DisplayItemView.IndexedAttachment,
			DisplayItemType.IndexedAttachment
		},
		{
			DisplayItemView.Chat,
			DisplayItemType.Chat
		}
	};

	/// <summary>
	/// Initial and Widget map to ItemType.None. itemTypeToFolderType has no None entry, so looking
	/// up their folder type throws.
	/// </summary>
	private static readonly Dictionary<DisplayItemType, ItemType> displayItemTypeToItemType = new Dictionary<DisplayItemType, ItemType>
	{
		{
			DisplayItemType.Mail,
			ItemType.Mail
		},
		{
			DisplayItemType.Event,
			ItemType.Event
		},
		{
			DisplayItemType.Task,
			ItemType.Task
		},
		{
			DisplayItemType.Contact,
			ItemType.Contact
		},
		{
			DisplayItemType.Note,
			ItemType.Note
		},
		{
			DisplayItemType.Initial,
			ItemType.None
		},
		{
			DisplayItemType.Widget,
			ItemType.None
		},
		{
			DisplayItemType.IndexedAttachment,
			ItemType.IndexedAttachment
		},
		{
			DisplayItemType.Chat,
			ItemType.Chat
		}
	};

	/// <summary>
	/// NoItems appears only in this map, not in displayItemViewToDisplayItemType.
	/// </summary>
	private static readonly Dictionary<DisplayItemView, string> displayItemViewToConfiguration = new Dictionary<DisplayItemView, string>
	{
		{
			DisplayItemView.NoItems,
			"noItems"
		},
		{
			DisplayItemView.Initial,
			""
		},
		{
			DisplayItemView.Widget,
			"welcome"
		},
		{
			DisplayItemView.Mail,
			"mail"
		},
		{
			DisplayItemView.Event,
			"event"
		},
		{
			DisplayItemView.Task,
			"task"
		},
		{
			DisplayItemView.Contact,
			"contact"
		},
		{
			DisplayItemView.Note,
			MailClient.UI.Controls.Note.NoteConstants.NoteConfiguration
		},
		{
			DisplayItemView.IndexedAttachment,
			IndexedAttachmentConstants.Configuration
		},
		{
			DisplayItemView.Chat,
			"chat"
		}
	};

	private static readonly Dictionary<ItemType, FolderType> itemTypeToFolderType = new Dictionary<ItemType, FolderType>
	{
		{
			ItemType.Mail,
			FolderType.Mail
		},
		{
			ItemType.Event,
			FolderType.Event
		},
		{
			ItemType.Task,
			FolderType.Task
		},
		{
			ItemType.Contact,
			FolderType.Contact
		},
		{
			ItemType.Note,
			FolderType.Note
		},
		{
			ItemType.IndexedAttachment,
			FolderType.IndexedAttachment
		},
		{
			ItemType.Chat,
			FolderType.Chat
		}
	};

	private static readonly bool IsWin11 = OperatingSystem.IsWindowsVersionAtLeast(10, 0, 20000);

	/// <summary>
	/// Static, so the last quick move or copy target is shared by every main window instance and
	/// kept per item kind.
	/// </summary>
	public static Dictionary<DisplayItemType, Folder> LastQuickMoveCopyFolder = new Dictionary<DisplayItemType, Folder>();

	public static HashSet<Control> QuickMoveCopyReloaded = new HashSet<Control>();

	/// <summary>
	/// Maps a plain flag to Show or DoNotShow for toolbar items.
	/// </summary>
	internal static Common.UI.Controls.ControlToolStrip.ToolStripItemVisibility cue(bool visible)
	{
		if (!visible)
		{
			return Common.UI.Controls.ControlToolStrip.ToolStripItemVisibility.DoNotShow;
		}
		return Common.UI.Controls.ControlToolStrip.ToolStripItemVisibility.Show;
	}
}
