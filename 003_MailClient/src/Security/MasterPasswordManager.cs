/*
 * Holds the master (startup) password in memory, checks it against a hash stored in program
 * settings, and uses it as the AES key for stored secrets. Without startup protection, a fixed
 * built-in key is used and the manager counts as initialized from construction. With protection,
 * Encrypt and Decrypt throw until a password is accepted through VerifyAndStorePassword, the
 * startup dialog or an import. Settings imports, v6 imports and option changes can switch
 * protection or the password; each raises MasterPasswordChanged carrying the previous password so
 * listeners can re-encrypt. Most state access is serialized on instanceLock.
 */
using System.Security.Cryptography;

using System.Collections.Generic;
using System.Linq;
using MailClient.Settings;

namespace MailClient.Security
{
	public class MasterPasswordManager : IMasterPasswordManager
	{
		#region Constants

		/// <summary>
		/// Key names of the two settings that carry startup protection in imported setting nodes;
		/// IsOwnedSettingKey reports either one as belonging to this manager.
		/// </summary>
		private const string UsePasswordProtectedStartupKey = "UsePasswordProtectedStartup";
		private const string StartupPasswordHashKey = "StartupPasswordHash";

		#endregion Constants

		#region Fields

		private string masterPassword;
		private bool passwordInitialized;
		/// <summary>
		/// When true, IsStartupPasswordProtected consults the legacy setting value before the
		/// current flag.
		/// </summary>
		private bool legacy;
		private readonly Settings.Settings programSettings;
		private object instanceLock = new object();

		#endregion

		#region Constructor

		public MasterPasswordManager(Settings.Settings programSettings, bool legacy = false)
		{
			this.programSettings = programSettings;
			this.legacy = legacy;

			// With no protection there is nothing to ask, so encryption can run at once with the
			// default key.
			if (!IsStartupPasswordProtected)
			{
				passwordInitialized = true;
			}
		}
		#endregion Constructor

		#region Property

		/// <summary>
		/// Rise to when master password changed
		/// </summary>
		public event MasterPasswordChangedEvent MasterPasswordChanged;

		public bool IsStartupPasswordProtected
		{
			get
			{
				lock (instanceLock)
				{
					// An empty stored hash means unprotected whatever the flags say.
					if (string.IsNullOrEmpty(programSettings.StartupPasswordHash))
					{
						return false;
					}

					// Legacy "1" or "true" means protected, and "0", "false" or empty means
					// unprotected. Any other legacy string falls through to the current
					// UsePasswordProtectedStartup flag.
					if (legacy)
					{
						string legacyConfig = programSettings.GetLegacyUsePasswordProtectedStartupKey();
						if ("1".Equals(legacyConfig) || "true".Equals(legacyConfig))
						{
							return true;
						}
						else if ("0".Equals(legacyConfig) || "false".Equals(legacyConfig))
						{
							return false;
						}
						else if (string.IsNullOrEmpty(legacyConfig))
						{
							return false;
						}
					}

					return programSettings.UsePasswordProtectedStartup;
				}
			}
		}

		/// <summary>
		/// Is initialized
		/// </summary>
		public bool IsInitialized
		{
			get
			{
				lock (instanceLock)
				{
					return passwordInitialized;
				}
			}
		}

		#endregion Property
		#region Method

		public bool VerifyPassword(string password)
		{
			lock (instanceLock)
			{
				return VerifyPassword(password, programSettings.StartupPasswordHash);
			}
		}

		private bool VerifyPassword(string password, string hash)
		{
			if (GetPasswordHash(password) == hash)
			{
				return true;
			}
			// Protect from incorrect import
			else if (GetV7PasswordHash(password) == hash)
			{
				// A match against the older V7 hash format rewrites the stored hash in the current
				// format, so later checks succeed on the first comparison.
				programSettings.StartupPasswordHash = GetPasswordHash(password);
				return true;
			}

			return false;
		}

		public bool VerifyAndStorePassword(string password)
		{
			lock (instanceLock)
			{
				if (VerifyPassword(password))
				{
					// The plaintext is kept only after a successful check; from then on it serves
					// as the encryption key.
					masterPassword = password;
					passwordInitialized = true;
					return true;
				}

				return false;
			}
		}

		public static bool IsOwnedSettingKey(string candidate)
		{
			return candidate == StartupPasswordHashKey || candidate == UsePasswordProtectedStartupKey;
		}

