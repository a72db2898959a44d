/*
 * Runs one autodiscovery attempt for the account wizard and declares the wizard's private enums
 * and panel tag constants. The state machine keeps a loop status per address, picks the providers
 * and credentials, and awaits the discovery loop, running it once more if the first result is
 * Redirect. An Ok result stores the discovered configuration and credentials on the form. A
 * NotFound result resets the loop. While the form is not disposing, a continuation is then posted
 * through SafeBeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MailClient.Accounts;
using MailClient.Accounts.AutoDiscover;
using MailClient.Common.UI;
using MailClient.UI;
using MailClient.UI.Controls;
using MailClient.Utils;
using CancellationToken = System.Threading.CancellationToken;


namespace MailClient.UI.Forms;

public partial class wizardInitial : BorderlessBaseForm, IAccountConfigurationSource
{
	private partial struct akw : IAsyncStateMachine
	{
		/// <summary>
		/// The value in pni picks where to resume: 0 after the first await, 1 after the redirect
		/// await, and any other value starts a new run. Both the success and the exception paths
		/// set it to -2 and clear the held references.
		/// </summary>
		void IAsyncStateMachine.MoveNext()
		{
			int num = pni;
			wizardInitial wizardInitial = pnk;
			try
			{
				TaskAwaiter<AutoDiscoverResult> awaiter;
				// This is true only when resuming after the second loop call, so a second Redirect
				// is not followed again. At most two loop calls happen per run.
				bool redirected = num == 1;
				if (num == 0 || num == 1)
				{
					awaiter = pnp;
					pnp = default(TaskAwaiter<AutoDiscoverResult>);
					num = (pni = -1);
				}
				else
				{
					pnl = new akp();
					pnl.pmr = pnk;
					pnl.token = token;
					pnl.result = AutoDiscoverResult.NotFound;
					pno = pnl.pmt;
					Program.Telemetry?.AddTimedEntry($"wizardInitial.Autodiscovery_Run.Start {wizardInitial.accountType} {wizardInitial.userName}", false);
					// The loop status survives between runs while the address stays the same, so a
					// run after Unathorized continues the same loop. A new address resets it and
					// drops any OAuth configuration and credentials.
					if (wizardInitial.loopStatus == null)
					{
						wizardInitial.loopStatus = new AutoDiscover.LoopStatus();
						wizardInitial.lastLoopAddress = wizardInitial.autodiscoveryAddress.Address;
						wizardInitial.lastStatus = AutoDiscoverStatus.NotImplemented;
						wizardInitial.autodiscoverOAuthMailAccountConfiguration = null;
						wizardInitial.autodiscoverOAuthCredentials = null;
					}
					else if (!wizardInitial.autodiscoveryAddress.Address.Equals(wizardInitial.lastLoopAddress))
					{
						wizardInitial.lastLoopAddress = wizardInitial.autodiscoveryAddress.Address;
						wizardInitial.lastStatus = AutoDiscoverStatus.NotImplemented;
						wizardInitial.loopStatus.Reset();
						wizardInitial.autodiscoverOAuthMailAccountConfiguration = null;
						wizardInitial.autodiscoverOAuthCredentials = null;
					}
					// Exchange accounts use just two XML providers; every other type uses the full
					// DesktopAutoDiscover.Providers list.
					pnm = ((wizardInitial.accountType == AccountType.Exchange) ? new Provider[2]
					{
						DesktopAutoDiscover.XmlProviderAutodiscover,
						new XmlProviderAutodiscoverHost()
					} : DesktopAutoDiscover.Providers);
					// OAuth credentials are used only when the previous run ended Unathorized and
					// the loop holds a result Uri. A domain-joined machine with no password uses
					// the default network credentials, unless the last status was Unathorized.
					// Otherwise the user name (null becomes empty) and the revealed password are
					// used.
					if (wizardInitial.autodiscoverOAuthCredentials != null && wizardInitial.lastStatus == AutoDiscoverStatus.Unathorized && wizardInitial.loopStatus?.Result?.Uri != null)
					{
						pnn = wizardInitial.autodiscoverOAuthCredentials.GetCredentials(wizardInitial.loopStatus.Result.Uri, updateCookie: false);
					}
					else if (DomainUtils.IsJoinedToDomain() && wizardInitial.lastStatus != AutoDiscoverStatus.Unathorized && Sensitive.IsClear(wizardInitial.password))
					{
						pnn = CredentialCache.DefaultNetworkCredentials;
					}
					else
					{
						string text = wizardInitial.userName;
						if (text == null)
						{
							text = string.Empty;
						}
						pnn = AutoDiscover.CreateDefaultCredentials(text, Sensitive.Reveal(wizardInitial.password));
					}
					awaiter = Program.AutoDiscover.PerformAutodiscoveryLoopOnlyAsync(wizardInitial.loopStatus, wizardInitial.autodiscoveryAddress, pnm, pno, pnl.token, DesktopAutoDiscover.CreateController(wizardInitial), pnn, Program.InteractionController).GetAwaiter();
					// If the task is still pending, state 0 and the awaiter are saved and the
					// builder calls MoveNext again when the task completes.
					if (!awaiter.IsCompleted)
					{
						num = (pni = 0);
						pnp = awaiter;
						pnj.AwaitUnsafeOnCompleted(ref awaiter, ref this);
						return;
					}
				}
				pnl.result = awaiter.GetResult();
				// For example, a first call returning Redirect starts the second call and saves
				// state 1. A Redirect from that call ends the run with status Redirect.
				if (!redirected && pnl.result.Status == AutoDiscoverStatus.Redirect)
				{
					awaiter = Program.AutoDiscover.PerformAutodiscoveryLoopOnlyAsync(wizardInitial.loopStatus, wizardInitial.autodiscoveryAddress, pnm, pno, pnl.token, DesktopAutoDiscover.CreateController(wizardInitial), pnn, Program.InteractionController).GetAwaiter();
					if (!awaiter.IsCompleted)
					{
						num = (pni = 1);
						pnp = awaiter;
						pnj.AwaitUnsafeOnCompleted(ref awaiter, ref this);
						return;
					}
					pnl.result = awaiter.GetResult();
				}
				// A NotFound result below overwrites this with NotImplemented, so the next run
				// starts as if fresh.
				wizardInitial.lastStatus = pnl.result.Status;
				switch (pnl.result.Status)
				{
				case AutoDiscoverStatus.Ok:
				{
					// A cancelled run keeps lastStatus as Ok but stores no configuration.
					if (!pnl.token.IsCancellationRequested)
					{
						wizardInitial.newAccountConfiguration = pnl.result.Identity;
						wizardInitial.note = pnl.result.Note;
						// The default network credentials are never written into the
						// configuration. The cast needs Identity to implement
						// IBindingAccountConfiguration; otherwise the exception reaches the catch
						// block.
						if (pnn != null && pnn != CredentialCache.DefaultNetworkCredentials)
						{
							wizardInitial.UpdateAccountCredentials(wizardInitial.newAccountConfiguration, pnn);
							IEnumerator<IAccountConfiguration> enumerator = ((IBindingAccountConfiguration)wizardInitial.newAccountConfiguration).AccountConfigurations.GetEnumerator();
							try
							{
								while (enumerator.MoveNext())
								{
									IAccountConfiguration current = enumerator.Current;
									wizardInitial.UpdateAccountCredentials(current, pnn);
								}
							}
							finally
							{
								if (enumerator != null)
								{
									enumerator.Dispose();
								}
							}
						}
						// The Exchange type is kept; every other type becomes Autodiscover.
						if (wizardInitial.accountType != AccountType.Exchange)
						{
							wizardInitial.accountType = AccountType.Autodiscover;
						}
					}
					break;
				}
				case AutoDiscoverStatus.NotFound:
					wizardInitial.loopStatus.Reset();
					wizardInitial.lastStatus = AutoDiscoverStatus.NotImplemented;
					break;
				}
				Program.Telemetry?.AddTimedEntry($"wizardInitial.Autodiscovery_Run.Finished  {wizardInitial.accountType} {wizardInitial.userName} {pnl.result.Status}", false);
				// The UI continuation is skipped once the form is disposing or disposed.
				if (!wizardInitial.Disposing && !wizardInitial.IsDisposed)
				{
					wizardInitial.SafeBeginInvoke<Task>(pnl.pmu);
				}
			}
			catch (Exception exception)
			{
				// A failure clears the same references as the success path and faults the task
				// instead of completing it.
				num = (pni = -2);
				pnl = null;
				pnm = null;
				pnn = null;
				pno = null;
				pnj.SetException(exception);
				return;
			}
			num = (pni = -2);
			pnl = null;
			pnm = null;
			pnn = null;
			pno = null;
			pnj.SetResult();
		}

		[DebuggerHidden]
		void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
		{
			pnj.SetStateMachine(stateMachine);
		}
	}

	private enum AccountType
	{
		InternetEmail,
		SpecificProvider,
		Autodiscover,
		CalDAV,
		Migration,
		Jabber,
		Exchange,
		OX,
		Slack,
		Teams,
		RocketChat,
		TeamChat,
		None
	}

	public enum WizardType
	{
		/// <summary>Migration from different client(s), without the what's-new pages.</summary>
		MigrationOnly,
		NewAccount,
		MigrationWithWhatsNew,
		WhatsNew
	}

	/// <summary>
	/// These hold the tag strings for the chat, Exchange and OX expandable panel items.
	/// </summary>
	private static class ExpandablePanelItemTags
	{
		public const string Ox = "OX";

		public const string Exchange = "Exchange";

		public const string Jabber = "Jabber";

		public const string Slack = "Slack";

		public const string Teams = "Teams";

		public const string RocketChat = "RocketChat";

		public const string TeamChat = "TeamChat";
	}

	private enum JabberStatusType
	{
		Status,
		Action,
		Error
	}

	private enum LeftPanelMode
	{
		Mail,
		Calendar,
		Contact,
		Chat,
		HideWholePanel,
		HideImage
	}
}
