/*
 * Browser print view for mail. Its sort order is fixed at Start and ignores assignment. Links are
 * kept, and plain text is used when the reading setting asks for it.
 */
using MailClient.Mail;

namespace MailClient.Printing.Mail;

internal class MailPrintView : BrowserPrintView<IMail>
{
    public MailPrintView()
    {
    }

    public MailPrintView(List<IMail> values) : base(values)
    {
    }

    public override SortParameter SortBy
    {
        get { return SortParameter.Start; }
        set { }
    }

    public override bool NoLinks()
    {
        return false;
    }

    public override bool PlainText()
    {
        // Follows the application's read-in-plain-text setting each time it is asked.
        return Program.Settings.ReadInPlaintext;
    }
}
