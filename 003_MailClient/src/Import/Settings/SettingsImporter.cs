using System.Net.Http;
using System.Security.Cryptography;
using System.Xml;
using MailClient.Common.UI;
using MailClient.Security;

namespace MailClient.Import.Settings;

/// <summary>
/// Imports the application's settings from a settings file (a path or an http(s) address): an XML
/// document whose "setting" elements hold one value each under their "name" attribute. A file
/// protected with a password is the AES text of that document; values marked encrypted="true" are
/// AES texts under the settings password.
/// </summary>
public class SettingsImporter : Importer
{
	private readonly string path;
	private readonly string? password;
	private readonly string? settingsPassword;
	private readonly SilentMode silentMode;

	public SettingsImporter(string path, string? password, string? settingsPassword, SilentMode silentMode)
	{
		this.path = path;
		this.password = password;
		this.settingsPassword = settingsPassword;
		this.silentMode = silentMode;
	}

	/// <exception cref="ImportException">The file could not be read, decrypted or understood.</exception>
	public override void Import(CancellationToken cancellationToken, IImportTarget target, IImportProgress progress)
	{
		var proxy = new ProgressProxy(progress, 10);
		var document = new XmlDocument();
		try
		{
			string content = Read();
			if (!string.IsNullOrEmpty(password))
				content = AESEncryptor.DecryptStringAES(content.Trim(), password);
			document.LoadXml(content);
		}
		catch (Exception ex) when (ex is IOException || ex is HttpRequestException || ex is XmlException || ex is CryptographicException || ex is UnauthorizedAccessException)
		{
			throw new ImportException(string.Format(MailClient.Resources.UI.Forms.SettingsImportCannotRead, path, ex.Message), ex);
		}

		var settings = Program.Settings;
		foreach (XmlElement setting in document.GetElementsByTagName("setting").OfType<XmlElement>())
		{
			cancellationToken.ThrowIfCancellationRequested();
			string name = setting.GetAttribute("name");
			if (string.IsNullOrEmpty(name))
				continue;
			string value = setting.InnerText;
			if (setting.GetAttribute("encrypted") == "true")
			{
				if (string.IsNullOrEmpty(settingsPassword))
					continue;
				try
				{
					value = AESEncryptor.DecryptStringAES(value, settingsPassword);
				}
				catch (CryptographicException ex)
				{
					throw new ImportException(string.Format(MailClient.Resources.UI.Forms.SettingsImportCannotRead, path, ex.Message), ex);
				}
			}
			settings.SetDynamicKeyValueUnsafe(name, value);
		}
		settings.ForceSave();
		proxy.ReportSettingsCompleted();
	}

	private string Read()
	{
		if (path.StartsWith("http:", StringComparison.OrdinalIgnoreCase) || path.StartsWith("https:", StringComparison.OrdinalIgnoreCase))
		{
			using var client = new HttpClient();
			return client.GetStringAsync(path).GetAwaiter().GetResult();
		}
		return File.ReadAllText(path);
	}
}
