using System.Reflection;

namespace MailClient.ThemeEditor.Model.Mapping;

/// <summary>
/// Splits a theme property whose value is a composite (a set of colours) into the theme
/// properties of its parts, each in the colour group it belongs to.
/// </summary>
public interface IMapping
{
	/// <summary>
	/// The theme properties of the parts of the property's value, by the full path of their
	/// colour group (the parent group is where the property itself stands); null when there are
	/// none.
	/// </summary>
	Dictionary<string, List<ThemeProperty>>? Map(PropertyInfo property, object parentObject, string parentGroup);
}
