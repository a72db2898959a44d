using System.Text;
using System.Windows.Forms;
using MailClient.HtmlOperations;
using MailClient.Security.CertificateStorage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Mail;
using MailClient.Storage.Mail.Data;
using MailClient.UI.Forms;
using Message = System.Windows.Forms.Message;

namespace MailClient.UI.Controls.ControlMessageDetail;

/// <summary>
/// Helpers of the message view that its other pieces call.
/// </summary>
public partial class ControlMessageDetail
{
	/// <summary>
	/// Hands a key on to the default processing (used where the key is decided later, after the
	/// page answered).
	/// </summary>
	private bool dhm(ref Message msg, Keys keyData) => base.ProcessCmdKey(ref msg, keyData);

	/// <summary>
	/// Opens a new message to the address of a mailto link (without its "mailto:"), from the
	/// account of the message shown.
	/// </summary>
	private void showMailCompositionForDroppedMail(string mailTo)
	{
		var account = allMessages.OfType<MailDisplayInfo>().Select(m => m.MailItem?.GetMailAccount()).FirstOrDefault(a => a != null);
		formSendMail.CreateNew(mailTo, account).Show();
	}

	/// <summary>
	/// The stored mail with the id (the page's message id, or the mail's id or GUID): one of the
	/// mails shown (not looked up in the page's list with skipTryGetMail), or one in the folder
	/// given. With notify the user is told when none is found.
	/// </summary>
	private ItemAccessor<MailItem, IMailRepositoryItem> findItemMail(string? itemId, bool notify, Folder? folderHint, bool skipTryGetMail)
	{
		MailItem? found = null;
		if (!string.IsNullOrEmpty(itemId))
		{
			if (!skipTryGetMail && tryGetMail(itemId!, out MailDisplayInfo info))
				found = info.MailItem;
			found ??= allMessages.OfType<MailDisplayInfo>().Select(m => m.MailItem).FirstOrDefault(m => m != null && Matches(m, itemId!));
			found ??= folderHint?.MailItems.FirstOrDefault(m => Matches(m, itemId!));
		}
		if (found == null && notify)
			Common.UI.MessageBox.Show(GetDialogOwner(), "The message was not found. It may have been moved or deleted.", Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		return new ItemAccessor<MailItem, IMailRepositoryItem>(found);

		static bool Matches(MailItem mail, string id) => mail.Id.ToString() == id || mail.Guid.ToString() == id;
	}

	/// <summary>
	/// The script that shows, in the message of a key directory, where its confirmation stands: done,
	/// declined, or a link that confirms the key.
	/// </summary>
	private string GetCertificateStoreScript(MailItem mailItem, ICertificateStorageService service)
	{
		string? messageId = displayedMessages.FirstOrDefault(p => (p.Value as MailDisplayInfo)?.MailItem == mailItem).Key;
		if (messageId == null)
			return string.Empty;
		var html = new StringBuilder();
		if ((mailItem.Flags & MailFlags.HandledByContactForm) != 0)
			html.Append(HtmlConversion.HtmlConversion.HtmlEscape(service.Name + ": the key was confirmed."));
		else if (service.DisclaimerAccepted == false || service.OperationConfirmed == false)
			html.Append(HtmlConversion.HtmlConversion.HtmlEscape(service.Name + ": the key was not confirmed."));
		else if (service.CertificateToProcess is { } certificate)
		{
			string operation = service.IsDeleteVerificationMail(mailItem) ? "verifyDelete" : "verify";
			string link = "certificatestore:" + operation + "/" + Uri.EscapeDataString(service.Name) + "/" + Uri.EscapeDataString(messageId) + "/" + certificate.KeyId.ToString("X");
			html.Append("<a href=\"").Append(HtmlConversion.HtmlConversion.HtmlEscape(link)).Append("\">")
				.Append(HtmlConversion.HtmlConversion.HtmlEscape(service.Name + ": confirm the key " + certificate.Thumbprint)).Append("</a>");
		}
		else
			return string.Empty;
		return "(function(){var d=document.getElementById('certificatestore_notice');if(!d){d=document.createElement('div');d.id='certificatestore_notice';document.body.insertBefore(d,document.body.firstChild);}d.innerHTML='"
			+ JsUtils.JavaScriptStringEncodeNoXmlEmbed(html.ToString(), false) + "';})();";
	}
}
