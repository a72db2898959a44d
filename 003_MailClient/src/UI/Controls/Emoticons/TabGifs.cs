/*
 * Shows a grid of GIFs in the parent's embedded browser, either trending results or results for a
 * search, both fetched as JSON from a web API. SetupView and SetSearch start async loads that go
 * through GetResponse, read the nested data.data array, turn each entry into preview and download
 * URLs plus a size through GetGifInfos, and render a page with composeHtml. Clicking an image, or
 * pressing Enter or Space on it, calls the page's gifSelected function. That call comes back as a
 * FunctionCallback message and is raised as a Gif item. Deactivate unhooks that message and
 * cancels the request held in requestCTS.
 */
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using MailClient.Utils;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Settings;
using MailClient.UI.Forms;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using Microsoft.Extensions.DependencyInjection;
using System.Drawing;
using Xilium.CefGlue;

namespace MailClient.UI.Controls.Emoticons;

public class TabGifs : EmoticonTab
{
	/// <summary>
	/// Inserted into the path of every request URL.
	/// </summary>
	private const string API_KEY = "YOUR_KLIPY_API_KEY";
	/// <summary>
	/// Width in pixels that composeHtml assumes for a preview GIF; it divides the per-column width
	/// by this value to get the zoom.
	/// </summary>
	private const int PREVIEW_GIF_SIZE = 200;
	/// <summary>
	/// Holds the source for the most recent request: GetResponse replaces it on each call, and
	/// Deactivate cancels it.
	/// </summary>
	private CancellationTokenSource requestCTS;

	/// <summary>
	/// Stays empty until a trending load succeeds, so a failed load is retried on the next
	/// showTrending call.
	/// </summary>
	private string latestTrendingHtml = string.Empty; // preserved to prevent request for every tab switching

	public TabGifs(ControlEmoticonTabs parent) : base(parent) { }

	public override void SetupView()
	{
		parentControl.SearchVisible = true;
		parentControl.GroupsVisible = false;

		// Rendering is deferred to LoadEnd while the CEF browser has not been created yet.
		if (parentControl.Browser.Browser == null)
		{
			// browser is initializing
			parentControl.Browser.LoadEnd += (sender2, e2) => showTrending();
		}
		else
		{
			// browser is only hidden
			showTrending();
		}

		//register gif selected callback

		parentControl.Browser.AddMessageReceiveDelegate("FunctionCallback",
			webBrowser_JsFunctionCallback);
	}

	public override void Deactivate()
	{
		//unregister gif selected callback

		parentControl.Browser.RemoveMessageReceiveDelegate("FunctionCallback");

		// cancel latest request
		if (requestCTS != null)
		{
			// This is always on GUI thread
			requestCTS.CancelSafelyAndDispose();
			requestCTS = null;
			// make sure wait control will be hidden if the tab is deactivated
			parentControl.ControlWaitingVisible = false;
		}
	}

	public override void SetSearch(string searchText)
	{
		// A null or empty search returns to the trending view, which is served from the cache
		// after the first success.
		if (string.IsNullOrEmpty(searchText))
		{
			showTrending();
		}
		else
		{
			showSearch(searchText);
		}
	}

	/// <summary>
	/// Runs fire-and-forget from SetupView, LoadEnd and SetSearch. A failed request or JSON of an
	/// unexpected shape returns early, and the browser keeps whatever it was showing.
	/// </summary>
	private async void showTrending()
	{
		if (string.IsNullOrEmpty(latestTrendingHtml))
		{
			// if loaded the first time
			var url =
				$"https://api.klipy.com/api/v1/{API_KEY}/gifs/trending?media_filter=gif,tinygif&format_filter=gif";

			using var response = await GetResponse(url);
			if (response?.RootElement is not { } json)
			{
				return; // show old state
			}

			// Results are expected as an array at data.data; anything else is treated like a
			// failed request.
			if (!json.TryGetProperty("data", out var dataToken) ||
				!dataToken.TryGetProperty("data", out var resultsToken) ||
				resultsToken.ValueKind !=
				JsonValueKind.Array)
			{
				return; // show old state
			}

			latestTrendingHtml = composeHtml(resultsToken);
		}

		parentControl.Browser.SetDocumentHtml(latestTrendingHtml);
		parentControl.Browser.ExecuteJavaScript("window.scrollTo(0, 0);");
		// Registered again after each document load, because the new page's script checks
		// typeof(gifSelected) before calling it.
		parentControl.Browser.RegisterFunctionCallback("gifSelected");
	}

