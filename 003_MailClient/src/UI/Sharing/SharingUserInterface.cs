using System.IO;
using System.Net;
using MailClient.Storage.Application;
using SharingResources = MailClient.Resources.UI.Sharing;

namespace MailClient.UI.Sharing;

/// <summary>The part of a shown message that tells of a folder-sharing invitation and offers to accept it.</summary>
public static class SharingUserInterface
{
	/// <summary>
	/// Writes the invitation as HTML: who shares which kind of folder, and the accept link
	/// (sharing:accept/ and the escaped message id), in the "buttons" block the message view hides
	/// once the invitation is answered.
	/// </summary>
	public static void WriteInvitationDetailsHtml(TextWriter writer, SharingInvitationInfo invitation, string messageId)
	{
		string initiator = string.IsNullOrEmpty(invitation.InitiatorName)
			? invitation.InitiatorAddress
			: $"{invitation.InitiatorName} <{invitation.InitiatorAddress}>";

		writer.Write("<div class='alert sharing'><div class='inner'>");
		writer.Write(WebUtility.HtmlEncode(string.Format(SharingResources.InvitationText, initiator, invitation.DataType)));
		writer.Write("<div id='buttons'><a id='accept_link' href='sharing:accept/");
		writer.Write(WebUtility.HtmlEncode(Uri.EscapeDataString(messageId)));
		writer.Write("'>");
		writer.Write(WebUtility.HtmlEncode(SharingResources.Accept));
		writer.Write("</a></div></div></div>");
	}
}
