using System.Drawing;
using System.Net.Http;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.HtmlOperations;
using MailClient.IM;
using MailClient.UI.BalloonDetail;
using MailClient.Storage.Application.IM;
using Xilium.CefGlue;

namespace MailClient.UI.Controls.Chat;

/// <summary>
/// The helpers the chat links and the document life cycle use: finding the message a link is
/// about, bringing a message into view, loading pages and thread replies, remote files.
/// </summary>
public partial class ControlChat
{
	private static readonly HttpClient remoteFileClient = new HttpClient();

	/// <summary>The window that owns the chat's file transfers; the transfer links go to it (none when not set).</summary>
	public IChatHost? Host { get; set; }

	/// <summary>Runs the script in the chat page and gives its value (a bool, number or string; null for other values).</summary>
	private Task<object?> EvaluateJavaScriptAsync(string script)
	{
		var tcs = new TaskCompletionSource<object?>(TaskCreationOptions.RunContinuationsAsynchronously);
		var frame = webBrowser.Browser?.GetMainFrame();
		if (frame == null)
		{
			tcs.TrySetResult(null);
			return tcs.Task;
		}
		webBrowser.EvaluateJavaScript(script, frame, (object? value) => tcs.TrySetResult(value));
		return tcs.Task;
	}

	/// <summary>The message a chat link is about: the first path segment of the link is its id.</summary>
	private IMMessage? GetMessageForRequest(CefRequest request)
	{
		var url = request?.Url;
		if (string.IsNullOrEmpty(url))
			return null;
		var uri = new Uri(url!.Replace("#", "%23"));
		var segment = uri.Segments.Skip(1).FirstOrDefault()?.TrimEnd('/');
		if (string.IsNullOrEmpty(segment))
			return null;
		return FindMessage(Uri.UnescapeDataString(segment));
	}

	/// <summary>Loads older pages until the message with the id is shown (or no older page is left).</summary>
	private async Task ScrollToPredecessorMessageIfNeeded(string messageId, bool threadRoot)
	{
		var provider = HistoryProvider;
		while (provider != null && provider.HasOlderMessages && !await IsMessageShown(messageId) && !IsDisposed)
		{
			await LoadOlderMessages();
		}
	}

	/// <summary>Loads older pages until the message (or, for <paramref name="threadRoot"/>, the first message of its thread) is shown.</summary>
	private Task ScrollToPredecessorMessageIfNeeded(IIMMessage message, bool threadRoot)
	{
		string id = threadRoot && !string.IsNullOrEmpty(message.Thread) ? message.Thread : message.UniqueId;
		return ScrollToPredecessorMessageIfNeeded(id, threadRoot);
	}

	private async Task<bool> IsMessageShown(string messageId)
	{
		var found = await EvaluateJavaScriptAsync($"document.getElementById('msg_{JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId)}') !== null");
		return found is bool shown && shown;
	}

	private void SelectMessageById(string messageId)
	{
		var message = FindMessage(messageId);
		if (message != null)
			SelectMessage(message);
	}

	/// <summary>Adds the page the loader gives (and the thread replies of its messages) to the chat.</summary>
	private async Task UpdateMessageHistory(Func<CancellationToken, Task<ChatPage>> loadPage)
	{
		var token = tokenSource?.Token ?? CancellationToken.None;
		var page = await loadPage(token);
		if (token.IsCancellationRequested)
			return;
		AddMessages(page.Messages.ToArray());
		AddThreadReplies(await GetThreadRepliesForMessages(page.Messages));
		if (page.HasError)
			ShowErrorMessage(page.LocalizedError ?? MailClient.Resources.UI.Controls_base.NoMessagesToShow);
	}

	/// <summary>Shows an archived message in its place in the history and selects it.</summary>
	private async Task OpenArchivedMessage(IIMMessage message)
	{
		await ScrollToPredecessorMessageIfNeeded(message, false);
		SelectMessage(message);
	}

	/// <summary>Opens the thread of the message (the message itself when it starts one).</summary>
	private Task SwitchToThread(IIMMessage message)
	{
		string threadId = !string.IsNullOrEmpty(message.Thread) ? message.Thread : message.UniqueId;
		string channelId = message.Channel?.PrimaryIM?.Uin ?? ContactIM?.Uin ?? string.Empty;
		return OpenThreadView(threadId, channelId);
	}

