using System;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Accounts.AutoDiscover;
using MailClient.Common.UI;
using MailClient.Mail;

namespace MailClient.UI.Forms;

/// <summary>
/// The autodiscovery of the wizard: the state of the run (the other half of the state machine in
/// wizardInitial.7.cs), how a run starts, and what the wizard does with its result.
/// </summary>
public partial class wizardInitial
{
	/// <summary>The fields of the Autodiscovery_Run state machine.</summary>
	private partial struct akw
	{
		/// <summary>The state: -1 running, 0 and 1 awaiting the first and the redirected lookup, -2 done.</summary>
		public int pni;

		public AsyncTaskMethodBuilder pnj;

		/// <summary>The wizard the run belongs to.</summary>
		public wizardInitial pnk;

		public CancellationToken token;

		private akp? pnl;

		/// <summary>The providers asked, in order.</summary>
		private Provider[]? pnm;

		/// <summary>The credentials the lookup sends.</summary>
		private ICredentials? pnn;

		private IProgress<AutoDiscoverProgress>? pno;

		private TaskAwaiter<AutoDiscoverResult> pnp;
	}

	/// <summary>
	/// What one run shares with its continuation on the UI thread: the wizard, the token, the
	/// result, and the progress that is shown while the run goes on.
	/// </summary>
	private sealed class akp
	{
		public wizardInitial pmr = null!;

		public CancellationToken token;

		public AutoDiscoverResult result = AutoDiscoverResult.NotFound;

		public readonly IProgress<AutoDiscoverProgress> pmt;

		public akp()
		{
			pmt = new Progress<AutoDiscoverProgress>(progress => pmr.showAutodiscoverProgress(progress));
		}

		/// <summary>The continuation on the UI thread once the run has ended.</summary>
		public Task pmu()
		{
			return pmr.autodiscoveryFinished(result, token);
		}
	}

	/// <summary>
	/// Looks up the settings of <see cref="autodiscoveryAddress"/>; the result is applied on the UI
	/// thread when the run ends.
	/// </summary>
	private Task Autodiscovery_Run(CancellationToken token)
	{
		akw stateMachine = default;
		stateMachine.pnj = AsyncTaskMethodBuilder.Create();
		stateMachine.pnk = this;
		stateMachine.token = token;
		stateMachine.pni = -1;
		stateMachine.pnj.Start(ref stateMachine);
		return stateMachine.pnj.Task;
	}

	/// <summary>
	/// Starts a discovery for the address of the Exchange page; a run still going is cancelled
	/// first. The wizard waits on the page (Back hidden) until the run ends.
	/// </summary>
	private async Task TryStartAutodiscoverAsync()
	{
		if (!MailAddress.TryCreate(text_Exchange_Email.Text.Trim(), out MailAddress address) || address.CompareAddress(MailAddress.Invalid) == 0)
		{
			MailClient.Common.UI.MessageBox.Show(Resources.UI.Forms.PleaseEnterValidEmail, Resources.UI.Forms.InputValidation, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			ActiveControl = text_Exchange_Email;
			return;
		}

		tokenSource_Autodiscovery?.Cancel();
		CancellationTokenSource tokenSource = new();
		tokenSource_Autodiscovery = tokenSource;

		autodiscoveryAddress = address;
		accountID = address.Address;
		userName = text_Exchange_Username.Text.Trim();
		password = Sensitive.From(text_Exchange_Password.Text);

		autodiscoverBackButtonOldVisible = wizard.BackEnabled;
		wizard.BackEnabled = false;
		wizard.NextEnabled = false;
		controlButtonAutodiscover.Visible = true;
		tableLayoutPanelEx8.Visible = true;
		label_Exchange_Autodiscover.Text = Resources.UI.Forms.Running;

		try
		{
			await Autodiscovery_Run(tokenSource.Token);
		}
		catch (Exception ex) when (ex is not OperationCanceledException)
		{
			if (!IsDisposed)
			{
				label_Exchange_Autodiscover.Text = ex.Message;
				restoreAfterAutodiscovery();
			}
		}
		catch (OperationCanceledException)
		{
			if (!IsDisposed)
			{
				restoreAfterAutodiscovery();
			}
		}
	}

	/// <summary>The wizard takes the discovery's progress text while it runs.</summary>
	private void showAutodiscoverProgress(AutoDiscoverProgress progress)
	{
		if (!IsDisposed)
		{
			label_Exchange_Autodiscover.Text = progress.ToString();
		}
	}

	private void restoreAfterAutodiscovery()
	{
		wizard.BackEnabled = autodiscoverBackButtonOldVisible;
		wizard.NextEnabled = true;
		controlButtonAutodiscover.Visible = false;
	}

	/// <summary>
	/// Applies the result: a found configuration goes on to the account details (with the outgoing
	/// server page first when the provider named none); otherwise the server box is offered for
	/// entering the server by hand.
	/// </summary>
	private Task autodiscoveryFinished(AutoDiscoverResult result, CancellationToken token)
	{
		restoreAfterAutodiscovery();

		if (token.IsCancellationRequested)
		{
			label_Exchange_Autodiscover.Text = string.Empty;
			return Task.CompletedTask;
		}

		if (result.Status == AutoDiscoverStatus.Ok && newAccountConfiguration != null)
		{
			label_Exchange_Autodiscover.Text = string.Empty;
			accountName ??= accountID;

			if (accountType != AccountType.Exchange)
			{
				setWizardPages(newAccountConfiguration is IBindingAccountConfiguration binding && isMissingSMTP(binding) ? "autodiscoverwithoutsmtp" : "autodiscover");
			}

			wizard.NextTo(accountType != AccountType.Exchange && newAccountConfiguration is IBindingAccountConfiguration withoutSmtp && isMissingSMTP(withoutSmtp)
				? outgoingServerWizardPage
				: accountDetailsWizardPage);
			return Task.CompletedTask;
		}

		// Nothing usable was found: the server can be typed in.
		label_Exchange_ServerProblem.Visible = true;
		label_ExchangeServer.Visible = true;
		text_Exchange_Server.Visible = true;
		linkLabel_Exchange_AdvancedSettings.Visible = false;
		label_Exchange_Autodiscover.Text = result.Status.ToString();
		ActiveControl = text_Exchange_Server;
		return Task.CompletedTask;
	}

	/// <summary>
	/// The user name and password of the lookup become the credentials of a configuration found
	/// by it.
	/// </summary>
	private void UpdateAccountCredentials(IAccountConfiguration configuration, ICredentials credentials)
	{
		if (autodiscoveryAddress.Address.Length == 0 || credentials.GetCredential(new Uri("https://" + autodiscoveryAddress.Address.Substring(autodiscoveryAddress.Address.LastIndexOf('@') + 1)), "Basic") is not NetworkCredential network)
		{
			return;
		}

		configuration.Credentials = new CredentialsConfiguration(configuration.Credentials.SecretType,
			string.IsNullOrEmpty(network.UserName) ? configuration.Credentials.Username : network.UserName,
			string.IsNullOrEmpty(network.Password) ? configuration.Credentials.RevealPassword() : network.Password,
			true,
			configuration.Credentials.AllowIntegratedWindowsAuthentication);
	}

	/// <summary>
	/// The discovery of the account type page: the wizard asks for the address on the identity page
	/// and finds its servers from there.
	/// </summary>
	private void expandablePanelAutodiscover_StartAutodiscover(object sender, EventArgs e)
	{
		accountType = AccountType.Autodiscover;
		specificProviderType = MailClient.AccountType.InternetEmail;
		setWizardPages("mail");
		wizard.NextTo(identityWizardPage);
	}
}
