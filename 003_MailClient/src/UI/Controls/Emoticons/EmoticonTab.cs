namespace MailClient.UI.Controls.Emoticons;

/// <summary>
/// One tab of the emoticon picker (emoji, GIFs, stickers): it fills the picker's browser when it
/// is shown and reports the picked item through OnItemSelected.
/// </summary>
public abstract class EmoticonTab
{
	protected readonly ControlEmoticonTabs parentControl;

	protected EmoticonTab(ControlEmoticonTabs parent)
	{
		parentControl = parent;
	}

	/// <summary>
	/// Shows the tab's items in the picker.
	/// </summary>
	public abstract void SetupView();

	/// <summary>
	/// Called when another tab is shown.
	/// </summary>
	public abstract void Deactivate();

	/// <summary>
	/// Shows the items that match the search text.
	/// </summary>
	public abstract void SetSearch(string searchText);

	protected void OnItemSelected(ItemSelectedEventArgs e)
	{
		parentControl.OnItemSelected(e);
	}
}
