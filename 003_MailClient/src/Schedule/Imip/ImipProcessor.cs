using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Logging;
using MailClient.Mail;
using static MailClient.Mail.MailComposer;
using MailClient.Protocols.CalDav;
using MailClient.Resources.Schedule;
using MailClient.Resources.UI.Schedule;
using MailClient.Schedule.Itip;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Mail;
using MailClient.VObject;
using MailClient.VObject.CalendarComponents;
using MailClient.VObject.CalendarParameters;
using MailClient.VObject.CalendarProperties;
using MailClient.VObject.Properties;
using MailClient.VObject.Values;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace MailClient.Schedule.Imip;

// Inside this namespace the names Event and Attendee stand for the namespaces MailClient.Schedule.Event and
// MailClient.Schedule.Attendee; the file means the calendar's component and property, and System's Uri.
using Attendee = MailClient.VObject.CalendarProperties.Attendee;
using Event = MailClient.VObject.CalendarComponents.Event;
using ScheduleComponent = MailClient.VObject.CalendarComponents.ScheduleComponent;
using Uri = System.Uri;

/// <summary>
/// Provides static methods for processing and interpreting value calendar data.
/// </summary>
public static partial class ImipProcessor
{
    /// <summary>
    /// Determines whether a mail item appears to contain iMIP schedule data, based on header information only.
    /// </summary>
    /// <param name="mail">The mail item to examine.</param>
    /// <returns><see langword="true"/> if the mail item appears to contain iMIP schedule data; <see langword="false"/> if not.</returns>
    public static bool IsImipByHeader(IMail mail)
    {
        return FindImipPartsByHeader(mail.MimeStructure).Any();
    }

