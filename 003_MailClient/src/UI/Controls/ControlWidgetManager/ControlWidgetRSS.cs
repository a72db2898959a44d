using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.HtmlConversion;
using MailClient.UI.Mail;
using MailClient.Utils;
using Xilium.CefGlue;

namespace MailClient.UI.Controls.ControlWidgetManager;

/// <summary>
/// Represents a widget for RSS feed.
/// </summary>
public partial class ControlWidgetRSS : ControlWidget
{
	RssFeed? feed;

	/// <summary>
	/// Gets or sets URL of RSS feed.
	/// </summary>
	public string URL
	{
		get
		{
			return url;
		}

		set
		{
			// The feed reloads here only while the browser still shows the blank page; otherwise
			// the new URL is used on the next refresh.
			url = value;

			// check that document is loaded or not
			if (webBrowser1.Browser?.GetMainFrame()?.Url == "about:blank")
			{
				// if document is not created then refresh control
				refreshFeed();
			}
		}
	}

	string url = string.Empty;
	readonly object obj = new object();

	/// <summary>
	/// Initializes a new instance of the <see cref="ControlWidgetRSS"/> class.
	/// </summary>
	public ControlWidgetRSS()
	{
		InitializeComponent();
		webBrowser1.StartUrl = "about:blank";
		webBrowser1.BeforeBrowse += webBrowser1_BeforeBrowse;
		webBrowser1.DocumentChange += WebBrowser1_DocumentChange;
	}

	private void WebBrowser1_DocumentChange(object? sender, CefWebBrowserEx.DocumentChangeEventArgs e)
	{
		// Refreshes only when a new blank document loads and a URL is already set, so the widget
		// fills once its browser is ready even if URL was assigned earlier.
		if (e.ChangeType == CefWebBrowserEx.DocumentChangeType.NewDocument && e.Frame.Url == "about:blank" && !string.IsNullOrEmpty(url))
			refreshFeed();
	}

	/// <summary>
	/// Starts background work to refresh feed.
	/// </summary>
	private void refreshFeed()
	{
		controlWaiting1.Visible = true;

		// Downloading on a pool thread keeps the UI responsive; the waiting indicator is hidden
		// again from fillFeedData.
		ThreadPool.QueueUserWorkItem(readDataWorker);
	}

	/// <summary>
	/// Read a feed in a background thread.
	/// </summary>
	/// <param name="threadData">Not used.</param>
	private void readDataWorker(object? threadData)
	{
		// Any failure while reading the feed is swallowed, so on error the waiting indicator stays
		// visible and the old content remains.
		try
		{
			// wait if something uses the same object
			lock (obj)
			{
				// create feed from URL
				feed = RssFeed.Read(url, delegate
				{
					// A new HTTP client is requested from the interaction controller each time the
					// feed is read.
					return Program.InteractionController.CreateHttpClient(null, null, false, true, false, null);
				});

				// fill the control
				fillFeedData();
			}
		}
		catch
		{
			// something wrong happened
		}
	}

