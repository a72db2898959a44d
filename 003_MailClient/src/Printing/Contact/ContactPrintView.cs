/*
 * Writes contacts as an HTML print page: a caption and rule, then one block per contact with its
 * name over a table of label and value rows. The owning printer calls ComposePrintMessage with one
 * writer for the body and one for the style sheet. Empty values are skipped row by row, and all
 * text goes through RemoveMnemonic and HTML escaping. A ContactCardView leaves out the birthday
 * and comment.
 */
using MailClient.Contact;
using MailClient.Utils;
using LResUi = MailClient.Resources.UI.Forms;
using ResUi = MailClient.Resources.UI_base;

namespace MailClient.Printing.Contact;

/// <summary>
/// Renders contacts to HTML, one block each: the name, then the work details, e-mail addresses,
/// telephones, addresses and web pages. The detail layout also prints the birthday and the
/// comment; the card layout keeps to the ways of reaching the contact.
/// </summary>
public class ContactPrintView : BrowserPrintView<IContact>
{
	private SortParameter sortParam;

	public ContactPrintView()
	{
	}

	public ContactPrintView(List<IContact> values) : base(values)
	{
	}

	/// <summary>Contacts sort by their name (Summary); other orders keep the list as it is.</summary>
	public override SortParameter SortBy
	{
		get => sortParam;
		set
		{
			sortParam = value;
			// Sorting happens once, in place on Values, when this order is set. Contacts added
			// later are not re-sorted, and names are compared case-insensitively in the current
			// culture.
			if (value == SortParameter.Summary)
				Values.Sort((a, b) => string.Compare(a.Caption, b.Caption, StringComparison.CurrentCultureIgnoreCase));
		}
	}

	public override bool NoLinks() => true;

	public override bool PlainText() => false;

	private static string Escape(string? text) => HtmlConversion.HtmlConversion.HtmlEscape((text ?? string.Empty).RemoveMnemonic());

	public override void ComposePrintMessage(StreamWriter bodyWriter, StreamWriter styleWriter)
	{
		bodyWriter.WriteLine("<div class=\"page_caption\">");
		bodyWriter.Write("<h1>");
		bodyWriter.Write(Escape(LResUi.Contacts));
		bodyWriter.WriteLine("</h1>");
		bodyWriter.WriteLine("</div>");
		bodyWriter.WriteLine("<hr />");

		// With no contacts, the page still gets its caption and rule but no contact styles.
		if (Values == null || Values.Count == 0)
			return;

		styleWriter.WriteLine(".contact { page-break-inside: avoid; margin-bottom: 12px; }");
		styleWriter.WriteLine(".contact h2 { margin: 0 0 4px 0; font-size: 12pt; }");
		styleWriter.WriteLine(".contact td { padding: 1px 8px 1px 0; vertical-align: top; }");
		styleWriter.WriteLine(".contact td.label { white-space: nowrap; color: #555; }");

		// Chosen by runtime type, so a ContactCardView or any subclass of it gets the shorter card
		// layout.
		bool detail = this is not ContactCardView;
		foreach (IContact contact in Values)
		{
			bodyWriter.WriteLine("<div class=\"contact\">");
			bodyWriter.Write("<h2>");
			bodyWriter.Write(Escape(contact.Caption));
			bodyWriter.WriteLine("</h2>");
			bodyWriter.WriteLine("<table>");
			WriteRow(bodyWriter, ResUi.Company, contact.Organization);
			WriteRow(bodyWriter, ResUi.Department, contact.Department);
			WriteRow(bodyWriter, ResUi.JobTitle, contact.Title);
			foreach (var email in contact.Emails)
				WriteRow(bodyWriter, ResUi.Email, email.ToString());
			foreach (var telephone in contact.Telephones)
				WriteRow(bodyWriter, string.IsNullOrEmpty(telephone.Kind) ? telephone.Purpose : telephone.Kind, telephone.Telephone);
			foreach (var address in contact.Addresses)
				WriteRow(bodyWriter, address.Purpose, address.FormattedAddress);
			foreach (var page in contact.HomePageURLs)
				WriteRow(bodyWriter, ResUi.WebPage, page.Url);
			if (detail)
			{
				// DateTime.MinValue means no birthday, so no row is written for it.
				if (contact.Birthday != DateTime.MinValue)
					WriteRow(bodyWriter, ResUi.Birthday, contact.Birthday.ToShortDateString());
				WriteRow(bodyWriter, ResUi.Comment, contact.Comment);
			}
			bodyWriter.WriteLine("</table>");
			bodyWriter.WriteLine("</div>");
		}
	}

	private static void WriteRow(StreamWriter bodyWriter, string? label, string? value)
	{
		// Null, empty or whitespace values produce no row, so a contact with no details prints
		// only its name over an empty table.
		if (string.IsNullOrWhiteSpace(value))
			return;
		bodyWriter.Write("<tr><td class=\"label\">");
		bodyWriter.Write(Escape(label));
		bodyWriter.Write("</td><td>");
		// Newlines become line breaks only after escaping, so the inserted tags are not escaped
		// themselves.
		bodyWriter.Write(Escape(value).Replace("\n", "<br />"));
		bodyWriter.WriteLine("</td></tr>");
	}
}
