/*
 * Renders image links found in chat text as clickable inline previews and downloads or opens those
 * images on request, feeds contact balloons and message deletion for the embedded browser, and
 * merges incoming messages into the open chat view. Image downloads begin in SaveImageAsync and
 * finish in WebClient_DownloadFileCompleted, with an ImageDownloadContext carried between them as
 * the download's user state. Attachment URLs with the openfile scheme skip that path and go to
 * IMManager instead. The message handler sorts each incoming message into the current view, inline
 * thread replies or mention results, then updates the UI through SafeInvokeLocal.
 */
using MailClient.Common.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Extensions.DependencyInjection;
using Xilium.CefGlue;

using MailClient.Accounts;
using MailClient.Contact;
using MailClient.IM;
using MailClient.Storage.Views;
using MailClient.UI.BalloonDetail;
using MailClient.UI.Controls.DetailControls;
using MailClient.Utils;

using ContactItem = MailClient.Storage.Application.Contact.ContactItem;
using IMMessage = MailClient.Storage.Application.IM.IMMessage;
using Task = System.Threading.Tasks.Task;

namespace MailClient.UI.Controls.Chat
{
	public partial class ControlChat : UserControl, IUIDispatcher
	{
		/// <summary>
		/// Scheme names for the links that the chat HTML emits and the browser hands back to this
		/// control.
		/// </summary>
		private static class CustomUriSchemes
		{
			public const string DownloadAndOpenImage = "openimage";
			public const string OpenFileTransfer = "openfiletransfer";
			public const string LoadOlderMessages = "loadolder";
			public const string LoadLaterMessages = "loadlatter";
			public const string CancelFileTransfer = "cancelfiletransfer";
			public const string OpenThread = "openthread";
			public const string OpenMessage = "openmessage";
			public const string OpenFile = "openfile";
			public const string DownloadFile = "downloadfile";
			public const string Contact = "contact";
			public const string UserMention = "mentionuser";
			public const string ChannelMention = "mentionchannel";
			public const string Reaction = "reaction";
			public const string ReactionByName = "reactionname";
			public const string ReactionForm = "reactionform";
			public const string Delete = "delete";
			public const string RemindMe = "remind";
			public const string SaveMessage = "savemessage";
			public const string EditMessage = "editmessage";
			public const string AccountSettings = "accountsettings";

			/// <summary>
			/// Returns false for 18 of the 20 schemes here; of these constants, only openimage and
			/// openfiletransfer pass, together with any scheme not listed, such as http.
			/// </summary>
			public static bool IsUserVisibleScheme(string scheme)
			{
				return scheme != LoadOlderMessages && scheme != CancelFileTransfer && scheme != LoadLaterMessages && scheme != OpenThread && scheme != OpenMessage &&
					scheme != OpenFile && scheme != DownloadFile && scheme != ControlChat.CustomUriSchemes.Contact && scheme != UserMention && scheme != ChannelMention &&
					scheme != Reaction && scheme != ReactionByName && scheme != ReactionForm && scheme != Delete && scheme != RemindMe && scheme != SaveMessage &&
					scheme != EditMessage && scheme != AccountSettings;
			}
		}

		/// <summary>
		/// Travels as the user state of one asynchronous download, so the completion handler knows
		/// where the file went and whether to open it.
		/// </summary>
		private class ImageDownloadContext
		{
			public OperationMode Mode { get; set; }

			public string Url { get; set; } = string.Empty;

			public string TargetFilename { get; set; } = string.Empty;

			public enum OperationMode
			{
				DownloadAndOpen,
				Download
			}
		}

		/// <summary>
		/// Builds preview HTML only for matched links whose path extension counts as an image; any
		/// other link adds nothing, and text with no links returns an empty string.
		/// </summary>
		private string GetEmbeddedImagesHtml(string content)
		{
			MatchCollection matchCollection = MailClient.HtmlConversion.HtmlConversion.LinkDetectionRegularExpression.Matches(content);
			System.Text.StringBuilder finalLinels = new System.Text.StringBuilder();

			for (int i = 0; i < matchCollection.Count; i++)
			{
				if (matchCollection[i].Success)
				{
					var link = matchCollection[i].Value;
					string? ext = null;
					// Path.GetExtension can throw on unusual characters in a link, so a failure
					// just treats the link as having no extension.
					try { ext = Path.GetExtension(link)?.ToLower(); } catch { }

					if (ext != null && BaseUtils.IsImage(ext))
					{
						// Fetches the whole image once just to size the preview; if that fetch
						// fails, the preview gets a width and height of 0px.
						var imageSize = GetImageSize(link);
						
						finalLinels.Append($"""
							<div class="container">
								<a href="{CustomUriSchemes.DownloadAndOpenImage}://foo.bar?url={Uri.EscapeDataString(link)}" class="hyperlink-preview">
									<img class="att_image" src="{System.Net.WebUtility.HtmlEncode(link)}" style="width: {imageSize.Width}px; height: {imageSize.Height}px;" />
								</a>
							</div>
							""");
					}
				}
			}

			return finalLinels.ToString();
		}

