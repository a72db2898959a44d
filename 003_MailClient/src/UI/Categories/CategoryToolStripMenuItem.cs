using System.Windows.Forms;
using MailClient.Categories;
using MailClient.Common.UI.Controls;

namespace MailClient.UI.Categories;

/// <summary>
/// A menu item for one category; its Tag is the <see cref="CategoryItem"/>.
/// </summary>
public class CategoryToolStripMenuItem : ToolStripMenuItemEx
{
	public CategoryToolStripMenuItem(string text, CategoryItem category)
		: base(text)
	{
		Tag = category;
	}

	/// <summary>
	/// The category's state on the items, kept in step with the menu item's own check state.
	/// </summary>
	public new UICheckState CheckState
	{
		get => base.CheckState switch
		{
			System.Windows.Forms.CheckState.Checked => UICheckState.Checked,
			System.Windows.Forms.CheckState.Indeterminate => UICheckState.Indeterminate,
			_ => UICheckState.Unchecked,
		};
		set => base.CheckState = value switch
		{
			UICheckState.Checked => System.Windows.Forms.CheckState.Checked,
			UICheckState.Indeterminate => System.Windows.Forms.CheckState.Indeterminate,
			_ => System.Windows.Forms.CheckState.Unchecked,
		};
	}

	/// <summary>Set for categories of the "other" group.</summary>
	public bool Other { get; set; }

	/// <summary>Set for copies that a search put on the top level; the next search removes them.</summary>
	public bool TempSearchResult { get; set; }
}
