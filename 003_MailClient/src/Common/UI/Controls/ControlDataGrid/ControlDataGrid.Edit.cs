using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlDataGrid.Providers;

namespace MailClient.Common.UI.Controls.ControlDataGrid;

public partial class ControlDataGrid
{
	private Control? editor;
	private bool editorAddsItem;
	private int editRow = -1;
	private DataGridColumn? editColumn;
	private object? editItem;
	private bool committing;
	private ToolStripDropDown? masterDetailDropDown;

	/// <summary>
	/// Whether cells may be edited in text boxes and drop-down lists.
	/// </summary>
	private bool IsEditingAllowed => editableMode is not (EditableModeType.None or EditableModeType.No or EditableModeType.ReadOnly or EditableModeType.DisableAll);

	/// <summary>
	/// Whether check boxes (and boolean columns changed by a click) may be changed; a grid without
	/// text editing (None) still lets them change.
	/// </summary>
	private bool AreTogglesAllowed => editableMode is not (EditableModeType.No or EditableModeType.ReadOnly or EditableModeType.DisableAll);

	private static bool IsReadOnlyMode(EditModeType mode)
	{
		return mode is EditModeType.None or EditModeType.ReadOnly or EditModeType.Readonly or EditModeType.NotEditable or EditModeType.Never or EditModeType.NeverEdit or EditModeType.Disabled or EditModeType.Static;
	}

	/// <summary>
	/// Modes that start editing (or change a boolean value) with the first click on a cell, not
	/// only on the focused row.
	/// </summary>
	private static bool IsImmediateMode(EditModeType mode)
	{
		return mode is EditModeType.Always or EditModeType.Permanent or EditModeType.OneClick or EditModeType.CellImmediate or EditModeType.Click or EditModeType.OnMouseClick or EditModeType.Manual_SingleClick or EditModeType.ClickInEditableCell or EditModeType.CheckBox;
	}

	/// <summary>
	/// Whether the grid lets the column's text (or drop-down) value be edited: the grid and the
	/// column allow it and the value can be stored (a writable property, or an owner that stores
	/// it through SavingEditedValue). The cell may still refuse through CellNeedEditMode.
	/// </summary>
	private bool IsColumnEditable(DataGridColumn column)
	{
		if (!IsEditingAllowed || IsReadOnlyMode(column.EditMode) || column.CheckBoxBinding != null || string.IsNullOrEmpty(column.Binding))
			return false;
		if (column.MasterDetailBinding != null || SavingEditedValue != null || column.UseCustomEditControl)
			return true;
		var sample = rows.Count > 0 ? rows[Math.Max(0, Math.Min(rows.Count - 1, focusedRow))] : null;
		return sample == null || PropertyPathAccessor.CanWrite(sample, column.Binding);
	}

	/// <summary>
	/// Whether a click (or the space key) flips the column's boolean value in the row: a check box
	/// column, or a column in a click mode bound to a boolean.
	/// </summary>
	private bool IsToggleColumn(DataGridColumn column, object? item)
	{
		if (!AreTogglesAllowed || IsReadOnlyMode(column.EditMode))
			return false;
		if (column.CheckBoxBinding != null)
			return true;
		return IsImmediateMode(column.EditMode) && !string.IsNullOrEmpty(column.Binding) && item != null && PropertyPathAccessor.GetValue(item, column.Binding) is bool;
	}

	/// <summary>
	/// Whether the key would start editing the focused row (or toggle its check box) rather than
	/// being free for the owner.
	/// </summary>
	public bool WillEnterEditModeOnKeyPress(KeyEventArgs e)
	{
		if (focusedRow < 0 || !IsEditingAllowed)
			return false;
		switch (e.KeyCode)
		{
			case Keys.Space:
				return !inSelectMode && !e.Control && Columns.Any(c => c.CheckBoxBinding != null && IsToggleColumn(c, rows[focusedRow]));
			case Keys.F2:
			case Keys.Enter:
				return Columns.Any(c => IsColumnEditable(c) && !c.UseCustomEditControl);
			default:
				return false;
		}
	}

