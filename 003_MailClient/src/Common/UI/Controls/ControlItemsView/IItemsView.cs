namespace MailClient.Common.UI.Controls.ControlItemsView;

/// <summary>
/// A control that lists items with a focused item and a selection (the data grid of the lists).
/// </summary>
public interface IItemsView
{
	object? FocusedItem { get; set; }

	IList<object> SelectedItems { get; set; }

	int ItemsCount { get; }

	int SelectedItemsCount { get; }

	void SelectAll();
}
