using MailClient.Mail;
using MailClient.Mail.Classification;
using MailClient.Security;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Data;
using MailClient.UI.Categories;
using MailClient.UI.Forms;

namespace MailClient.Accounts.Mail;

/// <summary>
/// A mail account: an identity whose sub-accounts fetch (IMAP, POP3, Exchange...) and send (SMTP)
/// its mail into and out of its folders.
/// </summary>
public class MailAccount : BindingAccountBase
{
	private readonly object classificationLock = new object();
	private CancellationTokenSource? classification;

	public MailAccount(MailAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IInteractionController interactionController)
		: base(configuration, localDataStore, roamingDataStore, interactionController, FolderType.Mail | FolderType.Calendar | FolderType.Contact | FolderType.Task | FolderType.Note)
	{
	}

	public MailAccountConfiguration MailConfiguration => (MailAccountConfiguration)Configuration;

	/// <summary>Whether a sub-account fetches mail.</summary>
	public bool CanReceive => Accounts.Any(a => a.Configuration.Enabled && a is IMailReceivingAccount);

	/// <summary>Whether a sub-account sends mail.</summary>
	public bool CanSend => Accounts.Any(a => a.Configuration.Enabled && a is IMailSendingAccount);

	/// <summary>The most attachments a message of this account may have, when its server limits it.</summary>
	public int? MaximumAttachments => Accounts.OfType<IMailSendingAccount>().Select(a => a.MaximumAttachments).Where(m => m.HasValue).Min();

	/// <summary>The account's address, then its aliases (and those of its sub-accounts unless turned off).</summary>
	public MailAddress[] MailAddresses
	{
		get
		{
			var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			var addresses = new List<MailAddress> { MailConfiguration.EmailAddress };
			addresses.AddRange(MailConfiguration.Aliases);
			if (MailConfiguration.UseAliasesFromSubaccounts)
				addresses.AddRange(Accounts.OfType<IMailSendingAccount>().SelectMany(a => a.Aliases));
			return addresses.Where(address => address != null && seen.Add(address.Address)).ToArray();
		}
	}

	/// <summary>The user's name as the account shows it: the name of its address, else the account's name.</summary>
	public string UserDisplayName => string.IsNullOrEmpty(MailConfiguration.EmailAddress.Name) ? Configuration.AccountName : MailConfiguration.EmailAddress.Name!;

	/// <summary>
	/// The address (a mailto: URI) the user is known by in the folder's calendar: the one its
	/// scheduling sub-account gives, else the account's own address; null when the account has none.
	/// </summary>
	public Uri? GetPrimaryUserAddress(Folder folder)
	{
		var scheduling = Accounts.OfType<ISchedulingAccount>().FirstOrDefault(a => folder?.Account == a);
		Uri? address = scheduling?.GetPrimaryUserAddress(folder!);
		if (address != null)
			return address;
		var own = MailConfiguration.EmailAddress;
		return own == null || own == MailAddress.Invalid ? null : new Uri("mailto:" + own.Address);
	}

	/// <summary>The sub-account that manages the server's categories, if any.</summary>
	public IAccountWithCategoriesManagement? CategoriesManagementAccount => Accounts.OfType<IAccountWithCategoriesManagement>().FirstOrDefault();

	/// <summary>Whether the account is set up to do anything: it fetches or sends mail.</summary>
	public override bool IsSet() => CanReceive || CanSend;

	public void Send() => Synchronize(true, false, false);

	public void Receive() => Synchronize(false, true, false);

	public bool TryGetSpecialSettingAccount<T>(out T account) where T : class
	{
		account = Accounts.OfType<T>().FirstOrDefault()!;
		return account != null;
	}

	/// <summary>The signing and encryption preset of an address: its own, or one made from the defaults of the settings.</summary>
	public SigningEncryptionPreset GetSigningEncryptionPreset(string address, MailClient.Settings.Settings settings)
	{
		if (address != null && MailConfiguration.SigningEncryptionPresets.TryGetValue(address, out var preset) && preset != null)
			return preset;
		return new SigningEncryptionPreset(settings.SignByDefault, settings.EncryptByDefault, settings.IncludeCertificatesByDefault, null, null, null);
	}

	public void SetSigningEncryptionPreset(string address, SigningEncryptionPreset preset)
	{
		var presets = new Dictionary<string, SigningEncryptionPreset>(MailConfiguration.SigningEncryptionPresets, StringComparer.OrdinalIgnoreCase)
		{
			[address] = preset
		};
		MailConfiguration.SigningEncryptionPresets = presets;
	}

	/// <summary>Finds the certificates of the account's addresses so that signing and encryption can use them.</summary>
	public void LoadCertificates(Programs program)
	{
		foreach (var address in MailAddresses)
			SecurityManager.Current?.FindCertificatesByEmail(address);
	}

	/// <summary>Classifies, in the background, the folder's messages that have no classification yet.</summary>
	public Task ClassifyMailsAsync(Folder folder)
	{
		CancellationToken token;
		lock (classificationLock)
		{
			classification ??= new CancellationTokenSource();
			token = classification.Token;
		}
		IMailClassifier classifier = InteractionController.MailClassifier;
		return Task.Run(() =>
		{
			foreach (var item in folder.MailItems.ToList())
			{
				token.ThrowIfCancellationRequested();
				if (item.Classification != MailClassification.Unset || item.Envelope == null)
					continue;
				item.Classification = classifier.Classify(item.Envelope, new MailClient.Mail.MailHeaderDictionary(item.Headers));
				item.Save();
			}
		}, token);
	}

	/// <summary>Stops the classifications running.</summary>
	public void TerminateClassification()
	{
		lock (classificationLock)
		{
			classification?.Cancel();
			classification?.Dispose();
			classification = null;
		}
	}

	public override void Dispose()
	{
		TerminateClassification();
		base.Dispose();
	}
}
