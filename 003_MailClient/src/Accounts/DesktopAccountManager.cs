using MailClient.Collections;
using MailClient.Mail;
using MailClient.ErrorReporter;
using MailClient.Protocols.AI;
using MailClient.Protocols.CalDav;
using MailClient.Protocols.Exchange;
using MailClient.Protocols.Imap;
using MailClient.Protocols.Pop3;
using MailClient.Security;
using MailClient.Storage.Data;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using System.Windows.Forms;
using MailClient.Resources;
using MailClient.UI;
using MailClient.Storage.Application.Snippet;
using MailClient.HtmlOperations;
using MailClient.Interop;
using MailClient.Settings;
using MailClient.Utils;
using MailClient.Protocols.Gdata;
using MailClient.Protocols.AirSync;
using MailClient.Protocols.ZaltaVex.Settings;
using MailClient.Protocols.MDaemon;
using MailClient.Protocols.SmarterMail;
using MailClient.Protocols.ZaltaVex.Chat;
using MailClient.Protocols.Jabber;
using MailClient.Protocols.OfflineAddressBook;
using MailClient.Protocols.RocketChat;
using MailClient.Protocols.Slack;
using MailClient.Protocols.Smtp;
using MailClient.Protocols.Teams;
using MailClient.Protocols.TurkCell;
using MailClient.Protocols.WebCal;
using MailClient.Protocols.OnlineMeeting.SmarterMail;
using System.Windows.Forms.VisualStyles;
using Timer = System.Windows.Forms.Timer;

namespace MailClient.Accounts
{
	/// <summary>
	/// DesktopAccountManager inherited from AccountManager and implements functionality specific for the Desktop application.
	/// </summary>
	public sealed partial class DesktopAccountManager : AccountManager
	{
		private const string DataStoreFileName = "accounts.dat";

		/// <summary>
		/// This is the database table used in versions prior to 9.1.
		/// </summary>
		private const string LegacyDataStoreTableName = "Accounts";

		/// <summary>
		/// Timer which will release send and receive it's interval is used to invoke <see cref="AccountManager.SendAndReceiveAll(bool)"/>.
		/// </summary>
		private Timer timerSendAndReceive;

		/// <inheritdoc/>
		protected override void OnCheckForNewMessagesFrequencyChanged()
		{
			// The timer exists only after InitializeOnlineMode has run. A frequency change before
			// that needs no handling here because the timer reads the current frequency when it is
			// created.
			if (this.timerSendAndReceive == null)
				return;

			// A null frequency turns periodic send and receive off. The interval is left unchanged
			// because there is nothing to set.
			this.timerSendAndReceive.Enabled = this.checkForNewMessagesFrequency.HasValue;

			if (!this.checkForNewMessagesFrequency.HasValue)
				return;

			// Timer.Interval must be greater than zero, so a frequency under one millisecond is
			// raised to 1. For example, 5 minutes becomes 300000 ms and 0.4 ms becomes 1 ms.
			this.timerSendAndReceive.Interval = Math.Max((int)this.checkForNewMessagesFrequency.Value.TotalMilliseconds, 1);
		}

		/// <summary>
		/// Key = Account (OAuthenticationFailed account), Val = when was notification issued for OAuthenticationFailed account. Used to show notification at most once per account per application session.
		/// </summary>
		private readonly Dictionary<IAccountConfiguration, DateTime?> oAuthNotified = new Dictionary<IAccountConfiguration, DateTime?>();

		/// <summary>
		/// Last telemetry session state propagated to the accounts.
		/// </summary>
		private TelemetrySessionState telemetrySessionState = TelemetrySessionState.NotSet;

		/// <summary>
		/// Initializes the new instance of DesktopAccountManager creates instance of DesktopAccountManager.
		/// </summary>
		/// <param name="localDataStore">Data store where local data will be stored.</param>
		/// <param name="roamingDataStore">Data store where roaming data will be stored.</param>
		/// <param name="userOnline">Initial online state provided by state manager.</param>
		/// <param name="interactionController">Used to request interaction.</param>
		/// <param name="masterPasswordManager">Used to provide everything regarding master password.</param>
		/// <param name="settings">Used to store application settings.</param>
		/// <param name="snippets">Used to manage HTML code snippets.</param>
		/// <param name="logger">Log function.</param>
		public DesktopAccountManager(DataStore localDataStore, DataStore roamingDataStore, bool userOnline, IInteractionController interactionController, IMasterPasswordManager masterPasswordManager, Settings.Settings settings, BaseSnippetList snippets, Action<string> logger) : base(localDataStore, roamingDataStore, userOnline, interactionController, masterPasswordManager, settings, snippets, logger, AccountJsonSourceGenerationContext.Default)
		{
			// When there is no telemetry object, no handler is attached and no state is ever
			// propagated from this event.
			if (Program.Telemetry != null)
				Program.Telemetry.SessionStateChanged += Telemetry_SessionStateChanged;
		}

