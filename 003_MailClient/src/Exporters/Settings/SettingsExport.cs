using System.Text;
using System.Text.Json;
using System.Xml;
using MailClient.Accounts;
using MailClient.Security;
using MailClient.Settings;
using MailClient.Storage.Application.Snippet;
using MailClient.Storage.Snippet.Data;

namespace MailClient.Exporters.Settings;

/// <summary>
/// Writes the application's settings, accounts, signatures, templates, quick texts and
/// certificates to a settings document, the one the settings importer reads: "setting" elements
/// hold one value each under their "name" attribute. A document exported with
/// <see cref="Encryption"/> other than None and a <see cref="Password"/> is written as the AES
/// text of the XML.
/// </summary>
public class SettingsExport
{
	private const string RootElement = "settings";

	/// <summary>How the XML of an export is written: UTF-8, indented.</summary>
	public static XmlWriterSettings DefaultXmlWriterSettings => new XmlWriterSettings
	{
		Encoding = new UTF8Encoding(false),
		Indent = true,
		CloseOutput = false,
	};

	/// <summary>The file the export is written to (kept for the caller).</summary>
	public string? FileName { get; set; }

	/// <summary>The password the document (with <see cref="Encryption"/>) is protected with; none leaves it plain.</summary>
	public string? Password { get; set; }

	public MailClient.Settings.Encryption Encryption { get; set; }

	/// <summary>Write the program's settings.</summary>
	public bool ExportSettings { get; set; }

	/// <summary>Write account configurations: <see cref="ExplicitAccounts"/>, or all accounts when none are given.</summary>
	public bool ExportAccounts { get; set; }

	public List<IAccountConfiguration>? ExplicitAccounts { get; set; }

	/// <summary>Write the saved passwords of the accounts.</summary>
	public bool IncludeAccountPassword { get; set; }

	/// <summary>Write the OAuth refresh tokens of the accounts.</summary>
	public bool IncludeOAuthRefreshToken { get; set; }

	public bool IncludeAvatars { get; set; }

	/// <summary>Which signatures and templates are written; <see cref="IncludeSignatures"/> and <see cref="IncludeTemplates"/> pick the kinds.</summary>
	public ExportSet ExportSignaturesAndTemplates { get; set; }

	public bool IncludeSignatures { get; set; } = true;

	public bool IncludeTemplates { get; set; } = true;

	/// <summary>Write, with each signature, the account it is used for.</summary>
	public bool IncludeSignatureUses { get; set; }

	/// <summary>The snippets to write instead of all of the program's.</summary>
	public List<Snippet>? ExplicitSnippets { get; set; }

	public bool ExportQuickTexts { get; set; }

	public bool ExportTags { get; set; }

	public ExportSet ExportCertificates { get; set; }

	/// <summary>Write the private keys of personal certificates (under <see cref="Password"/>).</summary>
	public bool ExportPrivateKeys { get; set; }

	public bool ExportSearchFolders { get; set; }

	public Storage.Application.FolderType SearchFoldersTypes { get; set; }

	public bool ExportBlacklist { get; set; }

	private bool Encrypted => Encryption != MailClient.Settings.Encryption.None && !string.IsNullOrEmpty(Password);