		public bool CanImportWithoutAskingUser(List<KeyValuePair<string, object>> passwordNodes, string startupPassword = null)
		{
			// Skip if is already protected
			if (IsStartupPasswordProtected)
			{
				return true;
			}

			// SingleOrDefault throws if the key appears more than once. A value that is not a
			// string becomes null through "as" and is treated as absent.
			var useSettingValue = passwordNodes.Where(kvp => kvp.Key == UsePasswordProtectedStartupKey).Select(kvp => kvp.Value).SingleOrDefault() as string;
			// Only "true" in any letter case, or "1", requests protection. For example, "True"
			// counts and "yes" does not, in which case the import needs no prompt.
			if (useSettingValue == null || !(useSettingValue.ToLower() == "true" || useSettingValue == "1"))
			{
				return true;
			}

			// Get hash
			var hash = passwordNodes.Where(kvp => kvp.Key == StartupPasswordHashKey).Select(kvp => kvp.Value).SingleOrDefault() as string;
			if (string.IsNullOrEmpty(hash))
			{
				return true;
			}

			// Reaching the end means protection is requested with a hash, but no password was
			// given or it did not verify, so the caller must ask the user.
			if (!string.IsNullOrEmpty(startupPassword))
			{
				if (VerifyPassword(startupPassword, hash ?? string.Empty))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// On settings import handler
		/// </summary>
		/// <param name="passwordNodes"></param>
		public void OnSettingImport(List<KeyValuePair<string, object>> passwordNodes, string startupPassword = null)
		{
			// Skip if is not password protected
			var useSettingValue = passwordNodes.Where(kvp => kvp.Key == UsePasswordProtectedStartupKey).Select(kvp => kvp.Value).SingleOrDefault() as string;
			if (useSettingValue == null || !(useSettingValue.ToLower() == "true" || useSettingValue == "1"))
			{
				return;
			}

			// Get hash
			var hash = passwordNodes.Where(kvp => kvp.Key == StartupPasswordHashKey).Select(kvp => kvp.Value).SingleOrDefault() as string;
			if (string.IsNullOrEmpty(hash))
			{
				return;
			}

			// This local shadows the field of the same name; the field is reached below as
			// this.masterPassword.
			string masterPassword;
			if (!string.IsNullOrEmpty(startupPassword) && VerifyPassword(startupPassword, hash))
			{
				masterPassword = startupPassword;
			}
			else
			{
				// The dialog returns null when the user confirms cancellation.
				masterPassword = AskForMasterPasswordWhenImportingSettings(hash);
			}

			// Setup feature
			var password = this.masterPassword;
			// Null or empty means the user cancelled, and the current protection is left as it is.
			if (!string.IsNullOrEmpty(masterPassword))
			{
				lock (instanceLock)
				{
					this.masterPassword = masterPassword;
					passwordInitialized = true;
					// The hash is recomputed in the current format rather than copied from the
					// import.
					programSettings.StartupPasswordHash = GetPasswordHash(masterPassword);
					programSettings.UsePasswordProtectedStartup = true;
				}
				MasterPasswordChanged?.Invoke(new MasterPasswordChangedEventArgs(this, password)
				{
					ChangeType = MasterPasswordChange.UsePasswordProtectedStartupChanged
				});
			}

			// Otherwise keep the master password protection as is
		}

		/// <summary>
		/// Asks for master password when importing settings
		/// </summary>
		/// <param name="hash">Hash to verify master password against</param>
		/// <returns></returns>
		private string AskForMasterPasswordWhenImportingSettings(string hash)
		{
			using (var form = new UI.Forms.FormPasswordInputDialog(
				Resources.Importers.Settings.StartupPasswordPromptDescription,
				Resources.UI.Forms.PasswordRequiredTitle
				))
			{
				// Verify input password
				form.FormClosing += (sender, evt) =>
				{
					// Pressed OK?
					if (form.DialogResult == System.Windows.Forms.DialogResult.OK)
					{
						// Checks against the imported hash, not the current setting. A wrong
						// password keeps the dialog open with an error message.
						if (!VerifyPassword(form.Password, hash))
						{
							// Show incorrect password message
							form.ShowIncorrectPasswordMessage();

							// Cancel closing
							evt.Cancel = true;
						}
					}
					else if (form.DialogResult == System.Windows.Forms.DialogResult.Cancel)
					{
						// Cancel closes the dialog only if the user confirms; otherwise it stays
						// open.
						if (!ConfirmMasterPasswordCancellation())
						{
							// Cancel closing
							evt.Cancel = true;
						}
					}
				};

				// Show dialog to enter password
				if (form.ShowDialog(UI.UIUtils.FindTopLevelForm()) == System.Windows.Forms.DialogResult.OK)
				{
					// This password has already passed verification in the closing handler.
					return form.Password;
				}

				return null;
			}
		}

		private static bool ConfirmMasterPasswordCancellation()
		{
			// Prompt for confirmation
			var result = Common.UI.MessageBox.Show(
				string.Format(Resources.Importers.Settings.StartupPasswordPrompt_AreYourSureToCancel, BrandingUtils.BrandName),
				BrandingUtils.BrandName,
				System.Windows.Forms.MessageBoxButtons.YesNo,
				System.Windows.Forms.MessageBoxIcon.Question);

			// Yes => Cancel and close
			return result == System.Windows.Forms.DialogResult.Yes;
		}

		/// <summary>
		/// On v6 import handler
		/// </summary>
		/// <param name="legacyPasswordManager"></param>
		public void OnV6Import(MasterPasswordManager legacyPasswordManager)
		{
			// Adopts the legacy password only when the legacy manager is protected and this one is
			// not.
			if (legacyPasswordManager.IsStartupPasswordProtected && !IsStartupPasswordProtected)
			{
				lock (instanceLock)
				{
					masterPassword = legacyPasswordManager.masterPassword;

					// If the legacy manager never received a password, it returns without touching
					// settings or raising an event.
					if (string.IsNullOrEmpty(masterPassword))
					{
						return;
					}

					programSettings.StartupPasswordHash = GetPasswordHash(masterPassword);

					programSettings.UsePasswordProtectedStartup = true;
				}

				// The event carries no old password here, unlike the other change paths.
				MasterPasswordChanged?.Invoke(new MasterPasswordChangedEventArgs()
				{
					ChangeType = MasterPasswordChange.UsePasswordProtectedStartupChanged
				});
			}
		}

		public void UpdateMasterPasswordIfChanged(bool isStartupPasswordProtected, string password)
		{
			// The change kind is decided before taking the lock, and the old password is captured
			// for the event.
			MasterPasswordChange? passwordChange = IsMasterPasswordChanged(isStartupPasswordProtected, password);
			var oldMasterPassword = masterPassword;
			lock (instanceLock)
			{
				if (passwordChange == MasterPasswordChange.UsePasswordProtectedStartupChanged
					|| passwordChange == MasterPasswordChange.PasswordRemoved)
				{
					// Turning protection on stores the new password and its hash; turning it off
					// clears both.
					if (passwordChange == MasterPasswordChange.UsePasswordProtectedStartupChanged)
					{
						this.masterPassword = password;
						programSettings.StartupPasswordHash = GetPasswordHash(password);
					}
					else // if password removed
					{
						this.masterPassword = null;
						programSettings.StartupPasswordHash = string.Empty;
					}

					// The protection flag is written only for on/off toggles; a plain password
					// change leaves it alone.
					programSettings.UsePasswordProtectedStartup = isStartupPasswordProtected;
				}
				// Password changed
				else if (passwordChange == MasterPasswordChange.PasswordChanged)
				{
					this.masterPassword = password;
					programSettings.StartupPasswordHash = GetPasswordHash(password);
				}
			}

			// A null change means nothing differed, so no event is raised.
			if (passwordChange != null)
			{
				MasterPasswordChanged?.Invoke(new MasterPasswordChangedEventArgs(this, oldMasterPassword)
				{
					ChangeType = passwordChange.Value
				});
			}
		}

		/// <summary>
		/// Check whether the new settings differs from current state
		/// </summary>
		/// <param name="isStartupPasswordProtected">Is Master password protected</param>
		/// <param name="password">The new password</param>
		/// <returns></returns>
		public MasterPasswordChange? IsMasterPasswordChanged(bool isStartupPasswordProtected, string password)
		{
			MasterPasswordChange? passwordChange = null;

			// Password protected setting has changed?
			if (IsStartupPasswordProtected != isStartupPasswordProtected)
			{
				if (isStartupPasswordProtected)
				{
					passwordChange = MasterPasswordChange.UsePasswordProtectedStartupChanged;
				}
				else
				{
					passwordChange = MasterPasswordChange.PasswordRemoved;
				}
			}
			// Must store new password?
			else if (!string.IsNullOrEmpty(password))
			{
				// Password changed
				if (masterPassword != password)
				{
					passwordChange = MasterPasswordChange.PasswordChanged;
				}
			}

			return passwordChange;
		}

		public bool AskForStartupPasswordAtStartup()
		{
			using (var form = new UI.Forms.FormPasswordInputDialog(
				Resources.UI.Forms.StartupPasswordPrompt,
				Resources.UI.Forms.StartupPasswordCaption))
			{
				// Verify input password
				form.FormClosing += (sender, evt) =>
				{
					// OK cannot close the dialog until the password matches the stored hash.
					if ((form.DialogResult == System.Windows.Forms.DialogResult.OK) && !VerifyPassword(form.Password))
					{
						// Show incorrect password message
						form.ShowIncorrectPasswordMessage();

						// Cancel closing
						evt.Cancel = true;
					}
				};

				// Show dialog to enter password
				if (form.ShowDialog(Program.Context.MainForm) == System.Windows.Forms.DialogResult.OK)
				{
					// The verified password becomes the encryption key; unlike the other paths,
					// this assignment is made outside the lock.
					this.masterPassword = form.Password;
					this.passwordInitialized = true;
					return true;
				}
			}

			return false;
		}

		public bool AskForStartupPasswordBeforeItsChange()
		{
			using (var form = new UI.Forms.FormPasswordInputDialog(
				Resources.UI.Forms.OriginalStartupPasswordRequiredForItsChange,
				Resources.UI.Forms.PasswordRequiredTitle))
			{
				// Verify input password
				form.FormClosing += (sender, evt) =>
				{
					// Only confirms the user knows the current password; nothing is stored.
					if ((form.DialogResult == System.Windows.Forms.DialogResult.OK) && !VerifyPassword(form.Password))
					{
						// Show incorrect password message
						form.ShowIncorrectPasswordMessage();

						// Cancel closing
						evt.Cancel = true;
					}
				};

				// Show dialog to enter password
				return form.ShowDialog() == System.Windows.Forms.DialogResult.OK;
			}
		}

		#endregion Method

		#region Encryption

		/// <summary>
		/// Fixed key used whenever startup protection is off; Decrypt also falls back to it when
		/// given an empty key.
		/// </summary>
		private string DefaultKey
		{
			get
			{
				return "DEFAULT-ENCRYPTION-KEY-PLACEHOLDER";
			}
		}

		/// <summary>
		/// Returns the entered master password when startup protection is on, otherwise DefaultKey.
		/// </summary>
		private string GetEncryptionKey()
		{
			lock (instanceLock)
			{
				// Password Protected startup?
				if (IsStartupPasswordProtected)
				{
					// Return the entered password
					return masterPassword;
				}

				// Not password protected => Return the default key
				return DefaultKey;
			}
		}

		public string Encrypt(string plainText)
		{
			if (!passwordInitialized)
			{
				throw new System.InvalidOperationException("Not initialized");
			}

			// Empty input yields null instead of ciphertext.
			if (string.IsNullOrEmpty(plainText))
			{
				return null;
			}

			return AESEncryptor.EncryptStringAES(plainText, GetEncryptionKey());
		}

		public string Decrypt(string cipherText)
		{
			return Decrypt(cipherText, GetEncryptionKey());
		}

		public string Decrypt(string cipherText, string encryptionKey)
		{
			if (!passwordInitialized)
			{
				throw new System.InvalidOperationException("Not initialized");
			}

			if (string.IsNullOrEmpty(cipherText))
			{
				return null;
			}

			// An empty explicit key falls back to DefaultKey, so callers can decrypt with a key
			// that may be empty.
			string key = !string.IsNullOrEmpty(encryptionKey) ? encryptionKey : DefaultKey;

			return AESEncryptor.DecryptStringAES(cipherText, key);
		}

		private static string GetPasswordHash(string password)
		{
			return MasterPasswordProvider.GetPasswordHash(password);
		}

		#endregion Encryption

		#region Adapter

		/// <summary>
		/// Older hash format, consulted only as a fallback inside VerifyPassword.
		/// </summary>
		private static string GetV7PasswordHash(string password)
		{
			return MasterPasswordProvider.GetV7PasswordHash(password);
		}

		#endregion Adapter
	}
}
