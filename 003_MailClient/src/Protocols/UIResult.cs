using System.Windows.Forms;

namespace MailClient.Protocols;

/// <summary>
/// The answer of a dialog a protocol shows (login, authorization...): OK, cancelled, failed, or none. The
/// DialogResult of a form converts to it: OK and Yes are Ok, None is None, every other answer is Cancel.
/// </summary>
public readonly struct UIResult : IEquatable<UIResult>
{
	private readonly int value;

	private UIResult(int value)
	{
		this.value = value;
	}

	public static UIResult Cancel => new UIResult(0);

	public static UIResult Error => new UIResult(1);

	public static UIResult None => new UIResult(2);

	public static UIResult Ok => new UIResult(3);

	public static implicit operator UIResult(DialogResult result) => result switch
	{
		DialogResult.OK or DialogResult.Yes => Ok,
		DialogResult.None => None,
		_ => Cancel,
	};

	public static bool operator ==(UIResult left, UIResult right) => left.value == right.value;

	public static bool operator !=(UIResult left, UIResult right) => left.value != right.value;

	public bool Equals(UIResult other) => value == other.value;

	public override bool Equals(object? obj) => obj is UIResult other && Equals(other);

	public override int GetHashCode() => value;

	public override string ToString() => value switch
	{
		0 => nameof(Cancel),
		1 => nameof(Error),
		2 => nameof(None),
		_ => nameof(Ok),
	};
}