		/// <inheritdoc/>
		public override Task InitializeOnlineMode()
		{
			// Base initialization runs first. The status bar is corrected in a continuation
			// because the online state is known only once that task completes.
			Task task = base.InitializeOnlineMode().ContinueWith(_ =>
			{
				//Ensure that after initialize is finished GuiStatus connection state is synced with online state because we have to show users that connection is established
				if (!this.IsOnline)
					GUIStatus.Instance.SetOnlineState(false);
			});

			// The timer is created right away and does not wait for the returned task to finish.
			this.timerSendAndReceive = new Timer
			{
				Enabled = this.checkForNewMessagesFrequency.HasValue
			};
			if (this.checkForNewMessagesFrequency.HasValue)
				this.timerSendAndReceive.Interval = Math.Max((int)this.checkForNewMessagesFrequency.Value.TotalMilliseconds, 1);
			this.timerSendAndReceive.Tick += this.timerSendAndReceive_Tick;
			// This is set only after the timer exists and its Tick handler is attached.
			this.initializedOnlineMode = true;
			return task;
		}

		/// <inheritdoc/>
		protected override void SetOnlineState(bool toOnline, OfflineReason offlineReason)
		{
			// The status bar is updated before the base class applies the change, so the log entry
			// reflects the requested state together with its offline reason.
			GUIStatus.Instance.SetOnlineState(toOnline);

			GUIStatus.Instance.AddLogAction(Accounts_base.OnlineState, string.Format(Accounts_base.ChangedTo, toOnline ? Accounts_base.Online : Accounts_base.Offline, offlineReason.ToString(), this.forcedOffline ? Accounts_base.ForcedOfflineIsTrue : ""));
			base.SetOnlineState(toOnline, offlineReason);
		}

		private void timerSendAndReceive_Tick(object sender, EventArgs e)
		{
			//So that this button does not hang if account is down, before send and receive we need to check user online/offline state
			if (!this.systemOnline || this.forcedOffline)
				return;

			try
			{
				//Send and receive for all accounts
				base.SendAndReceiveAll(true);
			}
			catch (OutOfMemoryException)
			{
				//Turn on COMA explicitly and collect garbage - this will defragment memory alloc on Large Object heap
				GCSettings.LargeObjectHeapCompactionMode = GCLargeObjectHeapCompactionMode.CompactOnce;
				GC.Collect();
			}
		}

		/// <summary>
		/// Migrates any binary account configurations to json.
		/// </summary>
		/// <param name="dataStore">Data store where local data will be stored.</param>
		/// <param name="masterPasswordManager">Used to provide everything regarding master password.</param>
		/// <param name="tableName">Table name to store account configurations.</param>
		private static JsonConfigurationCollection<IAccountConfiguration> MigrateBinaryAccountConfigurations(DataStore dataStore, IMasterPasswordManager masterPasswordManager, IInteractionController ic, string tableName)
		{
			using KeyValueStore binaryStore = new KeyValueStore(dataStore, DataStoreFileName, LegacyDataStoreTableName, "key", "value");
			KeyValuePair<Guid, byte[]>[] accountData = binaryStore.FilterBinaryData();
			// When there is no binary data, nothing is converted or cleared, and an empty JSON
			// collection over the same table is returned.
			if (!accountData.Any())
				return new JsonConfigurationCollection<IAccountConfiguration>(dataStore, masterPasswordManager, tableName, AccountJsonSourceGenerationContext.Default);

			Binder binder = new Binder();

			// Move the data of an adopted CalDAV account under its new parent.
			static void AdoptCalDav(DataStore dataStore, CalDavAdoptionEventArgs ea)
			{
				string oldDir = Path.Combine(dataStore.Location, ea.CalDavId.ToString());
				// An adopted CalDAV account that has no data folder has nothing to move.
				if (!Directory.Exists(oldDir))
					return;

				string newDir = Path.Combine(Path.Combine(dataStore.Location, ea.NewParentId.ToString()), ea.CalDavId.ToString());
				// The parent folder is created first because Directory.Move needs the
				// destination's parent to exist. Directory.Move throws if the destination folder
				// already exists.
				Directory.CreateDirectory(Path.Combine(dataStore.Location, ea.NewParentId.ToString()));
				Directory.Move(oldDir, newDir);
			}
			SecurityProfiles securityProfiles = new SecurityProfiles(dataStore);
			// The user version stored in the binary file tells the deserializer which layout to
			// read.
			Deserializer deserializer = new Deserializer(accountData, binaryStore.GetUserVersion(), binder, securityProfiles, masterPasswordManager); // Get the right version dynamically so we don't crash on incompatible versions.
			// Adoption is handled while ReadAccountConfigurations runs, so folders are moved
			// before the conversion below.
			deserializer.CalDavAdopted += (_, ea) => AdoptCalDav(dataStore, ea);
			IDictionary<Guid, MailClient.BinaryAccountConfiguration.Dto.IAccountConfiguration> configs = deserializer.ReadAccountConfigurations();

			Converter converter = new Converter();
			List<KeyValuePair<Guid, MailClient.IAccountConfiguration>> accountConfigs = new List<KeyValuePair<Guid, MailClient.IAccountConfiguration>>(configs.Count);
			foreach (KeyValuePair<Guid, MailClient.BinaryAccountConfiguration.Dto.IAccountConfiguration> cfgEntry in configs)
			{
				MailClient.IAccountConfiguration cfg = converter.Convert(cfgEntry.Value);
				// Configurations the converter cannot map are left out of the JSON collection.
				if (cfg == null)
					continue;

				accountConfigs.Add(new KeyValuePair<Guid, MailClient.IAccountConfiguration>(cfgEntry.Key, cfg));
			}

			// The converted entries keep their original Guid keys from the binary store.
			JsonConfigurationCollection<IAccountConfiguration> convertedStore = new JsonConfigurationCollection<IAccountConfiguration>(dataStore, masterPasswordManager, tableName, AccountJsonSourceGenerationContext.Default, accountConfigs.ToArray());

			// Data are migrated so clear them up in the original Binary store.
			binaryStore.ClearStore();

			return convertedStore;
		}

