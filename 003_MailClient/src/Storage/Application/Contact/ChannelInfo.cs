using MailClient.Contact;
using MailClient.UI;

namespace MailClient.Storage.Application.Contact;

/// <summary>
/// What a chat account needs to know of a channel to tell which actions it supports.
/// </summary>
public class ChannelInfo
{
	public static readonly ChannelInfo Empty = new ChannelInfo();

	public string Uid { get; set; } = string.Empty;

	public string Name { get; set; } = string.Empty;

	public IMContactType ContactType { get; set; }

	public bool IsPrivate { get; set; }
}
