/*
 * Lets the user rearrange one or more tool bars, keeping an edited copy of each bar's layout in
 * memory until OK. Each loader becomes a LoaderState that splits its items into a shown list and a
 * hidden list; the combo box picks which state the two list boxes display. Moving, reordering and
 * resetting change the current state's lists and then refill the boxes with FillLists. Apply,
 * called from OK, saves and reloads every loader; Cancel drops the edits, since the shown code
 * writes to loaders only in Apply.
 */
using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlToolStrip;
using ToolStripItem = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItem;

namespace MailClient.UI.Forms;

/// <summary>
/// Customizes tool bars: for each tool bar (one per loader) the items shown on the bar, in their
/// order, and the items kept in its "more" menu. Items move between the two lists and up and down;
/// "Reset" brings back the tool bar's defaults. OK saves the layout of every tool bar through its
/// loader and applies it.
/// </summary>
public class FormEditToolStripItems : Form
{
	/// <summary>An item in one of the lists.</summary>
	private sealed class ItemEntry
	{
		public ItemEntry(ToolStripItem item) => Item = item;

		public ToolStripItem Item { get; }

		/// <summary>
		/// Items with no visible text are treated and drawn as separators, as well as real
		/// separators.
		/// </summary>
		public bool IsSeparator => Item is ToolStripSeparator || string.IsNullOrEmpty(Text);

		public string Text
		{
			get
			{
				// Menu mnemonics are removed, with a placeholder so an escaped ampersand survives;
				// for example "Save && &Close" becomes "Save & Close".
				string text = !string.IsNullOrEmpty(Item.DisplayText) ? Item.DisplayText : Item.Text;
				return (text ?? string.Empty).Replace("&&", "\u0001").Replace("&", string.Empty).Replace("\u0001", "&");
			}
		}

		public override string ToString() => IsSeparator ? "――――――――" : Text;
	}

	/// <summary>The edited layout of one tool bar.</summary>
	private sealed class LoaderState
	{
		/// <summary>
		/// Items keep the loader's order; those in the standard position go on the bar and all
		/// others into the available list.
		/// </summary>
		public LoaderState(ToolStripItemsLoader loader)
		{
			Loader = loader;
			foreach (var item in loader.Items)
			{
				if (item.Position == ToolStripItemPosition.Standard)
					Shown.Add(new ItemEntry(item));
				else
					Hidden.Add(new ItemEntry(item));
			}
		}

		public ToolStripItemsLoader Loader { get; }

		public List<ItemEntry> Shown { get; } = new List<ItemEntry>();

		public List<ItemEntry> Hidden { get; } = new List<ItemEntry>();

		/// <summary>
		/// Falls back from the tool strip's accessible name to the settings key, then to a fixed
		/// caption.
		/// </summary>
		public override string ToString()
			=> !string.IsNullOrEmpty(Loader.ToolStrip?.AccessibleName) ? Loader.ToolStrip.AccessibleName
				: !string.IsNullOrEmpty(Loader.SettingsKey) ? Loader.SettingsKey
				: "Tool bar";
	}

	private readonly List<LoaderState> states;
	private readonly ComboBox comboToolbars;
	private readonly ListBox listShown;
	private readonly ListBox listHidden;
	private readonly Button buttonAdd;
	private readonly Button buttonRemove;
	private readonly Button buttonUp;
	private readonly Button buttonDown;
	/// <summary>
	/// Starts true, so the available list is grouped unless a caller turns it off.
	/// </summary>
	private bool useGroups = true;

	public FormEditToolStripItems(ToolStripItemsLoader loader)
		: this(new[] { loader })
	{
	}

