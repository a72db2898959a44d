/*
 * Base for header renderers of one display-info type. The public IMessageBehaviorHandler methods
 * cast the info to T and pass it to protected virtual methods that subclasses override. The
 * default header writes an avatar block, then center and right blocks filled by
 * ComposeHeaderContent and ComposeHeaderRightContent. Avatar URLs come from a shared
 * MessageAvatarCache and images registered in ImageProtocol.
 */
using MailClient.Avatar;
using MailClient.HtmlConversion;
using MailClient.Mail;
using MailClient.Storage.Application.Contact;
using MailClient.UI.Mail;
using MailClient.Resources;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using InternetProtocol;
using System.Windows.Forms;
using MailClient.Settings;

namespace MailClient.UI.Controls.ControlMessageDetail;

internal abstract class MessageBehaviorHandlerBase<T> : IMessageBehaviorHandler where T :MessageDisplayInfo
{
    private readonly DesktopAvatarManager avatarManager;
    private readonly Control parentControl;

    private readonly MessageAvatarCache avatarCache;

    public MessageBehaviorHandlerBase(Control parentControl,
                                        DesktopAvatarManager avatarManager,
                                        MessageAvatarCache avatarCache)
    {
        this.parentControl = parentControl;
        this.avatarManager = avatarManager;
        this.avatarCache = avatarCache;
    }

    /// <summary>
    /// The cast throws InvalidCastException when the info is not a T, so a handler must only
    /// receive infos of its own kind.
    /// </summary>
    public void GetHtmlForMessageHeader(MessageDisplayInfo displayInfo, MailClient.Storage.Application.Contact.ContactItem contact, string messageId, TextWriter htmlWriter, StringBuilder javaScriptBuilder)
    {
        GetHtmlForMessageHeader((T)displayInfo, contact, messageId, htmlWriter, javaScriptBuilder);
    }

    public void GetHtmlForMessageHeader(
        MessageDisplayInfo displayInfo,
        MailClient.Storage.Application.Contact.ContactItem contact,
        string messageId, StringBuilder htmlbuilder,
        StringBuilder javaScriptBuilder)
    {
        // Wraps the builder in a StringWriter so both overloads share the one TextWriter-based
        // implementation.
        GetHtmlForMessageHeader((T)displayInfo, contact, messageId, new StringWriter(htmlbuilder), javaScriptBuilder);
    }

    public void HandleAction(MessageDisplayInfo displayInfo, string action, string messageId)
    {
        HandleAction((T)displayInfo, action, messageId);
    }

    protected virtual void HandleAction(T displayInfo, string action, string messageId)
    {

    }

    protected virtual void GetHtmlForMessageHeader(T displayInfo, MailClient.Storage.Application.Contact.ContactItem contact, string messageId, TextWriter htmlWriter, StringBuilder javaScriptBuilder)
    {
        htmlWriter.WriteLine("<div class='header_content'>");

        htmlWriter.Write("\t<div class='avatar_container' style='");
        // Avatars are hidden with an inline style rather than left out, so the markup has the same
        // shape whatever the setting.
        htmlWriter.Write(Program.Settings.ShowAvatarsInMessageDetail ? string.Empty : "display: none");
        htmlWriter.WriteLine("'>");

        htmlWriter.Write("\t\t<img src='");

        // The URL sits inside a single-quoted attribute, hence the escaping. An empty URL makes
        // the image fail to load, and onerror then hides it.
        htmlWriter.WriteAsEscapedHtmlAttributeValue(GetContactUrl(contact, displayInfo));

        htmlWriter.Write("' class='avatar' onerror='this.style.visibility = \"hidden\"' alt='");
        htmlWriter.WriteAsEscapedHtmlAttributeValue(Resources.UI_base.Avatar);
        htmlWriter.WriteLine("'/>");

        htmlWriter.WriteLine("\t\t<div class='onlineStatus onlineStatus_gray'></div>");

        htmlWriter.WriteLine("\t</div>");

        htmlWriter.WriteLine("\t<div class='header_center'>");
        this.ComposeHeaderContent(displayInfo, messageId, htmlWriter);
        htmlWriter.WriteLine("\t</div>");

        htmlWriter.WriteLine("\t<div class='header_right'>");
        this.ComposeHeaderRightContent(displayInfo, messageId, htmlWriter);
        htmlWriter.WriteLine("\t</div>");

        htmlWriter.WriteLine("</div>");
    }

    protected virtual void ComposeHeaderContent(T info, string messageId, TextWriter htmlWriter) { }
    protected virtual void ComposeHeaderRightContent(T info, string messageId, TextWriter htmlWriter)
    {
        // The click handler toggles the checkbox itself, then cancels the default action and stops
        // propagation so the click goes no further. It calls themeSwitched with the message ID and
        // new state only when the page defines that function.
        htmlWriter.Write(@"
				<label class='switch' onclick='this.firstElementChild.checked = !this.firstElementChild.checked; event.preventDefault(); event.cancelBubble = true; event.stopPropagation(); if (typeof themeSwitched !== ""undefined"") themeSwitched(""");
        // The message ID lands inside a double-quoted script string within the onclick attribute,
        // so it is written with attribute escaping.
        htmlWriter.WriteAsEscapedHtmlAttributeValue(messageId);
        htmlWriter.WriteLine(@""", this.firstElementChild.checked);'>
				  <input type='checkbox' checked=true>
				  <span class='slider round'></span>
						<div class='theme_switcher'>
						<div class='theme_switcher_icon theme_switcher_light'></div><div class='theme_switcher_icon theme_switcher_dark'></div>
					</div>
				</label>");
    }

    /// <summary>
    /// Subclasses override this; the default empty string leaves the avatar image without a source.
    /// </summary>
    public virtual string GetContactUrl(ContactItem? contact, MessageDisplayInfo info)
    {
        return string.Empty;
    }

    protected string GetContactUrl(ContactItem? contact, string contactId, MailAddress from)
    {
        // Turns the cached image key for the sender into an ImageProtocol URL.
        return ImageProtocol.GetImageUrl(StoreToCache(contact, contactId, from), Size.Empty, false);
    }

    /// <summary>
    /// Keyed by sender address, so all messages from one address share one avatar, and the contact
    /// only matters on the first miss. On a miss the avatar, with fallback, is rendered at the
    /// cache's size. It is added to ImageProtocol only if its key is not already there, so an image
    /// shared by several addresses is registered once.
    /// </summary>
    private string StoreToCache(ContactItem? contact, string contactId, MailAddress from)
    {
        if (!this.avatarCache.TryGetValue(from.Address, out var result))
        {
            var avatar = AvatarHelper.GetAvatarWithFallback(contact, from.Address, this.avatarManager, from.Name);

            if (!ImageProtocol.ContainsKey(avatar!.Key))
            {
                ImageProtocol.AddImage(avatar.Key, avatar.GetImage(this.avatarCache.AvatarSize));
            }

            result = avatar.Key;

            this.avatarCache.Store(from.Address, result);
        }

        return result;
    }
}
