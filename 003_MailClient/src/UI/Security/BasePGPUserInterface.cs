using System.Net;
using MailClient.Mail;
using MailClient.Storage.Application.Mail;

namespace MailClient.UI.Security;

/// <summary>
/// The HTML that takes the place of a PGP block in a displayed message: the decoded text with a
/// bar saying whether it was signed and encrypted (each a link to the details), or, when the
/// block could not be decrypted, a prompt for the password of the private key.
/// </summary>
/// <remarks>
/// The links have the form <c>pgp:action/message-id/block-id/</c> (see
/// <see cref="PGPUserInterface.GetEmailMessageId"/> and <see cref="PGPUserInterface.GetBlockId"/>):
/// <c>signed_by</c>, <c>signature_warning</c>, <c>encrypted</c>, <c>encryption_warning</c> and
/// <c>enter_password</c>.
/// </remarks>
public static class BasePGPUserInterface
{
	/// <summary>Writes the decoded block with its signature and encryption bar.</summary>
	public static void CreateInteractiveUI(JsEncodingWriter html, PGPDecodedMessage message, string messageId, string blockId, MailAddress from)
	{
		if (html == null || message == null)
			return;

		html.Write("<div class='pgp_block'>");
		html.Write("<div class='pgp_info'>");
		if (message.IsSigned)
		{
			var signature = message.Signature;
			bool fromMatches = from == null || string.IsNullOrEmpty(signature.SignerAddress)
				|| string.Equals(from.Address, signature.SignerAddress, StringComparison.OrdinalIgnoreCase);
			bool valid = signature.IsValid && (signature.Problems == null || signature.Problems.Count == 0) && fromMatches;
			if (valid)
			{
				string signer = string.IsNullOrEmpty(signature.SignerName) ? signature.SignerAddress : signature.SignerName;
				html.Write("<div class='pgp_info_line'><span class='pgp_icon image_sign'></span>");
				html.Write("<a href='" + Link("signed_by", messageId, blockId) + "'>Signed</a>");
				if (!string.IsNullOrEmpty(signer))
					html.Write(" by " + WebUtility.HtmlEncode(signer));
				html.Write("</div>");
			}
			else
			{
				html.Write("<div class='pgp_info_line'><span class='pgp_icon image_warning'></span>");
				html.Write("<a href='" + Link("signature_warning", messageId, blockId) + "'>Signature</a> has a problem</div>");
			}
		}
		if (message.IsEncrypted)
		{
			if (message.IsDecryptedSuccessfuly)
			{
				html.Write("<div class='pgp_info_line'><span class='pgp_icon image_encrypt'></span>");
				html.Write("<a href='" + Link("encrypted", messageId, blockId) + "'>Encrypted</a></div>");
			}
			else
			{
				html.Write("<div class='pgp_info_line'><span class='pgp_icon image_warning'></span>");
				html.Write("<a href='" + Link("encryption_warning", messageId, blockId) + "'>Encryption</a> has a problem</div>");
			}
		}
		html.Write("</div>");

		html.Write("<div class='pgp_content'>");
		if (message.DecodedText != null && message.IsDecryptedSuccessfuly)
		{
			if (message.IsHtml)
				html.Write(message.DecodedText);
			else
				html.Write("<div style='white-space: pre-wrap'>" + WebUtility.HtmlEncode(message.DecodedText) + "</div>");
		}
		else
		{
			// Without a decoded text the block stays as it came.
			html.Write("<pre class='pgp_original'>" + WebUtility.HtmlEncode(message.OriginalBlock) + "</pre>");
		}
		html.Write("</div></div>");
	}

	/// <summary>Writes the prompt for the password of the private key that decrypts the block.</summary>
	public static void CreatePasswordNeededUI(JsEncodingWriter html, PGPDecodedMessage message, string messageId, string blockId, MailAddress from)
	{
		if (html == null)
			return;
		html.Write("<div class='pgp_block pgp_password_needed'>");
		html.Write("<div class='pgp_info_line'><span class='pgp_icon image_key'></span>");
		html.Write("This part of the message is encrypted. ");
		html.Write("<a href='" + Link("enter_password", messageId, blockId) + "'>Enter the password of your private key</a> to read it.");
		html.Write("</div>");
		if (from != null)
			html.Write("<div class='pgp_info_line'>From " + WebUtility.HtmlEncode(from.ToString()) + "</div>");
		html.Write("</div>");
	}

	private static string Link(string action, string messageId, string blockId)
		=> "pgp:" + action + "/" + Uri.EscapeDataString(messageId ?? string.Empty) + "/" + Uri.EscapeDataString(blockId ?? string.Empty) + "/";
}
