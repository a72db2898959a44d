/*
 * Keeps the macOS Spotlight index in step with each account's mail repository, using a single
 * instance created through Initialize. Account registration, repository events and startup checks
 * add Step objects to a shared queue, and an NSBackgroundActivityScheduler callback, DoWork, takes
 * and runs them one at a time. A step starts an asynchronous CSSearchableIndex call on its first
 * Execute, then puts itself back at the front and reports Deferred until the call's callback sets
 * completed. Batch progress, such as the highest indexed oid, is stored in a scratchpad so work
 * carries on across runs. Resume shortens the scheduler interval, and Suspend makes DoWork stop
 * after the current step.
 */
using CoreSpotlight;
using Foundation;
using MacBridge.AppKit;
using MailClient.Accounts;
using MailClient.Mail;
using MailClient.Settings.Client;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Data;
using MailClient.Storage.Mail;
using MailClient.Storage.Mail.Data;
using MailClient.Storage.Query;
using MailClient.Utils;
using Microsoft.Win32.SafeHandles;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using UniformTypeIdentifiers;

namespace MailClient.Mac.Spotlight
{
	public class SpotlightIndexer
	{
		/// <summary>
		/// Guards only the creation and clearing of Instance; teardown itself runs outside the
		/// lock.
		/// </summary>
		static readonly Object instanceLock = new Object();
		public static SpotlightIndexer Instance { get; private set; }
		private const string ApplicationGuidKey = "ApplicationGUID";
		internal const string MessagesPrefix = "msg";
		internal const string EventsPrefix = "evt";
		internal const string ContactsPrefix = "con";
		internal const string TasksPrefix = "tsk";
		internal const string NotesPrefix = "not";

		protected static readonly QueryCondition NotDeletedQuery = new NotQuery(new ItemFlagsQuery(ItemFlags.Deleted));
		/// <summary>
		/// Header-downloaded and fully downloaded both count as downloaded; NotDownloadedQuery is
		/// the exact complement, so the two IndexAllMessagesStep passes together cover every
		/// download state.
		/// </summary>
		protected static readonly QueryCondition DownloadedQuery = BooleanQuery.MatchAny(new DownloadStateQuery(MailDownloadState.HeaderDownloaded), new DownloadStateQuery(MailDownloadState.Downloaded));
		protected static readonly QueryCondition NotDownloadedQuery = new NotQuery(DownloadedQuery);
		/// <summary>
		/// Ascending oid order lets a batch's largest oid serve as the resume point for the next
		/// batch.
		/// </summary>
		protected static readonly OrderModifier OrderByOidAsc = new OrderModifier(new SortField("oid", SortField.SortOrder.ASC));
		protected static readonly OrderModifier OrderByOidDesc = new OrderModifier(new SortField("oid", SortField.SortOrder.DESC));

		private SpotlightDelegate appDelegate;
		readonly String[] DefaultMessageKeywords = new string[] { "mail", "e-mail", "message", BrandingUtils.ShortBrandName };
		private AccountRepositoryHelper repositoryHelper;
		/// <summary>
		/// Maps each repository to the action that detaches the three handlers AddHandlers
		/// attached; Dictionary.Add throws if the same repository is added twice.
		/// </summary>
		private Dictionary<IRepositoryBase, Action> repositoryUnregister = new Dictionary<IRepositoryBase, Action>();
		NSBackgroundActivityScheduler scheduler;
		object itemsLock = new object();
		/// <summary>
		/// Spotlight ids of messages being removed; producers and the consumer both touch it only
		/// under itemsLock.
		/// </summary>
		Queue<string> removed = new Queue<string>();
		protected IScratchPad scratchpad;
		bool initialized = false;
		bool disabled = false;
		/// <summary>
		/// Work queue whose front element runs next; it is locked on itself by PushBack, PushFront
		/// and PopFront.
		/// </summary>
		private List<Step> Steps = new List<Step>();
		/// <summary>
		/// Starts true, so the first Resume, which any PushBack triggers, switches the scheduler to
		/// ShortInterval.
		/// </summary>
		private bool paused = true;

