using System.Text.Json.Serialization;

namespace MailClient.UI.Controls.Chat;

/// <summary>
/// What the chat page keeps about a message in its data-message-detail attribute (JSON): its
/// whole text and the files held on the server.
/// </summary>
public class MessageAttachmentDetail
{
	[JsonPropertyName("text")]
	public string? Text { get; set; }

	[JsonPropertyName("attachments")]
	public List<RemoteAttachment> Attachments { get; set; } = new List<RemoteAttachment>();

	public class RemoteAttachment
	{
		[JsonPropertyName("fileName")]
		public string FileName { get; set; } = string.Empty;

		[JsonPropertyName("url")]
		public string? Url { get; set; }

		[JsonPropertyName("size")]
		public long Size { get; set; }
	}
}
