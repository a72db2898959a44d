using System.Net;
using System.Threading;
using System.Threading.Tasks;
using MailClient.Mail;

namespace MailClient.Accounts.AutoDiscover;

/// <summary>
/// Finds the settings of an account from its address by asking the sources in order until one
/// finds them.
/// </summary>
public class AutoDiscover
{
	/// <summary>
	/// Where a run over the sources stands, kept between runs for one address: the next source to
	/// ask and the last result. A run after an Ok or Redirect goes on with the next source; after
	/// Unathorized it asks the same source again (with other credentials).
	/// </summary>
	public class LoopStatus : IDisposable
	{
		/// <summary>No loop started yet.</summary>
		public static readonly LoopStatus? None = null;

		public int NextProvider { get; set; }

		public AutoDiscoverResult? Result { get; set; }

		/// <summary>The address a Redirect pointed to, asked instead of the typed one.</summary>
		public MailAddress? RedirectAddress { get; set; }

		public void Reset()
		{
			NextProvider = 0;
			Result = null;
			RedirectAddress = null;
		}

		/// <summary>Drops the kept result, so the configuration found (with its sign-in) is not held on.</summary>
		public void Dispose()
		{
			Reset();
		}
	}

	public static ICredentials CreateDefaultCredentials(string userName, string password)
	{
		return new NetworkCredential(userName, password);
	}

	/// <summary>
	/// Asks the sources from where <paramref name="loopStatus"/> stands; returns the first result
	/// that is not NotFound (or NotFound when none finds the address).
	/// </summary>
	public async Task<AutoDiscoverResult> PerformAutodiscoveryLoopOnlyAsync(LoopStatus loopStatus, MailAddress address, Provider[] providers, IProgress<AutoDiscoverProgress>? progress, CancellationToken cancellationToken, IAutoDiscoverUIController? uiController, ICredentials? credentials, IAutoDiscoverInteractionController interactionController, bool savePassword = false)
	{
		while (loopStatus.NextProvider < providers.Length)
		{
			cancellationToken.ThrowIfCancellationRequested();
			Provider provider = providers[loopStatus.NextProvider];
			if (uiController != null)
				progress?.Report(uiController.GetProgressRunning(provider));

			var request = new AutoDiscoverRequest(loopStatus.RedirectAddress ?? address, credentials, uiController, savePassword);
			AutoDiscoverResult result;
			try
			{
				result = await provider.TryCreateAccountAsync(request, p => progress?.Report(p), interactionController, cancellationToken).ConfigureAwait(false);
			}
			catch (Exception ex) when (ex is not OperationCanceledException)
			{
				// A source that fails (no network, bad answer) is passed over.
				Logging.Log.WriteLine($"Autodiscover {provider}: {ex.Message}");
				result = AutoDiscoverResult.NotFound;
			}

			loopStatus.Result = result;
			switch (result.Status)
			{
				case AutoDiscoverStatus.Ok:
					loopStatus.NextProvider++;
					return result;
				case AutoDiscoverStatus.Redirect:
					if (result.RedirectAddress != null)
						loopStatus.RedirectAddress = result.RedirectAddress;
					loopStatus.NextProvider++;
					return result;
				case AutoDiscoverStatus.Unathorized:
					return result;
				default:
					if (result.StopsLoop)
					{
						loopStatus.NextProvider = providers.Length;
						return result;
					}
					loopStatus.NextProvider++;
					break;
			}
		}
		return AutoDiscoverResult.NotFound;
	}

	/// <summary>
	/// A whole lookup without a window of its own: the sources are asked in order; when a source
	/// asks for a sign-in, the user is asked for one through <paramref name="uiController"/> (and
	/// again while the sign-in is refused and the user wants to retry). Returns the result and
	/// whether the user wants the password kept.
	/// </summary>
	public async Task<(AutoDiscoverResult result, bool savePassword)> PerformAutodiscoveryAsync(MailAddress address, Provider[] providers, Action<AutoDiscoverProgress> progress, CancellationToken cancellationToken, bool savePassword, IAutoDiscoverUIController uiController, IAutoDiscoverInteractionController interactionController)
	{
		var loopStatus = new LoopStatus();
		var progressReport = new Progress(progress);
		ICredentials? credentials = null;
		bool asked = false;

		while (true)
		{
			AutoDiscoverResult result = await PerformAutodiscoveryLoopOnlyAsync(loopStatus, address, providers, progressReport, cancellationToken, uiController, credentials, interactionController, savePassword).ConfigureAwait(false);
			if (result.Status == AutoDiscoverStatus.Redirect)
				continue;
			if (result.Status != AutoDiscoverStatus.Unathorized)
				return (result, savePassword);

			// A refused sign-in that the user typed: ask whether to try another one.
			if (asked && !uiController.OnRetryWithDifferentCredentials(cancellationToken))
				return (result, savePassword);

			var (proceed, username, password, save) = uiController.OnRequestCredentials(address.Address, savePassword, cancellationToken);
			if (!proceed)
				return (result, savePassword);
			asked = true;
			credentials = CreateDefaultCredentials(username, password);
			savePassword = save;
		}
	}

	/// <summary>Hands progress straight to the action, on the thread that reports it.</summary>
	private sealed class Progress : IProgress<AutoDiscoverProgress>
	{
		private readonly Action<AutoDiscoverProgress> action;

		public Progress(Action<AutoDiscoverProgress> action)
		{
			this.action = action;
		}

		public void Report(AutoDiscoverProgress value) => action(value);
	}
}
