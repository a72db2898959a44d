using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI.Controls;

namespace MailClient.UI.Controls;

/// <summary>
/// Chooses a colour from a palette (and, optionally, the default colour). Each entry is a
/// ColorInfo; a colour that is not in the palette is added as a custom entry.
/// </summary>
public class ComboBoxColorSelector : ComboBoxWithDataGrid
{
	/// <summary>
	/// What an entry stands for.
	/// </summary>
	public enum ColorInfoType
	{
		/// <summary>The default colour (no colour of its own).</summary>
		Default,
		/// <summary>No colour.</summary>
		None,
		/// <summary>A colour.</summary>
		Custom,
		/// <summary>Something else than a colour (chosen by a derived box).</summary>
		Other,
		/// <summary>A separator line.</summary>
		Separator,
	}

	/// <summary>
	/// An entry of the box: a colour, its name and what it stands for.
	/// </summary>
	public class ColorInfo
	{
		public ColorInfo(Color color, string name, ColorInfoType type)
		{
			Color = color;
			Name = name;
			Type = type;
		}

		public Color Color { get; }

		public string Name { get; }

		public ColorInfoType Type { get; }

		public override string ToString() => Name;
	}

	/// <summary>
	/// The entry of the default colour.
	/// </summary>
	public static readonly ColorInfo DefaultColorInfo = new ColorInfo(Color.Empty, MailClient.Resources.UI.Controls_base.Default, ColorInfoType.Default);

	private static readonly Color[] palette =
	{
		Color.Black, Color.DimGray, Color.Gray, Color.Silver, Color.White, Color.Maroon, Color.Red, Color.OrangeRed,
		Color.Orange, Color.Gold, Color.Yellow, Color.Olive, Color.Green, Color.LimeGreen, Color.Teal, Color.Cyan,
		Color.Navy, Color.Blue, Color.RoyalBlue, Color.Purple, Color.Magenta, Color.Brown,
	};

	private bool showDefaultColorOption;

	public ComboBoxColorSelector()
	{
		DropDownStyle = ComboBoxStyle.DropDownList;
		DrawMode = DrawMode.OwnerDrawFixed;
		foreach (Color color in palette)
			Items.Add(new ColorInfo(color, color.Name, ColorInfoType.Custom));
	}

	/// <summary>
	/// Offers the default colour as the first entry.
	/// </summary>
	[DefaultValue(false)]
	public bool ShowDefaultColorOption
	{
		get => showDefaultColorOption;
		set
		{
			showDefaultColorOption = value;
			if (value && !Items.Contains(DefaultColorInfo))
				Items.Insert(0, DefaultColorInfo);
			else if (!value)
				Items.Remove(DefaultColorInfo);
		}
	}

	/// <summary>
	/// The colour the default entry stands for.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public Color DefaultColor { get; set; } = SystemColors.WindowText;

	/// <summary>
	/// The chosen colour (the default colour for the default entry); setting a colour that the
	/// palette lacks adds it as a custom entry.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public Color Color
	{
		get
		{
			if (SelectedItem is not ColorInfo info)
				return Color.Empty;
			return info.Type == ColorInfoType.Default ? DefaultColor : info.Color;
		}
		set
		{
			ColorInfo? info = Items.OfType<ColorInfo>().FirstOrDefault(i => i.Type == ColorInfoType.Custom && i.Color.ToArgb() == value.ToArgb());
			if (info == null)
			{
				info = new ColorInfo(value, ColorTranslator.ToHtml(value), ColorInfoType.Custom);
				int index = Items.OfType<ColorInfo>().Count(i => i.Type == ColorInfoType.Default || i.Type == ColorInfoType.Custom);
				Items.Insert(index, info);
			}
			SelectedItem = info;
		}
	}

	protected override void OnDrawItem(DrawItemEventArgs e)
	{
		e.DrawBackground();
		if (e.Index >= 0 && e.Index < Items.Count && Items[e.Index] is ColorInfo info)
		{
			Rectangle bounds = e.Bounds;
			if (info.Type == ColorInfoType.Separator)
			{
				int y = bounds.Top + bounds.Height / 2;
				e.Graphics.DrawLine(SystemPens.GrayText, bounds.Left + 2, y, bounds.Right - 2, y);
				return;
			}
			int swatchWidth = bounds.Height * 2;
			var swatch = new Rectangle(bounds.Left + 2, bounds.Top + 2, swatchWidth - 4, bounds.Height - 4);
			Color color = info.Type == ColorInfoType.Default ? DefaultColor : info.Color;
			if (!color.IsEmpty)
			{
				using (var brush = new SolidBrush(color))
					e.Graphics.FillRectangle(brush, swatch);
				e.Graphics.DrawRectangle(SystemPens.ControlDark, swatch);
			}
			Color foreColor = (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : ForeColor;
			var textBounds = new Rectangle(bounds.Left + swatchWidth, bounds.Top, bounds.Width - swatchWidth, bounds.Height);
			TextRenderer.DrawText(e.Graphics, info.Name, Font, textBounds, foreColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
		}
		e.DrawFocusRectangle();
	}
}
