using System.Windows.Forms;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Mail;
using MailClient.UI.Forms.PrintingForms;
using Xilium.CefGlue;

namespace MailClient.Printing.Mail;

/// <summary>
/// Prints mails (to the printer, or in a preview) through the browser-based printer; with the
/// browser that shows a mail, only the selected part of it when something is selected.
/// </summary>
public class MailPrinter : BrowserPrinter
{
	private readonly MailPrintView printView;

	public static void PrintMultiple(Control owner, IEnumerable<IMail> mails, bool showPreview = false)
	{
		new MailPrinter(owner, mails, showPreview, null, null).Print();
	}

	/// <summary>
	/// Prints the mail; with the browser that shows it, its selection when there is one.
	/// </summary>
	public static void PrintWithSelected(Control owner, IMail mail, bool showPreview, bool isTranslated, CefWebBrowserEx? browser, CefFrame? frame = null)
	{
		new MailPrinter(owner, new[] { mail }, showPreview, browser, frame).Print();
	}

	/// <summary>
	/// Prints the mails; when one mail is printed and it is the one the browser shows, its
	/// selection when there is one (not for a whole conversation).
	/// </summary>
	public static void PrintMultipleWithSelected(Control owner, IEnumerable<IMail> mails, bool showPreview, IMail? displayedMail, bool isTranslated, CefWebBrowserEx? browser, CefFrame? frame = null, bool useConversations = false)
	{
		List<IMail> list = mails.ToList();
		bool fromBrowser = !useConversations && displayedMail != null && list.Count == 1 && Equals(list[0], displayedMail);
		new MailPrinter(owner, list, showPreview, fromBrowser ? browser : null, fromBrowser ? frame : null).Print();
	}

	private MailPrinter(Control owner, IEnumerable<IMail> mails, bool showPreview, CefWebBrowserEx? browser, CefFrame? frame)
		: base(owner, showPreview ? PrintStyle.PrintPreview : PrintStyle.Print)
	{
		printView = new MailPrintView(mails.ToList());
		currentBrowser = browser!;
		this.frame = frame!;
	}

	private void Print()
	{
		ComposePrintMessage(printView, printStyle == PrintStyle.PrintPreview ? new ComposedFinished((webBrowser, createdMail, somethingSelected) =>
		{
			using var previewForm = new FormPrintPreviewWebBrowserBase(webBrowser, this);
			previewForm.FormClosed += (s, e) => webBrowser.Dispose();
			previewForm.ShowDialog();
		}) : null);
	}
}
