using System;
using System.Numerics;
using System.Runtime.Versioning;
using System.Threading.Tasks;
using System.Windows.Forms;
using LocalAuthentication;
using MailClient.UI.Mail;

namespace MailClient.Security
{
	/// <summary>
	/// macOS user verification through LocalAuthentication; the data protection members report it
	/// as unavailable and return null.
	/// </summary>
	public class BiometricProtection
	{
		private readonly string dbLocationHash;

		/// <summary>
		/// The hash stays null when the database location is blank.
		/// </summary>
		public BiometricProtection(string dbLocation)
		{
			if (!string.IsNullOrWhiteSpace(dbLocation))
			{
				this.dbLocationHash = MailTranslationsCache.HashMD5(dbLocation);
			}
		}

		/// <summary>
		/// Completes with NotAvailable immediately when the policy cannot be evaluated; otherwise
		/// it completes when the system prompt returns, on a thread chosen by LocalAuthentication.
		/// </summary>
		public Task<UserVerificationResult> VerifyUserAsync(IWin32Window owner, string reason)
		{
			string message = string.Format(Resources.UI.Security.VerifyUserIdentityMessageFormatMac, BrandingUtils.ShortBrandName, reason);

			// Creating a TaskCompletionSource to manage the asynchronous result
			var tcs = new TaskCompletionSource<UserVerificationResult>();

			// Creating an authentication context
			var context = new LAContext();

			// Checking if the device supports the desired policy (e.g., biometric or deviceOwnerAuthentication)
			if (context.CanEvaluatePolicy(LAPolicy.DeviceOwnerAuthentication, out var error))
			{
				// Evaluating the policy (this is when the authentication takes place)
				context.EvaluatePolicy(LAPolicy.DeviceOwnerAuthentication, message, (success, error) =>
				{
					// When authentication finishes, we process the result here
					tcs.SetResult(success ? UserVerificationResult.Verified : UserVerificationResult.Canceled);
				});
			}
			else
			{
				// If the device doesn't support the policy, we can return a result to indicate failure
				tcs.SetResult(UserVerificationResult.NotAvailable);
			}

			// Returning the Task object which the caller can await
			return tcs.Task;
		}

		public Task<bool> DataProtectionAvaiableAsync()
		{
			return Task.FromResult<bool>(false);
		}

		public Task<byte[]> Encrypt(byte[] data, string purpose)
		{
			return Task.FromResult<byte[]>(null);
		}

		public Task<byte[]> Decrypt(byte[] data, string purpose)
		{
			return Task.FromResult<byte[]>(null);
		}
	}
}