	/// <summary>
	/// Starts editing the cell of the row (the first editable column when none is given). Returns
	/// whether an editor was opened or a value toggled.
	/// </summary>
	private bool StartEditing(int row, DataGridColumn? column, EditModeEnterSource source)
	{
		if (!IsEditingAllowed || HoverSelection || row < 0 || row >= rows.Count)
			return false;
		if (source == EditModeEnterSource.MouseClickOnCell && column != null && !mouseDownOnSelectedRow && !IsImmediateMode(column.EditMode))
			return false;
		column ??= Columns.FirstOrDefault(c => IsColumnEditable(c) && (multiLine ? c.MultiLineContentPosition != null : c.DisplayWidth > 0));
		if (column == null || !IsColumnEditable(column))
			return false;

		var item = rows[row];
		var mode = column.EditMode;
		if (CellNeedEditMode != null)
		{
			var e = new DataGridCellNeedEditModeEventArgs(column, item, source, mode);
			CellNeedEditMode(this, e);
			mode = e.EditMode;
		}
		if (IsReadOnlyMode(mode))
			return false;

		if (column.MasterDetailBinding != null)
			return OpenMasterDetail(row, column, item);

		if (column.UseCustomEditControl || string.IsNullOrEmpty(column.Binding))
			return false;

		CancelEditingOrAddingARow();
		editorAddsItem = false;
		editRow = row;
		editColumn = column;
		editItem = item;
		EnsureRowVisible(row);
		OpenEditor(column, item, PropertyPathAccessor.GetValue(item, column.Binding));
		return true;
	}

	/// <summary>
	/// Asks the owner for a new object and opens the editor in the add-item row.
	/// </summary>
	private void StartAddingItem()
	{
		var need = new DataGridNeedItemToAddEventArgs();
		NeedItemToAdd?.Invoke(this, need);
		if (need.Item == null)
			return;

		DataGridColumn? column = null;
		if (!string.IsNullOrEmpty(AddItemRowSaveBindingInMultilineMode) && (multiLine || UseMultilineStyleAddItemRowInSingleLine))
			column = Columns.FirstOrDefault(c => c.Binding == AddItemRowSaveBindingInMultilineMode);
		column ??= Columns.FirstOrDefault(c => c.CheckBoxBinding == null && c.MasterDetailBinding == null && !IsReadOnlyMode(c.EditMode) && !string.IsNullOrEmpty(c.Binding));
		if (column == null)
			return;

		CancelEditingOrAddingARow();
		editorAddsItem = true;
		editRow = -1;
		editColumn = column;
		editItem = need.Item;
		ScrollTo(0);
		OpenEditor(column, need.Item, null);
	}

	private void OpenEditor(DataGridColumn column, object item, object? value)
	{
		var propertyType = PropertyPathAccessor.GetPropertyType(item, column.Binding);
		Control control;
		if (propertyType == typeof(DateTime) || propertyType == typeof(DateTime?))
		{
			var picker = new System.Windows.Forms.DateTimePicker { Format = DateTimePickerFormat.Short };
			if (column.DateTimeFormat == "g" || column.DateTimeFormat == "G")
			{
				picker.Format = DateTimePickerFormat.Custom;
				picker.CustomFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;
			}
			control = picker;
		}
		else
		{
			control = new TextBox { BorderStyle = BorderStyle.FixedSingle };
		}

		var loading = new DataGridLoadingValueForEditEventArgs(column, item, control, value);
		LoadingValueForEdit?.Invoke(this, loading);
		value = loading.Value;

		if (control is System.Windows.Forms.DateTimePicker dateTimePicker)
		{
			if (value is DateTime date && date > dateTimePicker.MinDate && date < dateTimePicker.MaxDate)
				dateTimePicker.Value = date.Kind == DateTimeKind.Utc ? date.ToLocalTime() : date;
		}
		else
		{
			control.Text = value switch
			{
				null => string.Empty,
				string s => s,
				_ => FormatValue(column, value),
			};
		}

		control.Font = Font;
		control.KeyDown += Editor_KeyDown;
		control.LostFocus += Editor_LostFocus;
		editor = control;
		Controls.Add(control);
		PositionEditor();
		control.Focus();
		if (control is TextBox textBox)
			textBox.SelectAll();
	}

	private void PositionEditor()
	{
		if (editor == null || editColumn == null)
			return;
		Rectangle bounds;
		if (editorAddsItem)
		{
			var line = lines.FirstOrDefault(l => l.Kind == LineKind.AddItem);
			bounds = line != null ? GetLineBounds(line) : Rectangle.Empty;
			if (!multiLine && !UseMultilineStyleAddItemRowInSingleLine && !bounds.IsEmpty)
				bounds = GetCellBounds(editColumn, bounds, -1);
		}
		else
		{
			var rowBounds = GetRowBoundaries(editRow);
			bounds = rowBounds.IsEmpty ? Rectangle.Empty : GetCellBounds(editColumn, rowBounds, editRow);
		}
		if (bounds.IsEmpty)
		{
			editor.Visible = false;
			return;
		}
		int height = Math.Max(editor.PreferredSize.Height, Font.Height + Scale(4));
		editor.SetBounds(bounds.Left, bounds.Top + (bounds.Height - height) / 2, Math.Max(Scale(40), bounds.Width), height);
		editor.Visible = true;
	}

