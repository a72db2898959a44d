using MailClient.Common.UI.Controls.ControlToolStrip.Colors;

namespace MailClient.Common.UI.Themes;

public class SerializableButtonColors : IButtonBaseColors
{
	public static SerializableButtonColors Highlighted() => new SerializableButtonColors();
	public static SerializableButtonColors Caption() => new SerializableButtonColors();
}