		// Other
		protected int BatchSize = 50;
		/// <summary>
		/// Interval and ShortInterval are in seconds; DoWork restores Interval on every run, so
		/// ShortInterval only shortens the single wait that follows a Resume.
		/// </summary>
		public double Interval = 60;
		public double ShortInterval = 2;
		private string logPath;
		const string logSep = "---";
		bool logEnabled = false;

		/// <summary>
		/// Creates the instance on the first call; later calls ignore their arguments and return
		/// the existing one.
		/// </summary>
		public static SpotlightIndexer Initialize(AccountManager accountManager, string[] arguments)
		{
			lock (instanceLock)
			{
				if (Instance == null)
				{
					Instance = new SpotlightIndexer(accountManager, arguments);
				}
			}

			return Instance;
		}

		/// <summary>
		/// Clears Instance under the lock first, so a concurrent Initialize builds a new indexer
		/// rather than returning the one being torn down.
		/// </summary>
		public static void Uninitialize()
		{
			SpotlightIndexer instance = null;

			lock (instanceLock)
			{
				instance = Instance;
				Instance = null;
			}

			if (instance != null)
			{
				instance.UninitializeInternal();
			}
		}

		/// <summary>
		/// Order matters: the scratchpad and user defaults must exist before the reindex check and
		/// before any step runs, and scheduling comes last, once the queue has been seeded.
		/// </summary>
		protected SpotlightIndexer(AccountManager accountManager, string[] arguments)
		{
			var userHome = MacApi.FoundationStatic.CachesDirectory(sandboxed: true);
			var cachePath = System.IO.Path.Combine(userHome, NSBundle.MainBundle.BundleIdentifier);

			this.scratchpad = new ScratchPad(cachePath);
			LoadUserDefaults();

			var schedulerName = NSBundle.MainBundle.BundleIdentifier + ".SpotlightIndexer";
			scheduler = new NSBackgroundActivityScheduler(schedulerName);
			scheduler.QualityOfService = NSQualityOfService.Utility;
			scheduler.Interval = Interval;
			scheduler.Repeats = true;

			// A full wipe runs when the app is started with /reindex or -reindex, or when the
			// application GUID differs from the stored one or is empty; storing the current GUID
			// afterwards stops the next launch from wiping again.
			if (arguments.Contains("/reindex") || arguments.Contains("-reindex") || HasDatabaseChanged())
			{
				ScheduleDeletingIndex();
				CopyAppGuidToUserDefaults();
			}

			repositoryHelper = new AccountRepositoryHelper(accountManager, RegisterRepository, UnregisterRepository);

			appDelegate = new SpotlightDelegate(this);
			appDelegate.Install();

			scheduler.Schedule((completion) => { DoWork(completion); });
			this.initialized = true;
		}

		/// <summary>
		/// Loads the RebuildIndex record, then saves it with value 1 before queueing the deletion
		/// of the whole index.
		/// </summary>
		private void ScheduleDeletingIndex()
		{
			var scratch = new SimpleScratch { scratchType = ScratchType.RebuildIndex };
			scratch.Load(scratchpad);
			scratch.value = 1;
			scratch.Save(scratchpad);

			PushBack(new DeleteIndexStep(this));
		}

		/// <summary>
		/// Writes one Items/Update scratch entry per message oid, then queues an IndexMessagesStep
		/// that reads them back through ItemsScratch; if the scratchpad has no repository, no
		/// entries are written, and that step finds no IDs and stops.
		/// </summary>
		private void ScheduleUpdatingItems(string accountId, IReadOnlyList<IMailRepositoryItem> items)
		{
			var scratchItems = new List<ScratchPadItem>(items.Count);
			foreach (var item in items)
			{
				var scratchItem = new ScratchPadItem(0);
				scratchItem.ScratchType = ScratchType.Items;
				scratchItem.AccountId = accountId;
				scratchItem.SubType = SubType.Update;
				scratchItem.ItemType = ItemType.Mail;
				scratchItem.UlongValue = item.Oid;
				scratchItems.Add(scratchItem);
			}

			scratchpad.Repository?.Add<ScratchPadItem>(this, scratchItems);
			PushBack(new IndexMessagesStep(this, accountId));
		}

