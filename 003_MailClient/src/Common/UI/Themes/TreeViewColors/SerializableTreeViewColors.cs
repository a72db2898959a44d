namespace MailClient.Common.UI.Themes.TreeViewColors;

public class SerializableTreeViewColors : ITreeViewColors
{
}
