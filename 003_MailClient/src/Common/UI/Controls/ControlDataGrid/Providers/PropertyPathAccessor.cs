using System.Collections.Concurrent;
using System.ComponentModel;
using System.Reflection;

namespace MailClient.Common.UI.Controls.ControlDataGrid.Providers;

/// <summary>
/// Reads and writes the values of property paths ("Name.DisplayName") on the row objects of a
/// grid. The properties are looked up once per type and path.
/// </summary>
public static class PropertyPathAccessor
{
	private static readonly ConcurrentDictionary<(Type, string), PropertyInfo?> properties = new ConcurrentDictionary<(Type, string), PropertyInfo?>();

	/// <summary>
	/// The value at the end of the path, or null when the path is empty, a step is null or a
	/// property does not exist.
	/// </summary>
	public static object? GetValue(object? item, string? path)
	{
		if (item == null || string.IsNullOrEmpty(path))
			return item;
		object? current = item;
		foreach (var name in path!.Split('.'))
		{
			if (current == null)
				return null;
			var property = FindProperty(current.GetType(), name);
			if (property == null)
				return null;
			current = property.GetValue(current, null);
		}
		return current;
	}

	/// <summary>
	/// Whether every step of the path names a readable property of the object's types.
	/// </summary>
	public static bool HasPath(object? item, string? path)
	{
		if (item == null || string.IsNullOrEmpty(path))
			return false;
		object? current = item;
		foreach (var name in path!.Split('.'))
		{
			if (current == null)
				return true;
			var property = FindProperty(current.GetType(), name);
			if (property == null)
				return false;
			current = property.GetValue(current, null);
		}
		return true;
	}

	/// <summary>
	/// Whether the property at the end of the path can be written.
	/// </summary>
	public static bool CanWrite(object item, string path)
	{
		var (owner, property) = Resolve(item, path);
		return owner != null && property != null && property.CanWrite && property.GetSetMethod() != null;
	}

	/// <summary>
	/// The type of the property at the end of the path, or null.
	/// </summary>
	public static Type? GetPropertyType(object? item, string? path)
	{
		if (item == null || string.IsNullOrEmpty(path))
			return null;
		var (owner, property) = Resolve(item, path!);
		return owner == null ? null : property?.PropertyType;
	}

	/// <summary>
	/// Writes the value to the property at the end of the path, converting it to the property's
	/// type. Exceptions of the setter are passed on wrapped in a <see cref="TargetInvocationException"/>.
	/// </summary>
	public static void SetValue(object item, string path, object? value)
	{
		var (owner, property) = Resolve(item, path);
		if (owner == null || property == null || !property.CanWrite)
			throw new InvalidOperationException("The property " + path + " cannot be written.");
		property.SetValue(owner, ConvertTo(value, property.PropertyType), null);
	}

	/// <summary>
	/// Converts an edited value (often a string) to the type of a property.
	/// </summary>
	public static object? ConvertTo(object? value, Type type)
	{
		var target = Nullable.GetUnderlyingType(type) ?? type;
		if (value == null)
			return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
		if (target.IsInstanceOfType(value))
			return value;
		if (value is string s)
		{
			if (s.Length == 0 && Nullable.GetUnderlyingType(type) != null)
				return null;
			if (target.IsEnum)
				return Enum.Parse(target, s, true);
			var converter = TypeDescriptor.GetConverter(target);
			if (converter.CanConvertFrom(typeof(string)))
				return converter.ConvertFromString(null, System.Globalization.CultureInfo.CurrentCulture, s);
		}
		if (target.IsEnum)
			return Enum.ToObject(target, value);
		return Convert.ChangeType(value, target, System.Globalization.CultureInfo.CurrentCulture);
	}

	private static (object? Owner, PropertyInfo? Property) Resolve(object item, string path)
	{
		var names = path.Split('.');
		object? current = item;
		for (int i = 0; i < names.Length - 1; i++)
		{
			if (current == null)
				return (null, null);
			var step = FindProperty(current.GetType(), names[i]);
			if (step == null)
				return (null, null);
			current = step.GetValue(current, null);
		}
		if (current == null)
			return (null, null);
		return (current, FindProperty(current.GetType(), names[names.Length - 1]));
	}

	private static PropertyInfo? FindProperty(Type type, string name)
	{
		return properties.GetOrAdd((type, name), key =>
		{
			PropertyInfo? property;
			try
			{
				property = key.Item1.GetProperty(key.Item2, BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
			}
			catch (AmbiguousMatchException)
			{
				// A property hidden with "new" in a derived class: take the most derived one.
				property = key.Item1.GetProperties(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(p => p.Name == key.Item2 && p.GetIndexParameters().Length == 0);
			}
			// Properties implemented explicitly are found on the interfaces.
			return property ?? key.Item1.GetInterfaces().Select(i => i.GetProperty(key.Item2)).FirstOrDefault(p => p != null);
		});
	}
}