    /// <summary>
    /// Determines whether a MIME part is potentially iMIP schedule data, based on its header information only.
    /// </summary>
    /// <param name="mimePart">The MIME part to examine.</param>
    /// <returns><see langword="true"/> if the MIME part is potentially an iMIP schedule part; <see langword="false"/> if not.</returns>
    public static bool IsImipByHeader(IMimePart mimePart)
    {
        return mimePart.ContentType.MediaType.Equals("text/calendar", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Finds the MIME parts within the specified MIME structure that are valid iMIP messages as specified by header information only.
    /// </summary>
    /// <param name="part">The MIME structure of the mail item.</param>
    /// <returns>An enumeration of the IMIP parts.</returns>
    public static IEnumerable<IMimePart> FindImipPartsByHeader(IMimePart part)
    {
        if (part.ContentType.Type.Equals("multipart"))
        {
            // Search multipart mail for iMIP parts
            foreach (var subpart in part.Subparts)
            {
                foreach (var result in FindImipPartsByHeader(subpart))
                {
                    yield return result;
                }
            }
        }
        else if (IsImipByHeader(part))
        {
            // Detect if the part is a valid iMIP message
            yield return part;
        }
    }

    /// <summary>
    /// Determines whether a mail item potentially contains iMIP, based on its content.
    /// </summary>
    /// <param name="mimePart">The MIME part to examine.</param>
    /// <returns><see langword="true"/> if the mail item potentially contains iMIP schedule data; <see langword="false"/> if not.</returns>
    public static bool IsImipByContent(IMimePart mimePart)
    {
        try
        {
            // Only a parse failure counts as "not iMIP". NotDownloadedException passes to the
            // caller, which treats the part as not yet known.
            Calendar calendar = new Calendar(new StreamReader(mimePart.ContentStream));

            Component component = calendar;

            // A method or a server scheduling marker indicates scheduling data
            return calendar.Method is not null || component.Properties.Find<VObject.Properties.XProperty>("X-SERVER-SCHEDULED") is not null;
        }
        catch (FormatException)
        {
            // The message does not contain valid iCalendar data
            return false;
        }
    }

    /// <summary>
    /// Detects the presence of iMIP in the specified mail item, and updates relevant iMIP flags if they have changed.
    /// </summary>
    /// <param name="mailItem">The mail item to examine.</param>
    public static void ProcessReceivedMailItem(MailItem mailItem)
    {
        var parts = FindImipPartsByHeader(mailItem.MimeStructure)
            .Where(part =>
            {
                try
                {
                    // Parts whose body is not yet downloaded are excluded for now; the check runs
                    // again once the full message arrives.
                    return IsImipByContent(part);
                }
                catch (NotDownloadedException)
                {
                    // This may occur when only the message header (not the entire message) is downloaded. In this case, this processing step will be detected when the message is downloaded later
                }

                return false;
            }).ToList();

        UpdateImipInMailItem(mailItem, parts);
    }

    /// <summary>
    /// Updates relevant iMIP flags within the specified mail item, based on the supplied collection of iMIP parts.
    /// </summary>
    /// <param name="mailItem">The mail item to examine.</param>
    /// <param name="imipParts">A collection containing the iMIP parts contained within the mail item, if any.</param>
    public static void UpdateImipInMailItem(MailItem mailItem, IEnumerable<IMimePart> imipParts)
    {
        // When no parts are found, existing flags and dates are left unchanged; nothing is
        // cleared.
        if (imipParts.Any())
        {
            // There is valid iMIP schedule data within the message
            mailItem.Flags |= Storage.Mail.MailFlags.Imip;

            try
            {
                // Find the date and time of the primary event within the mail
                foreach (var part in imipParts)
                {
                    var calendar = new Calendar(new StreamReader(part.ContentStream));

                    var scheduleComponent = ((Component)calendar).Components.Find<ScheduleComponent>();

                    if (scheduleComponent is not null)
                    {
                        // Only the first part containing a schedule component sets the dates. A
                        // start that is not a date-time property is stored as DateTime.MinValue.
                        mailItem.ImipDate = (scheduleComponent.Start as DateTimeProperty)?.DateTime ?? DateTime.MinValue;

                        if (scheduleComponent is Event evt)
                            mailItem.ImipEndDate = (evt.End as DateTimeProperty)?.DateTime ?? DateTime.MinValue;

                        break;
                    }
                }
            }
            catch (NotDownloadedException)
            {
                // This may occur when only the message header (not the entire message) is downloaded. In this case, the date and time will not be stored for now; it will be detected when the message is downloaded later
            }
        }
    }

    /// <summary>
    /// Processes an iMIP message within the specified mail item.
    /// </summary>
    /// <param name="part">The MIME part which potentially contains the iMIP schedule data.</param>
    /// <param name="mail">The mail item the iMIP part is contained in, or an attached mail item.</param>
    public static IEnumerable<ItipMessage> ProcessMessage(IMimePart part, IMail mail, MailAccount mailAccount)
    {
        var calendar = new Calendar(new StreamReader(part.ContentStream));

        // This is null when the part comes from an attached mail; such mails have no folder, so
        // the owner lookup is skipped.
        var mailItem = mail as MailItem;

        // Referenced attachments are inlined before any store work, so stored items do not depend
        // on the mail they came from.
        InlineReferencedAttachments(calendar, mail);

        // Determine the correct address to calculate participation status against
        // If the folder the mail item is in has an owner, the folder's owner address will be used to calculate participation status against
        // Otherwise, if an address the user is associated with is contained within the envelope, that will be used
        // As a last-resort, the user's email address for the current account will be used

        Folder mailFolder = null;

        if (mailItem is not null)
        {
            mailFolder = mailItem.Folder;
        }

        MailAddress involvedUserAddress = null;
        MailAddress attendeeOnBehalfOf = null;

        // Try get the variables from the folders which the item belongs to, should be owner of the folder and needs to be added
        if (mailFolder is not null && mailFolder.OwnerAddress != null)
        {
            involvedUserAddress = mailFolder.OwnerAddress;
            attendeeOnBehalfOf = mailAccount.MailAddresses.First();
        }
        else // Get the variables from the mail item booking
        {
            // Involved address search loop
            foreach (var accAdress in mailAccount.MailAddresses) // For each account identity
            {
                foreach (var toIdentity in mail.Envelope.To) // For each addressee identity
                {
                    // A match in To breaks only the inner loop. The From check still runs for the
                    // same identity, and the check below then leaves the outer loop.
                    if (string.Equals(toIdentity.Address, accAdress.Address, StringComparison.InvariantCultureIgnoreCase))
                    {
                        involvedUserAddress = accAdress;
                        break;
                    }
                }

                // Check the "from" envelope
                if (string.Equals(mail.Envelope.From.Address, accAdress.Address, StringComparison.InvariantCultureIgnoreCase))
                {
                    involvedUserAddress = accAdress;
                    break;
                }

                // Addresses are tried in account order; the first identity found in To or From
                // wins.
                if (involvedUserAddress is not null)
                    break;
            }
        }

        // If iMIP message was neddesly directed in mailbox
        if (involvedUserAddress == null)
        {
            // The account's configured address is used when no identity appears in the envelope,
            // for example for mail received via Bcc or a list.
            involvedUserAddress = mailAccount.MailConfiguration.EmailAddress;
        }

        // The storage where the calendar events will be stored
        ItipStore itipStore = null; // The default was throwing a not assigned exception

        // The account the calendar events will be stored 
        IAccountWithFolder accountWithFolder = mailAccount;

        // Determines if the collection identified during the deleguator may be the correct one
        if (mailAccount is IBindingAccount bindingAccount && attendeeOnBehalfOf is not null)
        {
            var delegationCollection = bindingAccount.Accounts.OfType<CalDavAccount>()?.FirstOrDefault();

            if (delegationCollection is not null)
            {
                var target = delegationCollection.Accounts.OfType<CalDavAccount>()?
                    .FirstOrDefault(c => c.CalDavConfiguration.CalendarUserAddressSet.Contains($"mailto:{involvedUserAddress.Address}"));

                if (target is not null)
                {
                    // Try to replace the account with the destication account for the be collection defined in the mail
                    accountWithFolder = target;
                }
            }
        }

        // The type of the first schedule component decides the store for the whole calendar.
        // Journals or calendars without one are reported as unsupported.
        if (((Component)calendar).Components.Find<ScheduleComponent>() is Event)
        {
            // The selected account's calendar is tried first without the flag; if it has none, the
            // fallback mail account's calendar is requested with it.
            itipStore = (accountWithFolder.GetSpecialFolder(SpecialFolderType.Calendar, false) ?? Program.AccountManager.FallbackMailAccount.GetSpecialFolder(SpecialFolderType.Calendar, true)).EventItems;
        }
        else if (((Component)calendar).Components.Find<ScheduleComponent>() is Todo)
        {
            itipStore = (accountWithFolder.GetSpecialFolder(SpecialFolderType.Task, false) ?? Program.AccountManager.FallbackMailAccount.GetSpecialFolder(SpecialFolderType.Task, true)).TaskItems;
        }
        else
        {
            // A single unsupported result is yielded, and nothing else, for calendars that are
            // neither events nor tasks.
            yield return ItipMessage.UnsupportedMessageResult;
            yield break;
        }

        // Each distinct UID produces one iTIP message, in first-seen order. Components without a
        // UID are skipped, and recurrence overrides sharing a UID are handled together.
        var uids = new List<string>();

        foreach (var component in ((Component)calendar).Components.FindAll<ScheduleComponent>())
        {
            if (component.Uid is not null)
            {
                if (!uids.Contains((string)component.Uid))
                {
                    uids.Add((string)component.Uid);
                }
            }
        }

        var flags = ItipContextFlags.None;

        // Determine whether iMIP is valid for processing in this context
        if (((Component)calendar).Properties.Find<VObject.Properties.XProperty>("X-SERVER-SCHEDULED") is VObject.Properties.XProperty serverReply &&
            ((Property)serverReply).Value is Text text &&
            text.Value.ToUpperInvariant() == "REPLY")
        {
            // ZaltaVex server replied, parse the message as a regular reply
            calendar.Method = VObject.CalendarProperties.Method.Reply;
            // Method is rewritten to REPLY before the REPLY/COUNTER check below. Keep this order
            // so server replies also get a default organizer.
            flags |= ItipContextFlags.IsServerReply;
        }

        // Set the organizer for replies if it was not specified
        if (((string)calendar.Method == "REPLY") || ((string)calendar.Method == "COUNTER"))
        {
            foreach (var scheduleComponent in ((Component)calendar).Components.FindAll<ScheduleComponent>())
            {
                if (scheduleComponent.Organizer is null)
                {
                    scheduleComponent.Organizer = new(new Uri($"mailto:{mailAccount.MailConfiguration.EmailAddress.Address}"))
                    {
                        CommonName = mailAccount.MailConfiguration.EmailAddress.Name
                    };
                }
            }
        }

        // Outlook is recognised only by this product-id prefix; calendars without PRODID are
        // treated as non-Outlook.
        bool outlook = (calendar.ProductId is ProdId prodId) && prodId.Text.Contains("-//Microsoft Corporation//Outlook");

        var context = ItipProcessor.CreateContext(itipStore, involvedUserAddress.Name, new Uri($"mailto:{involvedUserAddress.Address}"), flags, attendeeOnBehalfOf is null ? null : new Uri($"mailto:{attendeeOnBehalfOf.Address}"), true);

        // Produces one message per UID; with no UIDs nothing is yielded after the store lookup.
        foreach (var uid in uids)
        {
            var message = ItipProcessor.ProcessMessage(calendar, uid, context);

            if (outlook)
            {
                // Mark message that are coming from Outlook
                message.Flags |= ItipMessageFlags.IsOutlook;
            }

            // The mail item has already been processed. Mark its message items as processed as well.
            if (mailItem is not null && (mailItem.Flags & Storage.Mail.MailFlags.ImipProcessed) != 0)
            {
                foreach (var item in message.Items)
                {
                    item.Flags |= ItipMessageItemFlags.Processed;
                }
            }

            yield return message;
        }
    }

    /// <summary>
    /// Updates the item associated with the specified message
    /// </summary>
    /// <param name="result">The message to the update.</param>
    /// <param name="action">The action to take for the update.</param>
    public static VObject.Calendar Update(ItipMessage result, ItipAction action, IMail mail, MailAccount mailAccount, ItipProcessor.ItipProcesssingOptions options = ItipProcessor.ItipProcesssingOptions.None, Action<ItipMessageItem> itemProcessingCallback = null)
    {
        var calendar = ItipProcessor.UpdatingCreateResponse(result, action, options, itemProcessingCallback);

        if (mail is MailItem mailItem)
        {
            // Mark the mail item as processed, except for self-published items which process immediately
            if (action.Type != ItipActionType.ClientPublishProcess)
            {
                mailItem.Flags |= Storage.Mail.MailFlags.ImipProcessed;
            }
        }

        return calendar;
    }

    /// <summary>
    /// Sends a response to the organizer for the message, generating an email response if required.
    /// </summary>
    /// <param name="scheduleObject">The schedule object to respond with.</param>
    /// <param name="action">The action to take for the response.</param>
    /// <param name="context">The context of the ITIP processing.</param>
    public static void Respond(IScheduleObject scheduleObject, ItipAction action, ItipContext context, MailAccount mailAccount)
    {
        var calendar = ItipProcessor.CreateResponse(scheduleObject, action, context);

        SendResponse(calendar, action, context, mailAccount, scheduleObject.PreviouslyScheduled);
    }

    /// <summary>
    /// Sends a response to the organizer for the message, generating an email response if required.
    /// </summary>
    /// <param name="response">The iCalendar containing the response.</param>
    /// <param name="action">The action to take for the response.</param>
    /// <param name="context">The context of the ITIP processing.</param>
    public static void SendResponse(VObject.Calendar response, ItipAction action, ItipContext context, MailAccount mailAccount, bool previouslyScheduled)
    {
        // The outbox is looked up lazily, so actions that send nothing never need one. Sending
        // fails early when the account has no outbox.
        Folder GetOutboxOrThrow()
        {
            var outboxFolder = mailAccount.GetSpecialFolder(SpecialFolderType.Outbox, true);

            if (outboxFolder is null)
            {
                throw new CannotSendException(string.Format(Itip_base.CannotSendiMIPMessageNoOutbox, mailAccount.Configuration.AccountName), null);
            }

            return outboxFolder;
        }

        // Create an email response message to send
        if (action.Type == ItipActionType.ServerCreate || action.Type == ItipActionType.ServerCancel)
        {
            // Create an e-mail message to send
            var item = CreateOrganizerMail(response, action.Type, mailAccount, previouslyScheduled);

            // Add the message to the Outbox
            GetOutboxOrThrow().MailItems.Add(item);

            // See if we have to send the message immediately
            if (Program.Settings.SendImmediately)
            {
                // The item is already in the outbox at this point. A disabled account throws, but
                // the message stays queued for a later send.
                if (mailAccount.Configuration.Enabled)
                {
                    mailAccount.Send();
                }
                else
                {
                    throw new CannotSendException(string.Format(Itip_base.CannotSendiMIPMessage, mailAccount.Configuration.AccountName), null);
                }
            }
        }

        else if (action.Type == ItipActionType.ClientInvite || action.Type == ItipActionType.ClientCancelDecline || action.Type == ItipActionType.ClientCancel)
        {
            // Check if recipient was contacted using email address
            if (action.CalendarUser.IsAbsoluteUri && action.CalendarUser.Scheme.Equals(Uri.UriSchemeMailto, StringComparison.InvariantCultureIgnoreCase))
            {
                // Strips the "mailto:" prefix: 6 characters of scheme plus the colon gives 7. The
                // scheme check above guarantees the prefix is there.
                var item = CreateOrganizerMail(response, action.Type, MailAddress.Create(action.CalendarUser.OriginalString.Substring(Uri.UriSchemeMailto.Length + 1)), mailAccount, previouslyScheduled);

                // Add the message to the Outbox
                GetOutboxOrThrow().MailItems.Add(item);

                // See if we have to send the message immediately
                if (Program.Settings.SendImmediately)
                {
                    if (mailAccount.Configuration.Enabled)
                    {
                        mailAccount.Send();
                    }
                    else
                    {
                        throw new CannotSendException(string.Format(Itip_base.CannotSendiMIPMessage, mailAccount.Configuration.AccountName), null);
                    }
                }
            }
        }
        else if (action.Type == ItipActionType.ResponseAccept ||
            action.Type == ItipActionType.ResponseTentative ||
            action.Type == ItipActionType.ResponseDecline ||
            action.Type == ItipActionType.StatusCompleted ||
            action.Type == ItipActionType.StatusInProcess ||
            action.Type == ItipActionType.NegotiationCounter ||
            action.Type == ItipActionType.ResponseRefresh)
        {
            // Create an e-mail message to send
            var item = CreateAttendeeMail(response, action.Type, mailAccount);

            // Add the message to the Outbox
            GetOutboxOrThrow().MailItems.Add(item);

            // See if we have to send the message immediately
            if (Program.Settings.SendImmediately)
            {
                if (mailAccount.Configuration.Enabled)
                {
                    mailAccount.Send();
                }
                else
                {
                    throw new CannotSendException(string.Format(Itip_base.CannotSendiMIPMessage, mailAccount.Configuration.AccountName), null);
                }
            }
        }
        else if (action.Type == ItipActionType.ClientCancelProcess)
        {
            // Cancel-processing is rejected explicitly instead of falling through to the generic
            // error.
            throw new UnsupportedMethodException(action.Type.ToString());
        }
        else if (action.Type == ItipActionType.ServerPublish)
        {
            // Send the published item to the attendees as an organizer request
            SendResponse(response, new ItipAction(ItipActionType.ServerCreate), context, mailAccount, true);
        }
        else if (action.Type == ItipActionType.ClientPublishProcess || action.Type == ItipActionType.None)
        {
            // Nothing to send for these operations
        }
        else
        {
            throw new UnsupportedMethodException(action.Type.ToString());
        }
    }

    /// <summary>
    /// Creates an e-mail message with the specified iCalendar data to the specified recipient.
    /// </summary>
    /// <param name="calendar">The iCalendar data to send.</param>
    /// <param name="to">The recipient of the message.</param>
    /// <param name="subject">The subject of the message.</param>
    /// <returns>The generated message.</returns>
    private static MailItem CreateMail(MailClient.VObject.Calendar calendar, MailAddressCollection to, string subject, MailAccount mailAccount)
    {
        // Create the envelope
        var envelope = new MailEnvelope(
            DateTime.Now,
            subject,
            mailAccount.MailConfiguration.EmailAddress,
            mailAccount.MailConfiguration.EmailAddress,
            mailAccount.MailConfiguration.EmailAddress,
            to,
            new(),
            new(),
            new(),
            new(),
            new(),
            MailImportance.Normal);

        // Create the MIME structure
        var imipPart = new MimePart(Encoding.UTF8.GetBytes(calendar.Compose()))
        {
            MediaType = "text/calendar",
        };

        // The method parameter mirrors the calendar's METHOD and becomes an empty value when the
        // calendar has none.
        imipPart.ContentType.Parameters.Add("method", calendar.Method is not null ? (string)calendar.Method : string.Empty);
        // The calendar body is encoded as UTF-8 above, so the charset must match.
        imipPart.CharSet = Encoding.UTF8.WebName; // RFC 6047
        imipPart.ContentTransferEncoding = ContentTransferEncoding.Base64;

        // Create the same text-part to satisfy email clients unable to parse calendar invites
        var textPart = new MimePart(Stream.Null);

        textPart.MediaType = "text/plain";
        textPart.CharSet = Encoding.UTF8.WebName;
        textPart.ContentTransferEncoding = ContentTransferEncoding.Base64;

        var multipart = new MimePart(Stream.Null);

        multipart.MediaType = "multipart/alternative";

        // In multipart/alternative the last part is the preferred one, so the calendar goes after
        // the empty text fallback.
        multipart.Subparts.Add(textPart);
        multipart.Subparts.Add(imipPart);

        // Create the mail
        return new MailItem(new MailComposer(envelope, multipart), mailAccount, DateTime.UtcNow, 0, TimeSpan.Zero, DateTime.MinValue, null, null, null);
    }

    /// <summary>
    /// Creates an e-mail message with the specified iTIP action type based on the specified iCalendar component.
    /// </summary>
    /// <param name="calendar">The iCalendar component to base the response on.</param>
    /// <param name="action">The iTIP action to respond.</param>
    /// <returns>The generated message.</returns>
    private static MailItem CreateAttendeeMail(MailClient.VObject.Calendar calendar, ItipActionType action, MailAccount mailAccount)
    {
        // The first schedule component supplies the subject and the organizer. A calendar without
        // one fails here with a null reference.
        var scheduleComponent = ((Component)calendar).Components.Find<ScheduleComponent>();

        // Get the subject for the response
        string subject = action switch
        {
            ItipActionType.ResponseAccept => string.Format(Itip_base.AttendeeReplyAcceptSubject, scheduleComponent.Summary ?? string.Empty),
            ItipActionType.ResponseTentative => string.Format(Itip_base.AttendeeReplyTentativeSubject, scheduleComponent.Summary ?? string.Empty),
            ItipActionType.ResponseDecline => string.Format(Itip_base.AttendeeReplyDeclineSubject, scheduleComponent.Summary ?? string.Empty),
            ItipActionType.StatusCompleted => string.Format(Itip_base.AttendeeReplyCompletedSubject, scheduleComponent.Summary ?? string.Empty),
            ItipActionType.StatusInProcess => string.Format(Itip_base.AttendeeReplyInProcessSubject, scheduleComponent.Summary ?? string.Empty),
            ItipActionType.NegotiationCounter => string.Format(Itip_base.AttendeeReplyCounterSubject, scheduleComponent.Summary ?? string.Empty),
            ItipActionType.ResponseRefresh => string.Format(Itip_base.AttendeeReplyRefreshSubject, scheduleComponent.Summary ?? string.Empty),
            _ => scheduleComponent.Summary ?? string.Empty,
        };

        // Ensure the account has an organizer and that the organizer is an email address
        var to = new MailAddressCollection();

        // A reply can only go back by email, so a missing organizer is an error rather than an
        // empty recipient list.
        if (scheduleComponent.Organizer is not Organizer organizer)
        {
            throw new ItipException(Imip_base.OrganizerNotSpecified);
        }

        // Only an absolute mailto URI can become a recipient; any other calendar-user address,
        // such as an http principal, is rejected here.
        if (!organizer.Address.IsAbsoluteUri || !organizer.Address.Scheme.Equals(Uri.UriSchemeMailto, StringComparison.InvariantCultureIgnoreCase))
        {
            throw new ItipException(Imip_base.OrganizerIsNotEmailAddress);
        }

        to.Add(MailAddress.Create(organizer.Address.OriginalString.Substring(7)));

        // Create the mail
        return CreateMail(calendar, to, subject, mailAccount);
    }

    /// <summary>
    /// Creates an e-mail message for an organizer with the specified iTIP action type based on the specified iCalendar component.
    /// </summary>
    /// <param name="calendar">The iCalendar component to base the request on.</param>
    /// <param name="action">The type of iTIP action to create the mail for.</param>
    /// <param name="mailAccount">The mail account used to create the email</param>
    /// <returns>The generated message.</returns>
    private static MailItem CreateOrganizerMail(MailClient.VObject.Calendar calendar, ItipActionType action, MailAccount mailAccount, bool previouslyScheduled)
    {
        var scheduleComponent = ((Component)calendar).Components.Find<ScheduleComponent>();

        // Get the subject for the response
        string subject = action switch
        {
            ItipActionType.ServerCreate => previouslyScheduled ?
                    string.Format(Itip_base.OrganizerUpdateRequestSubject, scheduleComponent.Summary ?? string.Empty) :
                    string.Format(Itip_base.OrganizerRequestSubject, scheduleComponent.Summary ?? string.Empty),
            ItipActionType.ServerCancel => string.Format(Itip_base.OrganizerCancelSubject, scheduleComponent.Summary ?? string.Empty),
            _ => scheduleComponent.Summary ?? string.Empty,
        };

        // Set the list of attendees to send it to
        var to = new MailAddressCollection();

        foreach (Attendee attendee in scheduleComponent.Attendees)
        {
            // The organizer is never mailed their own invitation. Attendees with non-mailto or
            // invalid addresses are dropped silently. If none remain, the mail is still built with
            // an empty recipient list.
            if (!Utils.UriCompare.UriEquals((scheduleComponent.Organizer as Organizer)?.Address, attendee.Address) &&
                attendee.Address.IsAbsoluteUri && attendee.Address.Scheme.Equals(Uri.UriSchemeMailto, StringComparison.InvariantCultureIgnoreCase))
            {
                // Same prefix strip as for the organizer; the address is then checked with
                // TryCreate so malformed values are skipped, not thrown.
                string email = attendee.Address.OriginalString.Substring(Uri.UriSchemeMailto.Length + 1);

                if (MailAddress.TryCreate(email, out MailAddress _))
                {
                    to.Add(MailAddress.Create(attendee.CommonName, email));
                }
            }
        }

        // Create the mail
        return CreateMail(calendar, to, subject, mailAccount);
    }

    /// <summary>
    /// Creates an e-mail message for an organizer with the specified iTIP action type based on the specified iCalendar component.
    /// </summary>
    /// <param name="calendar">The iCalendar component to base the request on.</param>
    /// <param name="action">The type of iTIP action to create the mail for.</param>
    /// <returns>The generated message.</returns>
    private static MailItem CreateOrganizerMail(MailClient.VObject.Calendar calendar, ItipActionType action, MailAddress attendee, MailAccount mailAccount, bool previouslyScheduled)
    {
        var scheduleComponent = ((Component)calendar).Components.Find<ScheduleComponent>();

        // Get the subject for the response
        string subject = action switch
        {
            ItipActionType.ClientInvite => previouslyScheduled ?
                    string.Format(Itip_base.OrganizerUpdateRequestSubject, scheduleComponent.Summary ?? string.Empty) :
                    string.Format(Itip_base.OrganizerRequestSubject, scheduleComponent.Summary ?? string.Empty),
            ItipActionType.ClientCancel => string.Format(Itip_base.OrganizerCancelSubject, scheduleComponent.Summary ?? string.Empty),
            ItipActionType.ClientCancelDecline => string.Format(Itip_base.OrganizerDeclineCounterSubject, scheduleComponent.Summary ?? string.Empty),
            _ => scheduleComponent.Summary ?? string.Empty,
        };

        // Set the list of attendees to send it to
        var to = new MailAddressCollection();

        // Client-side invitations and cancellations are addressed to exactly one attendee, the one
        // the action named.
        to.Add(attendee);

        // Create the mail
        return CreateMail(calendar, to, subject, mailAccount);
    }
}
