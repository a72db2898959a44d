namespace MailClient.UI.Categories;

public enum UICheckState
{
	Checked,
	Unchecked,
}
