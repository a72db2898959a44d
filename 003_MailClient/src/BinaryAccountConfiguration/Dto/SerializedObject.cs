using System.Runtime.Serialization;

namespace MailClient.BinaryAccountConfiguration.Dto;

/// <summary>
/// An object read from the old binary form without its class: the members it was serialized with.
/// The binder gives every old class a subclass of this one, which tells the old class name.
/// </summary>
[Serializable]
public class SerializedObject : IAccountConfiguration, ISerializable
{
	private readonly Dictionary<string, object?> members = new Dictionary<string, object?>(StringComparer.Ordinal);

	protected SerializedObject(SerializationInfo info, StreamingContext context)
	{
		TypeName = MailClient.Accounts.Binder.GetOriginalTypeName(GetType());
		SerializationInfoEnumerator enumerator = info.GetEnumerator();
		while (enumerator.MoveNext())
			members[enumerator.Name] = enumerator.Value;
	}

	public string TypeName { get; }

	public IReadOnlyDictionary<string, object?> Members => members;

	/// <summary>Replaces the value of a member (e.g. a password once decrypted).</summary>
	internal void SetMember(string name, object? value) => members[name] = value;

	public void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		foreach (KeyValuePair<string, object?> member in members)
			info.AddValue(member.Key, member.Value);
	}
}