	/// <summary>Loads the replies of the thread of the message that are not shown yet.</summary>
	private async Task LoadMoreThreadReplies(IIMMessage message, ReplyDirection direction = ReplyDirection.Newer)
	{
		var channel = message.Channel ?? Channel;
		if (channel == null)
			return;
		string thread = !string.IsNullOrEmpty(message.Thread) ? message.Thread : message.UniqueId;
		var page = await GetThreadReplies(channel, thread);
		var replies = direction == ReplyDirection.Older ? page.Messages.Where(m => m.Time <= message.Time) : page.Messages.Where(m => m.Time >= message.Time);
		AddThreadReplies(replies.Where(m => m.UniqueId != message.UniqueId).ToList());
	}

	/// <summary>Replaces the shortened text of the message with the whole text the detail holds.</summary>
	private Task ShowWholeMessage(IMMessage message, MessageAttachmentDetail detail)
	{
		if (string.IsNullOrEmpty(detail.Text))
			return Task.CompletedTask;
		string html = GetMessageContentHtml(detail.Text!);
		webBrowser.ExecuteJavaScript($"(function(){{ var e = document.querySelector(`[data-message-detail-internal-id=\"{message.Oid}\"]`); if (e) e.innerHTML = '{JsUtils.JavaScriptStringEncodeNoXmlEmbed(html)}'; }})();");
		return Task.CompletedTask;
	}

	/// <summary>Downloads a file of a message into the file cache (named after the message and the file).</summary>
	private async Task<FileTransferResult> OpenRemoteFileAsync(IMMessage message, MessageAttachmentDetail.RemoteAttachment attachment)
	{
		if (string.IsNullOrEmpty(attachment.Url))
			return FileTransferResult.Error;
		string path = FileCache.GetPath($"{message.Oid}_{attachment.FileName}");
		try
		{
			using var response = await remoteFileClient.GetAsync(attachment.Url, HttpCompletionOption.ResponseHeadersRead, tokenSource?.Token ?? CancellationToken.None);
			if (!response.IsSuccessStatusCode)
				return FileTransferResult.Error;
			using var source = await response.Content.ReadAsStreamAsync();
			using var target = File.Create(path);
			await source.CopyToAsync(target);
			return FileTransferResult.Completed;
		}
		catch (OperationCanceledException)
		{
			return FileTransferResult.Cancelled;
		}
		catch (Exception ex)
		{
			LogManager.Error($"Downloading chat file failed, URL : {attachment.Url}", ex);
			return FileTransferResult.Error;
		}
	}

	/// <summary>Applies the active theme to the chat page and the composer.</summary>
	private Task UpdateThemes()
	{
		ThemeManager_ThemeChanged(this, EventArgs.Empty);
		return Task.CompletedTask;
	}

	/// <summary>Loads the first page of the history (from <paramref name="startIndex"/> 0 the provider starts again).</summary>
	private async void LoadMessages(int startIndex)
	{
		var provider = HistoryProvider;
		if (provider == null)
			return;
		if (startIndex == 0)
			provider.Reset();
		await LoadOlderMessages();
	}

	/// <summary>Brings the page up to date: the styles only, or (when <paramref name="stylesOnly"/> is false) the whole document.</summary>
	private async Task UpdateDocument(bool stylesOnly)
	{
		if (!stylesOnly)
			SetDocumentHtml();
		await UpdateThemes();
	}

	/// <summary>The bounds, in this control's pixels, of an element given in CSS pixels of the page.</summary>
	private Rectangle GetBoundsFromCssUnits(double left, double top, double width, double height)
	{
		var scale = this.GetScaleFactor();
		var origin = PointToClient(webBrowser.PointToScreen(Point.Empty));
		return new Rectangle(
			origin.X + (int)Math.Round(left * scale.Width),
			origin.Y + (int)Math.Round(top * scale.Height),
			(int)Math.Round(width * scale.Width),
			(int)Math.Round(height * scale.Height));
	}

	/// <summary>Shows the name of the contact under the mouse (argument 1: its id; 2-5: its bounds in CSS pixels).</summary>
	private void OnContactHover(CefListValue messageArguments)
	{
		string uin = messageArguments.GetString(1);
		var rect = GetBoundsFromCssUnits(messageArguments.GetDouble(2), messageArguments.GetDouble(3), messageArguments.GetDouble(4), messageArguments.GetDouble(5));
		var contact = chatProperties?.ContactFolder?.ContactItems.FirstOrDefault(c => c.InstantMessengers.Any(im => im.Uin == uin));
		string text = contact?.Caption ?? uin;
		if (string.IsNullOrEmpty(text))
			return;
		tooltipManager.IgnoreThemeBackground = true;
		tooltipManager.DetailPadding = new Padding(0);
		tooltipManager.ShowBalloon<BalloonMenuTooltip>(text, this, rect, BalloonAlignment.Top);
	}
}