	/// <summary>
	/// Search results are never cached, so every call issues a new request.
	/// </summary>
	private async void showSearch(string searchString)
	{
		var url =
			$"https://api.klipy.com/api/v1/{API_KEY}/gifs/search?q={Uri.EscapeDataString(searchString)}&media_filter=gif,tinygif&format_filter=gif";

		using var response = await GetResponse(url);
		if (response?.RootElement is not { } json)
		{
			return; // show old state
		}

		if (!json.TryGetProperty("data", out var dataToken) ||
			!dataToken.TryGetProperty("data", out var resultsToken) ||
			resultsToken.ValueKind != JsonValueKind.Array)
		{
			return; // show old state
		}

		string html = composeHtml(resultsToken);
		parentControl.Browser.SetDocumentHtml(html);
		parentControl.Browser.ExecuteJavaScript("window.scrollTo(0, 0);");
		parentControl.Browser.RegisterFunctionCallback("gifSelected");
	}

	private async Task<JsonDocument> GetResponse(string? url)
	{
		try
		{
			//create new CTS and get its token
			var cts = requestCTS = new CancellationTokenSource();

			var token = cts.Token;
			var httpClient = Program.ServiceProvider.GetRequiredService<IHttpClientFactory>().CreateClient();
			parentControl.ControlWaitingVisible = true;
			// ResponseHeadersRead lets the body be streamed instead of buffered.
			// ConfigureAwait(true) resumes on the captured context so the waiting control can be
			// hidden from the GUI thread.
			using var response = await httpClient.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, token)
				.ConfigureAwait(true);
			parentControl.ControlWaitingVisible = false;
			// A non-success status throws here and is turned into null by the catch below.
			response.EnsureSuccessStatusCode();
			// Nothing after this point touches UI state; the caller's own await still resumes on
			// its captured context.
			using var dataStream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false);

