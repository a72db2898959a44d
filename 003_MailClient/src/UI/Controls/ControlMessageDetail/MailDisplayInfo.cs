/*
 * Wraps one mail for the message detail view, decoding it on demand, building its MailView and
 * deciding whether blocked external content and tracking pixels may be shown. Most getters call
 * checkIfInitialized first. So the first read of Mail, View, LinkedResources or a display flag
 * does the decoding, view creation and privacy decision, under a lock on the instance.
 * OriginalMail keeps the mail as given, while the mail field is replaced by the decoder result
 * when DecoderFactory says decoding is needed. WhenHeadersReadyAsync also locks on the instance
 * and reads Mail, so it initializes first; the two attachment-style flags use their own lock
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using InternetProtocol;
using MailClient.HtmlConversion;
using MailClient.Licensing;
using MailClient.Licensing.Restrictions;
using MailClient.Mail;
using MailClient.Security;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Mail;
using MailClient.UI.Mail;
using MailClient.UI.Security;
using MailClient.Settings;
using MailClient.Streams;

namespace MailClient.UI.Controls.ControlMessageDetail;

public class MailDisplayInfo : MessageDisplayInfo, IDisplayInformationSource
{
    /// <summary>
    /// Set by any step that hits IOException or NotDownloadedException; the getter forces
    /// initialization so callers also see failures from decoding and view creation.
    /// </summary>
    private bool notDownloaded;
    private bool displayUnsafeContent;
    private bool displayTrackingPixel;

    private bool askForEncryptionPassword;

    private readonly SecurityManager securityManager;
    private readonly PassphraseSource passphraseSource;
    /// <summary>
    /// True only while checkIfInitialized is running its steps.
    /// </summary>
    private bool initializing;

    /// <summary>
    /// Starts as the constructor's mail and becomes the decoder result after a successful
    /// DecodeMailIfNeeded; Mail, Decoder and View read this, while OriginalMail stays unchanged.
    /// </summary>
    private MailClient.Mail.IMail mail;
    private bool cloudAttachmentStyleShouldBeRemoved;
    private bool smartAttachmentStyleShouldBeRemoved;
    /// <summary>
    /// Cached by WhenHeadersReadyAsync so later callers get the same task; it stays null when
    /// fetching the header stream fails, which allows a retry.
    /// </summary>
    private Task? headersReadyTask;

    public MailDisplayInfo(
        ControlMessageDetail owner,
        MailClient.Mail.IMail mail,
        SecurityManager securityManager,
        PassphraseSource passphraseSource)
    {
        Owner = owner;
        this.OriginalMail = this.mail = mail;
        this.securityManager = securityManager;
        this.passphraseSource = passphraseSource;
    }

    /// <summary>
    /// Double-checked: the unlocked Initialized test skips the lock once initialization is done.
    /// The finally block sets Initialized even when a step throws, so a failed initialization is
    /// not repeated.
    /// </summary>
    private void checkIfInitialized()
    {
        if (Initialized)
        {
            return;
        }

        lock (this)
        {
            // Decoding, CreateView and the property reads below call getters that re-enter this
            // method on the same thread. Monitor lets the same thread take the lock again, so the
            // initializing flag is what makes those nested calls return at once instead of
            // recursing.
            if (Initialized || initializing)
            {
                return;
            }

            try
            {
                this.initializing = true;

                // Decoding must come first because CreateView builds the view from Mail, which
                // must already hold the decoded message.
                this.DecodeMailIfNeeded();
                this.CreateView();

                // The stored per-message flag seeds the decision; the settings checks below only
                // run while content is still blocked, so they can turn DisplayUnsafeContent on but
                // never off.
                if (this.MailItem != null)
                {
                    this.HasTrackingPixel = this.MailItem.HasTrackingPixel;
                    this.DisplayUnsafeContent = this.MailItem.Flags.HasFlag(MailFlags.DisplayUnsafeContent);
                }
                
                if (!this.DisplayUnsafeContent && Program.Settings.PrivacyExternalContentOption == PrivacyExternalContentOption.Enabled)
                {
                    this.DisplayUnsafeContent = true;
                }
                
                // With AllowSafeContentOnly, three exceptions are tried in order, each only while
                // content is still blocked: the sender address is whitelisted, the sender is a
                // whitelisted contact, or the message has a tracking pixel, the user chose to show
                // trackers and MailTracking is not restricted.
                if (!this.DisplayUnsafeContent && Program.Settings.PrivacyExternalContentOption == PrivacyExternalContentOption.AllowSafeContentOnly)
                {
                    // We need to check if certain content was whitelisted by the user.
                    if (Program.Settings.PrivacyExternalContentBlockExceptionsOptions.HasFlag(PrivacyExternalContentBlockExceptionsOptions.AllowFromWhiteListed))
                    {
                        this.DisplayUnsafeContent = MailClient.UI.Mail.CommonOperations.IsUnsafeContentWhitelistedAddress(this.MailEnvelope.From.Address);
                    }
                    if (!this.DisplayUnsafeContent && Program.Settings.PrivacyExternalContentBlockExceptionsOptions.HasFlag(PrivacyExternalContentBlockExceptionsOptions.AllowFromContact))
                    {
                        this.DisplayUnsafeContent = MailClient.UI.Mail.CommonOperations.IsUnsafeContentWhitelistedContact(this.MailEnvelope.From.Address);
                    }
                    if (!this.DisplayUnsafeContent && !Program.LicensingManager.IsFeatureRestricted(null, FeatureRestriction.RestrictedFeature.MailTracking, false) && Program.Settings.PrivacyExternalContentBlockExceptionsOptions.HasFlag(PrivacyExternalContentBlockExceptionsOptions.ShowTrackers) && this.HasTrackingPixel)
                    {
                        this.DisplayUnsafeContent = true;
                    }
                }
                
                // BlockAsk shows content without asking only for senders on the address whitelist,
                // and only when PrivacyExternalContentDisplayWhitelistSenders is set.
                if (!this.DisplayUnsafeContent && Program.Settings.PrivacyExternalContentOption == PrivacyExternalContentOption.BlockAsk && Program.Settings.PrivacyExternalContentDisplayWhitelistSenders)
                {
                    this.DisplayUnsafeContent = MailClient.UI.Mail.CommonOperations.IsUnsafeContentWhitelistedAddress(this.MailEnvelope.From.Address);
                }
                
                if (Program.Settings.PrivacyTrackingOption == PrivacyTrackingOptions.Always)
                {
                    displayTrackingPixel = true;
                }
                
                // If external content is shown while the MailTracking feature is restricted,
                // tracking pixels are shown along with it regardless of the tracking option.
                if(this.DisplayUnsafeContent && Program.LicensingManager.IsFeatureRestricted(null, FeatureRestriction.RestrictedFeature.MailTracking, false))
                {
                    this.DisplayTrackingPixel = true;
                }

                if (View != null)
                {
                    try
                    {
                        foreach (var linkedResource in View.LinkedResources)
                        {
                            var attachment = (MimePartAttachment)linkedResource;

                            // Keys are content IDs compared without regard to case, and the first
                            // part with a given ID wins, so "img1" followed by "IMG1" keeps only
                            // the first. A part without a ContentId gets a fresh GUID key, so it
                            // is still kept.
                            if (attachment.MimePart.ContentId == null ||
                                !linkedResources.ContainsKey(attachment.MimePart.ContentId))
                            {
                                linkedResources.Add(attachment.MimePart.ContentId ?? Guid.NewGuid().ToString(), linkedResource);
                            }
                        }
                    }
                    catch (IOException)
                    {
                        // An IOException during enumeration leaves the entries added so far in
                        // place and marks the message as not downloaded.
                        this.NotDownloaded = true;
                    }
                }
            }
            finally
            {
                Initialized = true;
                initializing = false;
            }
        }
    }

    public bool Initialized { get; private set; }

    public override MessageDisplayInfoType MessageDisplayInfoType => MessageDisplayInfoType.Mail;

    public override MailClient.Mail.IMail? Mail
    {
        get
        {
            this.checkIfInitialized();

            return mail;
        }
    }

    /// <summary>
    /// Reads the envelope of the original mail, so header data is available without triggering
    /// decoding or initialization.
    /// </summary>
    public override MailClient.Mail.IMailEnvelope? MailEnvelope => this.OriginalMail.Envelope;

    public MailClient.Mail.IMail OriginalMail { get; }

    /// <summary>
    /// Non-null only when the current mail, decoded or not, implements ICryptographicDecoder.
    /// </summary>
    public ICryptographicDecoder? Decoder
    {
        get
        {
            this.checkIfInitialized();

            return this.Mail as ICryptographicDecoder;
        }
    }

    public MailItem? MailItem => this.OriginalMail as MailItem;

    public override MailClient.Mail.MailView? View
    {
        get
        {
            this.checkIfInitialized();

            return base.View;
        }
        protected set => base.View = value;
    }
    /// <summary>
    /// Only stored MailItems can be unread; such an item is unread when its Seen bit is clear.
    /// </summary>
    public override bool IsUnread => this.MailItem is not null && (this.MailItem.Flags & MailFlags.Seen) == 0;

    public override bool IsRecent => this.MailItem?.IsRecent ?? false;

    public bool NotDownloaded
    {
        get
        {
            this.checkIfInitialized();

            return notDownloaded;
        }
        set => notDownloaded = value;
    }

    public bool DisplayUnsafeContent
    {
        get
        {
            this.checkIfInitialized();

            return displayUnsafeContent;
        }
        set => displayUnsafeContent = value;
    }

    public bool DisplayTrackingPixel
    {
        get
        {
            this.checkIfInitialized();

            return displayTrackingPixel;
        }
        set => displayTrackingPixel = value;
    }

    public bool ReloadAndAllowImages { get; set; }

    public bool HasTrackingPixel { get; set; }

    /// <summary>
    /// Setting this reruns decoding and view creation. DecodeMailIfNeeded passes the value as the
    /// interactive argument, so setting it to true lets decoding use the passphrase UI interaction.
    /// </summary>
    public bool AskForEncryptionPassword
    {
        get
        {
            this.checkIfInitialized();

            return this.askForEncryptionPassword;
        }
        set
        {
            this.askForEncryptionPassword = value;

            this.DecodeMailIfNeeded();
            this.CreateView();
        }
    }

    /// <summary>
    /// Filled only during initialization, so the public getter initializes before handing it out.
    /// </summary>
    private readonly Dictionary<string, MailClient.Mail.Attachment> linkedResources =
        new Dictionary<string, Attachment>(StringComparer.InvariantCultureIgnoreCase);

    public Dictionary<string, MailClient.Mail.Attachment> LinkedResources
    {
        get
        {
            this.checkIfInitialized();

            return this.linkedResources;
        }
    }

    public List<string> AttemptedURLs { get; } = new ();
    public List<string> AttemptedTrackingProviders { get; } = new ();
    public Dictionary<string, Attachment> AttachmentIDs { get; } = new ();

    private bool loadUnreferencedAttachments = true;

    public bool LoadUnreferencedAttachments
    {
        get => loadUnreferencedAttachments;
        set => loadUnreferencedAttachments = value;
    }

    /// <summary>
    /// False only for a stored MailItem that needs no decoding; any other mail type, and any mail
    /// that must be decoded, is read-only.
    /// </summary>
    public bool ReadOnly => (this.OriginalMail is MailClient.Storage.Application.Mail.MailItem) && !DecoderFactory.IsDecoderNeeded(this.OriginalMail) ? false : true;

    /// <summary>
    /// Sets Seen on the stored item; for other mail types the call does nothing.
    /// </summary>
    public override void MarkAsRead()
    {
        if (this.MailItem != null)
        {
            this.MailItem.Flags |= MailFlags.Seen;
        }
    }

    public override void RemoveRecentFlag()
    {
        if (this.MailItem != null)
        {
            this.MailItem.IsRecent = false;
        }
    }

    /// <summary>
    /// Two infos are equal when they have the same runtime type and wrap equal original mails,
    /// whatever their decoding state; GetHashCode hashes the same OriginalMail so equal infos hash
    /// alike.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj is null)
        {
            return false;
        }
        else if (ReferenceEquals(this, obj))
        {
            return true;
        }
        else if (this.GetType() != obj.GetType())
        {
            return false;
        }
        else
        {
            var item = (MailDisplayInfo)obj;
            return this.OriginalMail != null && this.OriginalMail.Equals(item.OriginalMail);
        }
    }

    public override int GetHashCode()
    {
        return 1110429310 + EqualityComparer<MailClient.Mail.IMail>.Default.GetHashCode(this.OriginalMail);
    }

    /// <summary>
    /// If building the view throws IOException, View keeps its previous value and the message is
    /// flagged as not downloaded.
    /// </summary>
    private void CreateView()
    {
        try
        {
            this.View = new MailClient.Mail.MailView(this.Mail);
        }
        catch (IOException)
        {
            this.NotDownloaded = true;
        }
    }

    /// <summary>
    /// Blocks on the asynchronous decoder creation to get its result synchronously. A null result
    /// leaves the mail field unchanged, and an IOException only marks the message as not
    /// downloaded.
    /// </summary>
    private void DecodeMailIfNeeded()
    {
        try
        {
            if (DecoderFactory.IsDecoderNeeded(this.OriginalMail))
            {
                var ret = MailClient.UI.Security.CommonOperations.CreateDecoderWithCallbacksAsync(
                    mail: this.OriginalMail,
                    securityManager: this.securityManager,
                    passphraseSource: this.passphraseSource,
                    interaction:
                    new PassphraseSourceUIInteraction(Owner.DialogOwner, false),
                    interactive: this.AskForEncryptionPassword)
                    .GetAwaiter().GetResult();

                if (ret != null)
                {
                    this.mail = ret;
                }
            }
        }
        catch (IOException)
        {
            this.NotDownloaded = true;
        }
    }

    public ITranslation? Translation { get; set; }

    /// <summary>
    /// Uses the translation already held, or else one cached for this message ID, and keeps it for
    /// later calls. When it is to be shown, each body's preferred part is checked: plain text first
    /// if the owner reads in plain text, otherwise HTML. A part qualifies unless its subtype
    /// conflicts with the translation's kind. For example, an HTML part is skipped for a plain
    /// translation, while a plain part with a plain translation, or any other subtype, qualifies at
    /// once.
    /// </summary>
    public bool TryGetDisplayInformation([NotNullWhen(true)] out IDisplayInformation? displayInformation)
    {
        var plainText = this.Owner.ShouldReadInPlainText();
        if (this.Translation is { } translation ||
            MailTranslationsCache.TryGetTranslation(this.OriginalMail.Envelope.MessageId.Id, out translation))
        {
            this.Translation = translation;

            if (translation.Show)
            {
                // Reading View here also runs initialization if it has not happened yet; the
                // null-forgiving operator assumes a view was built.
                foreach (var body in this.View!.Bodies)
                {
                    var part = body.GetBestRepresentation(plainText
                        ? new[] { "text/plain", "text/html" }
                        : new[] { "text/html", "text/plain" });

                    if ((!"plain".Equals(part.ContentType.Subtype, StringComparison.OrdinalIgnoreCase) || translation.IsPlain) &&
                        (!"html".Equals(part.ContentType.Subtype, StringComparison.OrdinalIgnoreCase) || !translation.IsPlain))
                    {
                        displayInformation = new MailTranslationDisplayInformation(translation, this);
                        return true;
                    }
                }
            }
        }

        displayInformation = null;
        return false;
    }

    /// <summary>
    /// Each style flag has its own lock object, so access to one never waits on the other or on
    /// initialization.
    /// </summary>
    public bool CloudAttachmentStyleShouldBeRemoved
    {
        get
        {
            lock (this.cloudAttachmentStyleShouldBeRemovedLock)
            {
                return this.cloudAttachmentStyleShouldBeRemoved;
            }
        }
        set
        {
            lock (this.cloudAttachmentStyleShouldBeRemovedLock)
            {
                this.cloudAttachmentStyleShouldBeRemoved = value;
            }
        }
    }

    public bool SmartAttachmentStyleShouldBeRemoved
    {
        get
        {
            lock (this.smartAttachmentStyleShouldBeRemovedLock)
            {
                return this.smartAttachmentStyleShouldBeRemoved;
            }
        }
        set
        {
            lock (this.smartAttachmentStyleShouldBeRemovedLock)
            {
                this.smartAttachmentStyleShouldBeRemoved = value;
            }
        }
    }

    public bool ContainsInlinePgp => this.MailItem != null && this.MailItem.Flags.HasFlag(MailFlags.ExtendedInlinePgpCluesFound);


    /// <summary>
    /// Field initializers run before the constructor body whatever their position, so both locks
    /// exist before any property is used.
    /// </summary>
    private readonly object cloudAttachmentStyleShouldBeRemovedLock = new object();
    private readonly object smartAttachmentStyleShouldBeRemovedLock = new object();

    /// <summary>
    /// Wraps a translation so that a failure while reading its content discards it from the owning
    /// info.
    /// </summary>
    private class MailTranslationDisplayInformation : TranslationDisplayInformation
    {
        private readonly MailDisplayInfo info;

        public MailTranslationDisplayInformation(ITranslation translation, MailDisplayInfo info)
            : base(translation)
        {
            this.info = info;
        }

        public override Stream ContentStream
        {
            get
            {
                try
                {
                    var result = base.ContentStream;

                    return result;
                }
                catch
                {
#pragma warning disable CS0420
                    // On any exception the stored translation is dropped, so the next
                    // TryGetDisplayInformation call goes back to MailTranslationsCache; the
                    // exception is then rethrown unchanged.
                    this.info.Translation = null;
#pragma warning restore CS0420

                    throw;
                }
            }
        }
    }

    public bool NeedsInlinePgpPassword { get; internal set; }

    public bool AnyInlinePgpEncrypted { get; internal set; }

    public bool HasTranslatableContentOutsidePgp { get; internal set; }

    /// <summary>
    /// Returns one shared task per instance that completes when the header stream is readable. The
    /// cancellation token only affects the call that creates the task; later callers get the cached
    /// task whatever token they pass.
    /// </summary>
    public Task WhenHeadersReadyAsync(CancellationToken cancellationToken)
    {
        lock (this)
        {
            if (this.headersReadyTask is { } task)
            {
                return task;
            }

            Stream headerStream;

            try
            {
                headerStream = this.Mail!.MimeStructure.HeaderStream;
            }
            catch (NotDownloadedException ex)
            {
                // The failure is returned as a faulted task and not cached, so a later call tries
                // again.
                this.NotDownloaded = true;

                return Task.FromException(ex);
            }

            if (headerStream is ScatteredMemoryStream)
            {
                headerStream.Dispose();

                // Scattered memory stream is always loaded and has no implcit side-effects.
                return this.headersReadyTask = Task.CompletedTask;
            }

            // A non-seekable stream, or one holding data, gets a zero-length asynchronous read on
            // the thread pool. It copies nothing, but a NotDownloadedException from it flags the
            // message and faults the cached task. The stream is disposed in every outcome.
            if (!headerStream.CanSeek || headerStream.Length > 0)
            {
                var tempBuffer = Array.Empty<byte>();

                return this.headersReadyTask = Task.Run(async () =>
                {
                    try
                    {
                        await headerStream.ReadAsync(tempBuffer, cancellationToken).ConfigureAwait(false);
                    }
                    catch (NotDownloadedException)
                    {
                        this.NotDownloaded = true;
                        throw;
                    }
                    finally
                    {
                        headerStream.Dispose();
                    }
                });
            }

            // A seekable empty stream needs no read and counts as ready.
            headerStream.Dispose();
            return this.headersReadyTask = Task.CompletedTask;
        }
    }
}
