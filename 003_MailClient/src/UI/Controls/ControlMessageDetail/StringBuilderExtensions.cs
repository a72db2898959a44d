using System.Text;

namespace MailClient.UI.Controls.ControlMessageDetail;

/// <summary>
/// Text helpers of the message view.
/// </summary>
public static class StringBuilderExtensions
{
	/// <summary>
	/// The text of the builder; when the builder changed while it was read (the read failed), it
	/// is read once more.
	/// </summary>
	public static string ToStringRetryOnce(this StringBuilder builder)
	{
		try
		{
			return builder.ToString();
		}
		catch (ArgumentOutOfRangeException)
		{
			return builder.ToString();
		}
	}

	/// <summary>
	/// The text with every occurrence of oldValue replaced by newValue (ordinal).
	/// </summary>
	public static string ReplaceQuick(string text, StringBuilder oldValue, StringBuilder newValue)
	{
		string old = oldValue.ToString();
		return old.Length == 0 ? text : text.Replace(old, newValue.ToString());
	}
}