		private void LoadUserDefaults()
		{
			var userDefaults = NSUserDefaults.StandardUserDefaults;
			disabled = userDefaults.BoolForKey("SpotlightIndexer Disabled");
			logEnabled = userDefaults.BoolForKey("SpotlightIndexer Logging Enabled");
		}

		/// <summary>
		/// Runs only once; setting disabled makes a DoWork loop in progress finish at its next
		/// check.
		/// </summary>
		protected void UninitializeInternal()
		{
			if (!initialized)
			{
				return;
			}

			initialized = false;

			appDelegate.Uninstall();

			disabled = true;
			scheduler.Invalidate();
			repositoryHelper?.Dispose();
			repositoryHelper = null;
			scratchpad.Dispose();
		}

		/// <summary>
		/// Each lambda captures accountId, so shared handlers still know which account raised the
		/// event.
		/// </summary>
		private void AddHandlers(string accountId, IMailRepository repo)
		{
			if (repo == null)
			{
				return;
			}

			EventHandler<ItemEventArgs<IMailRepositoryItem>> addedEvent = (object sender, ItemEventArgs<IMailRepositoryItem> e) => MailRepo_AddedItems(accountId, e);
			EventHandler<ItemPropertyChangedEventArgs<IMailRepositoryItem>> modifiedEvent = (object sender, ItemPropertyChangedEventArgs<IMailRepositoryItem> e) => MailRepo_ModifiedItems(accountId, e);
			EventHandler<ItemEventArgs<IMailRepositoryItem>> removingEvent = (object sender, ItemEventArgs<IMailRepositoryItem> e) => MailRepo_RemovingItems(accountId, e);

			repo.AddedItems += addedEvent;
			repo.ModifiedItems += modifiedEvent;
			repo.RemovingItems += removingEvent;
			repositoryUnregister.Add(repo, () => { repo.AddedItems -= addedEvent; repo.ModifiedItems -= modifiedEvent; repo.RemovingItems -= removingEvent; });
		}

		private void RemoveHandlers(string accountId, IMailRepository repo)
		{
			if (repo == null)
			{
				return;
			}

			if (repositoryUnregister.TryGetValue(repo, out Action unregister))
			{
				unregister();
				repositoryUnregister.Remove(repo);
			}
		}

		/// <summary>
		/// Acts only when moving from paused to running; the shorter interval applies to the
		/// scheduler's next wake-up.
		/// </summary>
		public void Resume()
		{
			if (!paused)
			{
				return;
			}

			paused = false;
			scheduler.Interval = ShortInterval;
		}

		/// <summary>
		/// Leaves the interval alone; DoWork notices paused after the step that is running and
		/// defers.
		/// </summary>
		public void Suspend()
		{
			if (paused)
			{
				return;
			}

			paused = true;
		}

		/// <summary>
		/// An empty current GUID always counts as changed, so the index is wiped on every such
		/// launch.
		/// </summary>
		private bool HasDatabaseChanged()
		{
			var currentGuid = Program.Settings.ApplicationGUID;
			var storedGuid = RegistrySettings.GetValue<string>(ApplicationGuidKey, string.Empty, null);
			return currentGuid != storedGuid || string.IsNullOrEmpty(currentGuid);
		}

		private void CopyAppGuidToUserDefaults()
		{
			var currentGuid = Program.Settings.ApplicationGUID;
			if (!string.IsNullOrEmpty(currentGuid))
			{
				RegistrySettings.SetValue<string>(ApplicationGuidKey, currentGuid, null);
			}
		}

