using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MailClient.Categories;
using MailClient.Common.UI;
using ImageList = MailClient.Common.UI.ImageList.ImageList;

namespace MailClient.UI.Categories;

public static partial class CommonOperations
{
	/// <summary>
	/// A menu item for a category: its name, a check box in the category's colour and, when asked
	/// for, its shortcut. A click passes the opposite check state to the handler.
	/// </summary>
	public static CategoryToolStripMenuItem CreateCategoryMenuItem(CategoryItem category, UICheckState checkState, EventHandler<CategoryMenuItemClickedEventArgs>? clickHandler, SizeF scaleFactor, bool showShortcut)
	{
		var item = new CategoryToolStripMenuItem(category.DisplayName, category)
		{
			CheckState = checkState,
		};

		Color? color = category.GetDrawingColor();
		Size size = scaleFactor.Scale(ColorPreset.ColorPresetSize);
		var imageList = new ImageList();
		imageList.AddImageCustomSize(GetCheckBoxImage(color, size, checkState), size);
		// macOS also gets an image at twice the size.
		if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
			imageList.AddImageCustomSize(GetCheckBoxImage(color, size.Mul(2), checkState), size.Mul(2));
		item.ImageList = imageList;

		if (showShortcut && category.Shortcut != 0)
			item.ShortcutKeyDisplayString = new KeysConverter().ConvertToString(category.GetShortcut());

		item.Click += (s, e) =>
		{
			var newState = item.CheckState == UICheckState.Checked ? UICheckState.Unchecked : UICheckState.Checked;
			clickHandler?.Invoke(item, new CategoryMenuItemClickedEventArgs(category, newState));
		};
		return item;
	}
}