	private void Editor_KeyDown(object? sender, KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Enter)
		{
			e.Handled = true;
			e.SuppressKeyPress = true;
			CommitEdit();
			Focus();
		}
		else if (e.KeyCode == Keys.Escape)
		{
			e.Handled = true;
			e.SuppressKeyPress = true;
			CancelEditingOrAddingARow();
			Focus();
		}
	}

	private void Editor_LostFocus(object? sender, EventArgs e)
	{
		// The editor is not removed inside its own focus change: the commit runs right after.
		var lostEditor = editor;
		SafeBeginInvoke(() =>
		{
			if (editor != null && editor == lostEditor && !editor.ContainsFocus)
				CommitEdit();
		});
	}

	/// <summary>
	/// Writes the edited value (or adds the new item) and closes the editor.
	/// </summary>
	private void CommitEdit()
	{
		if (editor == null || editColumn == null || editItem == null || committing)
			return;
		committing = true;
		try
		{
			object? value = editor is System.Windows.Forms.DateTimePicker picker ? picker.Value : editor.Text;
			var column = editColumn;
			var item = editItem;
			bool adding = editorAddsItem;
			int row = editRow;
			CloseEditor();

			if (adding)
			{
				if (value is string text && text.Trim().Length == 0)
					return;
				if (!SetItemValue(-1, column, item, column.Binding!, value))
					return;
				var e = new DataGridAddingNewItemEventArgs(item);
				if (AddingNewItem != null)
					AddingNewItem(this, e);
				else
				{
					dataSource?.Add(item);
					e.AddedItem = item;
				}
				if (e.AddedItem != null)
				{
					RequestRebuild();
					int newRow = GetRowOfItem(e.AddedItem);
					if (newRow >= 0)
						SelectRow(newRow, false, false);
				}
			}
			else
			{
				var oldValue = PropertyPathAccessor.GetValue(item, column.Binding);
				if (value is string s && oldValue is not string && oldValue != null && s == FormatValue(column, oldValue))
					return;
				if (Equals(value, oldValue))
					return;
				WriteValue(row, column, item, column.Binding!, value);
			}
		}
		finally
		{
			committing = false;
		}
	}

	/// <summary>
	/// Writes a value into a row object as an edit of the user: the owner may veto it
	/// (ValueChanging) or store it itself (SavingEditedValue), failures go to SetPropertyError,
	/// and ValueChanged follows.
	/// </summary>
	private void WriteValue(int row, DataGridColumn column, object item, string path, object? value)
	{
		if (ValueChanging != null)
		{
			var changing = new DataGridValueChangingEventArgs(column, item);
			ValueChanging(this, changing);
			if (changing.Cancel)
				return;
		}
		if (!SetItemValue(row, column, item, path, value))
			return;
		ValueChanged?.Invoke(this, new DataGridValueChangedEventArgs(row, column, item));
		if (IsSortedOrGrouped)
			RequestRebuild();
		else
			Invalidate();
	}

	private bool SetItemValue(int row, DataGridColumn column, object item, string path, object? value)
	{
		var saving = new DataGridSavingEditedValueEventArgs(column, item, value);
		SavingEditedValue?.Invoke(this, saving);
		if (saving.Handled)
			return true;
		try
		{
			PropertyPathAccessor.SetValue(item, path, saving.Value);
			return true;
		}
		catch (Exception ex) when (ex is TargetInvocationException or InvalidOperationException or FormatException or InvalidCastException or OverflowException or ArgumentException or NotSupportedException)
		{
			var error = ex is TargetInvocationException ? ex : new TargetInvocationException(ex.Message, ex);
			SetPropertyError?.Invoke(this, new DataGridSetPropertyErrorHandlerEventArgs(column, item, error));
			return false;
		}
	}

	private void CloseEditor()
	{
		var control = editor;
		editor = null;
		editColumn = null;
		editItem = null;
		editRow = -1;
		editorAddsItem = false;
		if (control != null)
		{
			control.KeyDown -= Editor_KeyDown;
			control.LostFocus -= Editor_LostFocus;
			bool hadFocus = control.ContainsFocus;
			Controls.Remove(control);
			control.Dispose();
			if (hadFocus && !IsDisposed)
				Focus();
		}
		Invalidate();
	}

	/// <summary>
	/// Closes an open editor, a drop-down list or the add-item row without saving.
	/// </summary>
	public void CancelEditingOrAddingARow()
	{
		if (masterDetailDropDown != null)
		{
			var dropDown = masterDetailDropDown;
			masterDetailDropDown = null;
			dropDown.Close();
			dropDown.Dispose();
		}
		if (editor != null)
			CloseEditor();
	}

	#region Master-detail drop-down

	/// <summary>
	/// Opens the drop-down grid of a master-detail column under the cell; a click or Enter in it
	/// picks the value.
	/// </summary>
	private bool OpenMasterDetail(int row, DataGridColumn column, object item)
	{
		var masterDetail = column.MasterDetailBinding!;
		CancelEditingOrAddingARow();
		if (column.UseCustomEditControl)
			return false;

		var detailGrid = new ControlDataGrid
		{
			ShowColumnHeader = false,
			EditableMode = EditableModeType.None,
			MultiSelect = false,
			FullRowSelect = true,
			AutomaticallyResizeColumnsToFit = true,
			GridStyle = GridStyleFormat.None,
			UseOddItemBackColor = false,
			Font = Font,
			BackColor = BackColor,
			ForeColor = ForeColor,
			FocusedItemBackColor = FocusedItemBackColor,
			FocusedItemForeColor = FocusedItemForeColor,
		};
		foreach (var detailColumn in masterDetail.Columns)
			detailGrid.Columns.Add(detailColumn);

		var need = new DataGridNeedMasterDetailDataSourceEventArgs(column, item, detailGrid);
		NeedMasterDetailDataSource?.Invoke(this, need);
		if (need.Cancel || need.CancelDropDown || detailGrid.DataSource == null)
		{
			detailGrid.Columns.Clear();
			detailGrid.Dispose();
			return false;
		}
		lastMasterDetailSource[column] = detailGrid.DataSource;

		// The current value's row starts focused.
		var current = GetBoundValue(item, column);
		foreach (var detail in detailGrid.DataSource)
		{
			var detailValue = string.IsNullOrEmpty(masterDetail.ValueMember) ? detail : PropertyPathAccessor.GetValue(detail, masterDetail.ValueMember);
			if (Equals(detailValue, current))
			{
				detailGrid.FocusedItem = detail;
				detailGrid.SelectedItems = new[] { detail };
				break;
			}
		}

		var cellBounds = GetCellBounds(column, GetRowBoundaries(row), row);
		int width = Math.Max(cellBounds.Width, Scale(Math.Max(column.MasterDetailMinimumComboWidth, 80)));
		int height = Math.Min(Scale(300), detailGrid.CurrentRowHeight * Math.Max(1, detailGrid.RowCount) + Scale(4));
		detailGrid.Size = new Size(width, height);

		var host = new ToolStripControlHost(detailGrid) { AutoSize = false, Size = detailGrid.Size, Margin = Padding.Empty, Padding = Padding.Empty };
		var dropDown = new ToolStripDropDown { Padding = Padding.Empty, AutoClose = true };
		dropDown.Items.Add(host);
		dropDown.Closed += (_, _) =>
		{
			if (masterDetailDropDown == dropDown)
				masterDetailDropDown = null;
			detailGrid.Columns.Clear();
			if (!IsDisposed)
				Focus();
			SafeBeginInvoke(dropDown.Dispose);
		};

		void Pick()
		{
			var picked = detailGrid.FocusedItem;
			dropDown.Close();
			if (picked == null || string.IsNullOrEmpty(column.Binding))
				return;
			var value = string.IsNullOrEmpty(masterDetail.ValueMember) ? picked : PropertyPathAccessor.GetValue(picked, masterDetail.ValueMember);
			if (!Equals(value, GetBoundValue(item, column)))
				WriteValue(GetRowOfItem(item), column, item, column.Binding!, value);
		}

		detailGrid.CellClicked += (_, e) =>
		{
			if (e.MouseButtons == MouseButtons.Left)
				Pick();
		};
		detailGrid.KeyDown += (_, e) =>
		{
			if (e.KeyCode == Keys.Enter)
			{
				e.Handled = true;
				Pick();
			}
			else if (e.KeyCode == Keys.Escape)
			{
				e.Handled = true;
				dropDown.Close();
			}
		};

		masterDetailDropDown = dropDown;
		dropDown.Show(this, new Point(cellBounds.Left, cellBounds.Bottom));
		detailGrid.Focus();
		detailGrid.EnsureVisible();
		return true;
	}

	#endregion
}
