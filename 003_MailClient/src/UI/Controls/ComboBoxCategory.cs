using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Categories;
using MailClient.Storage.Application;

namespace MailClient.UI.Controls;

/// <summary>
/// Chooses the categories of an item: the drop-down lists the categories that apply to the kind
/// of item (and account); choosing one checks or unchecks it. The box shows the checked ones. In
/// search mode the list also has a "none" entry (null) for items without a category.
/// </summary>
public class ComboBoxCategory : ComboBox
{
	private const string NoneEntry = "\0none";

	private readonly List<string?> selected = new List<string?>();
	private bool searchMode;
	private bool updating;

	public ComboBoxCategory()
	{
		DropDownStyle = ComboBoxStyle.DropDownList;
		DrawMode = DrawMode.OwnerDrawFixed;
	}

	/// <summary>
	/// Raised when the checked categories changed.
	/// </summary>
	public event EventHandler<EventArgs>? SelectionChanged;

	/// <summary>
	/// Adds a "none" entry (null) for searching items without a category.
	/// </summary>
	[DefaultValue(false)]
	public bool SearchMode
	{
		get => searchMode;
		set
		{
			searchMode = value;
			bool hasNone = Items.Contains(NoneEntry);
			if (value && !hasNone)
				Items.Insert(0, NoneEntry);
			else if (!value && hasNone)
				Items.Remove(NoneEntry);
		}
	}

	/// <summary>
	/// All checked categories, also those the list does not show (null stands for "none").
	/// </summary>
	[Browsable(false)]
	public IList<string?> AllSelectedItems => selected.ToList();

	/// <summary>
	/// The checked categories without the "none" entry.
	/// </summary>
	[Browsable(false)]
	public IList<string> AllSelectedItemsNotNull => selected.Where(s => s != null).Cast<string>().ToList();

	/// <summary>
	/// Checks exactly these categories.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public IEnumerable<string?> VisibleSelectedItems
	{
		get => selected.Where(s => s == null ? searchMode : Items.Contains(s)).ToList();
		set
		{
			selected.Clear();
			if (value != null)
			{
				foreach (string? name in value)
				{
					if (!selected.Contains(name))
						selected.Add(name);
				}
			}
			OnSelectionChanged();
		}
	}

	/// <summary>
	/// Lists all categories that apply to the kind of item and checks the given ones.
	/// </summary>
	public void SetSource(IEnumerable<string>? selectedNames, ItemType itemType)
	{
		FillItems(Program.CategoryManager.GetInstanceList().Where(c => AppliesTo(c, itemType)), selectedNames);
	}

	/// <summary>
	/// Lists the categories that apply to the kind of item and checks the categories of the item.
	/// </summary>
	public void SetItemAsSource(ICategorizableItem item, ItemType itemType)
	{
		SetSource(item?.CategoryNames, itemType);
	}

	/// <summary>
	/// Lists the categories of the account (and the common ones) that apply to the kind of item
	/// and checks the given ones.
	/// </summary>
	public void SetAccountAsSource(IAccount? account, IEnumerable<string>? selectedNames, ItemType itemType)
	{
		FillItems(Program.CategoryManager.GetInstanceList().Where(c => AppliesTo(c, itemType) && (c.Account == null || c.Account == account)), selectedNames);
	}

	/// <summary>
	/// Checks the category, or unchecks it when it is checked.
	/// </summary>
	public void ToggleCategory(CategoryItem category)
	{
		if (category == null)
			return;
		if (!Items.Contains(category.Name))
			Items.Add(category.Name);
		if (!selected.Remove(category.Name))
			selected.Add(category.Name);
		OnSelectionChanged();
	}

	private static bool AppliesTo(CategoryItem category, ItemType itemType)
	{
		return !category.IsSystemCategory && (category.ParentTypes == 0 || (category.ParentTypes & itemType) != 0);
	}

	private void FillItems(IEnumerable<CategoryItem> categories, IEnumerable<string>? selectedNames)
	{
		updating = true;
		try
		{
			Items.Clear();
			if (searchMode)
				Items.Add(NoneEntry);
			foreach (string name in categories.Select(c => c.Name).Distinct().OrderBy(n => n, StringComparer.CurrentCultureIgnoreCase))
				Items.Add(name);
			selected.Clear();
			foreach (string name in selectedNames ?? Enumerable.Empty<string>())
			{
				if (!selected.Contains(name))
					selected.Add(name);
				if (!Items.Contains(name))
					Items.Add(name);
			}
		}
		finally
		{
			updating = false;
		}
		OnSelectionChanged();
	}

	private void OnSelectionChanged()
	{
		updating = true;
		try
		{
			// The box shows the first checked category as its selected item (the others are drawn
			// after it).
			object? first = selected.Count == 0 ? null : (object?)(selected[0] ?? NoneEntry);
			SelectedItem = first != null && Items.Contains(first) ? first : null;
		}
		finally
		{
			updating = false;
		}
		Invalidate();
		SelectionChanged?.Invoke(this, EventArgs.Empty);
	}

	protected override void OnSelectionChangeCommitted(EventArgs e)
	{
		base.OnSelectionChangeCommitted(e);
		if (updating || SelectedItem is not string item)
			return;
		string? name = item == NoneEntry ? null : item;
		if (!selected.Remove(name))
			selected.Add(name);
		OnSelectionChanged();
	}

	private static string DisplayText(string? name) => name == null || name == NoneEntry ? MailClient.Resources.UI.Controls_base.None : name;

	protected override void OnDrawItem(DrawItemEventArgs e)
	{
		e.DrawBackground();
		bool editArea = (e.State & DrawItemState.ComboBoxEdit) != 0 || e.Index < 0;
		Color foreColor = (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : ForeColor;
		if (editArea)
		{
			string text = string.Join(", ", selected.Select(DisplayText));
			TextRenderer.DrawText(e.Graphics, text, Font, e.Bounds, foreColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
		}
		else if (e.Index < Items.Count)
		{
			string item = (string)Items[e.Index];
			string? name = item == NoneEntry ? null : item;
			int box = e.Bounds.Height - 4;
			var check = new Rectangle(e.Bounds.Left + 2, e.Bounds.Top + 2, box, box);
			ControlPaint.DrawCheckBox(e.Graphics, check, selected.Contains(name) ? ButtonState.Checked | ButtonState.Flat : ButtonState.Normal | ButtonState.Flat);
			var textBounds = new Rectangle(check.Right + 4, e.Bounds.Top, e.Bounds.Right - check.Right - 4, e.Bounds.Height);
			TextRenderer.DrawText(e.Graphics, DisplayText(name), Font, textBounds, foreColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
		}
		e.DrawFocusRectangle();
	}
}