		/// <summary>
		/// Only mail accounts get handlers and two full passes, downloaded messages first and then
		/// not downloaded ones.
		/// </summary>
		private void RegisterRepository(IAccountWithFolder account, Folder folder)
		{
			string accountId = account.Configuration.ConfigurationUID;
			if (account.AccountType.HasFlag(AccountType.Mail))
			{
				AddHandlers(accountId, account.ItemRepositories.MailRepository);
				PushBack(new IndexAllMessagesStep(this, accountId, true));
				PushBack(new IndexAllMessagesStep(this, accountId, false));
			}

			Resume();
		}

		/// <summary>
		/// Queues deletion of all five per-account Spotlight domains, but only while initialized,
		/// so nothing is queued during teardown.
		/// </summary>
		private void UnregisterRepository(IAccountWithFolder account, Folder folder)
		{
			RemoveHandlers(account.Configuration.ConfigurationUID, account.ItemRepositories.MailRepository);

			if (initialized)
			{
				PushBack(new DeleteDomainsStep(this, [
					account.SpotlightDomainId_Mail(),
					account.SpotlightDomainId_Events(),
					account.SpotlightDomainId_Contacts(),
					account.SpotlightDomainId_Tasks(),
					account.SpotlightDomainId_Notes()
				]));
			}

			Resume();
		}

		/// <summary>
		/// Each addition queues both passes again; they resume from the stored scratch value, so
		/// only messages above it are fetched.
		/// </summary>
		private void MailRepo_AddedItems(string accountId, ItemEventArgs<IMailRepositoryItem> e)
		{
			PushBack(new IndexAllMessagesStep(this, accountId, true));
			PushBack(new IndexAllMessagesStep(this, accountId, false));
		}

		/// <summary>
		/// Only download-state changes trigger reindexing, because indexed text comes from
		/// downloaded content.
		/// </summary>
		private void MailRepo_ModifiedItems(string accountId, ItemPropertyChangedEventArgs<IMailRepositoryItem> e)
		{
			if (e.PropertyNames.Contains("downloadState"))
			{
				ScheduleUpdatingItems(accountId, e.Items);
			}
		}

		private void MailRepo_RemovingItems(string accountId, ItemEventArgs<IMailRepositoryItem> e)
		{
			lock (itemsLock)
			{
				foreach (var item in e.Items)
				{
					removed.Enqueue(item.SpotlightId(accountId));
				}
			}

			Resume();
		}

		/// <summary>
		/// Unlike PushFront, this calls Resume, so external work wakes a paused indexer.
		/// </summary>
		private void PushBack(params Step[] steps)
		{
			lock (Steps)
			{
				Steps.AddRange(steps);
			}

			Resume();
		}

		/// <summary>
		/// Used by a step re-queuing itself during DoWork, so it does not touch the paused state.
		/// </summary>
		private void PushFront(params Step[] steps)
		{
			lock (Steps)
			{
				Steps.InsertRange(0, steps);
			}
		}

		private bool PopFront([NotNullWhen(true)] out Step step)
		{
			lock (Steps)
			{
				if (Steps.Count > 0)
				{
					step = Steps[0];
					Steps.RemoveAt(0);
					return true;
				}
			}

			step = null;
			return false;
		}

		/// <summary>
		/// Runs steps until the indexer is disabled, the queue is empty, or the scheduler asks to
		/// defer. It also defers when paused is set or a step returns Deferred while it waits for a
		/// callback; that step has already re-queued itself at the front, so the next run picks it
		/// up first. Any exception also ends the run as Deferred.
		/// </summary>
		protected void DoWork(NSBackgroundActivityCompletionHandler completion)
		{
			scheduler.Interval = Interval;
			while (true)
			{
				try
				{
					if (disabled)
					{
						completion(NSBackgroundActivityResult.Finished);
						break;
					}

					if (!PopFront(out var step))
					{
						// Idle
						completion(NSBackgroundActivityResult.Finished);
						break;
					}

					Log(step.ToString());
					NSBackgroundActivityResult? result = Execute(step);
					if (scheduler.ShouldDefer || paused || result == NSBackgroundActivityResult.Deferred)
					{
						completion(NSBackgroundActivityResult.Deferred);
						break;
					}
				}
				catch (Exception ex)
				{
					completion(NSBackgroundActivityResult.Deferred);
					break;
				}
			}
		}

