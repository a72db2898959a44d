using System.Drawing;
using System.Drawing.Drawing2D;

namespace MailClient.Common.UI;

/// <summary>
/// The colours of a calendar item drawn in a folder or category colour: the selected (active) and
/// unselected backgrounds, their text colours and the border. An invitation not yet answered is
/// drawn pale with a dashed border.
/// </summary>
public class ColorPreset : IEquatable<ColorPreset>
{
	private static readonly Color DefaultColor = Color.FromArgb(0, 120, 215);

	/// <summary>
	/// The preset of items without a colour.
	/// </summary>
	public static ColorPreset Default { get; } = new ColorPreset(DefaultColor);

	/// <summary>
	/// The logical size of a colour swatch (as in category menus).
	/// </summary>
	public static Size ColorPresetSize => new Size(16, 16);

	public Color BaseColor { get; }

	public bool Invitation { get; }

	/// <summary>
	/// Whether the unselected background is see-through (or a gradient) rather than a solid tint.
	/// </summary>
	private readonly bool transparent;

	public Color ActiveBackgroundLeft { get; }

	public Color ActiveBackgroundRight { get; }

	public Color ActiveContextColor { get; }

	public Color ActiveLinearGradientContextColor { get; }

	public Color BackgroundLeft { get; }

	public Color BackgroundRight { get; }

	public Color ContentText { get; }

	public Color NonactiveEventBorder { get; }

	public DashStyle BorderDashStyle { get; }

	public ColorPreset(Color baseColor, bool invitation = false, bool transparent = false)
	{
		BaseColor = baseColor;
		Invitation = invitation;
		this.transparent = transparent;
		Color opaque = Color.FromArgb(255, baseColor);

		ActiveBackgroundLeft = invitation ? ColorMixer.Mix(opaque, Color.White, 0.35f) : opaque;
		ActiveBackgroundRight = ColorMixer.ChangeLightnessNonLinear(ActiveBackgroundLeft, 0.25f);
		ActiveContextColor = ActiveBackgroundLeft.IsDarkColor() ? Color.White : Color.Black;
		ActiveLinearGradientContextColor = ColorMixer.Mix(ActiveBackgroundLeft, ActiveBackgroundRight, 0.5f).IsDarkColor() ? Color.White : Color.Black;

		Color tint = ColorMixer.Mix(opaque, Color.White, invitation ? 0.9f : 0.75f);
		BackgroundLeft = transparent ? Color.FromArgb(96, opaque) : tint;
		BackgroundRight = transparent ? Color.FromArgb(48, opaque) : ColorMixer.ChangeLightnessNonLinear(tint, 0.3f);
		ContentText = ColorMixer.ChangeLightnessNonLinear(opaque, -0.55f);
		NonactiveEventBorder = ColorMixer.ChangeLightnessNonLinear(opaque, -0.2f);
		BorderDashStyle = invitation ? DashStyle.Dash : DashStyle.Solid;
	}

	public bool Equals(ColorPreset other)
	{
		return other != null && other.BaseColor.ToArgb() == BaseColor.ToArgb() && other.Invitation == Invitation && other.transparent == transparent;
	}

	public override bool Equals(object obj)
	{
		return Equals(obj as ColorPreset);
	}

	public override int GetHashCode()
	{
		return BaseColor.ToArgb() ^ (Invitation ? 0x40000000 : 0) ^ (transparent ? 0x20000000 : 0);
	}
}
