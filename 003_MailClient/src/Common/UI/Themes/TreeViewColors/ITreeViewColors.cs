namespace MailClient.Common.UI.Themes.TreeViewColors;

public interface ITreeViewColors
{
}