		/// <summary>
		/// Swallows step exceptions and returns null, so the loop carries on and the failing step
		/// is not re-queued unless it did so before throwing.
		/// </summary>
		private NSBackgroundActivityResult? Execute(Step step)
		{
			NSBackgroundActivityResult? result = null;
			try
			{
				result = step.Execute();
			}
			catch (Exception ex)
			{
			}

			return result;
		}

		/// <summary>
		/// Dequeues in FIFO order at most batchSize ids; with 120 queued and a batch of 50, it
		/// returns 50 and leaves 70.
		/// </summary>
		private string[] GetIdsOfItemsToRemove(int batchSize = 50)
		{
			lock (itemsLock)
			{
				var count = Math.Min(removed.Count, batchSize);

				var result = new string[count];
				for (int i = 0; i < count; i++)
				{
					result[i] = removed.Dequeue();
				}
				return result;
			}
		}

		#region Step - DeleteDomains
		/// <summary>
		/// The first Execute starts the domain deletion and returns null without re-queuing the
		/// step.
		/// </summary>
		private class DeleteDomainsStep : Step
		{
			string[] ids;
			Task task;

			public DeleteDomainsStep(SpotlightIndexer indexer, string[] ids) : base(indexer) { this.ids = ids; }

			public override NSBackgroundActivityResult? Execute()
			{
				if (!executed)
				{
					executed = true;
					try
					{
						task = CSSearchableIndex.DefaultSearchableIndex.DeleteWithDomainAsync(ids);
						// The continuation runs whether the task succeeds or fails, so completed
						// is set either way.
						task.ContinueWith(param => { completed = true; });
					}
					catch (Exception ex)
					{
						completed = true;
					}

					return null;
				}

				if (!completed)
				{
					indexer.PushFront(this);
					return NSBackgroundActivityResult.Deferred;
				}
				else
				{
					Reset();
					return null;
				}
			}

			public override String ToString()
			{
				return $"{GetType().Name} - ids:{String.Join(", ", ids)}";
			}
		}
		#endregion

		#region Step - DeleteIndex
		/// <summary>
		/// Wipes the entire Spotlight index and retries its result check up to maxAttempts times
		/// before disabling the indexer for the session.
		/// </summary>
		private class DeleteIndexStep : Step
		{
			NSError error;
			const int maxAttempts = 3;
			int attempts = maxAttempts;

			public DeleteIndexStep(SpotlightIndexer indexer) : base(indexer) { }

			public override NSBackgroundActivityResult? Execute()
			{
				if (!executed)
				{
					executed = true;
					// The callback stores the error and marks completion; DoWork sees Deferred
					// until then.
					CSSearchableIndex.DefaultSearchableIndex.DeleteAll(error =>
					{
						this.error = error;
						completed = true;
					});
				}

				if (!completed)
				{
					indexer.PushFront(this);
					return NSBackgroundActivityResult.Deferred;
				}
				else
				{
					if (this.error != null)
					{
						Console.WriteLine("Deleting spotlight index failed. Disabling SpotlightUpdater for this session");
						// attempts counts down across runs while error and completed stay set:
						// with 3, the first failure defers with 2 left, the second with 1, and the
						// third sets disabled.
						if (--attempts > 0)
						{
							this.indexer.PushFront(this);
							return NSBackgroundActivityResult.Deferred;
						}
						else
						{
							indexer.disabled = true;
						}
					}

					Reset();
					return null;
				}
			}

			public override void Reset()
			{
				error = null;
				attempts = maxAttempts;
				base.Reset();
			}

			public override string ToString()
			{
				var status = executed ? "Waiting for completion" : "Executing";
				return $"{GetType().Name} - status:{status}, attempts:{attempts}/{maxAttempts}";
			}
		}
		#endregion

		#region Step - IndexAllMessages
		/// <summary>
		/// Indexes one account's messages in a single download state, a batch at a time, resuming
		/// from the value stored in its MaxId scratch record.
		/// </summary>
		class IndexAllMessagesStep : Step
		{
			string accountId;
			bool downloaded;
			SimpleScratch scratch;
			List<IMailRepositoryItem> messages;
			NSError error;
			ulong maxOid;