		/// <inheritdoc/>
		protected override JsonConfigurationCollection<IAccountConfiguration> CreateAccountConfigurationCollection(DataStore dataStore, IMasterPasswordManager mpm, IInteractionController ic, string tableName)
		{
			return MigrateBinaryAccountConfigurations(dataStore, mpm, ic, tableName);
		}

		/// <inheritdoc/>
		protected override void Accounts_CollectionChanged(object sender, NotifyCollectionChangedEventArgs<IAccount> e)
		{
			base.Accounts_CollectionChanged(sender, e);
			// New accounts get the current telemetry state here because
			// Telemetry_SessionStateChanged reaches only accounts that already exist when the
			// event fires.
			TelemetrySessionState? currentState = Program.Telemetry?.SessionState;
			if (e.NewItems != null)
				foreach (IAccount item in e.NewItems)
					if (
						(currentState is not TelemetrySessionState.NotSet) &&
						item is IAccountWithTelemetryStatistics a
					)
						a.EnableTelemetry(currentState is TelemetrySessionState.EnabledWithoutEmailContent);
		}

		/// <summary>
		/// Propagate telemetry session state changes to all managed accounts.
		/// </summary>
		private void Telemetry_SessionStateChanged(object sender, EventArgs e)
		{
			TelemetrySessionState state = Program.Telemetry?.SessionState ?? TelemetrySessionState.NotSet;
			// A repeated event with an unchanged state does nothing, so accounts are not switched
			// again.
			if (state == telemetrySessionState)
				return;

			// The branch depends on the state last propagated, not on the new one. Each case
			// therefore handles one transition from the previous state to the current state.
			foreach (IAccountWithTelemetryStatistics account in base.AllAccounts.OfType<IAccountWithTelemetryStatistics>())
				switch (telemetrySessionState)
				{
					case TelemetrySessionState.NotSet:
						account.EnableTelemetry(state == TelemetrySessionState.EnabledWithoutEmailContent);
						break;
					case TelemetrySessionState.Disabled:
						account.DisableTelemetry(state == TelemetrySessionState.EnabledWithoutEmailContent);
						break;
					default: // including TelemetrySessionState.EnabledWithoutEmailContent
						if (state == TelemetrySessionState.Disabled)
							account.EnableTelemetry(false);
						else
							account.DisableTelemetry(false);
						break;
				}

			// The state is recorded only after every account has been updated, so later events are
			// compared against what the accounts actually received.
			telemetrySessionState = state;
		}

        /// <summary>
        /// Update avatar in account configuration.
        /// </summary>
        /// <param name="config">Account configuration.</param>
        /// <param name="avatar">Avatar bytes or null if avatar should be reset to default.</param>
        protected override void UpdateAvatarInConfiguration(IAccountConfigurationWithAvatar config, byte[] avatar)
        {
	        // A null avatar resets the picture to the default, as the parameter documentation
	        // states.
	        if (avatar is null)
		        AccountAvatarCache.SetAccountImage(config, 0);
	        else
		        using (MemoryStream ms = new MemoryStream(avatar))
			        AccountAvatarCache.SetAccountImage(config, Image.FromStream(ms));
        }