		private Size GetImageSize(string imageUrl)
		{
			try
			{
				// The fetch runs on a pool thread and this call blocks until the stream arrives.
				using var httpClient = Program.ServiceProvider.GetRequiredService<IHttpClientFactory>()!.CreateClient();
				using var stream = Task.Run(() => httpClient.GetStreamAsync(imageUrl)).GetAwaiter().GetResult();
		
				using var image = Image.FromStream(stream);

				return image.Size;
			}
			catch (System.Exception)
			{
				return new Size();
			}
		}

		private void MenuItem_WebBrowser_OpenImage_Click(object? sender, System.EventArgs e)
		{
			// The menu item's Tag holds the URL of the image under the context menu.
			var tag = (sender as ToolStripMenuItem)?.Tag as string ?? string.Empty;
			DownloadAndOpenImageAsync(tag);
		}

		private void MenuItem_WebBrowser_DownloadImage_Click(object? sender, System.EventArgs e)
		{
			var tag = (sender as ToolStripMenuItem)?.Tag as string ?? string.Empty;
			string? filename = null;
			string? extension = null;
			try
			{
				Uri uri = new Uri(tag);

				// An openfile link whose host parses as a number is an attachment uid, so the
				// account downloads it and no save dialog opens.
				if (uri.Scheme == CustomUriSchemes.OpenFile && ulong.TryParse(uri.Host, out var uid) && chatProperties != null)
				{
					IMManager.Instance.DownloadAttachment(uid, chatProperties.IMAccount!, this);
					return;
				}

				// The last path segment becomes the suggested file name; if the URL does not
				// parse, both name and extension stay null.
				filename = uri.Segments[uri.Segments.Length - 1];
				extension = Path.GetExtension(filename);
			}
			catch
			{
			}

			using var sfd = new SaveFileDialog();

			sfd.FileName = filename ?? string.Empty;
			sfd.DefaultExt = extension ?? string.Empty;

			// For ".png" this gives "*.png|*.png|*.*|*.*"; with no extension only "*.*|*.*"
			// remains.
			sfd.Filter = ((!string.IsNullOrEmpty(extension)) ? "*" + extension + "|*" + extension + "|" : "") + "*.*|*.*";

			sfd.RestoreDirectory = true;

			if (sfd.ShowDialog(this) == DialogResult.OK)
			{
				ImageDownloadContext context = new ImageDownloadContext
				{
					Mode = ImageDownloadContext.OperationMode.Download,
					TargetFilename = sfd.FileName,
					Url = tag
				};

				SaveImageAsync(context);
			}
		}

		private void DownloadAndOpenImageAsync(string url)
		{
			string? extension = null;
			try
			{
				Uri uri = new Uri(url);

				if (uri.Scheme == CustomUriSchemes.OpenFile && ulong.TryParse(uri.Host, out var uid) && chatProperties != null)
				{
					IMManager.Instance.OpenAttachment(uid, chatProperties.IMAccount!, this);
					return;
				}

				// Only the extension is taken from the URL, because the file goes to a new
				// temporary path and is then opened.
				extension = Path.GetExtension(uri.Segments[uri.Segments.Length - 1]);
			}
			catch
			{
			}

			ImageDownloadContext context = new ImageDownloadContext
			{
				Mode = ImageDownloadContext.OperationMode.DownloadAndOpen,
				TargetFilename = Path.GetTempFileName() + "." + extension,
				Url = url
			};

			SaveImageAsync(context);
		}

