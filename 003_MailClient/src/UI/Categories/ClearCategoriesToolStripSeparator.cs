using System.Windows.Forms;

namespace MailClient.UI.Categories;

/// <summary>
/// The separator in front of <see cref="ClearCategoriesToolStripItem"/>.
/// </summary>
public class ClearCategoriesToolStripSeparator : ToolStripSeparator
{
}