			public IndexAllMessagesStep(SpotlightIndexer indexer, string accountId, bool downloaded) : base(indexer)
			{
				this.accountId = accountId;
				this.downloaded = downloaded;
			}

			public override NSBackgroundActivityResult? Execute()
			{
				if (!executed)
				{
					this.executed = true;

					var subType = downloaded ? SubType.DownloadedMessages : SubType.NotDownloadedMessages;
					scratch = new SimpleScratch()
					{
						scratchType = ScratchType.MaxId,
						accountId = accountId,
						itemType = ItemType.Mail,
						subType = subType
					};
					scratch.Load(indexer.scratchpad);

					var account = indexer.FindAccountWithIdentifier(accountId);
					var repo = account?.ItemRepositories?.MailRepository;
					if (repo == null)
					{
						return null;
					}

					// Selects up to BatchSize messages whose id is greater than the stored value,
					// in ascending oid order; with a stored value of 0 and oids 1 to 50 returned,
					// 50 is saved and the next batch asks for id greater than 50.
					var query = BooleanQuery.MatchAll(downloaded ? DownloadedQuery : NotDownloadedQuery, new UlongQuery("id", scratch.value, QueryMatchType.Greater));
					messages = repo.Find(query, OrderByOidAsc, indexer.BatchSize).ToList();
					if (messages == null || messages.Count == 0)
					{
						// Returning null without re-queuing ends this chain until an event or
						// registration queues it again.
						return null;
					}

					maxOid = messages.Max(x => x.Oid);
					var items = indexer.CreateSearchableItems(accountId, messages);
					CSSearchableIndex.DefaultSearchableIndex.Index(items.ToArray(), error => { this.error = error; completed = true; });
				}

				if (!completed)
				{
					indexer.PushFront(this);
					return NSBackgroundActivityResult.Deferred;
				}

				// On error the stored value stays the same, so the same batch is fetched again
				// next time.
				if (error == null)
				{
					scratch.value = maxOid;
					scratch.Save(indexer.scratchpad);
				}

				Reset();
				// Re-queuing at the back lets other queued steps run between batches.
				indexer.PushBack(this);
				return null;
			}
		}
		#endregion

		#region Step - IndexMessages
		/// <summary>
		/// Indexes the specific messages whose download state changed, taken from the pending
		/// Update scratch entries for the account.
		/// </summary>
		class IndexMessagesStep : Step
		{
			string accountId;
			ItemsScratch scratch;
			NSError error;

			public IndexMessagesStep(SpotlightIndexer indexer, string accountId) : base(indexer)
			{
				this.accountId = accountId;
			}

			public override NSBackgroundActivityResult? Execute()
			{
				if (!executed)
				{
					this.executed = true;

					scratch = new ItemsScratch()
					{
						accountId = accountId,
						itemType = ItemType.Mail,
						subType = SubType.Update
					};
					scratch.Load(indexer.scratchpad);

					if (scratch.IDs == null || scratch.IDs.Length == 0)
					{
						return null;
					}

					var account = indexer.FindAccountWithIdentifier(accountId);
					var repo = account?.ItemRepositories?.MailRepository;
					if (repo == null)
					{
						// With the account gone, the entries are still marked processed and the
						// step re-queued through SetComplete.
						SetComplete();
						return null;
					}

					var query = new OidQuery(scratch.IDs);
					var items = repo.Find(query, OrderByOidAsc, this.indexer.BatchSize);
					var sp_items = indexer.CreateSearchableItems(accountId, items);
					CSSearchableIndex.DefaultSearchableIndex.Index(sp_items.ToArray(), error => { this.error = error; completed = true; });
				}

				if (!completed)
				{
					indexer.PushFront(this);
					return NSBackgroundActivityResult.Deferred;
				}

				SetComplete();
				return null;
			}

			public override void Reset()
			{
				base.Reset();
				scratch = null;
				error = null;
			}