        /// <summary>
        /// Used to hide unwanted errors of an account.
        /// </summary>
        /// <param name="account">Account whose errors should be hidden.</param>
        /// <param name="errorType">Error type (leave null to hide any error).</param>
        protected override void HideErrors(IAccount account, Type errorType = null) => GUIStatus.Instance.HideErrors(account, errorType);

		/// <summary>
		/// Source-generated metadata for System.Text.Json. Every account configuration type that is
		/// serialized must be listed here. The three UnsupportedFields types share a simple name,
		/// so each one gets its own TypeInfoPropertyName to keep the generated property names from
		/// colliding.
		/// </summary>
#if false
		[JsonSerializable(typeof(MailClient.IAccountConfiguration))]
		[JsonSerializable(typeof(MailClient.Accounts.Mail.MailAccountConfiguration))]
		[JsonSerializable(typeof(DataFileAccountConfiguration))]
		[JsonSerializable(typeof(MailClient.Protocols.AirSync.AirSyncAccountConfiguration))]
		[JsonSerializable(typeof(MailClient.Protocols.CalDav.CalDavAccountConfiguration))]
		[JsonSerializable(typeof(MailClient.Protocols.Exchange.ExchangeAccountConfiguration))]
		[JsonSerializable(typeof(MailClient.Protocols.Gdata.GdataCalendarAccountConfiguration))]
		[JsonSerializable(typeof(MailClient.Protocols.Gdata.GdataContactsAccountConfiguration))]
		[JsonSerializable(typeof(MailClient.Protocols.Gdata.GdataSettingsAccountConfiguration))]
		[JsonSerializable(typeof(MailClient.Protocols.ZaltaVex.Settings.ZaltaVexSettingsAccountConfiguration))]
		[JsonSerializable(typeof(MailClient.Protocols.ZaltaVex.Chat.ZaltaVexChatAccountConfiguration))]
		[JsonSerializable(typeof(MailClient.Protocols.ImageWay.ImageWaySettingsAccountConfiguration))]
		[JsonSerializable(typeof(MailClient.Protocols.Imap.ZaltaVexArchiveImapAccountConfiguration))]
		[JsonSerializable(typeof(MailClient.Protocols.Imap.ZaltaVexDelegatedImapAccountConfiguration))]
		[JsonSerializable(typeof(MailClient.Protocols.Imap.ZaltaVexPublicFolderImapAccountConfiguration))]
		[JsonSerializable(typeof(MailClient.Protocols.Imap.DelegatedImapAccountConfiguration))]
		[JsonSerializable(typeof(MailClient.Protocols.Imap.PublicFolderImapAccountConfiguration))]
		[JsonSerializable(typeof(MailClient.Protocols.Imap.ImapAccountConfiguration))]
		[JsonSerializable(typeof(MailClient.Protocols.Jabber.JabberAccountConfiguration))]
		[JsonSerializable(typeof(MailClient.Protocols.MDaemon.MDaemonSettingsAccountConfiguration))]
		[JsonSerializable(typeof(MailClient.Protocols.OfflineAddressBook.OabAccountConfiguration))]
		[JsonSerializable(typeof(MailClient.Protocols.Pop3.Pop3AccountConfiguration))]
		[JsonSerializable(typeof(MailClient.Protocols.RocketChat.RocketChatAccountConfiguration))]
		[JsonSerializable(typeof(MailClient.Protocols.Slack.SlackAccountConfiguration))]
		[JsonSerializable(typeof(MailClient.Protocols.SmarterMail.SmarterMailSettingsAccountConfiguration))]
		[JsonSerializable(typeof(MailClient.Protocols.Smtp.SmtpAccountConfiguration))]
		[JsonSerializable(typeof(MailClient.Protocols.Teams.TeamsAccountConfiguration))]
		[JsonSerializable(typeof(MailClient.Protocols.TurkCell.TurkCellAccountConfiguration))]
		[JsonSerializable(typeof(MailClient.Protocols.WebCal.WebCalAccountConfiguration))]
		[JsonSerializable(typeof(MailClient.Protocols.OnlineMeeting.SmarterMail.SmarterMailAccountConfiguration))]
		[JsonSerializable(typeof(MailClient.Contact.UnsupportedFields), TypeInfoPropertyName = "ContactUnsupportedFields")]
		[JsonSerializable(typeof(MailClient.Schedule.Event.UnsupportedFields), TypeInfoPropertyName = "EventUnsupportedFields")]
		[JsonSerializable(typeof(MailClient.Schedule.Task.UnsupportedFields), TypeInfoPropertyName = "TaskUnsupportedFields")]
#endif
		private partial class AccountJsonSourceGenerationContext : JsonSerializerContext, MailClient.IAccountJsonSerializerContext
		{
		}
	}
}