			return await JsonDocument.ParseAsync(dataStream, cancellationToken: token)
				.ConfigureAwait(false);
		}
		catch
		{
			return null;
		}
	}

	private string composeHtml(in JsonElement json)
	{
		StringBuilder sb = new StringBuilder();

		// The head holds the flex-wrap grid CSS and the click and key handlers. Both handlers pass
		// the image's download_url to gifSelected, not its src.
		sb.AppendLine(@"<html>
					<head>
						<style type='text/css'>
							body {
								margin: 0;
							}

							.gif_container {
								display: flex;
								flex-direction: row;
								flex-wrap: wrap;
								align-items: flex-start;
								align-content: flex-start;
								gap: 5px;
								margin: 0;
								user-select: none;
							}

							.result {
								display: block;
								flex: 0 0 auto;
								border: 1px solid transparent;
								box-sizing: border-box;
							}

							.result:hover,
							.result:focus {
								border-color: gray;
							}
						</style>

						<script type='text/javascript'>
							function gifClick(url)
							{
								if (typeof(gifSelected) !== 'undefined')
									gifSelected(url);
							}

							function gifKeyDown(event)
							{
								if (event.key === 'Enter' || event.key === ' ')
								{
									if (typeof(gifSelected) !== 'undefined')
										gifSelected(
											event.currentTarget.getAttribute('download_url')
										);

									event.preventDefault();
								}
							}
						</script>
					</head>");

		// The body background follows the parent control's colour so the page blends into the tab.
		sb.AppendFormat(
			@"
					<body style='background-color: {0}'>
						<div class='gif_container'>",
			parentControl.BackColor.ToHtml());
		sb.AppendLine();

		// Its Width is used below as the horizontal display scale.
		var style = ((System.Windows.Forms.Control)parentControl).GetScaleFactor();

		// calculate zoom factor for gifs on tab.
		// We want 3 columns, with 5px spaces between them and 20px of side margins.
		// PREVIEW_GIF_SIZE is the width of a preview gif in pixels.

		int columns = 3;
		// 10px per side, giving 20px after the doubling below.
		float sideMarginSum = 10;

		// we would set the whole container to 0px margin, but 5px gap margin
		// is sticking out to the left.

		sideMarginSum *= 2;

		// The usable width is the browser width minus the scaled side margins and the two 5px
		// gaps, split over 3 columns and expressed relative to a 200px preview. For example, with
		// width 650 and scale 1: (650 − 20 − 10) / 3 / 200 ≈ 1.033, so a 200×150 GIF is drawn at
		// 206×155.
		float zoom =
			(parentControl.Browser.Width - sideMarginSum * style.Width - (columns - 1) * 5 * style.Width) /
			columns
			/ PREVIEW_GIF_SIZE / style.Width;

		var imagesInfoTuple = GetGifInfos(json, zoom);

		foreach (var info in imagesInfoTuple)
		{
			// URLs are HTML-encoded because they sit inside single-quoted attributes. The
			// download_url attribute is what a click or keypress reports.
			sb.AppendFormat(
				"\t\t\t<img " +
				"src='{0}' " +
				"download_url='{1}' " +
				"width='{2}' " +
				"height='{3}' " +
				"class='result' " +
				"tabindex='0' " +
				"onkeydown='gifKeyDown(event)' " +
				"onclick='gifClick(this.getAttribute(\"download_url\"))' />",
				WebUtility.HtmlEncode(info.previewGifUrl),
				WebUtility.HtmlEncode(info.downloadUrl),
				info.size.Width,
				info.size.Height);
			sb.AppendLine();
		}

		sb.AppendLine(@"		</div>
						</body>
					</html>");

		return sb.ToString();
	}

	/// <summary>
	/// Takes the preview URL and size from file.xs.gif and the download URL from file.md.gif.url.
	/// Width and height are multiplied by scaleFactor and truncated to int.
	/// </summary>
	private static List<(string previewGifUrl, string? downloadUrl, Size size)> GetGifInfos(
		in JsonElement resultsToken, float scaleFactor)
	{
		List<(string, string?, Size)> imageInfos = [];

		foreach (var eachItem in resultsToken.EnumerateArray())
		{
			// An entry without a file object or an xs variant is skipped.
			if (!eachItem.TryGetProperty("file", out var fileElement))
			{
				continue;
			}

			if (!fileElement.TryGetProperty("xs", out var smallToken))
			{
				continue;
			}

			string gifUrl = null;
			string downloadUrl = null;
			// Missing or unparsable dimensions stay 0, which yields a 0×0 image.
			int h = 0, w = 0;

			if (smallToken.TryGetProperty("gif", out var gifToken))
			{
				if (gifToken.TryGetProperty("url", out var urlToken))
				{
					gifUrl = urlToken.GetString();
				}

				if (gifToken.TryGetProperty("width", out var gifWidth))
				{
					TryGetNumberField(gifWidth, out w);
				}

				if (gifToken.TryGetProperty("height", out var gifHeight))
				{
					TryGetNumberField(gifHeight, out h);
				}
			}

			if (fileElement.TryGetProperty("md", out var mediumToken) &&
				mediumToken.TryGetProperty("gif", out var gifMediumToken) &&
				gifMediumToken.TryGetProperty("url", out var urlMediumToken))
			{
				downloadUrl = urlMediumToken.GetString();
			}

			// An entry is dropped when it has no preview URL, even if a download URL was found.
			if (gifUrl.IsNullOrEmpty())
			{
				continue;
			}

			// When there is no md URL, the preview URL is used for download as well.
			imageInfos.Add((gifUrl, downloadUrl ?? gifUrl, new Size((int)(w * scaleFactor),
				(int)(h * scaleFactor))));
		}

		return imageInfos;
	}

	/// <summary>
	/// Argument 0 is the JS function name and argument 1 is the download_url passed by the page.
	/// The selected item carries that URL both raw and as an encoded img tag.
	/// </summary>
	private void webBrowser_JsFunctionCallback(CefProcessMessage message, CefFrame frame)
	{
		using (var args = message.Arguments)
		{
			if (args.GetString(0) == "gifSelected")
			{
				string url = args.GetString(1);

				OnItemSelected(new(ItemKind.Gif, url, $"<img src='{WebUtility.HtmlEncode(url)}' />"));
			}
		}
	}

	/// <summary>
	/// Accepts a JSON number or a numeric string, so both 200 and "200" give 200. A non-integer
	/// such as 200.5, or any other kind of value, returns false and sets number to 0.
	/// </summary>
	internal static bool TryGetNumberField(JsonElement value, out int number)
	{
		if (value.ValueKind == JsonValueKind.Number)
		{
			return value.TryGetInt32(out number);
		}

		if (value.ValueKind == JsonValueKind.String)
		{
			return int.TryParse(value.GetString(), out number);
		}

		number = 0;
		return false;
	}
}
