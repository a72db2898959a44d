/*
 * Connects the embedded browser's JavaScript callbacks to .NET handlers for the message detail
 * view. When any frame starts loading, webBrowser_LoadStarted registers callback names: each name
 * is stored in jsHandlers and also sent to the render process in a "RegisterFunctionHandler"
 * message. Later, webBrowser_JsFunctionCallback reads the name at argument 0 of an incoming
 * message and calls the stored delegate. The handlers read positional arguments such as URLs,
 * addresses and rectangles. They use them to show or hide balloons through balloonManager, start
 * drag operations, open a compose form or open attachments. jsHandlers is keyed by name only, so
 * the most recent registration of a name is the one that gets dispatched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading.Tasks;
using System.Timers;
using System.Web;
using System.Windows.Forms;
using MailClient.Accounts.AutoDiscover;
using MailClient.Accounts.Mail;
using MailClient.Abstractions;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Forms;
using MailClient.ErrorReporter;
using MailClient.Filters;
using MailClient.Import;
using MailClient.Interop;
using MailClient.Mail;
using MailClient.Storage;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Views;
using MailClient.UI.Themes;
using MailClient.Utils;
using MailClient.UI.BalloonDetail;
using MailClient.UI.Categories;
using MailClient.UI.Controls.DetailControls;
using MailClient.UI.Forms;
using MailClient.UI.Mail;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;
using System.Windows.Forms.PropertyGridInternal;
using MailClient.Protocols.OnlineMeeting;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Net.Http;
using MacBridge.Common.Util;
using MacBridge;
namespace MailClient.UI.Controls.ControlMessageDetail
{
    using CommonOperations = MailClient.UI.Mail.CommonOperations;
    public partial class ControlMessageDetail : AutomationViewUserControl, IUIDispatcher, ICategoryGroupEditable
    {
        /// <summary>
        /// Runs for every frame load. Blank frames return right after loadingFrameUrl is reset, so
        /// they get no handlers and do not start the progress timer.
        /// </summary>
        private void webBrowser_LoadStarted(object sender, LoadStartEventArgs e)
        {
            loadingFrameUrl = string.Empty;
            if (e.Frame.Url == "about:blank")
                return;
            // The main frame hosts the conversation shell. Every other frame is treated as one
            // message body whose id is read from its URL.
            if (e.Frame.IsMain)
            {
                mainFrameLoadStarted = true;
                // The loading timer starts only when progressBarShouldStart is set. The same gate
                // is used for body frames below.
                if (progressBarShouldStart)
                    loadingTimer.Enabled = true;
				// Clearing has to come before the registrations below, because they write into the
				// same dictionary. It also drops the delegates registered for the previous
				// document's body frames.
				jsHandlers.Clear();
                // The selection is reset to an empty array, not null, so code that reads it can
                // enumerate it without a null check.
                selectedAttachmentIDs = new string[] { };
                // In read-only mode these names are neither stored nor sent to the render process.
                // A callback with one of these names then finds no handler and is ignored by
                // webBrowser_JsFunctionCallback.
                if (!ReadOnly)
                {
                    // The strings after the name are sent as message arguments 1 to n. Here
                    // argument 0 is "contactMailEnter" and arguments 1 to 4 are the four property
                    // names.
                    RegisterHandler(OnContactMailEnter, "contactMailEnter", "innerHTML", "innerText", "href", "className");
                    RegisterHandler(OnContactClick, "contactClick", "href", "innerText");
                    RegisterHandler(OnContactDrag, "contactDrag", "href", "innerText");
                    RegisterHandler(OnContactMailLeave, "contactMailLeave");
                    RegisterHandler(OnContactContextMenu, "contactContextMenu");
                    RegisterHandler(OnAttachmentMouseEnter, "attachmentMouseEnter", "attachmentID");
                    RegisterHandler(OnAttachmentMouseLeave, "attachmentMouseLeave");
                    RegisterHandler(OnAttachmentOpen, "attachmentOpen");
                    RegisterHandler(OnAttachmentContextMenu, "attachmentContextMenu");
                    RegisterHandler(OnAttachmentDragStart, "attachmentDragStart");
                    RegisterHandler(OnActionContextMenu, "actionContextMenu");
                    RegisterHandler(OnHeaderContextMenu, "headerContextMenu");
                    RegisterHandler(OnThemeSwitched, "themeSwitched");;
                }
                // These names are registered in both normal and read-only mode.
                RegisterHandler(OnMessageExpanded, "messageExpanded");
                RegisterHandler(OnMessageCollapsed, "messageCollapsed");
                RegisterHandler(OnNeedLoadMessages, "needLoadMessages");
                RegisterHandler(OnNeedReloadWithScrollToTop, "needReloadWithScrollToTop");
                RegisterHandler(OnBrowserScroll, "browserScroll");
                RegisterHandler(OnHeaderDrag, "headerDrag", "id");
                RegisterHandler(OnTouchZoomChanging, "touchZoomChanging", "zoom");
                RegisterHandler(OnTouchZoomBegin, "touchZoomBegin");
                RegisterHandler(OnFrameGotFocus, "frameGotFocus");
                RegisterHandler(OnFrameLostFocus, "frameLostFocus");
                RegisterHandler(OnConversationModeChanged, "conversationChanged");
                RegisterHandler(OnSelectedAttachmentsChanged, "selectedAttachmentsChanged");
                RegisterHandler(OnFolderNameEnter, "folderNameEnter", "folderfullname");
                RegisterHandler(OnFolderNameLeave, "folderNameLeave");
            }
            else
            {
                var messageId = getMessageIdFromUrl(e.Frame.Url);
                // The frame URL is tracked in loadingMessages while the body loads.
                loadingMessages.Add(e.Frame.Url);
                if (progressBarShouldStart)
                    loadingTimer.Enabled = true;
                // These overloads send the registration to this body frame instead of the main
                // frame. Because the dictionary key is the name alone, each newly loading body
                // frame replaces the delegate stored for the same name.
                RegisterHandler(OnLinkMouseEnter, e.Frame, "linkMouseEnter");
                RegisterHandler(OnLinkMouseLeave, e.Frame, "linkMouseLeave");
                RegisterHandler(OnBlockquoteDisplayChanged, e.Frame, "blockquoteDisplayChanged");
                RegisterHandler(OnImageResized, e.Frame, "imageResized");
                RegisterHandler(OnInsertedImageLoaded, e.Frame, "insertedImageLoaded");
                // The context object captures this control and the message id, so the drag-start
                // delegate knows which message its images belong to.
                RegisterHandler(new AttachmentContext { owner = this, messageId = messageId }.OnImageDragStart, e.Frame, "attachmentImageDragStart");
                RegisterHandler(OnTouchZoomChanging, e.Frame, "touchZoomChanging", "zoom");
                RegisterHandler(OnTouchZoomBegin, e.Frame, "touchZoomBegin");
                RegisterHandler(OnImipContextMenu, e.Frame, "imipContextMenu");
                RegisterHandler(OnFrameStylesApplied, e.Frame, "frameStylesApplied", "frame");
                RegisterHandler(ThemeChanged, e.Frame, "themeChanged");
                // Link clicks and image double clicks are only handled when the view is not
                // read-only.
                if (!ReadOnly)
                {
                    RegisterHandler(OnLinkClick, e.Frame, "linkClick");
                    RegisterHandler(OnImageDoubleClick, e.Frame, "imageDoubleClick", "frame", "src");
                }

                MailDisplayInfo info;
                // When no display info is found for the id, the frame keeps its handlers but no
                // background work is started.
                if (tryGetMail(messageId, out info))
                {
                    // when displaying mail we have to reset this flags
                    info.CloudAttachmentStyleShouldBeRemoved = false;
                    info.SmartAttachmentStyleShouldBeRemoved = false;
                    // For downloaded messages, closeDropBox() runs on a background task tied to
                    // the message's cancellation token. A token that is already cancelled keeps
                    // the task from starting, and script errors are discarded.
                    if (!info.NotDownloaded)
                    {
                        var ct = GetMessageCancellationToken(messageId);
                        Task.Run(() =>
                        { 
                            try
                            {
                                if (webBrowser.IsDisposed)
                                    return;
                                webBrowser.ExecuteJavaScript("closeDropBox();");
                            }
                            catch
                            {

                            }
                        }, ct);
                    }

                    // A body view is built at most once per message. IsLoaded is set only when
                    // MailDisplayInfo built a non-null View, so a failed build is retried on the next
                    // frame load.
                    if (info.View != null && !info.IsLoaded)
                    {
                        // The token is fetched again for this task, so cancelling the message also
                        // stops the view-loading work.
                        var ct = GetMessageCancellationToken(messageId);
                        Task.Run(async () =>
                        {
                            try
                            {
                                if (webBrowser.IsDisposed)
                                    return;
                                // msg stays null unless the inner task reaches the assignment
                                // after the headers are ready.
                                var msg = default(MailClient.Mail.IMail);

                                // The inner task is awaited, so the outer task sets IsLoaded only
                                // after the header wait has finished or failed.
                                await Task.Run(async () =>
                                {
                                    try
                                    {
                                        // MailDisplayInfo fetches and decodes its mail and builds the view lazily; read
                                        // and flag state come from the stored item, so only the headers are awaited here.
                                        await info.WhenHeadersReadyAsync(ct);
                                        msg = info.Mail;
                                    }
                                    catch
                                    {

                                    }
                                });

                                // Exceptions inside the inner task are swallowed, so msg can still be null.
                                if (msg != null)
                                {
                                    // View is checked again because it may have changed while the
                                    // headers were awaited. IsLoaded is never set without a view.
                                    if (info.View != null)
                                        info.IsLoaded = true;
                                }
                            }
                            catch
                            {

                            }
                        }, ct);
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing for a null id, or when frameIsDark reports the message as not dark.
        /// Otherwise it sets the body opacity to 0 in the given frame.
        /// </summary>
        private void SetNoneBody(CefFrame frame, string messageId)
        {
            if (messageId != null && frameIsDark(messageId, out var isThemeViewed))
            {
                // The script defines the helper and then calls it with no argument, so parent
                // falls back to document.body. If there is no body, the script returns without
                // changing anything.
                webBrowser.ExecuteJavaScript(@"
					function hideFrameBeforeChangeTheme(parentElement) {
						var parent;

						if (!(parentElement instanceof HTMLElement))
							parent = document.body;
						else
							parent = parentElement;

						if (!parent)
							return false;

						parent.style.opacity = 0; // hide the element to prevent flickering
					}
					hideFrameBeforeChangeTheme();
					", string.Empty, frame);
            }
        }

        /// <summary>
        /// Shortcut that registers the callback on the main frame of the current browser.
        /// </summary>
        [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
        private void RegisterHandler(Action<CefProcessMessage, CefListValue> handler, params string[] args)
        {
            RegisterHandler(handler, webBrowser.Browser.GetMainFrame(), args);
        }

        /// <summary>
        /// args[0] is the callback name and the dictionary key. Any further strings are sent along
        /// unchanged.
        /// </summary>
        private void RegisterHandler(Action<CefProcessMessage, CefListValue> handler, CefFrame frame, params string[] args)
        {
            // An empty args array registers nothing and sends nothing.
            if (args.Length == 0)
                return;

            // The indexer assignment replaces an existing entry for the same name without
            // throwing.
            jsHandlers[args[0]] = handler;

            using (var message = CefProcessMessage.Create("RegisterFunctionHandler"))
            {
                using (var messageArguments = message.Arguments)
                {
                    // Argument i is written at index i, so the name is at index 0.
                    // webBrowser_JsFunctionCallback reads it back from that same index.
                    for (var i = 0; i < args.Length; i++)
                        messageArguments.SetString(i, args[i]);
                    webBrowser.SendMessageToRenderProcess(message, frame);
                }
            }
        }

        /// <summary>
        /// Dispatches calls from the render process. Nothing runs while the browser control is
        /// hidden. Exceptions thrown by any handler are caught here and written to the console, so
        /// they do not escape this callback.
        /// </summary>
        [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
        private void webBrowser_JsFunctionCallback(CefProcessMessage message, CefFrame frame)
        {
            if (!WebBrowser.Visible)
                return;
            try
            {
                using (var messageArguments = message.Arguments)
                {
                    string functionName = messageArguments.GetString(0);
                    Action<CefProcessMessage, CefListValue> handler;
                    // just if the key and function handler exists
                    if (jsHandlers != null && jsHandlers.TryGetValue(functionName, out handler))
                        handler(message, messageArguments);
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Exception in webBrowser_JsFunctionCallback:" + ex.ToString());
            }
        }

        /// <summary>
        /// Argument layout: rectangle data at 1 and 5, URL at 2, address at 3, and a flag at 4 that
        /// tells whether the link is in the message body. Links that are not body mailto links show
        /// the antiphishing view on the UI thread.
        /// </summary>
        [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
        private void OnLinkMouseEnter(CefProcessMessage message, CefListValue messageArguments)
        {
            var url = ExtractLinkUrl(messageArguments, 2) ?? string.Empty;
            var email = messageArguments.GetString(3) ?? string.Empty;
            var bodyLink = messageArguments.GetBool(4);
            var linkRect = ExtractLinkRect(messageArguments, 1, 5);

            if (!bodyLink || !url.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase))
            {
                Marshalling.SafeBeginInvoke(this, () => ShowAntiphishingView(url, linkRect));
                return;
            }

            // The link rectangle is converted to screen coordinates so it can be compared with the
            // bounds of the current balloon. A link that overlaps the open balloon causes no
            // change.
            var newLinkRect = new Rectangle(webBrowser.PointToScreen(linkRect.Location), linkRect.Size);

            if (balloonManager.CurrentBalloonBounds.IntersectsWith(newLinkRect))
                return;

            if (!MailAddress.TryCreate(email, out var mailAddress) || string.IsNullOrWhiteSpace(email) || mailAddress.Address == MailAddress.Invalid.Address)
                mailAddress = new MailtoUriParser(url.Substring("mailto:".Length)).GetValidToAddresses().FirstOrDefault();

            // A mailto link without a usable address is handled like an ordinary link.
            if (mailAddress == null || mailAddress.Address == MailAddress.Invalid.Address)
            {
                Marshalling.SafeBeginInvoke(this, () => ShowAntiphishingView(url, linkRect));
                return;
            }

            var contact = findContact(mailAddress);
            // The balloon shows the stored contact when findContact finds one, and otherwise the
            // bare address.
            balloonManager.ShowBalloon<ControlSidebarContactDetails>(contact ?? (object)mailAddress, webBrowser, linkRect, BalloonAlignment.Top, mailAddress);
        }

        /// <summary>
        /// Uses the same argument layout and branching as OnLinkMouseEnter, but hides instead of
        /// shows. The balloon is kept when the link overlaps it.
        /// </summary>
        [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
        private void OnLinkMouseLeave(CefProcessMessage message, CefListValue messageArguments)
        {
            var url = ExtractLinkUrl(messageArguments, 2) ?? string.Empty;
            var email = messageArguments.GetString(3) ?? string.Empty;
            var bodyLink = messageArguments.GetBool(4);
            var linkRect = ExtractLinkRect(messageArguments, 1, 5);

            if (!bodyLink || !url.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase))
            {
                Marshalling.SafeBeginInvoke(this, () => antiphishingLinkView.Hide());
                return;
            }

            var newLinkRect = new Rectangle(webBrowser.PointToScreen(linkRect.Location), linkRect.Size);

            if (balloonManager.CurrentBalloonBounds.IntersectsWith(newLinkRect))
                return;

            balloonManager.HideBalloon();
        }

        /// <summary>
        /// The link text at index 5 is lowercased before the antiphishing check. For ordinary
        /// links, this handler only sets antiphishingShowWarning and antiphishingShowWarningUrl; it
        /// displays nothing itself.
        /// </summary>
        [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
        private void OnLinkClick(CefProcessMessage message, CefListValue messageArguments)
        {
            var url = ExtractLinkUrl(messageArguments, 2) ?? string.Empty;
            var email = messageArguments.GetString(3) ?? string.Empty;
            var bodyLink = messageArguments.GetBool(4);
            var text = (messageArguments.GetString(5) ?? string.Empty).ToLower();

            if (!bodyLink || !url.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase))
            {
                // show antiphishing alert only if the link is not a mailTo
                if (BaseTextHelpers.ShouldShowAntiphishingLinkWarning(url, text, out antiphishingShowWarningUrl))
                {
                    antiphishingShowWarning = true;
                    return;
                }
            }
            else
            {
                // Same address fallback as in OnLinkMouseEnter: the first valid To address from
                // the mailto URL.
                if (!MailAddress.TryCreate(email, out var mailAddress) || string.IsNullOrWhiteSpace(email) || mailAddress.Address == MailAddress.Invalid.Address)
                {
                    var mto = new MailtoUriParser(url.Substring("mailto:".Length));
                    mailAddress = mto.GetValidToAddresses().FirstOrDefault();
                }

                if (mailAddress == null || mailAddress.Address == MailAddress.Invalid.Address)
                    return;

                // The flag is set synchronously on the callback thread, before the compose form is
                // queued to the UI thread.
                cancelMailtoNavigation = true;

                Marshalling.SafeBeginInvoke(this, () =>
                {
                    var acc = getAccount();
                    try
                    {
                        // An InvalidOperationException from creating or showing the form is
                        // swallowed, so no form appears and no error is reported.
                        var form = formSendMail.CreateNew(mailAddress, acc);
                        form.Show();
                    }
                    catch (InvalidOperationException)
                    {
                    }
                });
            }
        }

        /// <summary>
        /// Argument layout: name at 2, address at 3, "from" or "to" at 4, rectangle dictionary at
        /// 5. An empty address hides any balloon and stops here.
        /// </summary>
        [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
        private void OnContactMailEnter(CefProcessMessage message, CefListValue messageArguments)
        {
            var contactName = messageArguments.GetString(2); // the name of the contact
            var contactEmail = messageArguments.GetString(3); // the email of the contact

            if (string.IsNullOrEmpty(contactEmail))
            {
                balloonManager.HideBalloon();
                return;
            }

            try
            {
                contactEmail = Uri.UnescapeDataString(contactEmail);
            }
            catch (UriFormatException)
            {
            }

            // The mailto: prefix is removed only if present, ignoring case. An address without the
            // prefix is kept as is.
            contactEmail = contactEmail.StartsWith("mailto:", StringComparison.InvariantCultureIgnoreCase) ? contactEmail.Substring("mailto:".Length) : contactEmail;

            var contactType = messageArguments.GetString(4); // the type of the contact ('from'/'to')

            Rectangle contactRectangle;
            using (var rectDictionary = messageArguments.GetDictionary(5)) // the contact rectangle (parameters: TOP, BOTTOM, LEFT, RIGHT)
                contactRectangle = getRectFromJSRect(rectDictionary);

            var newRect = new Rectangle(webBrowser.PointToScreen(contactRectangle.Location), contactRectangle.Size);

            if (balloonManager.CurrentBalloonBounds.IntersectsWith(newRect))
                return;
            var email = MailAddress.Create(getDisplayNameForContact(contactName), contactEmail);
            var contact = findContact(email);
            // Balloons for the sender are aligned below the contact, and balloons for recipients
            // above it.
            balloonManager.ShowBalloon<ControlSidebarContactDetails>(contact ?? (object)email, webBrowser, contactRectangle, contactType == "from" ? BalloonAlignment.Bottom : BalloonAlignment.Top, email);
        }

        /// <summary>
        /// On macOS the balloon is force-hidden when the pointer is outside it. HideBalloon then
        /// runs on every platform.
        /// </summary>
        [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
        private void OnContactMailLeave(CefProcessMessage message, CefListValue messageArguments)
        {
            // webkit window will not report mouse location outside its bounds when application loses focus in mac
            // so we check internally if the balloonBounds contains the mouse position and close it (if the mouse is not within application)

            if (OperatingSystem.IsMacOS())
            {
                if (!balloonManager.CurrentBalloonBounds.Contains(Control.MousePosition))
                    this.balloonManager.ForceHideBalloon();
            }

            balloonManager.HideBalloon();
        }

        /// <summary>
        /// The coordinates arrive as doubles. They are scaled for this control and truncated to int
        /// before the menu is shown. The menu is prepared first, and the balloon is hidden so it
        /// does not cover the menu.
        /// </summary>
        [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
        private void OnContactContextMenu(CefProcessMessage message, CefListValue messageArguments)
        {
            var id = messageArguments.GetString(1);
            var email = messageArguments.GetString(2);
            var type = messageArguments.GetString(3);
            var text = messageArguments.GetString(4);
            var x = (int)ScaleUtils.Scale(this, messageArguments.GetDouble(5));
            var y = (int)ScaleUtils.Scale(this, messageArguments.GetDouble(6));
            var upVoteContacts = messageArguments.GetString(7);

            prepareHeaderContextMenu(id, email, type, text, upVoteContacts);

            balloonManager.HideBalloon();
            menuAddress.Show(WebBrowser, x, y);
        }

        /// <summary>
        /// Here the address is at index 1 and the name at 2, which is the reverse of
        /// OnContactMailEnter.
        /// </summary>
        [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
        private void OnContactClick(CefProcessMessage message, CefListValue messageArguments)
        {
            balloonManager.HideBalloon();

            var contactEmail = messageArguments.GetString(1); // the email of the contact
            var contactName = messageArguments.GetString(2); // the name of the contact

            if (string.IsNullOrEmpty(contactEmail))
            {
                balloonManager.HideBalloon();
                return;
            }

            try
            {
                contactEmail = Uri.UnescapeDataString(contactEmail);
            }
            catch (UriFormatException)
            {
            }

            // The first seven characters are removed unconditionally, so the value is expected to
            // begin with mailto:. A shorter string throws ArgumentOutOfRangeException, which the
            // dispatcher catches and logs.
            contactEmail = contactEmail.Substring("mailto:".Length);

            // Subscribers receive an address built from the display name returned by
            // getDisplayNameForContact and the stripped address.
            ContactAddressClicked?.Invoke(this, new ContactAddressClickedEventArgs(MailAddress.Create(getDisplayNameForContact(contactName), contactEmail)));
        }

        /// <summary>
        /// Parses the address the same way as OnContactClick, including the unconditional prefix
        /// removal. It then starts a drag whose data is a read-only list holding one MailAddress,
        /// allowing Copy or Link.
        /// </summary>
        [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
        private void OnContactDrag(CefProcessMessage message, CefListValue messageArguments)
        {
            balloonManager.HideBalloon();

            var contactEmail = messageArguments.GetString(1); // the email of the contact
            var contactName = messageArguments.GetString(2); // the name of the contact

            if (string.IsNullOrEmpty(contactEmail))
            {
                balloonManager.HideBalloon();
                return;
            }

            try
            {
                contactEmail = Uri.UnescapeDataString(contactEmail);
            }
            catch (UriFormatException)
            {
            }

            contactEmail = contactEmail.Substring("mailto:".Length);

            var data = (new List<MailAddress>() { MailAddress.Create(getDisplayNameForContact(contactName), contactEmail) }).AsReadOnly();

            DoDragDrop(data, DragDropEffects.Copy | DragDropEffects.Link);
        }

        /// <summary>
        /// The rectangle is at index 1 and the folder path at 2. The balloon shows the path below
        /// the folder name unless the name overlaps the current balloon.
        /// </summary>
        [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
        private void OnFolderNameEnter(CefProcessMessage message, CefListValue messageArguments)
        {
            var path = messageArguments.GetString(2); // the fullName of the folder

            Rectangle folderRectangle;
            using (var rectDictionary = messageArguments.GetDictionary(1).EnsureNotNull()) // the folder rectangle (parameters: TOP, BOTTOM, LEFT, RIGHT)
                folderRectangle = getRectFromJSRect(rectDictionary);

            var newRect = new Rectangle(webBrowser.PointToScreen(folderRectangle.Location), folderRectangle.Size);

            if (balloonManager.CurrentBalloonBounds.IntersectsWith(newRect))
                return;

            balloonManager.ShowBalloon<ControlBalloonFolderNameDetail>(path, webBrowser, folderRectangle, BalloonAlignment.Bottom);
        }

        /// <summary>
        /// Same macOS force-hide pattern as OnContactMailLeave, followed by the normal hide.
        /// </summary>
        [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
        private void OnFolderNameLeave(CefProcessMessage message, CefListValue messageArguments)
        {
            // webkit window will not report mouse location outside its bounds when application loses focus in mac
            // so we check internally if the balloonBounds contains the mouse position and close it (if the mouse is not within application)

            if (OperatingSystem.IsMacOS())
            {
                if (!balloonManager.CurrentBalloonBounds.Contains(Control.MousePosition))
                    this.balloonManager.ForceHideBalloon();
            }

            balloonManager.HideBalloon();
        }

        /// <summary>
        /// resize(true) runs once immediately and once more after 10 ms through setTimeout.
        /// </summary>
        [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
        private void OnBlockquoteDisplayChanged(CefProcessMessage message, CefListValue messageArguments)
        {
            ExecuteJavaScriptWithTest(@"resize(true); setTimeout(function(){ resize(true); }, 10)");
        }

        /// <summary>
        /// Returns early when this form is not under the pointer or the application is inactive. A
        /// balloon is shown only when the id string resolves to exactly one attachment; zero or
        /// several attachments hide the balloon.
        /// </summary>
        [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
        private void OnAttachmentMouseEnter(CefProcessMessage message, CefListValue messageArguments)
        {
            if (!CommonUIUtils.IsThisFormUnderMousePointer(this) || !MailClient.Utils.Utils.IsApplicationActive)
                return;

            var list = getAttachmentsFromAttachmentIds(messageArguments.GetString(1)); 

            if (list.Count == 1)
            {
                Rectangle attachmentRect;

                using (var rectDictionary = messageArguments.GetDictionary(2)) // the attachment rectangle (parameters: TOP, BOTTOM, LEFT, RIGHT)
                    attachmentRect = getRectFromJSRect(rectDictionary);

                // skip preview for cloud story
                var attachment = list[0];
                var attachmentType = CommonOperations.GetAttachmentType(attachment);

                // Email and Outlook message attachments get the mail preview balloon, except cloud
                // attachments, which fall through to the PDF or generic balloon.
                if (!(attachment is ReceivedCloudAttachment))
                {
                    if (attachmentType == UIUtils.FileItemType.Email || attachmentType == UIUtils.FileItemType.OutlookMessage)
                    {
                        balloonManager.ShowBalloon<ControlBalloonMailDetail>(list[0], webBrowser, attachmentRect, BalloonAlignment.Bottom);
                        return;
                    }
                }

                // The sender passed to the balloon is null when no display info matches the
                // attachment ids.
                if (ControlBalloonPdfAttachmentDetail.IsPdf(attachment))
                {
                    var mailDisplayInfo = getMailDisplayInfoFromAttachmentIds(messageArguments.GetString(1));
                    balloonManager.ShowBalloon<ControlBalloonPdfAttachmentDetail>(list[0], webBrowser, attachmentRect, BalloonAlignment.Bottom, mailDisplayInfo?.MailEnvelope.From);
                }
                else
                {
                    var mailDisplayInfo = getMailDisplayInfoFromAttachmentIds(messageArguments.GetString(1));
                    balloonManager.ShowBalloon<ControlBalloonAttachmentDetail>(list[0], webBrowser, attachmentRect, BalloonAlignment.Bottom, mailDisplayInfo?.MailEnvelope.From);
                }


                return;
            }

            balloonManager.HideBalloon();
        }

        /// <summary>
        /// Leaving any attachment hides the current balloon, whichever type it is.
        /// </summary>
        private void OnAttachmentMouseLeave(CefProcessMessage message, CefListValue messageArguments)
        {
            balloonManager.HideBalloon();
        }

        /// <summary>
        ///     Method is calling when user double-click on attachment request saving or opening of given files
        /// </summary>
        /// <param name="message"></param>
        /// <param name="messageArguments"></param>
        [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
        private void OnAttachmentOpen(CefProcessMessage message, CefListValue messageArguments)
        {
            // Only the first resolved attachment is opened or saved, even when several ids are
            // passed. An empty list does nothing.
            var attachments = getAttachmentsFromAttachmentIds(messageArguments.GetString(1));
            var mailDisplayInfo = getMailDisplayInfoFromAttachmentIds(messageArguments.GetString(1));
            if (attachments.Count > 0)
                CommonOperations.OpenOrSaveAttachment(GetDialogOwner(), attachments[0]);
        }
    }
}
