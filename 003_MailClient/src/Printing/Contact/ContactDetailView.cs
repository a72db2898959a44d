/*
 * Supplies a second contact print view that also adds no members. Its constructors only forward to
 * ContactPrintView, so the base class decides all of its output.
 */
using MailClient.HtmlConversion;
using ResUi = MailClient.Resources.UI_base;
using Res = MailClient.Resources.Printing_base;
using LResUi = MailClient.Resources.UI.Forms;
using MailClient.Contact;
using MailClient.Utils;

namespace MailClient.Printing.Contact;

public class ContactDetailView : ContactPrintView
{
    public ContactDetailView()
    {
    }

    public ContactDetailView(List<IContact> values) : base(values)
    {
    }
}