	public FormEditToolStripItems(IEnumerable<ToolStripItemsLoader> loaders)
	{
		// Null loaders and null entries are skipped, so the window may have no bars at all.
		states = (loaders ?? Enumerable.Empty<ToolStripItemsLoader>()).Where(l => l != null).Select(l => new LoaderState(l)).ToList();

		Text = "Customize tool bar";
		StartPosition = FormStartPosition.CenterParent;
		ShowInTaskbar = false;
		MinimizeBox = false;
		MaximizeBox = false;
		MinimumSize = new Size(520, 420);
		Size = new Size(600, 480);

		MainLayout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 4, Padding = new Padding(10) };
		MainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
		MainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
		MainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
		MainLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		MainLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		MainLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
		MainLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));

		// The picker is hidden when there is only one bar, since there is nothing to choose.
		comboToolbars = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill, Visible = states.Count > 1 };
		foreach (var state in states)
			comboToolbars.Items.Add(state);
		comboToolbars.SelectedIndexChanged += (s, e) => FillLists();
		MainLayout.Controls.Add(comboToolbars, 0, 0);
		MainLayout.SetColumnSpan(comboToolbars, 3);

		MainLayout.Controls.Add(new Label { Text = "Available items:", AutoSize = true }, 0, 1);
		MainLayout.Controls.Add(new Label { Text = "Items on the tool bar:", AutoSize = true }, 2, 1);

		listHidden = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, SelectionMode = SelectionMode.MultiExtended };
		listShown = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, SelectionMode = SelectionMode.MultiExtended };
		listHidden.SelectedIndexChanged += (s, e) => UpdateButtons();
		listShown.SelectedIndexChanged += (s, e) => UpdateButtons();
		listHidden.DoubleClick += (s, e) => MoveSelected(toShown: true);
		listShown.DoubleClick += (s, e) => MoveSelected(toShown: false);
		MainLayout.Controls.Add(listHidden, 0, 2);
		MainLayout.Controls.Add(listShown, 2, 2);

		var middle = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, WrapContents = false, Anchor = AnchorStyles.None };
		buttonAdd = MakeButton("Add →", (s, e) => MoveSelected(toShown: true));
		buttonRemove = MakeButton("← Remove", (s, e) => MoveSelected(toShown: false));
		buttonUp = MakeButton("Move up", (s, e) => MoveWithinShown(-1));
		buttonDown = MakeButton("Move down", (s, e) => MoveWithinShown(1));
		var buttonReset = MakeButton("Reset", (s, e) => ResetToDefaults());
		middle.Controls.AddRange(new Control[] { buttonAdd, buttonRemove, new Label { Height = 12 }, buttonUp, buttonDown, new Label { Height = 12 }, buttonReset });
		MainLayout.Controls.Add(middle, 1, 2);

		var bottom = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
		var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true, MinimumSize = new Size(90, 0) };
		var ok = new Button { Text = "OK", AutoSize = true, MinimumSize = new Size(90, 0) };
		// Apply runs before DialogResult is set, because setting it closes the dialog.
		ok.Click += (s, e) =>
		{
			Apply();
			DialogResult = DialogResult.OK;
		};
		bottom.Controls.Add(cancel);
		bottom.Controls.Add(ok);
		Options = new FlowLayoutPanel { FlowDirection = FlowDirection.LeftToRight, AutoSize = true, Dock = DockStyle.Fill };
		MainLayout.Controls.Add(Options, 0, 3);
		MainLayout.Controls.Add(bottom, 2, 3);

		Controls.Add(MainLayout);
		AcceptButton = ok;
		CancelButton = cancel;

		// Selecting the first bar raises SelectedIndexChanged, which fills the lists and sets the
		// buttons. With no bars nothing is selected, so Current stays null and every action
		// returns early.
		if (states.Count > 0)
			comboToolbars.SelectedIndex = 0;
	}

	/// <summary>
	/// Whether the available items are listed by group (the groups of the tool bar, in their
	/// order); otherwise they are listed by name.
	/// </summary>
	public bool UseGroups
	{
		get => useGroups;
		set
		{
			useGroups = value;
			// Refills at once so the available list is re-sorted under the new setting.
			FillLists();
		}
	}

	/// <summary>The layout of the window (for derived windows that add options).</summary>
	protected TableLayoutPanel MainLayout { get; }

	/// <summary>The row under the available items where derived windows add their options.</summary>
	protected FlowLayoutPanel Options { get; }

	/// <summary>The loader of the tool bar being edited.</summary>
	protected ToolStripItemsLoader CurrentLoader => Current?.Loader;

	/// <summary>The loaders of the tool bars edited.</summary>
	protected IEnumerable<ToolStripItemsLoader> Loaders => states.Select(s => s.Loader);

	private LoaderState Current => comboToolbars.SelectedItem as LoaderState;

	/// <summary>Saves the edited layouts through their loaders and applies them to the tool bars.</summary>
	protected virtual void Apply()
	{
		// Saves every bar, not only the one on screen, and reloads each so its tool strip takes
		// the new layout.
		foreach (var state in states)
		{
			state.Loader.Save(state.Shown.Select(e => e.Item), state.Hidden.Select(e => e.Item));
			state.Loader.Load();
		}
	}

	private static Button MakeButton(string text, EventHandler click)
	{
		var button = new Button { Text = text, AutoSize = true, MinimumSize = new Size(100, 0) };
		button.Click += click;
		return button;
	}

	private void FillLists()
	{
		var state = Current;
		listShown.BeginUpdate();
		listHidden.BeginUpdate();
		listShown.Items.Clear();
		listHidden.Items.Clear();
		if (state != null)
		{
			foreach (var entry in state.Shown)
				listShown.Items.Add(entry);
			IEnumerable<ItemEntry> hidden = state.Hidden;
			// Only the display is sorted; the state's hidden list keeps its own order. Grouped
			// sorting orders by the group's first appearance among the loader's items, then by
			// text.
			hidden = useGroups
				? hidden.OrderBy(e => GroupOrder(state, e)).ThenBy(e => e.Text, StringComparer.CurrentCultureIgnoreCase)
				: hidden.OrderBy(e => e.Text, StringComparer.CurrentCultureIgnoreCase);
			foreach (var entry in hidden)
				listHidden.Items.Add(entry);
		}
		listShown.EndUpdate();
		listHidden.EndUpdate();
		UpdateButtons();
	}

	private static int GroupOrder(LoaderState state, ItemEntry entry)
	{
		// For example, group keys "File", "Edit", "File", null give groups ["File", "Edit", ""],
		// so an item with no group sorts third. A key that is not found gets int.MaxValue and
		// sorts last.
		var groups = state.Loader.Items.Select(i => i.GroupKey ?? string.Empty).Distinct().ToList();
		int index = groups.IndexOf(entry.Item.GroupKey ?? string.Empty);
		return index < 0 ? int.MaxValue : index;
	}

	private void UpdateButtons()
	{
		buttonAdd.Enabled = listHidden.SelectedItems.Count > 0;
		buttonRemove.Enabled = listShown.SelectedItems.Count > 0;
		// SelectedIndices are read in ascending order, so the first and last entries bound the
		// selection. Up needs the top one below row 0, and Down needs the bottom one above the
		// last row.
		buttonUp.Enabled = listShown.SelectedIndices.Count > 0 && listShown.SelectedIndices[0] > 0;
		buttonDown.Enabled = listShown.SelectedIndices.Count > 0 && listShown.SelectedIndices[listShown.SelectedIndices.Count - 1] < listShown.Items.Count - 1;
	}

	private void MoveSelected(bool toShown)
	{
		var state = Current;
		if (state == null)
			return;
		var source = toShown ? listHidden : listShown;
		// ItemEntry uses reference equality, so the same objects are found again in the state
		// lists and in the refilled box.
		var moved = source.SelectedItems.OfType<ItemEntry>().ToList();
		if (moved.Count == 0)
			return;
		foreach (var entry in moved)
		{
			(toShown ? state.Hidden : state.Shown).Remove(entry);
			if (toShown)
			{
				// Added items go after the selected item of the bar, or at its end.
				int at = listShown.SelectedIndices.Count > 0 ? listShown.SelectedIndices[listShown.SelectedIndices.Count - 1] + 1 : state.Shown.Count;
				state.Shown.Insert(Math.Min(at, state.Shown.Count), entry);
			}
			else
			{
				// Removed items go to the end of the hidden list; FillLists sorts them into place
				// for display.
				state.Hidden.Add(entry);
			}
		}
		// Refilling clears the selection, so the moved entries are selected again in the list they
		// went to.
		FillLists();
		var target = toShown ? listShown : listHidden;
		foreach (var entry in moved)
		{
			int index = target.Items.IndexOf(entry);
			if (index >= 0)
				target.SetSelected(index, true);
		}
	}

	private void MoveWithinShown(int step)
	{
		var state = Current;
		if (state == null || listShown.SelectedIndices.Count == 0)
			return;
		// This relies on the shown box listing state.Shown in the same order, which FillLists
		// keeps.
		var selected = listShown.SelectedIndices.Cast<int>().ToList();
		// The guard keeps a block already at the top or bottom from moving, so Insert never gets
		// an index outside the list.
		if (step < 0 && selected[0] == 0 || step > 0 && selected[selected.Count - 1] == state.Shown.Count - 1)
			return;
		var entries = selected.Select(i => state.Shown[i]).ToList();
		// Moving up goes from the top and moving down from the bottom, so each item steps into a
		// gap that has already been cleared. For example, selection [1, 2] moved down shifts 2 to
		// 3 and then 1 to 2, keeping their order.
		IEnumerable<int> order = step < 0 ? selected : Enumerable.Reverse(selected);
		foreach (int index in order)
		{
			var entry = state.Shown[index];
			state.Shown.RemoveAt(index);
			state.Shown.Insert(index + step, entry);
		}
		FillLists();
		foreach (var entry in entries)
			listShown.SetSelected(listShown.Items.IndexOf(entry), true);
	}

	private void ResetToDefaults()
	{
		var state = Current;
		if (state == null)
			return;
		state.Loader.GetDefaults(out var toShow, out var toHide);
		// Entries are reused by item, so the same objects end up in the new lists.
		var all = state.Shown.Concat(state.Hidden).ToDictionary(e => e.Item);
		state.Shown.Clear();
		state.Hidden.Clear();
		foreach (var item in toShow)
		{
			// Defaults naming items the bar does not have are ignored. Each found item is removed
			// from the dictionary, so it is placed only once even when the defaults name it twice.
			if (all.TryGetValue(item, out var entry))
			{
				state.Shown.Add(entry);
				all.Remove(item);
			}
		}
		foreach (var item in toHide)
		{
			if (all.TryGetValue(item, out var entry))
			{
				state.Hidden.Add(entry);
				all.Remove(item);
			}
		}
		// Items the defaults do not name stay available.
		state.Hidden.AddRange(all.Values);
		// The hook runs before the refill, so a derived window can reset its options while the
		// state already holds the defaults.
		OnResetToDefaults(state.Loader);
		FillLists();
	}

	/// <summary>Called when the defaults of a tool bar were brought back (derived windows reset their options).</summary>
	protected virtual void OnResetToDefaults(ToolStripItemsLoader loader)
	{
	}
}
