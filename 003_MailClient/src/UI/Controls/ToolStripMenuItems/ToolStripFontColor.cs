/*
 * Builds a submenu of colours and keeps the item's own image as a swatch of the current colour.
 * FillDropDown rebuilds the submenu from the palette each time it opens and whenever
 * ShowClearColor changes, so the check mark follows Color. A pick from the palette, from "No
 * Color" or from the colour dialog goes through Pick, which sets Color and then raises
 * ColorChanged; setting Color from code raises no event.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI.Controls;

namespace MailClient.UI.Controls.ToolStripMenuItems;

/// <summary>
/// A menu item with a submenu of colours (and "More colours..."); picking one sets Color and
/// raises ColorChanged. With ShowClearColor the submenu also offers "No colour" (Color.Empty).
/// </summary>
public class ToolStripFontColor : ToolStripMenuItemEx
{
	private static readonly Color[] Palette =
	{
		Color.Black, Color.DimGray, Color.Gray, Color.Silver, Color.White,
		Color.FromArgb(0xC0, 0x00, 0x00), Color.Red, Color.Orange, Color.Gold, Color.Yellow,
		Color.FromArgb(0x00, 0x80, 0x00), Color.LimeGreen, Color.Teal, Color.DeepSkyBlue, Color.FromArgb(0x00, 0x70, 0xC0),
		Color.Navy, Color.FromArgb(0x70, 0x30, 0xA0), Color.Magenta, Color.Pink, Color.SaddleBrown,
	};

	private Color color = Color.Empty;
	private bool showClearColor;

	public ToolStripFontColor()
	{
		// Rebuilding on open moves the check mark to a Color set since the last build.
		DropDownOpening += (s, e) => FillDropDown();
		FillDropDown();
	}

	/// <summary>
	/// The picked colour; Color.Empty for none.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public Color Color
	{
		get => color;
		set
		{
			color = value;
			// The previous image is disposed before its replacement; Color.Empty leaves the item
			// with no image.
			Image?.Dispose();
			Image = CreateSwatch(value);
		}
	}

	/// <summary>
	/// True when the submenu offers "No colour".
	/// </summary>
	[DefaultValue(false)]
	public bool ShowClearColor
	{
		get => showClearColor;
		set
		{
			showClearColor = value;
			FillDropDown();
		}
	}

	/// <summary>
	/// Raised when the user picked a colour.
	/// </summary>
	public event EventHandler? ColorChanged;

	private void FillDropDown()
	{
		DropDownItems.Clear();
		if (showClearColor)
			AddItem("No Color", Color.Empty);
		// Unnamed colours are shown as their RGB in hex with alpha masked off, e.g. FromArgb(0xC0,
		// 0, 0) gives "#C00000".
		foreach (Color paletteColor in Palette)
			AddItem(paletteColor.IsNamedColor ? paletteColor.Name : "#" + (paletteColor.ToArgb() & 0xFFFFFF).ToString("X6"), paletteColor);
		var more = new ToolStripMenuItem("More Colors...");
		more.Click += (s, e) =>
		{
			// With no colour picked, the dialog opens on black.
			using (var dialog = new ColorDialog { Color = color.IsEmpty ? Color.Black : color, FullOpen = true })
			{
				if (dialog.ShowDialog(Owner?.FindForm()) == DialogResult.OK)
					Pick(dialog.Color);
			}
		};
		DropDownItems.Add(new ToolStripSeparator());
		DropDownItems.Add(more);
	}

	private void AddItem(string text, Color itemColor)
	{
		// Emptiness is compared too, because Color.Empty's ARGB value is 0.
		var item = new ToolStripMenuItem(text, CreateSwatch(itemColor)) { Checked = itemColor.ToArgb() == color.ToArgb() && itemColor.IsEmpty == color.IsEmpty };
		item.Click += (s, e) => Pick(itemColor);
		DropDownItems.Add(item);
	}

	private void Pick(Color picked)
	{
		Color = picked;
		ColorChanged?.Invoke(this, EventArgs.Empty);
	}

	private static Image? CreateSwatch(Color swatchColor)
	{
		if (swatchColor.IsEmpty)
			return null;
		var bitmap = new Bitmap(16, 16);
		using (Graphics g = Graphics.FromImage(bitmap))
		{
			// The fill covers pixels 1 to 14, and the 13-pixel outline also ends at pixel 14,
			// leaving a one-pixel margin.
			using (var brush = new SolidBrush(swatchColor))
				g.FillRectangle(brush, 1, 1, 14, 14);
			g.DrawRectangle(Pens.Gray, 1, 1, 13, 13);
		}
		return bitmap;
	}
}
