namespace MailClient.BinaryAccountConfiguration.Dto;

/// <summary>
/// An account configuration as versions before 9.1 stored it (binary serialization): the name of
/// its class then and its serialized members, by name.
/// </summary>
public interface IAccountConfiguration
{
	string TypeName { get; }

	IReadOnlyDictionary<string, object?> Members { get; }
}
