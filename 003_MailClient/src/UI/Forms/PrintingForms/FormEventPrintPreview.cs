/*
 * Previews a list of events for printing in a web browser form, where the user can switch between
 * a table style and a detail style and sort by start, location or title. The constructor copies
 * the events and takes the printer's current view; when that view is an EventDetailView, the
 * preview starts in detail style. OnLoad fills in the sort and style choices while the preview is
 * suspended. Each call to GetPrintView builds a new view for the chosen style and carries the
 * events and the sort over to it.
 */
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Schedule.Event;
using MailClient.UI.Controls.Calendar;

namespace MailClient.UI.Forms.PrintingForms;

/// <summary>
/// Event list preview with sort options and a choice between table and detail styles.
/// </summary>
public class FormEventPrintPreview : FormPrintPreviewWebBrowserBase
{
	private Printing.PrintView<IEvent> printView;
	private readonly controlCalendar? calendar;
	private readonly List<IEvent> events;
	private readonly string startupView = "tableview";

	[System.ComponentModel.Browsable(false)]
	public override string PageCaption => MailClient.Resources.Printing_base.Events;

	public FormEventPrintPreview(CefWebBrowserEx baseWebBrowser, controlCalendar? calendar, Printing.Event.EventPrinter itemPrinter, IEnumerable<IEvent> events)
		: base(baseWebBrowser, itemPrinter)
	{
		this.calendar = calendar;
		// Copied into a list once, so a lazy sequence is not enumerated again for each new view.
		this.events = events.ToList();
		printView = itemPrinter.PrintView;
		if (printView is Printing.Event.EventDetailView)
			startupView = "detailview";
	}

	protected override void OnLoad(EventArgs e)
	{
		// Suspended while the options and style are set, so the preview renders once.
		Suspend();
		PrintSelectionVisible = false;
		PrintBackgroundGraphicsVisible = false;
		PrintBackgroundGraphics = true;
		base.OnLoad(e);
		SetSortOptions(new List<Tuple<string, object>>
		{
			new Tuple<string, object>(MailClient.Resources.Printing_base.SortStart, Printing.SortParameter.Start),
			new Tuple<string, object>(MailClient.Resources.Printing_base.SortLocation, Printing.SortParameter.Location),
			new Tuple<string, object>(MailClient.Resources.UI_base.Title, Printing.SortParameter.Summary),
		});
		SetStyleOptions(new List<Tuple<string, object>>
		{
			new Tuple<string, object>(MailClient.Resources.Printing_base.StyleTableView, "tableview"),
			new Tuple<string, object>(MailClient.Resources.Printing_base.StyleDetailView, "detailview"),
		});
		SetStyle(startupView);
		Resume();
	}

	protected override Printing.IPrintView GetPrintView()
	{
		base.GetPrintView();
		// Any style tag other than "tableview", including no selection at all, gives the detail
		// view.
		Printing.PrintView<IEvent> view = GetStyle()?.Tag as string == "tableview"
			? new Printing.Event.EventTableView()
			: new Printing.Event.EventDetailView();
		// The events travel to each new view, so a style or sort change keeps them.
		view.Values = printView?.Values ?? events;
		// The sort is set only when the chosen option holds a SortParameter; otherwise the new
		// view's sort is left as it is.
		if (GetSort() is Printing.SortParameter sortParameter)
			view.SortBy = sortParameter;
		printView = view;
		return printView;
	}
}
