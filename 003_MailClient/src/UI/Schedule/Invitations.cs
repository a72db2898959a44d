/*
 * Keeps one aggregated folder of pending calendar invitations across all scheduling accounts, with
 * a running count announced through InvitationCountChanged. An AccountRepositoryHelper reports
 * each account folder as it appears or goes away. Calendar folders of scheduling accounts get a
 * filtered child folder built from CreateQuery, which is added to the aggregated folder.
 * Configuration and special-folder events are watched so that child can be added, dropped or
 * rebuilt. The count starts from each child's item total when it is added, then follows the
 * children's new-item and removed-item events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using MailClient.Accounts;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Query;
using MailClient.Storage.Schedule.Query;
using MailClient.Storage.Application.Event;
using MailClient.Schedule;

namespace MailClient.UI.Schedule
{
	/// <summary>
	/// Holds the running total after the change, not the size of the change.
	/// </summary>
	public class InvitationEventArgs : EventArgs
	{
		public int InvitationCount { get; private set; }

		public InvitationEventArgs(int invitationCount)
		{
			InvitationCount = invitationCount;
		}
	}

	public class Invitations: IDisposable, ISearchViewProvider
    {
		#region Fields

		private readonly AccountRepositoryHelper invitationsAccountHelper;
		/// <summary>
		/// Maps each account to its filtered invitation folder. Because each account has at most
		/// one entry, a repeated add is ignored, and locking this dictionary guards adds and
		/// removals.
		/// </summary>
		private readonly Dictionary<IAccount, Folder> invitationFolders;
		private readonly Folder invitationsFolder;

		private int invitationCount;

		#endregion

		#region Properties

		public Folder InvitationsFolder => invitationsFolder;

		public int InvitationsCount => invitationCount;

		#endregion

		#region Events

		public event EventHandler<InvitationEventArgs> InvitationCountChanged;

		#endregion

		#region Constructors

		public Invitations()
        {
			invitationFolders = new Dictionary<IAccount, Folder>();
			invitationsFolder = new Folder(Storage.Application.FolderType.AggregatedInvitations, this);

			invitationsAccountHelper = new AccountRepositoryHelper(Program.AccountManager, (account, folder) =>
			{
				// The Calendar check is a bitwise test, so any folder type that includes the
				// Calendar flag qualifies. The event subscriptions happen even for hidden
				// accounts, so a later ReadOnly change can bring the account into the list.
				if(account is ISchedulingAccount && (folder.Type & Storage.Application.FolderType.Calendar) != 0)
				{
                    if(ShowInInvitations(account))
                        AddInvitationsAccount(account, folder);

                    account.Configuration.PropertyChanged += Configuration_PropertyChanged;

                    if(account is ISynchronizableAccount syncAccount)
						syncAccount.SpecialFolderPathChanged += SyncAccount_SpecialFolderPathChanged;
				}
			}, (account, folder) =>
			{
				RemoveInvitationsAccount(account);

                account.Configuration.PropertyChanged -= Configuration_PropertyChanged;

                if (account is ISynchronizableAccount syncAccount)
					syncAccount.SpecialFolderPathChanged -= SyncAccount_SpecialFolderPathChanged;
			});
		}

		#endregion

		#region Private methods

		private void AddInvitationsAccount(IAccountWithFolder account, Folder allItemsFolder)
		{
			lock (invitationFolders)
			{
				if(!invitationFolders.ContainsKey(account))
				{
					// Handlers are attached before Activate, and the child's Count is added
					// afterwards. RemoveInvitationsAccount subtracts the child's count at removal
					// time, which keeps the total matched to what the children hold.
					var invitationFolder = allItemsFolder.CreateFilteredFolder(CreateQuery(account), false);
					invitationFolder.EventItems.NewItems += EventItems_NewItems;
					invitationFolder.EventItems.RemoveItems += EventItems_RemoveItems;
					invitationFolder.EventItems.Activate(false);

					invitationCount += invitationFolder.EventItems.Count;

					invitationFolders.Add(account, invitationFolder);
					invitationsFolder.AddQueryFolder(invitationFolder);

					OnInvitationCountChanged(invitationCount);
				}
			}
		}

		private void RemoveInvitationsAccount(IAccountWithFolder account)
		{
			lock (invitationFolders)
			{
				if(invitationFolders.TryGetValue(account, out var invitationFolder))
				{
					invitationFolder.EventItems.NewItems -= EventItems_NewItems;
					invitationFolder.EventItems.RemoveItems -= EventItems_RemoveItems;
					invitationFolder.EventItems.Deactivate(false);

					invitationCount -= invitationFolder.EventItems.Count;

					invitationFolders.Remove(account);
					invitationsFolder.RemoveQueryFolder(invitationFolder);

					OnInvitationCountChanged(invitationCount);
				}
			}
		}
		/// <summary>
		/// Hides an account only when it is a synchronizable account whose account folder exists
		/// and is read-only. A missing account folder counts as visible.
		/// </summary>
		private bool ShowInInvitations(IAccount account) => !(account is ISynchronizableAccount syncAccount && syncAccount.FolderCache.AccountFolder?.IsReadOnly == true);

		private void Configuration_PropertyChanged(object sender, PropertyChangedEventArgs e) 
		{
			var account = Program.AccountManager.GetAccountById(((IAccountConfiguration)sender).ConfigurationUID) as IAccountWithFolder;
			// A ReadOnly change adds or removes the account's child folder. A HackOptions change
			// rebuilds it by removing and then adding, which recreates the filtered folder and
			// recounts its items.
			if(e.PropertyName == "ReadOnly")
            {
                if (ShowInInvitations(account))
                    AddInvitationsAccount(account, account.FolderCache.AllItemFolder);

                else RemoveInvitationsAccount(account);
            }
			
            else if(e.PropertyName == "HackOptions")
            {
				RemoveInvitationsAccount(account);
				AddInvitationsAccount(account, account.FolderCache.AllItemFolder);
            }
		}

		private void SyncAccount_SpecialFolderPathChanged(IAccountWithFolder account, SpecialFolderType type, string oldPath, string newPath)
		{
			// Only a moved calendar folder matters here; the child is rebuilt on the account's
			// current all-items folder.
			if(type == SpecialFolderType.Calendar)
			{
				RemoveInvitationsAccount(account);
				AddInvitationsAccount(account, account.FolderCache.AllItemFolder);
            }
		}

		#endregion

		public static QueryCondition CreateQuery(IAccountWithFolder account)
		{
			// Matches items from the start of today onward that either have the NeedsAction status
			// or pass an ItemFlagsQuery on ItemFlags.Organized.
			var timeRange = new TimeRangeQuery(DateTime.Today, DateTime.MaxValue);
			var status = new StatusQuery(ScheduleStatus.NeedsAction);
			var notSentByMe = new ItemFlagsQuery(ItemFlags.Organized);
			return BooleanQuery.MatchAll(timeRange, BooleanQuery.MatchAny(status, notSentByMe));
		}

        private void OnInvitationCountChanged(int newCount)
		{
			InvitationCountChanged?.Invoke(this, new InvitationEventArgs(newCount));
		}

		private void EventItems_NewItems(object sender, ItemEventArgs<EventItem> e)
		{
			invitationCount += e.Items.Count;
			OnInvitationCountChanged(invitationCount);
		}

		private void EventItems_RemoveItems(object sender, ItemEventArgs<EventItem> e)
		{
			invitationCount -= e.Items.Count;
			OnInvitationCountChanged(invitationCount);
		}

		public void Dispose()
		{
			invitationsAccountHelper.Dispose();
		}

		IViewProvider ISearchViewProvider.CreateViewProvider(Folder searchFolder)
		{
			var viewProvider = new AggregatedViewProvider(Program.AccountManager);
			viewProvider.Add(searchFolder, true);
			return viewProvider;
		}

		void ISearchViewProvider.UpdateViewProvider(IViewProvider viewProvider, Folder searchFolder)
		{
			// The cast assumes the provider came from CreateViewProvider above; any other type
			// throws InvalidCastException.
			var aggregatedViewProvider = (AggregatedViewProvider)viewProvider;
			aggregatedViewProvider.ClearAndAdd(searchFolder);
		}

		Folder ISearchViewProvider.ResolvePath(string folderPath)
		{
			return Program.AccountManager.GetFolder(folderPath);
		}
	}
}
