namespace MailClient.Common.UI.Constants;

public static class Constants
{
	/// <summary>The start of the links the chat page uses for its own actions ("chatapp://save-message/id"...).</summary>
	public const string ChatAppUrl = "chatapp://";
}
