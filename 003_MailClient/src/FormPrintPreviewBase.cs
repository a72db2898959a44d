using System.Drawing.Printing;
using System.Windows.Forms;

namespace MailClient;

/// <summary>
/// The print preview window: the preview shown by a control the subclass gives, with the options
/// to print with (orientation, margins, pages, copies, header and footer, background, zoom, sort
/// order and style) and the buttons to print or save as PDF. Changes of options are told through
/// <see cref="OnChanged"/>; while suspended they are held back until <see cref="Resume"/>.
/// </summary>
public class FormPrintPreviewBase : Form
{
	/// <summary>A choice in one of the option lists: its text and the value it stands for.</summary>
	public sealed class PrintOption
	{
		public PrintOption(string text, object tag)
		{
			Text = text;
			Tag = tag;
		}

		public string Text { get; }

		public object Tag { get; }

		public override string ToString() => Text;
	}

	/// <summary>A span of pages to print; an open end is null.</summary>
	public sealed class PageRange
	{
		public PageRange(int? startPage, int? endPage)
		{
			StartPage = startPage;
			EndPage = endPage;
		}

		public int? StartPage { get; }

		public int? EndPage { get; }
	}

	public readonly CheckBox check_ShowHeaderFooter = new() { Text = "Print headers and footers", AutoSize = true };
	public readonly CheckBox check_PrintBackground = new() { Text = "Print backgrounds", AutoSize = true };
	private readonly CheckBox checkPrintSelection = new() { Text = "Selection only", AutoSize = true };
	private readonly CheckBox checkLandscape = new() { Text = "Landscape", AutoSize = true };
	private readonly ComboBox comboZoom = new() { DropDownStyle = ComboBoxStyle.DropDownList, Width = 110 };
	private readonly ComboBox comboSort = new() { DropDownStyle = ComboBoxStyle.DropDownList, Width = 110, Visible = false };
	private readonly ComboBox comboStyle = new() { DropDownStyle = ComboBoxStyle.DropDownList, Width = 110, Visible = false };
	private readonly TextBox textPageRanges = new() { Width = 90 };
	private readonly Label labelPageRanges = new() { Text = "Pages:", AutoSize = true, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
	private readonly NumericUpDown numericCopies = new() { Minimum = 1, Maximum = 999, Value = 1, Width = 50 };
	private readonly Label labelPage = new() { AutoSize = true, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
	private readonly Button buttonPrint = new() { Text = "Print", AutoSize = true };
	private readonly Button buttonPdf = new() { Text = "Save as PDF", AutoSize = true };
	private int suspendCount;
	private Margins pageMargins = new(50, 50, 50, 50);

	public FormPrintPreviewBase(Control previewControl)
	{
		Text = "Print Preview";
		StartPosition = FormStartPosition.CenterParent;
		ClientSize = new System.Drawing.Size(900, 700);
		var options = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = true, Padding = new Padding(4) };
		options.Controls.AddRange(new Control[]
		{
			buttonPrint, buttonPdf, new Label { Text = "Copies:", AutoSize = true }, numericCopies, labelPageRanges, textPageRanges,
			checkLandscape, check_ShowHeaderFooter, check_PrintBackground, checkPrintSelection, comboZoom, comboSort, comboStyle, labelPage
		});
		previewControl ??= new Panel();
		previewControl.Dock = DockStyle.Fill;
		PreviewControl = previewControl;
		pendingPreviewTableLayoutPanelEx.Controls.Add(pdfLoadProgressBar, 0, 0);
		pendingPreviewTableLayoutPanelEx.Controls.Add(pdfLoadFailedLabel, 0, 1);
		Controls.Add(pendingPreviewTableLayoutPanelEx);
		Controls.Add(previewControl);
		Controls.Add(options);

		buttonPrint.Click += (_, _) => OnPrintSystem();
		buttonPdf.Click += (_, _) => OnSaveToPdf();
		checkLandscape.CheckedChanged += (_, _) => OnChanged();
		check_ShowHeaderFooter.CheckedChanged += (_, _) => OnChanged();
		check_PrintBackground.CheckedChanged += (_, _) => OnChanged();
		checkPrintSelection.CheckedChanged += (_, _) => OnChangedPrintView();
		comboSort.SelectedIndexChanged += (_, _) => OnChangedPrintView();
		comboStyle.SelectedIndexChanged += (_, _) => OnChangedPrintView();
		comboZoom.SelectedIndexChanged += (_, _) => OnZoomChanged();
	}

	/// <summary>The printer and its settings.</summary>
	public PrinterSettings PrinterSettings { get; } = new();

	public int Copies => (int)numericCopies.Value;

	public Margins PageMargins
	{
		get => pageMargins;
		set
		{
			pageMargins = value;
			OnChanged();
		}
	}

	public bool IsLandscape
	{
		get => checkLandscape.Checked;
		set => checkLandscape.Checked = value;
	}

	public bool ShowHeaderFooter
	{
		get => check_ShowHeaderFooter.Checked;
		set => check_ShowHeaderFooter.Checked = value;
	}

	public bool PrintBackgroundGraphics
	{
		get => check_PrintBackground.Checked;
		set => check_PrintBackground.Checked = value;
	}

	public bool PrintSelectionOnly => checkPrintSelection.Checked && checkPrintSelection.Visible;

	public bool SaveAsPdfVisible { set => buttonPdf.Visible = value; }

	public bool ShowHeaderFooterVisible { set => check_ShowHeaderFooter.Visible = value; }

	public bool PrintSelectionVisible { set => checkPrintSelection.Visible = value; }

	public bool PrintBackgroundGraphicsVisible { set => check_PrintBackground.Visible = value; }

	public bool PageRangeSelectionVisible
	{
		set => labelPageRanges.Visible = textPageRanges.Visible = value;
	}

	/// <summary>Whether changes are being held back.</summary>
	public bool Suspended => suspendCount > 0;

	/// <summary>Holds changes back until the matching <see cref="Resume"/>.</summary>
	public void Suspend() => suspendCount++;

	public virtual void Resume()
	{
		if (suspendCount > 0)
			suspendCount--;
	}

	public void SetZoomOptions(IList<Tuple<string, object>> options) => SetOptions(comboZoom, options);

	public object? GetZoom() => (comboZoom.SelectedItem as PrintOption)?.Tag;

	public void SetZoom(object zoom) => Select(comboZoom, zoom);

	public void SetSortOptions(IList<Tuple<string, object>> options) => SetOptions(comboSort, options);

	public object? GetSort() => (comboSort.SelectedItem as PrintOption)?.Tag;

	public void SetStyleOptions(IList<Tuple<string, object>> options) => SetOptions(comboStyle, options);

	public PrintOption? GetStyle() => comboStyle.SelectedItem as PrintOption;

	public void SetStyle(object style) => Select(comboStyle, style);

	/// <summary>Shows which page of how many the preview shows.</summary>
	public void SetPage(int page)
	{
		currentPage = page;
		UpdatePageLabel();
	}

	public void SetPageCount(int firstPage, int pageCount)
	{
		this.firstPage = firstPage;
		this.pageCount = pageCount;
		UpdatePageLabel();
	}

	private int currentPage, firstPage = 1, pageCount;

	private void UpdatePageLabel() => labelPage.Text = pageCount > 0 ? $"Page {Math.Max(currentPage, firstPage)} of {pageCount}" : string.Empty;

	/// <summary>The pages entered, e.g. "1-3, 5, 8-"; empty (all pages) when nothing or nothing valid is entered.</summary>
	public IReadOnlyList<PageRange> GetSelectedPageRanges()
	{
		var ranges = new List<PageRange>();
		if (!textPageRanges.Visible)
			return ranges;
		foreach (var part in textPageRanges.Text.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
		{
			var bounds = part.Split('-');
			int? start = int.TryParse(bounds[0].Trim(), out int s) ? s : null;
			int? end = bounds.Length > 1 ? (int.TryParse(bounds[1].Trim(), out int e) ? e : null) : start;
			if (start != null || end != null)
				ranges.Add(new PageRange(start, end));
		}
		return ranges;
	}

	/// <summary>A print option changed; the preview is to be rendered again.</summary>
	protected virtual void OnChanged()
	{
	}

	/// <summary>An option changed what is printed (sort, style, selection); the content is to be composed again.</summary>
	protected virtual void OnChangedPrintView() => OnChanged();

	protected virtual void OnZoomChanged()
	{
	}

	protected virtual void OnPageChanged(int pageIndex) => SetPage(pageIndex + firstPage);

	/// <summary>Prints without asking.</summary>
	protected virtual void OnPrint()
	{
	}

	/// <summary>Prints through the system's print dialog.</summary>
	protected virtual void OnPrintSystem()
	{
	}

	protected virtual void OnSaveToPdf()
	{
	}

	private void SetOptions(ComboBox combo, IList<Tuple<string, object>> options)
	{
		combo.Items.Clear();
		foreach (var option in options)
			combo.Items.Add(new PrintOption(option.Item1, option.Item2));
		combo.Visible = combo.Items.Count > 0;
		if (combo.Items.Count > 0)
			combo.SelectedIndex = 0;
	}

	private static void Select(ComboBox combo, object tag)
	{
		for (int i = 0; i < combo.Items.Count; i++)
		{
			if (Equals(((PrintOption)combo.Items[i]).Tag, tag))
			{
				combo.SelectedIndex = i;
				return;
			}
		}
	}

	/// <summary>The control that shows the preview (the one the subclass gave).</summary>
	protected Control PreviewControl { get; }

	/// <summary>The Print button (a subclass may hold it disabled while the preview loads).</summary>
	protected Button stripButton_Print => buttonPrint;

	/// <summary>
	/// Laid over the preview (in front of it, over the same room) while it is being made: the load
	/// progress in the middle, or that it failed.
	/// </summary>
	protected readonly MailClient.Common.UI.Controls.TableLayoutPanelEx pendingPreviewTableLayoutPanelEx = CreatePendingPanel();

	protected readonly MailClient.UI.Controls.ControlProgressBar pdfLoadProgressBar = new()
	{
		Anchor = AnchorStyles.Bottom,
		Width = 240,
		Height = 12,
	};

	protected readonly Label pdfLoadFailedLabel = new()
	{
		Text = "The preview could not be shown.",
		AutoSize = true,
		Anchor = AnchorStyles.Top,
		Visible = false,
	};

	private static MailClient.Common.UI.Controls.TableLayoutPanelEx CreatePendingPanel()
	{
		var panel = new MailClient.Common.UI.Controls.TableLayoutPanelEx
		{
			Dock = DockStyle.Fill,
			ColumnCount = 1,
			RowCount = 2,
			Visible = false,
		};
		panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
		panel.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
		panel.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
		return panel;
	}
}