			/// <summary>
			/// Marks the loaded entries processed, saves them, resets and re-queues itself; the
			/// chain stops once a load finds no IDs.
			/// </summary>
			private NSBackgroundActivityResult? SetComplete()
			{
				scratch.processed = true;
				scratch.Save(indexer.scratchpad);

				Reset();
				indexer.PushBack(this);
				return null;
			}

			public override string ToString()
			{
				var status = executed ? "Waiting for completion" : "Executing";
				return $"{GetType().Name} - {accountId}, {status}";
			}
		}
		#endregion

		#region Step - RemoveMessages
		/// <summary>
		/// Deletes queued Spotlight ids from the index 50 at a time, re-queuing itself until the
		/// removed queue is empty.
		/// </summary>
		class RemoveMessagesStep : Step
		{
			public RemoveMessagesStep(SpotlightIndexer indexer) : base(indexer) { }

			public override NSBackgroundActivityResult? Execute()
			{
				if (!executed)
				{
					this.executed = true;

					var array = indexer.GetIdsOfItemsToRemove(50);
					if (array.Length == 0)
					{
						Reset();
						return null;
					}

					// The callback ignores the error, so failed ids are not put back into the
					// queue.
					CSSearchableIndex.DefaultSearchableIndex.Delete(array, error => { completed = true; });
				}

				if (!completed)
				{
					indexer.PushFront(this);
					return NSBackgroundActivityResult.Deferred;
				}

				Reset();
				indexer.PushBack(this);
				return null;
			}
		}
		#endregion

		/// <summary>
		/// Base step: executed marks that the async call has started and completed is set by its
		/// callback; Reset clears both so the same instance can start a fresh cycle when re-queued.
		/// </summary>
		class Step
		{
			protected SpotlightIndexer indexer;
			protected bool executed;
			protected bool completed;

			public Step(SpotlightIndexer indexer)
			{
				this.indexer = indexer;
			}

			public virtual NSBackgroundActivityResult? Execute()
			{
				return null;
			}

			public virtual void Reset()
			{
				executed = completed = false;
			}

			public override string ToString()
			{
				return GetType().Name;
			}
		}

		/// <summary>
		/// Matches on ConfigurationUID and returns null when no account has that id.
		/// </summary>
		internal MailClient.Accounts.IAccountWithFolder FindAccountWithIdentifier(string identifier)
		{
			return repositoryHelper.Accounts.FirstOrDefault(account => account.Configuration.ConfigurationUID == identifier);
		}

		private List<MailClient.Accounts.IAccountWithFolder> GetAccounts()
		{
			return repositoryHelper.Accounts.Where(account => account.ItemRepositories.MailRepository != null).ToList();
		}

		int accountIndex;
		/// <summary>
		/// Increments before taking the modulo: with index 0 and three accounts, it returns
		/// accounts[1]; an empty list gives null.
		/// </summary>
		private MailClient.Accounts.IAccountWithFolder NextAccount(List<MailClient.Accounts.IAccountWithFolder> accounts)
		{
			return accounts.Count > 0 ? accounts[++accountIndex % accounts.Count] : null;
		}

		private List<CSSearchableItem> CreateSearchableItems(string accountId, IEnumerable<IMailRepositoryItem> items)
		{
			var result = new List<CSSearchableItem>();
			foreach (var item in items)
			{
				result.Add(CreateSearchableItem(accountId, item));
			}
			return result;
		}

