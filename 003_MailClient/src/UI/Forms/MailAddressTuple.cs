using MailClient.Mail;

namespace MailClient.UI.Forms;

/// <summary>
/// The addresses a mail goes out with: its From address and its Sender (who sends for From).
/// Two tuples with the same addresses are equal.
/// </summary>
public class MailAddressTuple : IEquatable<MailAddressTuple>
{
	public MailAddress? From { get; set; }

	public MailAddress? Sender { get; set; }

	public bool Equals(MailAddressTuple? other) =>
		other is not null && Equals(From, other.From) && Equals(Sender, other.Sender);

	public override bool Equals(object? obj) => Equals(obj as MailAddressTuple);

	public override int GetHashCode() => ((From?.GetHashCode() ?? 0) * 397) ^ (Sender?.GetHashCode() ?? 0);

	public static bool operator ==(MailAddressTuple? left, MailAddressTuple? right) => left is null ? right is null : left.Equals(right);

	public static bool operator !=(MailAddressTuple? left, MailAddressTuple? right) => !(left == right);

	public override string ToString() => From?.ToString() ?? string.Empty;
}
