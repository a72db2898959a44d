using System.Reflection;
using System.Runtime.Serialization;
using MailClient.Attachments;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace MailClient.Storage.Application;

/// <summary>
/// Turns an item's stored values into the JSON payload of its row, and back.
/// </summary>
internal static class ItemSerializer
{
	static readonly JsonSerializerSettings settings = new JsonSerializerSettings
	{
		TypeNameHandling = TypeNameHandling.Auto,
		ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
		ObjectCreationHandling = ObjectCreationHandling.Replace,
		ContractResolver = new DomainValueResolver(),
		Converters = { new AttachmentConverter() },
		Error = (sender, e) =>
		{
			MailClient.Storage.Data.DataStore.Log("Item value not stored: " + e.ErrorContext.Path + ": " + e.ErrorContext.Error.Message);
			e.ErrorContext.Handled = true;
		},
	};

	public static string Serialize(StoredItem item) => JsonConvert.SerializeObject(item, settings);

	public static void Populate(string payload, StoredItem item) => JsonConvert.PopulateObject(payload, item, settings);

	/// <summary>A copy of a stored value (an item's data) that shares nothing with it.</summary>
	public static T Clone<T>(T value) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value, settings), settings)!;

	public static T Deserialize<T>(string payload) where T : StoredItem
	{
		var item = (T)Activator.CreateInstance(typeof(T), true)!;
		Populate(payload, item);
		return item;
	}

	/// <summary>Copies the values of the source's properties to the same-named settable properties of the target.</summary>
	public static void CopyProperties(object source, object target)
	{
		var flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
		foreach (var property in target.GetType().GetProperties(flags))
		{
			if (property.GetSetMethod(true) == null || property.GetIndexParameters().Length > 0 || property.Name is "Oid" or "Folder")
				continue;
			var from = source.GetType().GetProperty(property.Name, BindingFlags.Public | BindingFlags.Instance);
			if (from == null || !from.CanRead || from.GetIndexParameters().Length > 0)
				continue;
			var value = from.GetValue(source);
			if (value == null ? !property.PropertyType.IsValueType || Nullable.GetUnderlyingType(property.PropertyType) != null : property.PropertyType.IsInstanceOfType(value))
				property.SetValue(target, value);
		}
	}

	/// <summary>
	/// Stores the domain's values (attendees, names, addresses, rules, ...) as they are, though most of them are immutable:
	/// a read-only auto-property is written back through its backing field, and a type without a parameterless
	/// constructor is created empty before its values are. Computed properties are not stored.
	/// </summary>
	sealed class DomainValueResolver : DefaultContractResolver
	{
		protected override JsonObjectContract CreateObjectContract(Type objectType)
		{
			var contract = base.CreateObjectContract(objectType);
			if (objectType.Assembly != typeof(ItemSerializer).Assembly || typeof(StoredItem).IsAssignableFrom(objectType))
				return contract;
			foreach (var property in contract.Properties.Where(p => !p.Writable && !p.Ignored))
			{
				var field = BackingField(objectType, property.UnderlyingName!);
				if (field == null)
				{
					property.Ignored = true;
					continue;
				}
				property.ValueProvider = new ReflectionValueProvider(field);
				property.Writable = true;
			}
			if (!objectType.IsAbstract && !objectType.IsValueType && objectType.GetConstructor(Type.EmptyTypes) == null)
			{
				contract.DefaultCreator = () => FormatterServices.GetUninitializedObject(objectType);
				contract.DefaultCreatorNonPublic = false;
			}
			return contract;
		}

		static FieldInfo? BackingField(Type? type, string propertyName)
		{
			for (; type != null; type = type.BaseType)
				if (type.GetField($"<{propertyName}>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) is { } field)
					return field;
			return null;
		}
	}

	/// <summary>Stores an attachment of an event, task or chat message with its content; it is read back as an AttachmentComposer.</summary>
	sealed class AttachmentConverter : JsonConverter
	{
		public override bool CanConvert(Type objectType) => typeof(IAttachment).IsAssignableFrom(objectType);

		public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
		{
			var attachment = (IAttachment)value!;
			using var content = new MemoryStream();
			using (var stream = attachment.ContentStream)
				stream.CopyTo(content);
			serializer.Serialize(writer, new StoredAttachment(attachment.AttachmentType, attachment.Filename, attachment.Description, attachment.ContentType, attachment.ContentId, content.ToArray()));
		}

		public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
			=> serializer.Deserialize<StoredAttachment>(reader) is { } stored
				? new AttachmentComposer(stored.AttachmentType, stored.Filename, stored.Description, new MemoryStream(stored.Content), null, stored.ContentType) { ContentId = stored.ContentId }
				: null;

		sealed record StoredAttachment(AttachmentType AttachmentType, string Filename, string Description, string ContentType, string? ContentId, byte[] Content);
	}
}
