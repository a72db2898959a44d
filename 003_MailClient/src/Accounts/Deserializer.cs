using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using MailClient.Logging;
using MailClient.Protocols.CalDav;
using MailClient.Security;
using Dto = MailClient.BinaryAccountConfiguration.Dto;

namespace MailClient.Accounts;

/// <summary>
/// Reads the account configurations versions before 9.1 kept in binary form, each under its
/// account id. Encrypted passwords are decrypted with the master password. A stand-alone CalDAV
/// account that the data shows under another account is reported as adopted.
/// </summary>
public class Deserializer
{
	private readonly KeyValuePair<Guid, byte[]>[] data;
	private readonly int userVersion;
	private readonly Binder binder;
	private readonly SecurityProfiles securityProfiles;
	private readonly IMasterPasswordManager masterPasswordManager;

	public Deserializer(KeyValuePair<Guid, byte[]>[] data, int userVersion, Binder binder, SecurityProfiles securityProfiles, IMasterPasswordManager masterPasswordManager)
	{
		this.data = data;
		this.userVersion = userVersion;
		this.binder = binder;
		this.securityProfiles = securityProfiles;
		this.masterPasswordManager = masterPasswordManager;
	}

	/// <summary>Raised while reading, for every CalDAV account that is now a sub-account of another.</summary>
	public event EventHandler<CalDavAdoptionEventArgs>? CalDavAdopted;

	/// <summary>The configurations that could be read, by account id; unreadable entries are left out.</summary>
	public IDictionary<Guid, Dto.IAccountConfiguration> ReadAccountConfigurations()
	{
		var result = new Dictionary<Guid, Dto.IAccountConfiguration>();
		// The file's version and the security profiles travel with the reading, for classes
		// that read themselves by version.
		var formatter = new BinaryFormatter
		{
			Binder = binder,
			Context = new StreamingContext(StreamingContextStates.Persistence, new KeyValuePair<int, SecurityProfiles>(userVersion, securityProfiles)),
		};
		foreach (KeyValuePair<Guid, byte[]> entry in data)
		{
			object read;
			try
			{
				using var stream = new MemoryStream(entry.Value);
				read = formatter.Deserialize(stream);
			}
			catch (Exception ex) when (ex is SerializationException || ex is InvalidCastException || ex is ArgumentException || ex is TargetInvocationException || ex is FileNotFoundException || ex is TypeLoadException)
			{
				Log.WriteLine($"Account {entry.Key}: its old configuration cannot be read ({ex.Message})");
				continue;
			}
			if (read is not Dto.SerializedObject configuration)
				continue;

			DecryptPasswords(configuration);
			result[entry.Key] = configuration;
		}

		foreach (KeyValuePair<Guid, Dto.IAccountConfiguration> entry in result)
		{
			if (entry.Value.TypeName.IndexOf("CalDav", StringComparison.OrdinalIgnoreCase) >= 0
				&& TryGetGuid(entry.Value, "BindingConfigurationUID", out Guid parent)
				&& parent != Guid.Empty && parent != entry.Key && result.ContainsKey(parent))
			{
				CalDavAdopted?.Invoke(this, new CalDavAdoptionEventArgs(entry.Key, parent));
			}
		}
		return result;
	}

	private void DecryptPasswords(Dto.SerializedObject configuration)
	{
		foreach (KeyValuePair<string, object?> member in configuration.Members.ToList())
		{
			string name = member.Key;
			if (member.Value is Dto.SerializedObject nested)
				DecryptPasswords(nested);
			else if (member.Value is string cipher && cipher.Length > 0 && name.IndexOf("Password", StringComparison.OrdinalIgnoreCase) >= 0)
			{
				try
				{
					configuration.SetMember(name, masterPasswordManager.Decrypt(cipher));
				}
				catch (Exception ex) when (ex is System.Security.Cryptography.CryptographicException || ex is FormatException)
				{
					// Left as it was: a password that was never encrypted.
				}
			}
		}
	}

	private static bool TryGetGuid(Dto.IAccountConfiguration configuration, string memberName, out Guid value)
	{
		foreach (KeyValuePair<string, object?> member in configuration.Members)
		{
			if (Converter.GetPropertyName(member.Key).Equals(memberName, StringComparison.OrdinalIgnoreCase))
			{
				if (member.Value is Guid guid)
				{
					value = guid;
					return true;
				}
				if (member.Value is string text && Guid.TryParse(text, out value))
					return true;
			}
		}
		value = Guid.Empty;
		return false;
	}
}
