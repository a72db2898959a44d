/*
 * Shows every sticker from Program.StickersManager.AllStickers as images in the parent's embedded
 * browser, with search and groups hidden. SetupView renders the page, either at once or on
 * LoadEnd, and hooks the FunctionCallback message. Each image's click, Enter or Space handler
 * calls stickerSelected with the image's src. webBrowser_JsFunctionCallback then raises that as a
 * Sticker item. Deactivate only removes the message hook.
 */
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Settings;
using MailClient.UI.Forms;
using MailClient.Utils;
using System.Drawing;
using System.Net;
using System.Text;
using MailClient.Common.UI;
using Xilium.CefGlue;

namespace MailClient.UI.Controls.Emoticons;

public class TabStickers : EmoticonTab
{
        public TabStickers(ControlEmoticonTabs parent) : base(parent) { }

        public override void SetupView()
        {
                parentControl.SearchVisible = false;
                parentControl.GroupsVisible = false;

                // Rendering waits for LoadEnd while the CEF browser has not been created yet.
                if (parentControl.Browser.Browser == null)
                {
                        // browser is initializing
                        parentControl.Browser.LoadEnd += (sender2, e2) => setHtml();
                }
                else
                {
                        // browser is only hidden
                        setHtml();
                }

                //register sticker selected callback
                parentControl.Browser.AddMessageReceiveDelegate("FunctionCallback",
                        webBrowser_JsFunctionCallback);
        }

        public override void Deactivate()
        {
                parentControl.Browser.RemoveMessageReceiveDelegate("FunctionCallback");
        }

        /// <summary>
        /// The search box is hidden for this tab, so search text is ignored.
        /// </summary>
        public override void SetSearch(string searchText)
        {
        }

        void setHtml()
        {
                // The page is rebuilt from the full sticker list on every call; nothing is cached.
                parentControl.Browser.SetDocumentHtml(createHtml());

                //register sticker selected callback
                parentControl.Browser.RegisterFunctionCallback("stickerSelected");
        }

        private void webBrowser_JsFunctionCallback(CefProcessMessage message, CefFrame frame)
        {
                using (var args = message.Arguments)
                {
                        if (args.GetString(0) == "stickerSelected")
                        {
                                // This is the src URL that createHtml built for the sticker, and
                                // it is used as the item's route.
                                string route = args.GetString(1);

                                // The route is HTML-encoded because it is placed inside a
                                // single-quoted src attribute.
                                OnItemSelected(new(ItemKind.Sticker, route, "<img src='" + WebUtility.HtmlEncode(route) + "' />"));
                        }
                }
        }

	private string createHtml()
	{
		StringBuilder sb = new StringBuilder();

		// Handlers are attached by assignHandlers once the body loads, not inline. Each one sends
		// event.srcElement's src, the image that received the event, to stickerSelected. Key codes
		// 13 and 32 are Enter and Space.
		sb.AppendLine(
			@"<html>
			<head>
				<style type='text/css'>
					 .sticker_container {
						flex-flow: wrap;
						display: flex;
						margin: 10px;
						user-select: none;
					}

					.sticker {
						padding: 2px;
						margin: 2px;
						text-align: center;
					}
					.sticker:hover {
						background-color: lightgray;
						user-select : none;
					}
				</style>
				<script type='text/javascript'>
					function assignHandlers()
					{
						var stickerContainer = document.body.getElementsByClassName('sticker_container')[0];

						for (var i = 0; i < stickerContainer.childElementCount; i++)
						{
							stickerContainer.children[i].onclick = function()
							{
								if (typeof(stickerSelected) !== 'undefined')
									stickerSelected(event.srcElement.getAttribute('src'));
							}

							stickerContainer.children[i].onkeydown = function(e)
							{
								if (e.which==13 || e.which==32)
								{
									if (typeof(stickerSelected) !== 'undefined')
										stickerSelected(event.srcElement.getAttribute('src'));
									e.preventDefault();
								}
							}
						}
					}
				</script>
			</head>");

		sb.AppendFormat(@"
			<body onload='assignHandlers()' style='background-color: {0}'>
				<div class='sticker_container'>", parentControl.BackColor.ToHtml());
		sb.AppendLine();


		// One focusable image is emitted per sticker, in the order AllStickers returns them.
		foreach (string eachSticker in Program.StickersManager.AllStickers)
		{
			// The same URL placed in src is what later comes back as the selected sticker's route.
			string imgUrl = InternetProtocol.ImageProtocol.GetImageUrl(eachSticker, Size.Empty, false);
			sb.AppendFormat(
				"<img " +
				"src='{0}' " +
				"class='sticker' " +
				"tabindex='0' />",
				WebUtility.HtmlEncode(imgUrl));
			sb.AppendLine();
		}

		sb.AppendLine(@"
				</div>
			</body>
			</html>");

		return sb.ToString();
	}
}
