namespace HtmlEditorControl;

/// <summary>
/// Attributes of an HTML table being inserted or edited.
/// </summary>
public struct HtmlTableProperty
{
	public string CaptionText { get; set; }
	public HorizontalAlignOption CaptionAlignment { get; set; }
	public VerticalAlignOption CaptionLocation { get; set; }
	public byte BorderSize { get; set; }
	public HorizontalAlignOption TableAlignment { get; set; }
	public byte TableRows { get; set; }
	public byte TableColumns { get; set; }
	public byte CellPadding { get; set; }
	public byte CellSpacing { get; set; }
	public ushort TableWidth { get; set; }
	public MeasurementOption TableWidthMeasurement { get; set; }
	public string Title { get; set; }
	public string Summary { get; set; }

	/// <summary>
	/// With reset, starts from a plain 3 by 3 table with a thin border at full width; otherwise
	/// every value is empty.
	/// </summary>
	public HtmlTableProperty(bool reset)
	{
		CaptionText = string.Empty;
		Title = string.Empty;
		Summary = string.Empty;
		if (reset)
		{
			CaptionAlignment = HorizontalAlignOption.Default;
			CaptionLocation = VerticalAlignOption.Default;
			BorderSize = 1;
			TableAlignment = HorizontalAlignOption.Default;
			TableRows = 3;
			TableColumns = 3;
			CellPadding = 1;
			CellSpacing = 0;
			TableWidth = 100;
			TableWidthMeasurement = MeasurementOption.Percent;
		}
	}
}
