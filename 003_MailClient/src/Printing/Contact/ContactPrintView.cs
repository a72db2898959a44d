using System.Net;
using MailClient.Contact;

namespace MailClient.Printing.Contact;

/// <summary>
/// Prints contacts: each contact as a block with its name, company and title, e-mail
/// addresses, telephones, postal addresses and note. Sorting by summary orders them by name.
/// </summary>
public class ContactPrintView : BrowserPrintView<IContact>
{
	private SortParameter sortBy = SortParameter.Summary;

	public ContactPrintView()
	{
	}

	public ContactPrintView(List<IContact> values)
		: base(values)
	{
	}

	public override SortParameter SortBy
	{
		get => sortBy;
		set
		{
			sortBy = value;
			if (value == SortParameter.Summary)
				Values.Sort((a, b) => string.Compare(a.Caption, b.Caption, StringComparison.CurrentCultureIgnoreCase));
		}
	}

	public override bool PlainText() => false;

	public override bool NoLinks() => true;

	public override void ComposePrintMessage(StreamWriter bodyWriter, StreamWriter styleWriter)
	{
		styleWriter.Write(".contact { page-break-inside: avoid; border: 1px solid #999; margin: 0 0 12px 0; padding: 8px; } .contact h2 { font-size: 12pt; margin: 0 0 4px 0; } .contact td { padding: 1px 8px 1px 0; vertical-align: top; }");
		foreach (IContact contact in Values)
		{
			bodyWriter.Write("<div class=\"contact\"><h2>" + Html(contact.Caption) + "</h2><table>");
			Row(bodyWriter, Resources.UI_base.Company, string.Join(", ", new[] { contact.Organization, contact.Department, contact.Title }.Where(v => !string.IsNullOrWhiteSpace(v))));
			foreach (var email in contact.Emails)
				Row(bodyWriter, Resources.UI_base.Email, email.Email.Address);
			foreach (var telephone in contact.Telephones)
				Row(bodyWriter, telephone.Kind, telephone.Telephone);
			foreach (ContactAddress address in contact.Addresses)
				Row(bodyWriter, address.Purpose.Split('_')[0], string.Join(", ", new[] { address.Street, address.City, address.Zip, address.Country }.Where(v => !string.IsNullOrWhiteSpace(v))));
			Row(bodyWriter, Resources.UI.Forms.Notes, contact.Comment);
			bodyWriter.Write("</table></div>");
		}
	}

	private static void Row(StreamWriter writer, string? label, string? value)
	{
		if (!string.IsNullOrWhiteSpace(value))
			writer.Write("<tr><td><b>" + Html(label) + "</b></td><td>" + Html(value).Replace("\n", "<br>") + "</td></tr>");
	}

	private static string Html(string? text) => WebUtility.HtmlEncode(text ?? string.Empty);
}
