/*
 * Prints contacts through the browser-based printer, either straight to the printer or in a
 * preview dialog. The static entry points copy the contacts into the given print view, create a
 * printer for the chosen style, and start it. The base class then composes the HTML from the view,
 * using this class's basic style and title.
 */
using System.Windows.Forms;
using MailClient.Contact;
using MailClient.UI.Forms.PrintingForms;

namespace MailClient.Printing.Contact;

/// <summary>
/// Prints contacts (to the printer, or in a preview) through the browser-based printer.
/// </summary>
public class ContactPrinter : BrowserPrinter
{
	private readonly ContactPrintView printView;

	public ContactPrintView PrintView => printView;

	public static void Print(Control owner, IContact contact, ContactPrintView printView, bool showPreview)
	{
		PrintMultiple(owner, new List<IContact> { contact }, printView, showPreview);
	}

	public static void PrintMultiple(Control owner, List<IContact> contacts, ContactPrintView printView, bool showPreview)
	{
		// Copying means that sorting through SortBy reorders the view's list, not the caller's.
		printView.Values = contacts.ToList();
		var printer = new ContactPrinter(owner, showPreview ? PrintStyle.PrintPreview : PrintStyle.Print, printView);
		printer.Print();
	}

	protected ContactPrinter(Control owner, PrintStyle printStyle, ContactPrintView printView)
		: base(owner, printStyle)
	{
		this.printView = printView;
		this.printStyle = printStyle;
	}

	protected void Print()
	{
		// In preview, the callback shows the page in a modal dialog and disposes the browser when
		// the dialog closes. For printing, no callback is passed.
		ComposePrintMessage(printView, printStyle == PrintStyle.PrintPreview ? new ComposedFinished((webBrowser, createdMail, somethingSelected) =>
		{
			using var previewForm = new FormPrintPreviewWebBrowserBase(webBrowser, this);
			previewForm.FormClosed += (s, e) => webBrowser.Dispose();
			previewForm.ShowDialog();
		}) : null);
	}

	protected override string GetBasicCss()
	{
		return "body { font-family: 'Segoe UI', Helvetica; font-size: 10pt;}";
	}

	protected override string GetTitle()
	{
		return Resources.UI.Forms.Contacts;
	}
}