	/// <summary>
	/// Format RSS feed to HTML document and then fill the control.
	/// </summary>
	private void fillFeedData()
	{
		try
		{
			// initialize HTML document
			StringBuilder builder = new StringBuilder();

			// get CSS styles
			string cssText = MailCss.GetCssText(MailCssType.Body);
			// Web preview styles are added after the body rule below, so they can override the
			// fixed font size and family.
			string cssText2 = MailCss.GetCssText(MailCssType.WebPreview);

			// add HTML syntax
			builder.AppendFormat(@"
					<html><head>
						<style>
							{0}
							body {{ font-size: 8pt; font-family: Tahoma; }}
							{1}
							h1 {{ font-size: 10pt; font-weight: bold; }}
							span.date {{ font-weight: bold; margin-right: 10pt; }}</style>
						<base href=""{2}""/></head><body>", cssText, cssText2, WebUtility.HtmlEncode(Convert.ToString(feed.Url)));

			// check if we have feed available
			if (feed.Channels.Count > 0)
			{
				// create HTML from items of the first channel
				foreach (RssItem item in (CollectionBase)feed.Channels[0].Items)
				{
					// The description goes through HtmlFilterStream and is inserted unencoded,
					// while link and title are HTML-encoded; a missing publication date becomes an
					// empty span.
					string result;

					// convert HTML description to safer text
					using (StringReader stringReader = new StringReader(item.Description))
					{
						using (HtmlFilterStream htmlFilterStream = new HtmlFilterStream(stringReader))
						{
							using (StreamReader streamReader = new StreamReader(htmlFilterStream, Encoding.UTF8))
							{
								result = streamReader.ReadToEnd();
							}
						}
					}

					// create entry
					builder.AppendFormat(@"<div class=""post"">
<a href=""{0}"">
<h1>{1}</h1>
</a>
<p><span class=""date"">{2}</span>{3}</p>
</div>
", WebUtility.HtmlEncode(Convert.ToString(item.Link)), WebUtility.HtmlEncode(Convert.ToString(item.Title)), (item.PubDate != DateTime.MinValue) ? DateTimeUtils.ToShortDateString(item.PubDate) : "", result);
				}
			}

			// finalize document
			builder.AppendLine("</body></html>");

			// set created document
			string documentText = builder.ToString();
			// When the browser does not exist yet, the HTML is queued on BrowserCreated; each
			// refresh before creation adds another handler.
			if (webBrowser1.Browser != null)
			{
				// if the browser is created then set HTML directly
				webBrowser1.SetDocumentHtml(documentText);
			}
			else
			{
				// if the browser is not created then set HTML after it's created
				webBrowser1.BrowserCreated += delegate
				{
					webBrowser1.SetDocumentHtml(documentText);
				};
			}

			// safely call next part
			Marshalling.SafeInvoke(this, delegate
			{
				// finish loading HTML
				controlWaiting1.Visible = false;
			});
		}
		catch
		{
			// something wrong happened
		}
	}

	/// <summary>
	/// When user click on the article then open it.
	/// </summary>
	/// <param name="sender">Sender of this event.</param>
	/// <param name="e">Event arguments.</param>
	private void webBrowser1_BeforeBrowse(object? sender, BrowseEventArgs e)
	{
		// do not change document
		if (e.Request.TransitionType != CefTransitionType.Link || e.Request.ResourceType != CefResourceType.MainFrame)
			return;

		// cancel navigation in WebBrowser
		e.Cancel = true;

		// check that it's not about blank page
		if (e.Request.Url == "about:blank")
			return;

		// Only link clicks in the main frame reach this point; those are always cancelled in the
		// widget and opened externally, with a message box if opening fails.
		try
		{
			// open specified article
			UIUtils.OpenUrl(e.Request.Url);
		}
		catch
		{
			// something wrong happened
			MailClient.Common.UI.MessageBox.Show(MailClient.Resources.UI.Controls.ControlWidgetManager.CouldNotOpenArticle, MailClient.Resources.UI.Controls.ControlWidgetManager.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}

	/// <summary>
	/// Refreshes data in widget.
	/// </summary>
	public override void RefreshWidgetData()
	{
		// refresh RSS feed
		refreshFeed();
	}

	/// <summary>
	/// Creates custom image of widget.
	/// </summary>
	/// <returns>Original image.</returns>
	public override Bitmap? CustomDrawToBitmap()
	{
		// create bitmap from control
		var bmp = new Bitmap(Width, Height);
		using (Graphics g = Graphics.FromImage(bmp))
		using (Graphics gGraphic = CreateGraphics())
		{
			// Copies the on-screen pixels of the control, so covered or off-screen areas come out
			// as whatever is currently drawn there.
			nint srcDC = gGraphic.GetHdc();
			nint destDC = g.GetHdc();
			WinApi.Win32.BitBlt(destDC, 0, 0, Width, Height, srcDC, 0, 0, WinApi.TernaryRasterOperations.SRCCOPY);
			// Each device context must be released before its Graphics object is disposed.
			gGraphic.ReleaseHdc(srcDC);
			g.ReleaseHdc(destDC);
		}

		return bmp;
	}
}
