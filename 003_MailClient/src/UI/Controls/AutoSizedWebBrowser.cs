/*
 * Hosts a CEF browser that never scrolls and instead resizes its own height to fit its content.
 * After each load, injected script measures content height by appending a temporary div and
 * reading its top offset. It reports that height through the registered heightChanged callback,
 * once at load and again whenever ResizeObserver sees the body resize. The message handler moves
 * the update to the UI thread and sets Height. On document changes other than DOM initialization,
 * the control's font and colours are pushed into the page.
 */
using System;
using Xilium.CefGlue.WindowsForms;

namespace MailClient.UI.Controls;

using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.UI.Mail;
using MailClient.Utils;

public class AutoSizedWebBrowser : CefWebBrowserEx
{
	public override bool Scrollable => false;
	
	public AutoSizedWebBrowser()
	{
		// Messages named "FunctionCallback" go to the handler below, which reads argument 0 as the
		// function name.
		AddMessageReceiveDelegate("FunctionCallback", this.webBrowser_JsFunctionCallback);

		BeforeBrowse += this.AutoSizedWebBrowser_BeforeBrowse;
	}

	protected override void OnHandleCreated(EventArgs e)
	{
		// BackColor is copied before the handle exists, so the browser's default background
		// matches the control.
		this.DefaultBackColor = BackColor;
		
		base.OnHandleCreated(e);
	}

	private void AutoSizedWebBrowser_BeforeBrowse(object sender, BrowseEventArgs e)
	{
		e.Cancel = CommonOperations.HandleBrowseAction(this, e);
	}

	protected override void OnLoadEnd(LoadEndEventArgs e)
	{
		base.OnLoadEnd(e);

		// The callback is registered before the script runs, so heightChanged is defined when the
		// script first calls it.
		base.RegisterFunctionCallback("heightChanged");

		//Set the Height of the WebBrowser to the div's BoundingClientRect Height
		base.ExecuteJavaScript(@"
				if (document.body)
				{
					function getHeight()
					{
						var dummydiv = document.createElement('div');
						document.body.appendChild(dummydiv);

						var h = dummydiv.getBoundingClientRect().y;

						document.body.removeChild(dummydiv);

						return h;
					}

					if (typeof ResizeObserver !== 'undefined') {
						var bodySizeObserver = new ResizeObserver(entries => {
							var h = getHeight();
							heightChanged(h);

						});
						bodySizeObserver.observe(document.body);
					}
					heightChanged(getHeight());
				}");
	}

	protected override void OnDocumentChange(DocumentChangeEventArgs e)
	{
		base.OnDocumentChange(e);

		if (e.ChangeType != DocumentChangeType.DomInitialization)
		{
			MailCss.
				AppendFontStyleAsCss(this,
				FontCache.CreateFont(this.Font.FontFamily,
				this.Font.SizeInPoints /
				ScaleUtils.GetScaleFactorRelative(this).Width));

			var bgRgb = this.BackColor.ToHtml();
			var fgRgb = this.ForeColor.ToHtml();

			base.ExecuteJavaScript(
				$@"
					if (document.body) {{
						document.body.style.overflowY = ""hidden"";
						document.body.style.marginLeft = ""2px"";
						document.body.style.backgroundColor = ""{bgRgb}"";
						document.body.style.color = ""{fgRgb}""; }}");
		}
	}

	private void webBrowser_JsFunctionCallback(Xilium.CefGlue.CefProcessMessage message, Xilium.CefGlue.CefFrame frame)
	{
		using (var args = message.Arguments)
		{
			if (args.GetString(0) == "heightChanged")
			{
				// The reported height is truncated to int and raised to at least 50 before DPI
				// scaling, so a report of 30 becomes a scaled 50.
				var height = (int)args.GetDouble(1);
				this.SafeBeginInvoke(() => {
					this.Height = ScaleUtils.Scale(this, Math.Max(50, height));
				});
			}
		}
	}
}
