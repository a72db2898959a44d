namespace MailClient.UI.Categories;

/// <summary>
/// Whether a category is set on the items a menu is for: on all, on none or on some of them.
/// </summary>
public enum UICheckState
{
	Checked,
	Unchecked,
	Indeterminate,
}
