using Newtonsoft.Json;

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
		Error = (sender, e) =>
		{
			MailClient.Storage.Data.DataStore.Log("Item value not stored: " + e.ErrorContext.Path + ": " + e.ErrorContext.Error.Message);
			e.ErrorContext.Handled = true;
		},
	};

	public static string Serialize(StoredItem item) => JsonConvert.SerializeObject(item, settings);

	public static void Populate(string payload, StoredItem item) => JsonConvert.PopulateObject(payload, item, settings);

	public static T Deserialize<T>(string payload) where T : StoredItem
	{
		var item = (T)Activator.CreateInstance(typeof(T), true)!;
		Populate(payload, item);
		return item;
	}

	/// <summary>Copies the values of the source's properties to the same-named settable properties of the target.</summary>
	public static void CopyProperties(object source, object target)
	{
		var flags = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
		foreach (var property in target.GetType().GetProperties(flags))
		{
			if (property.GetSetMethod(true) == null || property.GetIndexParameters().Length > 0 || property.Name is "Oid" or "Folder")
				continue;
			var from = source.GetType().GetProperty(property.Name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
			if (from == null || !from.CanRead || from.GetIndexParameters().Length > 0)
				continue;
			var value = from.GetValue(source);
			if (value == null ? !property.PropertyType.IsValueType || Nullable.GetUnderlyingType(property.PropertyType) != null : property.PropertyType.IsInstanceOfType(value))
				property.SetValue(target, value);
		}
	}
}
