namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Vertical placement of a cell's content. Middle and Center are the same place.
/// </summary>
public enum VerticalAlignment
{
	Top,
	Middle,
	Bottom,
	Center = Middle,
}
