/*
 * Handles navigation requests from the chat header's embedded browser. Each URL is first
 * translated, normalised and parsed. about and msg pages, and YouTube pages in child frames, are
 * allowed to load as they are. Every other request is cancelled and sent by URI scheme to a chat
 * action, such as opening mail, loading more history, managing attachments and transfers, or
 * adding reactions. Message actions carry the message id in the query or the host.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Web;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Accounts.IM;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlHtmlEditor;
using MailClient.Contact;
using MailClient.HtmlOperations;
using MailClient.IM;
using MailClient.Security;
using MailClient.Storage.Application.IM;
using MailClient.Storage.Views;
using MailClient.UI.Forms;
using MailClient.UI.Security;

namespace MailClient.UI.Controls.Chat
{
	public partial class ControlChat : UserControl, IUIDispatcher
	{
		async void headerPanel_RequestCompleted(object? sender, MailClient.Common.UI.Controls.CefWebBrowserEx.BrowseEventArgs e)
		{
			// A null translation becomes an empty string so the prefix check and parsing below
			// need no null handling.
			string url = InternetProtocol.MsgProtocol.TranslateRequestUrl(e.Request) ?? string.Empty;
			// A bare address starting with www gets an http prefix so it parses as absolute and
			// reaches the http branch below.
			if (url.StartsWith("www", StringComparison.CurrentCultureIgnoreCase))
			{
				url = "http://" + url;
			}
			// Text that cannot be parsed as a URI is blocked outright.
			if (!Uri.TryCreate(url, UriKind.RelativeOrAbsolute, out var uri))
			{
				e.Cancel = true;
				return;
			}

			// Internal about and msg pages return without setting Cancel, so the browser loads
			// them itself.
			if (uri.Scheme == "about" || uri.Scheme == "msg")
			{
				return;
			}
			// Only child frames pointing at the YouTube host are let through; a top-level
			// navigation there falls through and is opened externally instead.
			if (e.Frame?.IsMain == false && uri.Host == "www.youtube.com")
			{
				// Embedded video player
				return;
			}

			// With no account the URI is left as is; otherwise a non-empty local form from the
			// account replaces it before dispatch.
			string translated = Account == null ? null : await Account.TransformUriToLocal(uri);
			if (!string.IsNullOrEmpty(translated))
			{
				uri = new Uri(translated);
			}

			// From here on the browser never navigates; each scheme below is handled by the
			// application instead.
			e.Cancel = true;

			if (uri.Scheme.Equals("mailto", StringComparison.InvariantCultureIgnoreCase))
			{
				url = uri.ToString();
				try
				{
					// A leading mailto: (seven characters) is removed before the compose form is
					// created, and an InvalidOperationException from opening it is ignored.
					formSendMail.CreateNew(url.StartsWith("mailto:") ? url.Substring(7) : url, null).Show();
				}
				catch (InvalidOperationException)
				{
				}
			}
			else if (uri.Scheme == "http" || uri.Scheme == "https" || uri.Scheme == "ftp")
			{
				UIUtils.OpenUrl(uri.AbsoluteUri);
			}
			else if (uri.Scheme == "loadolder")
			{
				await LoadOlderMessages();
			}
			else if (uri.Scheme == "loadlatter")
			{
                await LoadLaterMessages();
            }
            else if (uri.Scheme == "openthread")
            {
				// Missing threadid or userid values are passed on as empty strings rather than
				// null.
				var query = HttpUtility.ParseQueryString(uri.Query);
				string threadId = query["threadid"] ?? "";
				string userId = query["userid"] ?? "";
                await OpenThreadView(threadId, userId);
            }
            else if (uri.Scheme == "cancelfiletransfer")
			{
				// The host part carries the transfer id; an unknown id yields null and the request
				// is dropped.
				IMFileTransfer fileTransfer = IMManager.Instance.FileTransferManager.GetFileTransfer(uri.Host);
				fileTransfer?.Stop();
			}
			else if (uri.Scheme == "openfiletransfer")
			{
				IMFileTransfer fileTransfer = IMManager.Instance.FileTransferManager.GetFileTransfer(uri.Host);
				// A transfer is opened only once its state is Downloaded; clicks during other
				// states do nothing.
				if (fileTransfer != null && fileTransfer.State == IMFileTransfer.FileTransferState.Downloaded)
				{
					UIUtils.OpenFileInDefaultApp(fileTransfer.FileName);
				}
			}
			else if (uri.Scheme == "openimage")
			{
				DownloadAndOpenImageAsync(EncodedImageUriToUrl(uri));
			}
			else if (uri.Scheme == "openfile")
			{
				// The host must parse as a numeric attachment id and chat properties must be set,
				// otherwise the click is ignored.
				if (!ulong.TryParse(uri.Host, out ulong atId) || chatProperties == null)
				{
					return;
				}

				IMManager.Instance.OpenAttachment(atId, chatProperties.IMAccount, this);
			}
			else if (uri.Scheme == "downloadfile")
			{
				if (!ulong.TryParse(uri.Host, out ulong atId) || chatProperties == null)
				{
					return;
				}

				IMManager.Instance.DownloadAttachment(atId, chatProperties.IMAccount, this);
			}
			else if (uri.Scheme == "mentionuser")
			{
			}
			else if (uri.Scheme == "mentionchannel")
			{
				string contactId = HttpUtility.ParseQueryString(uri.Query)["contactId"];
				IContact contact = await FindChannelForUser(contactId);
				ShowConversation(contact);
			}
			else if (uri.Scheme == "openmessage")
			{
				NameValueCollection qsl = HttpUtility.ParseQueryString(uri.Query);
				string contactId = qsl["userid"];
				string targetMsgId = qsl["ts"];
				// The ts query value names the target message, which is shown only when a channel
				// is found for the user id.
				IContact contact = await FindChannelForUser(contactId);
				if (contact != null)
				{
					ShowMessage(contact, targetMsgId);
				}
			}
			else if (uri.Scheme == "delete")
			{
				string mid = HttpUtility.ParseQueryString(uri.Query)["messageid"];
				await DeleteMessageAsync(mid);
			}
			else if (uri.Scheme == "reaction")
			{
				// Reactions apply to the message under the pointer; with none hovered the click is
				// ignored.
				if (hoveredReactionMessage == null)
				{
					return;
				}

				string emojiData = HttpUtility.ParseQueryString(uri.Query)["emoji"];
				// The host holds dash-separated decimal byte values that are turned back into
				// UTF-8 text; a part that is not a number from 0 to 255 makes Convert.ToByte
				// throw.
				byte[] data = uri.Host.Split('-').Select(b => Convert.ToByte(b)).ToArray();
				string emoji = Encoding.UTF8.GetString(data);
				string emojiId = emojiData == null ? null : emojiData;
				await AddMessageReaction(hoveredReactionMessage, emoji, emojiId);
			}
			else if (uri.Scheme == "reactionname")
			{
				if (SelectedMessage == null)
				{
					return;
				}

				// Here the host is the reaction name, passed as the id with an empty emoji string,
				// and it targets the selected message rather than the hovered one.
				string name = uri.Host;
				await AddMessageReaction(SelectedMessage, string.Empty, name);
			}
			else if (uri.Scheme == "reactionform")
			{
				string messageId = HttpUtility.ParseQueryString(uri.Query)["messageid"];
				var message = FindMessage(messageId);
				AddReaction(message);
			}
			else if (uri.Scheme == "remind")
			{
				// Unlike the other message actions, remind takes the message id from the host
				// rather than the query string.
				string messageId = uri.Host;
				var message = FindMessage(messageId);
				RemindMeMessage(message);
			}
			else if (uri.Scheme == "savemessage")
			{
				string messageId = HttpUtility.ParseQueryString(uri.Query)["messageid"];
				IMMessage msg = FindMessage(messageId);
				await OnSaveMessageClicked(msg);
			}
			else if (uri.Scheme == "editmessage")
			{
				string messageId = HttpUtility.ParseQueryString(uri.Query)["messageid"];
				var message = FindMessage(messageId);
				StartMessageEditing(message);
			}
			else if (uri.Scheme == "accountsettings")
			{
				formAccounts.ShowAccountProperties(this.Account);
			}
		}
	}
}