		/// <summary>
		/// Only starts the download; the result arrives in WebClient_DownloadFileCompleted with
		/// args as UserState. Errors shown here are those thrown while starting, such as a
		/// malformed URL. When webClient is null, nothing happens.
		/// </summary>
		private void SaveImageAsync(ImageDownloadContext args)
		{
			try
			{
				webClient?.DownloadFileAsync(new Uri(args.Url), args.TargetFilename, args);
			}
			catch (PathTooLongException)
			{
				MailClient.Common.UI.MessageBox.Show(MailClient.Resources.UI.Forms.SpecifiedPathTooLong, MailClient.Resources.UI.Mail.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (System.Exception)
			{
				MailClient.Common.UI.MessageBox.Show(string.Format(MailClient.Resources.UI.Forms.ErrorOccurredDuringDownloading, args.Url), MailClient.Resources.UI.Mail.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Download failures show the error message here, while success either opens the file or
		/// reports where it was saved.
		/// </summary>
		private void WebClient_DownloadFileCompleted(object? sender, System.ComponentModel.AsyncCompletedEventArgs e)
		{
			var context = e.UserState as ImageDownloadContext;

			if (e.Error == null)
			{
				if (context!.Mode == ImageDownloadContext.OperationMode.DownloadAndOpen)
				{
					UIUtils.OpenFileInDefaultApp(context.TargetFilename);
				}
				else
				{
					// The dialog title reuses the Download Image menu text with its mnemonic
					// removed.
					MailClient.Common.UI.MessageBox.Show(this, string.Format(MailClient.Resources.UI.Forms.ImageDownloadSuccessful, context.TargetFilename), menuItem_WebBrowser_DownloadImage.Text.RemoveMnemonic(), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			else
			{
				MailClient.Common.UI.MessageBox.Show(string.Format(MailClient.Resources.UI.Forms.ErrorOccurredDuringDownloading, context!.Url), MailClient.Resources.UI.Mail.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private IMMessage? FindMessageByElementId(string elementId)
		{
			if (string.IsNullOrEmpty(elementId))
			{
				return null;
			}

			// Drops the first four characters of the element id; for example "abcd42" looks up
			// local id "42".
			string localId = elementId.Substring(4);

			return FindMessage(localId, false);
		}

		/// <summary>
		/// Converts browser coordinates to control pixels by zoom percent and display scale; for
		/// example, at zoom 125 and scale 1.5, top 100 becomes 100 × 1.25 × 1.5 = 187.5, truncated
		/// to 187.
		/// </summary>
		private Rectangle MapChatRectangle(double top, double left, double width, double height)
		{
			var zoomFactor = webBrowser.Zoom / 100f;
			var scaleFactor = ScaleUtils.GetScaleFactor(this).Height;

			top *= zoomFactor * scaleFactor;
			left *= zoomFactor * scaleFactor;
			width *= zoomFactor * scaleFactor;
			height *= zoomFactor * scaleFactor;
			return new Rectangle(PointToClient(PointToScreen(new Point((int)left, (int)top))), new Size((int)width, (int)height));
		}

		private void ProcessHrefContact(CefListValue messageArguments)
		{
			// Index 1 carries the contact id and indexes 2 to 5 its box in the page; index 0 is
			// not read here.
			var id = messageArguments.GetString(1) ?? "";
			var top = messageArguments.GetDouble(2);
			var left = messageArguments.GetDouble(3);
			var width = messageArguments.GetDouble(4);
			var height = messageArguments.GetDouble(5);

			Rectangle rectangle = MapChatRectangle(top, left, width, height);

			ContactItem? item = FindContact(id);

			// Only Jabber contacts get a member balloon, anchored above the contact's box; other
			// contacts and unknown ids do nothing.
			if (item?.PrimaryIM?.ContactType == IMContactType.Jabber)
			{
				tooltipManager.IgnoreThemeBackground = false;
				tooltipManager.DetailPadding = new Padding(14);

				tooltipManager.ShowBalloon<ControlBalloonDetailMember>(item, this, rectangle, BalloonAlignment.Top);
			}
		}

		private async Task DeleteMessageAsync(string? id)
		{
			// Deletion needs an id, an account and a known message that belongs to a channel;
			// otherwise the call returns without asking.
			if (!string.IsNullOrEmpty(id) && chatProperties?.IMAccount is { } account && FindMessage(id, false) is { } message && message.Channel is not null)
			{
				if (MailClient.Common.UI.MessageBox.Show(this, MailClient.Resources.UI.Chat.MessageDeleteQuestion, MailClient.Resources.UI.Chat.MessageDeleteQuestionTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					try
					{
						// The server call uses the channel's primary IM Uin, and any error it
						// throws is shown to the user, not passed on.
						await account.DeleteMessage(id, message.Channel.PrimaryIM.EnsureNotNull().Uin);
					}
					catch (Exception ex)
					{
						MailClient.Common.UI.MessageBox.Show(this, string.Format(MailClient.Resources.UI.Chat.MessageDeleteError, ex.Message), MailClient.Resources.UI.Chat.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}

		/// <summary>
		/// Event handler that may run off the UI thread; UI changes go through SafeInvokeLocal, and
		/// the thread-reply fetches are awaited at the end.
		/// </summary>
		private async void IMAccountLoadChatMessages(object? sender, ItemWithAccountEventArgs<IIMMessage> e)
		{
			if (chatProperties is { } properties)
			{
				var newMessages = new List<IIMMessage>();

				List<Task<ChatPage>> asyncReplies = new(e.Items.Count);

				bool updated = false;

				foreach (var message in e.Items)
				{
					if (!message.MessageType.HasFlag(MessageType.AccountSettingsChanged))
					{
						// While the history view has later messages to load, new ordinary messages
						// are skipped so they don't land in the middle of the page; settings
						// changes still pass.
						if (this.historyProvider?.HasLaterMessages ?? false)
						{
							continue;
						}
					}

					var currentThread = Thread ?? string.Empty;
					bool isReplyToKnownThread = !message.MessageType.HasFlag(MessageType.IsThread) && currentThread == message.Thread;
					bool isConversationThread = message.MessageType.HasFlag(MessageType.IsThread) && currentThread == string.Empty;

					// Reply and update messages go to inline thread handling only when the chat
					// shows thread replies.
					bool isReplyToUnknownThread = (message.MessageType.HasFlag(MessageType.IsReply) || message.MessageType.HasFlag(MessageType.IsUpdated)) && properties.ShowThreadReplies;

					bool isUpdatedMessage = message.MessageType.HasFlag(MessageType.IsUpdated);

					if (isReplyToUnknownThread)
					{
						if (!string.IsNullOrEmpty(message.Thread) && message.MessageType.HasFlag(MessageType.IsReply) && !IsThread)
						{
							updated = true;

							// Adding inline replies must not scroll the view, so dontScroll is
							// forced on and then restored to its earlier value.
							bool dontScroll = this.dontScroll;
							this.dontScroll = true;

							AddThreadReplies([message]);

							this.dontScroll = dontScroll;
						}
					}
					else if (Channel is { })
					{
						// A message joins the view only if it is in this channel and, when this
						// view is a thread, only if it is in the same thread.
						if ((message.Channel?.ComponentUid == Channel.ComponentUid) && (isReplyToKnownThread || isConversationThread || isReplyToUnknownThread || isUpdatedMessage))
						{
							if (!IsThread || (currentThread == message.Thread))
							{
								newMessages.Add(message);
							}
						}
					}

					// In a channel view, each thread root starts fetching its replies; the tasks
					// are collected and awaited after the UI update.
					if (properties.ShowThreadReplies && !string.IsNullOrEmpty(message.Thread) && message.MessageType.HasFlag(MessageType.IsThread) && !IsThread && message.Channel is { })
					{
						var asyncTask = GetThreadReplies(message.Channel, message.Thread);
						asyncReplies.Add(asyncTask);
					}

					#region Mentions handling

					if (properties.ShowMyMentions)
					{
						if (message is IMMessage msg)
						{
							// Mention results are limited to messages that belong to this chat's
							// account configuration.
							if (msg.AccountId == properties.IMAccount.IMConfiguration.ConfigurationUID)
							{
								if (IsMyMessageWithReactions(message) || HasMentionMe(message))
								{
									newMessages.Add(message!);
								}
							}
						}
					}

					#endregion Mentions handling
				}

				if (newMessages.Count > 0)
				{
					SafeInvokeLocal(new Action(() =>
					{
						// Shows at most PageSize of the collected messages, then selects the
						// preselected message if it is among them.
						ShowMessages(newMessages.Take(PageSize));

						if (newMessages.Count > 0)
						{
							UpdateLastReadLineVisibility();
						}

						var message = newMessages.FirstOrDefault(m => m.UniqueId == properties.PreselectedMessageId);

						if (message is not null)
						{
							SelectMessage(message);
						}
					}));

					// Dates and avatars are refreshed after inline replies were added, but only
					// when this batch also produced new messages.
					if (updated)
					{
						UpdateDatesAndAvatars();
					}
				}

				// Each reply task is awaited in turn, and a failure in one is ignored so that the
				// rest still load.
				foreach (var reply in asyncReplies)
				{
					try
					{
						foreach (var message in (await reply).Messages)
						{
							// Trigger lazy loading.
						}
					}
					catch (Exception) { }
				}
			}
		}
	}
}