		/// <summary>
		/// Builds a Spotlight item whose identifier and domain come from the message and account,
		/// so removals and per-account domain deletes can target it.
		/// </summary>
		private CSSearchableItem CreateSearchableItem(string accountId, IMailRepositoryItem mail)
		{
			var spotlightId = mail.SpotlightId(accountId);
			var domainId = mail.SpotlightDomainId(accountId);

			var attrs = new CSSearchableItemAttributeSet(UTTypes.Data);
			attrs.Identifier = spotlightId;
			attrs.DomainIdentifier = domainId;
			attrs.Title = mail.Envelope.Subject;
			attrs.Subject = mail.Envelope.Subject;
			attrs.ContentType = UTTypes.EmailMessage.Identifier;
			attrs.ContentDescription = "E-mail message";
			attrs.ContentCreationDate = (NSDate)mail.Envelope.OriginationDate;
			attrs.Creator = BrandingUtils.BrandName;

			// TextContent is the downloaded body as plain text, while keywords are built from the
			// subject only.
			var content = mail.DownloadedContentAsPlainText();
			attrs.TextContent = content;
			var keywords = GetKeywords(mail, content);

			SpotlightExtensions.AddAttachmentNames(new List<string>(), mail.Structure);
			attrs.Keywords = keywords;
			attrs.DownloadedDate = (NSDate)mail.ReceivedDate;
			attrs.FileSize = new NSNumber(mail.Size);

			// Names and addresses are gathered from To, then CC, then Bcc into one list each.
			attrs.RecipientNames = SpotlightExtensions.AddNames(SpotlightExtensions.AddNames(SpotlightExtensions.AddNames(new List<string>(), mail.Envelope.To), mail.Envelope.CC), mail.Envelope.Bcc).ToArray();
			attrs.RecipientEmailAddresses = SpotlightExtensions.AddAddresses(SpotlightExtensions.AddAddresses(SpotlightExtensions.AddAddresses(new List<string>(), mail.Envelope.To), mail.Envelope.CC), mail.Envelope.Bcc).ToArray();

			attrs.ThumbnailUrl = NSBundle.MainBundle.GetUrlForResource("AppIcon", "icns");

			var email = mail.Envelope.From?.Address;
			if (email != null)
			{
				attrs.AuthorEmailAddresses = new string[] { email };
			}

			// The sender name is empty when From is null, giving text such as " on <date>".
			attrs.Information = $"{mail.Envelope.From?.Name} on {mail.ReceivedDate}";

			Log(attrs);

			return new CSSearchableItem(spotlightId, domainId, attrs);
		}

		/// <summary>
		/// Starts from the default keywords, adds subject words accepted by Trim, and the HashSet
		/// removes duplicates.
		/// </summary>
		private string[] GetKeywords(IMailRepositoryItem mail, string content)
		{
			var wordSet = new HashSet<string>(SpotlightExtensions.AddWords(new List<string>(DefaultMessageKeywords), mail.Envelope.Subject, Trim));
			return wordSet.ToArray();
		}

		/// <summary>
		/// Returns the value unchanged and reports true only when it is longer than three
		/// characters, so "Fwd" is rejected and "News" accepted.
		/// </summary>
		static bool Trim(string value, out string result)
		{
			result = value;
			return result.Length > 3;
		}

		/// <summary>
		/// Accepts words of three or more characters, one fewer than Trim requires.
		/// </summary>
		private void AddKeyword(ref List<string> keywords, string word)
		{
			if (word.Length >= 3)
			{
				keywords.Add(word);
			}
		}

		/// <summary>
		/// Computed on first use and cached in logPath.
		/// </summary>
		private string LogPath()
		{
			return logPath ?? (logPath = System.IO.Path.Combine(MailClient.UI.CommonSettings.LogLocation, "SpotlightIndexer.log"));
		}

		/// <summary>
		/// Writes identifier, subject and content description, each followed by the separator, with
		/// nulls written as empty lines, and only when logging is enabled.
		/// </summary>
		private void Log(CSSearchableItemAttributeSet attrs)
		{
			if (!logEnabled)
			{
				return;
			}

			File.AppendAllLines(LogPath(), [
				attrs.Identifier ?? string.Empty,
				logSep,
				attrs.Subject ?? string.Empty,
				logSep,
				attrs.ContentDescription ?? string.Empty,
				logSep
			]);
		}

		/// <summary>
		/// Appends each argument as its own line, only when logging is enabled.
		/// </summary>
		private void Log(params string[] args)
		{
			if (!logEnabled)
			{
				return;
			}

			File.AppendAllLines(LogPath(), args);
		}
	}
}
