namespace MailClient.Common.UI.Themes;

/// <summary>
/// Places a theme property in a group of the theme editor.
/// </summary>
[AttributeUsage(AttributeTargets.Property, Inherited = true)]
public class Group : Attribute
{
	public ThemeGroup ThemeGroup { get; }

	public Group(ThemeGroup themeGroup)
	{
		ThemeGroup = themeGroup;
	}
}
