/*
 * Tells how an attendee list changed: updated, removed, or not at all.
 */
using MailClient.Storage.Application.Contact;

namespace MailClient.UI.Controls.Freebusy;

public enum AttendeesChangeType
{
    Update,
    Remove,
    None
}
