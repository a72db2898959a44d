/*
 * Serves the browser's custom scheme requests for mail content. It keeps two static registries:
 * open messages under random GUID ids, and inline content under content ids with reference counts.
 * A page registers a message with AddMessage and loads a URL built from the returned id. For each
 * request, ProcessRequest resolves the URL to a message id and an action, then sets the inherited
 * stream and the contentType and mailInfo fields. GetResponseHeaders runs after it and builds the
 * headers from those fields. The factory at the end creates a fresh handler for every request, so
 * these per-instance fields hold one request's state.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using MailClient;
using MailClient.Attachments;
using MailClient.Mail;
using MailClient.Storage.Application.Mail;
using MailClient.UI.Controls.ControlMessageDetail;
using MailClient.UI.Mail;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using Xilium.CefGlue;
using Timer = System.Threading.Timer;

namespace InternetProtocol
{
    public sealed class MsgProtocol : BaseProtocol
    {
        /// <summary>
        /// Keys are compared by their characters, not by the string they slice. So the key "abc",
        /// taken from offset 4 of "cid:abc", matches a lookup built from a separate "abc" string.
        /// </summary>
        private sealed class CidComparer : IEqualityComparer<ReadOnlyMemory<char>>
        {
            public bool Equals(ReadOnlyMemory<char> x, ReadOnlyMemory<char> y)
            {
                return x.Span.SequenceEqual(y.Span);
            }

            public int GetHashCode([DisallowNull] ReadOnlyMemory<char> obj)
            {
                ReadOnlySpan<char> v = obj.Span;
                return v.GetDeterministicHashCode();
            }
        }

        /// <summary>
        /// For URLs under this prefix, the text after it is a message id, optionally followed by
        /// "/" and an action such as "viewable" or "cid:x".
        /// </summary>
        public const string DummyRead = "msg://dummy_read/";

        /// <summary>
        /// This starts with DummyRead, so any code that checks prefixes must test this one first.
        /// ProcessRequest does so and answers these URLs with an empty text/html body.
        /// </summary>
        public const string DummyReadEmpty = "msg://dummy_read/empty/";

        public const string DummyCompose = "msg://dummy_compose/";

        public const string DummyBase = "msg://dummy/";

        /// <summary>
        /// A marker that CreateUniqueDummyUrl appends after DummyReadEmpty. CreateAbsoluteUrl
        /// leaves any command starting with it unchanged.
        /// </summary>
        private const string DUMMY = @"dummy";

        /// <summary>
        /// Static and shared by every handler instance; every method here that writes to it first
        /// locks the dictionary itself. Keys are the GUID strings returned by AddMessage.
        /// </summary>
        private static Dictionary<string, ActiveItemInfo> activeMails = new Dictionary<string, ActiveItemInfo>();
        /// <summary>
        /// Set by ProcessRequest from the registry. GetResponseHeaders reads it for the sandbox
        /// flag, and OnReadError reads it for the exception callback.
        /// </summary>
        private ActiveItemInfo mailInfo;
        /// <summary>
        /// Null means ProcessRequest has not chosen a type, and GetResponseHeaders then sends no
        /// headers at all.
        /// </summary>
        private string contentType;

        /// <summary>
        /// Keys are content ids without a leading "cid:". Each value counts how many AddContent
        /// registrations are still undisposed.
        /// </summary>
        private static Dictionary<ReadOnlyMemory<char>, InlineContentReference> activeContent =
            new Dictionary<ReadOnlyMemory<char>, InlineContentReference>(new CidComparer());

        public delegate void ExceptionDelegate(IMailInfo displayInfo, Exception e);

        /// <summary>
        /// A random prefix, fixed per process, for the ids of the placeholder divs that replace PGP
        /// blocks. Page code can use it to find those divs.
        /// </summary>
        public static string PgpMessageId = $"pgp_message{Guid.NewGuid().ToString()}";
        /// <summary>
        /// Numbers the placeholders within one handler, giving ids like PgpMessageId + "1",
        /// PgpMessageId + "2".
        /// </summary>
        private int pgpMessageCounter;

        /// <summary>
        /// The plain pairing of a mail and its view used by the AddMessage overloads. Because it is
        /// not a MailDisplayInfo, GetMessageIdsForMail never finds these entries.
        /// </summary>
        internal class DisplayInfo : IMailInfo
        {
            public DisplayInfo(IMail mail, MailView view)
            {
                Mail = mail;
                View = view;
            }
            public IMail Mail { get; }
            public MailView View { get; }
        }

        /// <summary>
        /// The registry entry. Its properties are only set in the constructor, so ReplaceMessage
        /// swaps in a whole new entry rather than editing one.
        /// </summary>
        internal class ActiveItemInfo
        {
            public ActiveItemInfo(IMailInfo mailInfo, ExceptionDelegate exceptionDelegate, bool sandbox)
            {
                MailInfo = mailInfo;
                ExceptionDelegate = exceptionDelegate;
                Sandbox = sandbox;
            }

            public IMailInfo MailInfo { get; private set; }

            public ExceptionDelegate ExceptionDelegate { get; private set; }

            public bool Sandbox { get; private set; }
        }

        /// <summary>
        /// Wraps raw HTML in a minimal composed message so it can be served like a mail. It uses
        /// UTC now, invalid addresses, empty recipient lists and a placeholder message id, with a
        /// single utf-8 text/html part.
        /// </summary>
        public static string AddMessage(MailClient.Streams.ScatteredMemoryStream html, bool sandbox = false)
        {
            var emptyList = new MailAddressCollection();
            var envelope = new MailEnvelope(DateTime.UtcNow, string.Empty, MailAddress.Invalid, MailAddress.Invalid, MailAddress.Invalid,
                                           emptyList, emptyList, emptyList, new MessageIdCollection(), new MessageIdCollection(), new MessageId("a@a"));
            var part = new MailComposer.MimePart(html)
            {
                CharSet = "utf-8",
                MediaType = "text/html"
            };
            var composer = new MailComposer(envelope, part);

            return AddMessage(new DisplayInfo(composer, new MailView(composer, null)), null, sandbox);
        }

        public static string AddMessage(IMail message, ExceptionDelegate exceptionDelegate, bool sandbox = false)
        {
            return AddMessage(new DisplayInfo(message, new MailView(message, null)), exceptionDelegate, sandbox);
        }

        /// <summary>
        /// Throws on a null mailInfo. Otherwise it stores the entry under a new GUID and returns
        /// that id, which the caller embeds after DummyRead or DummyCompose.
        /// </summary>
        public static string AddMessage(IMailInfo mailInfo, ExceptionDelegate exceptionDelegate, bool sandbox = false)
        {
            if (mailInfo == null)
            {
                throw new ArgumentNullException("message");
            }

            string id = Guid.NewGuid().ToString();

            ActiveItemInfo itemInfo = new (mailInfo, exceptionDelegate, sandbox);

            lock (activeMails)
            {
                activeMails.Add(id, itemInfo);
            }

            return id;
        }

        /// <summary>
        /// Keeps the original exception callback and sandbox flag and replaces only the mail and
        /// view. The dictionary indexer throws KeyNotFoundException if the id was never added or
        /// was already removed.
        /// </summary>
        public static void ReplaceMessage(string messageId, IMail message, MailView view)
        {
            lock (activeMails)
            {
                var oldValue = activeMails[messageId];
                activeMails[messageId] = new ActiveItemInfo(new DisplayInfo(message, view), oldValue.ExceptionDelegate, oldValue.Sandbox);
            }
        }

        /// <summary>
        /// Returns null for an unknown id instead of throwing.
        /// </summary>
        public static IMailInfo GetMessageInfo(string messageId)
        {
            lock (activeMails)
            {
                return activeMails.TryGetValue(messageId, out var displayInfo) ? displayInfo.MailInfo : null;
            }
        }

        /// <summary>
        /// Removing an unknown id does nothing. Later requests for a removed id are rejected by
        /// ProcessRequest.
        /// </summary>
        public static void RemoveMessage(string messageId)
        {
            lock (activeMails)
            {
                activeMails.Remove(messageId);
            }
        }

        /// <summary>
        /// Matches only entries whose info is a MailDisplayInfo wrapping an equal mail. The list is
        /// built inside the lock, so callers get a snapshot.
        /// </summary>
        public static List<string> GetMessageIdsForMail(IMail mail)
        {
            lock (activeMails)
            {
                return activeMails.Where(kvp => kvp.Value.MailInfo is MailDisplayInfo mdi && mail.Equals(mdi.MailItem))
                                  .Select(kvp => kvp.Key).ToList();
            }
        }

        /// <summary>
        /// Attachments without a ContentId are skipped. The rest are registered under their own id.
        /// </summary>
        public static IDisposable AddContent(IEnumerable<IAttachment> contents)
        {
            return AddContent(contents.Where(a => a.ContentId != null).Select(a => (a.ContentId, (IAttachmentBase)a)));
        }

        /// <summary>
        /// Each id is counted once per occurrence. For example, two calls that each add "cid:logo"
        /// leave a count of 2, and disposing one releaser drops it to 1 and keeps the entry. The
        /// first attachment registered under an id stays; later ones only raise the count.
        /// </summary>
        public static IDisposable AddContent(IEnumerable<(string, IAttachmentBase)> contents)
        {
            List<ReadOnlyMemory<char>> cids = new List<ReadOnlyMemory<char>>();

            lock (activeContent)
            {
                foreach (var (contentId, contentAttachment) in contents)
                {
                    if (contentId != null)
                    {
                        // The prefix check is case-sensitive, so "CID:x" is stored whole as
                        // "CID:x".
                        var cid = contentId.StartsWith("cid:") ? contentId.AsMemory(4) : contentId.AsMemory();
                        cids.Add(cid);

                        if (!activeContent.TryGetValue(cid, out var value))
                        {
                            activeContent[cid] = new InlineContentReference(contentAttachment);
                        }
                        else
                        {
                            value.count++;
                        }
                    }
                }
            }

            // The caller must dispose the result to release these ids. Until then, IsActiveContent
            // and ProcessRequest can serve them.
            return new InlineContentReleaser(activeContent, cids);
        }

        public static string CreateUniqueDummyUrl() => DummyReadEmpty + DUMMY + Guid.NewGuid().ToString();

        public static string TranslateRequestUrl(CefRequest request) => CreateAbsoluteUrl(request.FirstPartyForCookies, request.Url);

        public static string CreateAbsoluteUrl(string messageUri, string relative)
        {
            string result = relative;
            if (result.StartsWith("cid:", StringComparison.InvariantCultureIgnoreCase)
                || result.StartsWith("attachment:", StringComparison.InvariantCultureIgnoreCase))
            {
                try
                {
                    if (!string.IsNullOrEmpty(messageUri) && messageUri.StartsWith("msg://", StringComparison.InvariantCultureIgnoreCase))
                    {
                        var uri = new Uri(messageUri);
                        string prefix = new UriBuilder(uri.Scheme, uri.Host, -1, uri.Segments[1]).Uri?.ToString();

                        result = prefix + result;
                    }
                }
                catch
                {
                    return null;
                }
            }
            else if (result.StartsWith(DummyRead, StringComparison.InvariantCultureIgnoreCase))
            {
                var command = result.AsSpan()[DummyRead.Length..];

                int slashInd = command.IndexOf('/');

                // Requires a non-empty message id before the slash and at least one character
                // after it.
                if (slashInd > 0 && slashInd < command.Length - 1)
                {
                    command = command[(slashInd + 1)..].TrimEnd('/');
                    if (!command.StartsWith("viewable") && !command.StartsWith("printable")
                        && !command.StartsWith("cid:") && !command.StartsWith("attachment:")
                        && !command.StartsWith(DUMMY))
                    {
                        result = command.ToString();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Only a case-sensitive "cid:" prefix is looked up. Any other URL reports false.
        /// </summary>
        public static bool IsActiveContent(string url)
        {
            if (url.StartsWith("cid:"))
            {
                lock (activeContent)
                {
                    var mem = url.AsMemory(4);
                    return activeContent.ContainsKey(mem);
                }
            }

            return false;
        }

        /// <summary>
        /// Returning false rejects the request. Every accepted path calls callback.Continue before
        /// returning true, with stream and contentType already set for GetResponseHeaders.
        /// </summary>
        protected override bool ProcessRequest(CefRequest request, CefCallback callback)
        {
            string url;

            if (cancellationTokenSource.IsCancellationRequested)
            {
                return false;
            }

            url = TranslateRequestUrl(request);

            // Cleared first so a rejected request cannot leave the type from an earlier call in
            // place.
            contentType = null;

            if (string.IsNullOrEmpty(url))
            {
                return false;
            }

            if (url.StartsWith(DummyReadEmpty))
            {
                contentType = "text/html";
                callback.Continue();
                return true;
            }

            bool composing = false;
            string messageId;
            if (url.StartsWith("cid:"))
            {

                lock (activeContent)
                {
                    ReadOnlyMemory<char> mem = url.AsMemory(4);
                    if (activeContent.TryGetValue(mem, out var r))
                    {
                        stream = r.attachment.ContentStream;
                        contentType = r.attachment.ContentType;
                        callback.Continue();
                        return true;
                    }
                }

                return false;
            }
            else
            {
                // Rejects URLs no longer than the shorter prefix, since those cannot carry a
                // message id.
                if (url.Length <= Math.Min(DummyRead.Length, DummyCompose.Length))
                {
                    return false;
                }

                if (url.StartsWith(DummyRead))
                {
                    messageId = url.Substring(DummyRead.Length);
                }
                else if (url.StartsWith(DummyCompose))
                {
                    messageId = url.Substring(DummyCompose.Length);
                    composing = true;
                }
                else
                {
                    // Any other URL is taken whole as the message id, for example a bare GUID.
                    messageId = url;
                }
            }

            ReadOnlySpan<char> action = default;

            // The id ends at the first slash. The rest, minus trailing slashes, becomes the
            // action, so "abc/viewable/" gives id "abc" and action "viewable".
            int index = messageId.IndexOf('/');
            if (index != -1)
            {
                action = messageId.AsSpan(index + 1).TrimEnd('/');
                messageId = messageId.Substring(0, index);
            }

            if (!activeMails.TryGetValue(messageId, out mailInfo) || mailInfo == null)
            {
                return false;
            }

            try
            {
                // A disposed view throws here and is treated the same as a missing one.
                if (mailInfo.MailInfo.View == null)
                {
                    return false;
                }
            }
            catch (ObjectDisposedException)
            {
                return false;
            }

            try
            {
                // With no action, the whole raw message is served as message/rfc822.
                if (action == string.Empty.AsSpan())
                {
                    stream = mailInfo.MailInfo.View.Stream;
                    contentType = "message/rfc822";
                }
                else if (action.StartsWith("viewable") || action.StartsWith("viewable-plain") || action.StartsWith("printable"))
                {
                    // Locking on the type serializes display rendering across all handler
                    // instances.
                    lock (typeof(MsgProtocol))
                    {
                        // Flags come from suffixes in the action. For example,
                        // "viewable-plain-nocss-markpgp" sets plain, nocss and markpgp.
                        bool printable = action.StartsWith("printable"),
                             nocss = action.Contains("-nocss", StringComparison.Ordinal),
                             markpgp = action.Contains("-markpgp", StringComparison.Ordinal),
                             plain = action.StartsWith("viewable-plain");

                        // A TranslationsCacheException is retried once. A second one ends the loop
                        // with an empty utf-8 text body.
                        bool retry = true;
                        while (true)
                        {
                            try
                            {
                                IDisplayInformation info;
                                // Display information the mail info supplies itself wins. The
                                // computed variants below are used only when it has none.
                                if (mailInfo.MailInfo is not IDisplayInformationSource source || !source.TryGetDisplayInformation(out info))
                                {
                                    if (printable)
                                    {
                                        // "printable-plain" selects plain text.
                                        // "printable-nolinks" turns links off. Bare "printable"
                                        // gives an empty configuration, meaning not plain, with
                                        // links.
                                        var printConfiguration = action.Slice("printable".Length).TrimStart('-');
                                        info = BaseCommonOperations.GetBestDisplayInformationForPrint(mailInfo.MailInfo.View, printConfiguration.SequenceEqual("plain"), !printConfiguration.SequenceEqual("nolinks"));
                                    }
                                    else if (nocss)
                                    {
                                        info = BaseCommonOperations.GetBestDisplayInformationWithoutStyles(mailInfo.MailInfo.View, plain, !composing);
                                    }
                                    else
                                    {
                                        info = BaseCommonOperations.GetBestDisplayInformation(mailInfo.MailInfo.View, plain);
                                    }
                                }
                                contentType = info.ContentType;
                                if (markpgp
                                    && info is IInlinePgpDisplayInformation pgpInfo)
                                {
                                    // Each PGP block in the content is replaced by an empty div
                                    // with the next numbered id.
                                    stream = pgpInfo.GetContentStreamAndPgpBlocks(text => Task.FromResult($"<div id=\"{PgpMessageId}{++pgpMessageCounter}\"></div>"));
                                }
                                else if (contentType.StartsWith("text/plain", StringComparison.OrdinalIgnoreCase)
                                         || contentType.StartsWith("text/html", StringComparison.OrdinalIgnoreCase)
                                         || contentType.StartsWith("image/jpeg", StringComparison.OrdinalIgnoreCase)
                                         || contentType.StartsWith("image/png", StringComparison.OrdinalIgnoreCase)
                                         || contentType.StartsWith("image/gif", StringComparison.OrdinalIgnoreCase))
                                {
                                    stream = info.ContentStream;
                                }
                                else if (contentType.StartsWith("text/", StringComparison.OrdinalIgnoreCase))
                                {
                                    //just to be sure, check if content type is something else; otherwise force plain text
                                    stream = info.ContentStream;
                                    contentType = "text/plain";
                                }
                                else
                                {
                                    // Non-text types get an empty body, so nothing else is
                                    // rendered from this path.
                                    stream = Stream.Null;
                                    contentType = "text/plain; charset=utf-8";
                                }
                                break;
                            }
                            catch (TranslationsCacheException)
                            {
                                if (retry) retry = false;
                                else
                                {
                                    stream = Stream.Null;
                                    contentType = "text/plain; charset=utf-8";
                                    break;
                                }
                            }
                        }
                    }
                }
                else if (action.StartsWith("cid:"))
                {
                    lock (typeof(MsgProtocol))
                    {
                        // Drops the "cid:" prefix and any query, so "cid:img1?x=1" looks up
                        // "img1".
                        ReadOnlySpan<char> rest = action.Slice(4);
                        int ind = rest.IndexOf('?');
                        if (ind != -1)
                        {
                            rest = rest.Slice(0, ind);
                        }
                        string cid = rest.ToString();


                        IMimePart part = mailInfo.MailInfo.View.GetMimePartByContentId(cid);

                        // When the message has no part with this id, registered inline content is
                        // tried before the request is rejected.
                        if (part == null)
                        {
                            lock (activeContent)
                            {
                                ReadOnlyMemory<char> mem = cid.AsMemory();
                                if (activeContent.TryGetValue(mem, out var r))
                                {
                                    stream = r.attachment.ContentStream;
                                    contentType = r.attachment.ContentType;
                                    callback.Continue();
                                    return true;
                                }
                            }

                            return false;
                        }

                        // A registered handler for the part's media type is used, with
                        // GenericHandler as the fallback.
                        var handler = DisplayHandlerRegistry.HandlerRegistry.Get(part.ContentType.MediaType) ?? new GenericHandler();

                        //do not process
                        var info = handler.GetDisplayInformation(part, false);

                        stream = info.ContentStream;
                        contentType = info.ContentType;
                    }
                }
                else if (action.StartsWith("attachment:"))
                {
                    // "attachment:" is 11 characters. The rest must be a zero-based index within
                    // the view's attachment list, or the request is rejected.
                    string numberString = action.Slice(11).ToString();
                    int number;

                    if (int.TryParse(numberString, out number) && number < mailInfo.MailInfo.View.Attachments.Count && number >= 0)
                    {
                        var part = ((MimePartAttachment)mailInfo.MailInfo.View.Attachments[number]).MimePart;

                        var handler = DisplayHandlerRegistry.HandlerRegistry.Get(part.ContentType.MediaType) ?? new GenericHandler();

                        //do not process
                        var info = handler.GetDisplayInformation(part, false);

                        stream = info.ContentStream;
                        contentType = info.ContentType;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (NotDownloadedException e)
            {
                mailInfo.ExceptionDelegate?.Invoke(mailInfo.MailInfo, e);
                stream = Stream.Null;
                callback.Continue();
                return true;
            }
            catch (IOException e)
            {
                var ex = new NotDownloadedException(e);
                mailInfo.ExceptionDelegate?.Invoke(mailInfo.MailInfo, ex);
                stream = Stream.Null;
                callback.Continue();
                return true;
            }
            catch (SqliteException e) when (e.SqliteErrorCode == 1)
            {
                var ex = new NotDownloadedException(e);
                mailInfo.ExceptionDelegate?.Invoke(mailInfo.MailInfo, ex);
                stream = Stream.Null;
                callback.Continue();
                return true;
            }
            catch when (Program.ShuttingDown)
            {
                stream = Stream.Null;
                callback.Continue();
                return true;
            }


            callback.Continue();
            return true;
        }

        /// <summary>
        /// Clears only this request's state. Both static registries are left as they are.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            mailInfo = null;
            contentType = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only I/O failures during reading are forwarded to the message's callback.
        /// </summary>
        protected override void OnReadError(Exception ex)
        {
            if (ex is IOException ioe)
            {
                mailInfo?.ExceptionDelegate?.Invoke(mailInfo.MailInfo, ioe);
            }
        }

        protected override void GetResponseHeaders(CefResponse response, out long responseLength, out string redirectUrl)
        {
            // A length of -1 leaves the size unknown, so the body is read until the stream ends.
            responseLength = -1;
            redirectUrl = null;

            if (contentType == null)
            {
                return;
            }

            var contentType2 = contentType.AsSpan();
            // MimeType gets the type without parameters: "text/plain; charset=utf-8" becomes
            // "text/plain". The full value still goes in the Content-Type header.
            var finalContentTypeIndex = contentType2.IndexOf(';');
            if (finalContentTypeIndex > 0)
            {
                contentType2 = contentType2[..finalContentTypeIndex];
            }

            NameValueCollection headers = new NameValueCollection
                                          {
                                              { "Content-Type", contentType },
                                              { "Access-Control-Allow-Origin", "*" }
                                          };

            // Sandboxed messages get a policy with default-src 'none' and no script-src, so no
            // scripts are allowed. Styles, images, media and fonts come only from the listed
            // schemes.
            if (mailInfo is {Sandbox: true})
            {
                headers.Add("Content-Security-Policy",
                            "default-src 'none'; style-src http: https: cid: 'self' 'unsafe-inline'; img-src http: https: cid: data: attachment: img: file: 'self'; media-src http: https: cid: 'self'; font-src http: https: cid: 'self'");
            }

            response.SetHeaderMap(headers);
            response.MimeType = contentType2.ToString();
            response.Status = (int)HttpStatusCode.OK;
            response.StatusText = "OK";
        }

        /// <summary>
        /// Starts at 1 for the registration that created it.
        /// </summary>
        private class InlineContentReference
        {
            public int count;

            public readonly IAttachmentBase attachment;

            public InlineContentReference(IAttachmentBase attachment)
            {
                this.attachment = attachment;
                count = 1;
            }
        }

        // ReSharper disable once RedundantNameQualifier
        private class InlineContentReleaser : IDisposable
        {
            // ReSharper disable once SuggestBaseTypeForParameter
            // ReSharper disable once RedundantNameQualifier
            private readonly Dictionary<ReadOnlyMemory<char>, InlineContentReference> activeContent;

            /// <summary>
            /// The ids this releaser owns, one per registration, including repeats.
            /// </summary>
            private readonly List<ReadOnlyMemory<char>> cids;

            // ReSharper disable once SuggestBaseTypeForParameter
            // ReSharper disable once RedundantNameQualifier
            public InlineContentReleaser(Dictionary<ReadOnlyMemory<char>, InlineContentReference> activeContent, List<ReadOnlyMemory<char>> cids)
            {
                this.activeContent = activeContent;
                this.cids = cids;
            }

            /// <summary>
            /// Decrements each owned id and removes it at zero. Ids already gone are skipped.
            /// Clearing the list makes a second Dispose a no-op.
            /// </summary>
            public void Dispose()
            {
                lock (activeContent)
                {
                    foreach (var contentId in cids)
                    {
                        if (activeContent.TryGetValue(contentId, out var reference))
                        {
                            reference.count--;
                            if (reference.count <= 0)
                            {
                                activeContent.Remove(contentId);
                            }
                        }
                    }

                    cids.Clear();
                }
            }
        }
    }

    /// <summary>
    /// A new handler for every request keeps each request's mailInfo and contentType separate.
    /// </summary>
    public class MsgProtocolHandlerFactory : CefSchemeHandlerFactory
    {
        protected override CefResourceHandler Create(CefBrowser browser, CefFrame frame,
                                                     string schemeName, CefRequest request) =>
            new MsgProtocol();
    }
}