	/// <summary>
	/// Writes the document to the stream: the XML itself, or its AES text when the export is
	/// encrypted.
	/// </summary>
	public void Export(Stream stream)
	{
		if (!Encrypted)
		{
			using (XmlWriter writer = XmlWriter.Create(stream, DefaultXmlWriterSettings))
				Export(writer);
			return;
		}

		var text = new StringBuilder();
		using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { Indent = true }))
			WriteDocument(writer);
		byte[] data = new UTF8Encoding(false).GetBytes(AESEncryptor.EncryptStringAES(text.ToString(), Password!));
		stream.Write(data, 0, data.Length);
	}

	/// <summary>Writes the document to the XML writer (never encrypted as a whole: single secrets are, under <see cref="Password"/>).</summary>
	public void Export(XmlWriter writer)
	{
		WriteDocument(writer);
	}

	private void WriteDocument(XmlWriter writer)
	{
		writer.WriteStartDocument();
		writer.WriteStartElement(RootElement);
		writer.WriteAttributeString("version", BrandingUtils.GetMajorVersion().ToString());

		if (ExportSettings)
			WriteSettings(writer);
		if (ExportAccounts)
			WriteAccounts(writer);
		if (ExportSignaturesAndTemplates != ExportSet.None || ExportQuickTexts)
			WriteSnippets(writer);
		if (ExportCertificates != ExportSet.None)
			WriteCertificates(writer);

		writer.WriteEndElement();
		writer.WriteEndDocument();
		writer.Flush();
	}

	private static void WriteSettings(XmlWriter writer)
	{
		foreach (var pair in Program.Settings.GetAllValues(true))
		{
			writer.WriteStartElement("setting");
			writer.WriteAttributeString("name", pair.Key);
			writer.WriteString(Convert.ToString(pair.Value, System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteEndElement();
		}
	}

	private void WriteAccounts(XmlWriter writer)
	{
		IEnumerable<IAccountConfiguration> configurations = ExplicitAccounts ?? Program.AccountManager.Accounts.Select(a => a.Configuration).ToList();

		// The account store's own JSON form, so an import reads the configurations back the same way.
		JsonSerializerOptions jsonOptions = Program.AccountManager.ConfigurationSerializerContext.Options;

		writer.WriteStartElement("accounts");
		foreach (var configuration in configurations)
		{
			writer.WriteStartElement("account");
			writer.WriteAttributeString("name", configuration.AccountName ?? string.Empty);
			writer.WriteAttributeString("uid", configuration.ConfigurationUID ?? string.Empty);
			writer.WriteAttributeString("protocol", configuration.ProtocolName ?? string.Empty);

			writer.WriteStartElement("configuration");
			writer.WriteCData(JsonSerializer.Serialize(configuration, typeof(IAccountConfiguration), jsonOptions));
			writer.WriteEndElement();

			WriteCredentials(writer, configuration.Credentials);
			if (configuration is IBindingAccountConfiguration binding)
			{
				foreach (var sub in binding.AccountConfigurations)
				{
					writer.WriteStartElement("subaccount");
					writer.WriteAttributeString("uid", sub.ConfigurationUID ?? string.Empty);
					writer.WriteAttributeString("protocol", sub.ProtocolName ?? string.Empty);
					WriteCredentials(writer, sub.Credentials);
					writer.WriteEndElement();
				}
			}
			writer.WriteEndElement();
		}
		writer.WriteEndElement();
	}

	/// <summary>
	/// The user name, and the secret where the export includes its kind: a password with
	/// <see cref="IncludeAccountPassword"/>, an OAuth token with <see cref="IncludeOAuthRefreshToken"/>.
	/// A secret is AES text under <see cref="Password"/> when one is given.
	/// </summary>
	private void WriteCredentials(XmlWriter writer, CredentialsConfiguration? credentials)
	{
		if (credentials == null)
			return;

		writer.WriteStartElement("credentials");
		writer.WriteAttributeString("type", credentials.SecretType.ToString());
		writer.WriteAttributeString("username", credentials.Username ?? string.Empty);

		bool includeSecret = credentials.SecretType == MailClient.Common.UI.SecretType.Password ? IncludeAccountPassword : IncludeOAuthRefreshToken;
		string? secret = credentials.StoredSecret;
		if (includeSecret && !string.IsNullOrEmpty(secret))
		{
			if (!string.IsNullOrEmpty(Password))
			{
				writer.WriteAttributeString("encrypted", "true");
				secret = AESEncryptor.EncryptStringAES(secret!, Password!);
			}
			writer.WriteString(secret);
		}
		writer.WriteEndElement();
	}

	private void WriteSnippets(XmlWriter writer)
	{
		IEnumerable<Snippet> snippets = (IEnumerable<Snippet>?)ExplicitSnippets ?? Program.Snippets;

		writer.WriteStartElement("snippets");
		foreach (var snippet in snippets)
		{
			if (!IsExported(snippet.Type))
				continue;

			writer.WriteStartElement("snippet");
			writer.WriteAttributeString("id", snippet.UniqueId.ToString());
			writer.WriteAttributeString("type", snippet.Type.ToString());
			writer.WriteAttributeString("name", snippet.Name ?? string.Empty);
			writer.WriteAttributeString("order", snippet.Order.ToString(System.Globalization.CultureInfo.InvariantCulture));
			if (IncludeSignatureUses && snippet.Type == SnippetType.Signature && snippet.Account != null)
				writer.WriteAttributeString("account", Convert.ToString(snippet.Account, System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteElementString("body", snippet.Body ?? string.Empty);
			writer.WriteElementString("styles", snippet.Styles ?? string.Empty);
			writer.WriteEndElement();
		}
		writer.WriteEndElement();
	}

	/// <summary>Signatures with <see cref="IncludeSignatures"/>, templates (text snippets) with <see cref="IncludeTemplates"/>, quick texts with <see cref="ExportQuickTexts"/>.</summary>
	private bool IsExported(SnippetType type)
	{
		switch (type)
		{
			case SnippetType.Signature:
				return ExportSignaturesAndTemplates != ExportSet.None && IncludeSignatures;
			case SnippetType.QuickText:
			case SnippetType.Quicktext:
				return ExportQuickTexts;
			default:
				return ExportSignaturesAndTemplates != ExportSet.None && IncludeTemplates;
		}
	}

	/// <summary>
	/// The personal and other certificates; a personal certificate's private key only with
	/// <see cref="ExportPrivateKeys"/> (PKCS#12 under <see cref="Password"/>).
	/// </summary>
	private void WriteCertificates(XmlWriter writer)
	{
		var securityManager = Program.SecurityManager;

		writer.WriteStartElement("certificates");
		foreach (var certificate in securityManager.PersonalCertificates)
			WriteCertificate(writer, certificate, ExportPrivateKeys);
		foreach (var certificate in securityManager.OtherCertificates)
			WriteCertificate(writer, certificate, false);
		writer.WriteEndElement();
	}

	private void WriteCertificate(XmlWriter writer, Certificate certificate, bool withPrivateKey)
	{
		byte[]? data;
		string format;
		if (certificate.IsPgpCertificate)
		{
			format = withPrivateKey && certificate.SecretKeyRing != null ? "pgp-secret" : "pgp";
			data = withPrivateKey && certificate.SecretKeyRing != null ? certificate.SecretKeyRing.GetEncoded() : certificate.PublicKeyRing?.GetEncoded();
		}
		else if (certificate.X509Certificate != null)
		{
			bool privateKey = withPrivateKey && certificate.X509Certificate.HasPrivateKey;
			format = privateKey ? "pkcs12" : "x509";
			data = privateKey
				? certificate.X509Certificate.Export(System.Security.Cryptography.X509Certificates.X509ContentType.Pkcs12, Password ?? string.Empty)
				: certificate.X509Certificate.Export(System.Security.Cryptography.X509Certificates.X509ContentType.Cert);
		}
		else
		{
			return;
		}

		if (data == null)
			return;

		writer.WriteStartElement("certificate");
		writer.WriteAttributeString("thumbprint", certificate.Thumbprint ?? string.Empty);
		writer.WriteAttributeString("format", format);
		writer.WriteString(Convert.ToBase64String(data));
		writer.WriteEndElement();
	}
}
