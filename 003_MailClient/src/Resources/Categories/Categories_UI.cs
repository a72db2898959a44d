namespace MailClient.Resources.Categories;

public enum Categories_UI
{
	CategoryBoxCommaOrSemicolonInName,
	CategoryBoxEmptyCaption,
	CategoryBoxEmptyText,
	CategoryBoxNoTypeCaption,
	CategoryBoxNoTypeText,
	CategoryFormCaption,
}
