/*
 * Builds and removes the editable rows of the contact form: optional detail fields in the
 * two-sided details table, and overview text boxes with purpose labels in the left overview table.
 * Each new field is created themed, wrapped in a ControlWithRemoveButton, placed at a computed
 * row, and the rows around it are shifted so the later controls stay in order. Removal runs the
 * same steps in reverse and then disposes the controls. The Changed flag is raised by every edit,
 * removal with content and purpose change, and changingDetailsControls or changingOverviewControls
 * is set while the tables are rebuilt. Helper methods cover control creation, country loading,
 * address-type naming and row shifting.
 */
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.Common.UI.Themes;
using MailClient.Contact;
using MailClient.UI.Controls;
using MailClient.UI.Themes;
using MailClient.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DateTimePicker = MailClient.Common.UI.Controls.DateTimePicker.DateTimePicker;
using ImageList = MailClient.Common.UI.ImageList.ImageList;

namespace MailClient.UI.Forms
{
	public partial class formContact : BorderlessBaseFormWithToolbar
	{
		/// <summary>
		/// Places a labelled editor for key in the left pair of columns (0 and 1) or the right pair
		/// (3 and 4) of tableLayout_Details, registers it in detailsEditControls and returns its
		/// removable wrapper; the key must not already be registered, since the dictionary Add
		/// would throw on a duplicate.
		/// </summary>
		private Control addDetailsEditControl<T>(string key, string displayKey, T data, LeftRightAlignment leftOrRight)
		{
			var firstFreeRowLeft = leftOrRight is LeftRightAlignment.Left
				? 0
				: 3;

			// Despite its name, firstRow counts the personal-detail fields already shown, which is
			// the filled height of the left side; secondFreeRowLeft does the same for business
			// fields on the right.
			var firstRow = 0;

			var secondFreeRowLeft = 0;

			foreach (ToolStripMenuItem item in contextMenu_PersonalDetails.Items)
			{
				if (detailsEditControls.ContainsKey((string)item.Tag.EnsureNotNull<object>())) {
					firstRow++;
				}
			}

			foreach (ToolStripMenuItem item in contextMenu_BusinessDetails.Items)
			{
				if (detailsEditControls.ContainsKey((string)item.Tag.EnsureNotNull<object>())) {
					secondFreeRowLeft++;
				}
			}

			var label = createLabel();
			label.Text = displayKey;
			EditControlPair editControlPair;
			Control editBox;

			// A DateTime or nullable DateTime gets a date picker; a null value leaves the picker
			// empty through NullableValue.
			if (typeof(T) == typeof(DateTime) || typeof(T) == typeof(DateTime?))
			{
				var datepicker = new DateTimePicker();
				var value = data as DateTime?;
				datepicker.NullableValue = value;
				datepicker.ValueChanged += (sender, args) => Changed = true;
				editControlPair = new DateTimeControlPair(datepicker, label);
				editBox = datepicker;
				datepicker.BorderStyle = BorderStyle.None;
				datepicker.AllowRoundedCorners = false;
			}
			else if (typeof(T) == typeof(Gender))
			{
				var combobox = createCombo();

				var column = new DataGridColumn("value", Int32.MaxValue);
				column.Binding = nameof(UIGender.GenderDisplay);

				combobox.DataGrid.Columns.Clear();
				combobox.DataGrid.Columns.Add(column);

				combobox.DataGrid.BeginUpdate();
				var genders = new BindableList<UIGender>()
				{
					new () { GenderDisplay = MailClient.Resources.UI.Forms.GenderUnknown, Gender = Gender.P_Unknown},
					new () { GenderDisplay = MailClient.Resources.UI.Forms.GenderMale, Gender = Gender.Male},
					new () { GenderDisplay = MailClient.Resources.UI.Forms.GenderFemale, Gender = Gender.Female}
				};

				combobox.DataGrid.SetDataSource(genders);

				combobox.DataGrid.EndUpdate();
				// A null or unlisted gender leaves the combo with no selection, because no case of
				// the switch matches.
				var value = data as Gender?;
				switch (value)
				{
					case Gender.P_Unknown:
						combobox.SelectedItem = genders[0];
						break;
					case Gender.Male:
						combobox.SelectedItem = genders[1];
						break;
					case Gender.Female:
						combobox.SelectedItem = genders[2];
						break;
				}

				combobox.SelectedIndexChanged += (sender, args) => Changed = true;
				editControlPair = new ComboControlPair(combobox, label);
				editBox = combobox;
				combobox.BorderStyle = BorderStyle.None;
				combobox.AllowRoundedCorners = false;
			}
			else
			{
				var textBox = createTextBox();
				// A null value leaves the box empty; anything else shows its ToString, and
				// LanguageList values also land here.
				if (data is { })
				{
					textBox.Text = data.ToString() ?? String.Empty;
				}

				setPlaceholder(textBox, displayKey);
				textBox.TextChanged += (sender, args) => Changed = true;
				editControlPair = new TextControlPair(textBox, label);
				editBox = textBox;
				textBox.BorderStyle = BorderStyle.None;
				textBox.AllowRoundedCorners = false;
			}

			// Controls are passed through ScaleNewlyCreatedControl only once the form has loaded.
			if (loaded)
			{
				CommonUIUtils.ScaleNewlyCreatedControl(editBox);
			}

			var removableControl = new ControlWithRemoveButton(editBox);
			removableControl.Dock = DockStyle.Top;
			removableControl.ButtonClicked += detailsRemovableControl_NeedsRemove;
			removableControl.Tag = key;
			// Registered before placement so the control counts are consistent for the next call;
			// the remove handler finds the entry again through the key stored in Tag.
			detailsEditControls.Add(key, editControlPair);

			tableLayout_Details.SuspendLayout();

			int row;
			// Growth is only considered when this side is at least as long as the other, since
			// only then can the new field reach past the current last field row.
			if (firstRow == secondFreeRowLeft || ((firstRow > secondFreeRowLeft && leftOrRight == LeftRightAlignment.Left) || (firstRow < secondFreeRowLeft && leftOrRight == LeftRightAlignment.Right))) {
				// Six fixed rows sit below the fields: the link labels, attachments, browse
				// button, notes and private checkbox. Example: both sides hold 2 and RowCount is
				// 8, so 8 <= 8 adds row 8; the checkbox goes to 8, notes to 7, browse to 6,
				// attachments to 5, links to 4, and the field gets row 3, which equals firstRow +
				// 1.
				if (tableLayout_Details.RowCount <= Math.Max(firstRow, secondFreeRowLeft) + 6) {
					tableLayout_Details.RowCount += 1;
					tableLayout_Details.RowStyles.Add(new RowStyle(SizeType.AutoSize));

					const int offset = 1;
					//move these controls to compensate for adding a new one

					tableLayout_Details.SetRow(check_Details_Private, tableLayout_Details.RowCount - offset);
					tableLayout_Details.SetRow(label_Details_Notes, tableLayout_Details.RowCount - offset - 1);
					tableLayout_Details.SetRow(text_Details_Notes, tableLayout_Details.RowCount - offset - 1);

					tableLayout_Details.SetRow(toolStripButton_BrowseFiles, tableLayout_Details.RowCount - offset - 2);
					tableLayout_Details.SetRow(controlAttachments, tableLayout_Details.RowCount - offset - 3);
					tableLayout_Details.SetRow(label_Overview_Attachments, tableLayout_Details.RowCount - offset - 3);
					tableLayout_Details.SetRow(linkLabel_PersonalDetails, tableLayout_Details.RowCount - offset - 4);
					tableLayout_Details.SetRow(linkLabel_BusinessDetails, tableLayout_Details.RowCount - offset - 4);
					row = tableLayout_Details.RowCount - offset - 5;
				}
				else {
					if (leftOrRight == LeftRightAlignment.Left)
					{
						// Field rows start at 1, so the n-th field on a side sits in row n and the
						// next free one is count + 1.
						row = firstRow + 1;
					}
					else
					{
						row = secondFreeRowLeft + 1;
					}
				}
			}
			else {
				if (leftOrRight == LeftRightAlignment.Left)
				{
					row = firstRow + 1;
				}
				else
				{
					row = secondFreeRowLeft + 1;
				}
			}

			// A LanguageList field is read-only and edited only through the language dialog,
			// opened by an extra button next to the box inside a nested two-column panel.
			if (typeof(T) == typeof(LanguageList))
			{
				var tablePanel = new TableLayoutPanelEx();
				tablePanel.RowCount = 1;
				tablePanel.ColumnCount = 2;
				tablePanel.AutoSize = true;
				tablePanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
				tablePanel.Dock = DockStyle.Fill;
				tablePanel.Margin = new Padding(0);

				tablePanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
				tablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
				tablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

				var factor = ScaleUtils.GetScaleFactor(this);

				var button = new ControlToolStripButton()
				{
					AutoSize = true,
					Padding = ScaleUtils.Scale(factor, new Padding(5)),
					Anchor = AnchorStyles.Left,
					Style = ButtonDisplayStyle.ImageOnly,
					ImageList = MultiResImageResources.New,
				};

				setTheme(button);

				tablePanel.Controls.Add(removableControl, 0, 0);
				tablePanel.Controls.Add(button, 1, 0);

				tableLayout_Details.Controls.Add(label, firstFreeRowLeft, row);
				tableLayout_Details.Controls.Add(tablePanel, firstFreeRowLeft + 1, row);

				// The cast holds because LanguageList is neither a date nor a Gender, so the
				// text-box branch created this editor.
				var textBox = (ControlTextBox)editControlPair.EditControl;
				textBox.ReadOnly = true;
				button.Click += (sender, args) =>
				{
					using var dialog = new formContactLanguageDetails();
					dialog.ReadLanguageList(textBox.Text);
					if (dialog.ShowDialog() == DialogResult.OK)
					{
						textBox.Text = dialog.LanguageList;
						removableControl.EmbeddedControl.Focus();
					}
				};
				removableControl.ButtonClicked += (sender, args) =>
				{
					textBox.Text = null;
				};
			}
			else
            {
				tableLayout_Details.Controls.Add(label, firstFreeRowLeft, row);
				tableLayout_Details.Controls.Add(removableControl, firstFreeRowLeft + 1, row);
			}

			// The flag stays raised while layout resumes, the theme is applied and the tab order
			// is rebuilt, and is cleared before returning.
			changingDetailsControls = true;

			tableLayout_Details.ResumeLayout();

			setTheme(removableControl);
			updateTabOrder(tableLayout_Details);

			changingDetailsControls = false;

			return removableControl;
		}

		/// <summary>
		/// Handles the remove button of a details field: drops its label and editor, closes the gap
		/// in its column pair and forgets its key.
		/// </summary>
		private void detailsRemovableControl_NeedsRemove(object sender, EventArgs e)
		{

			changingDetailsControls = true;
			var removableControl = (ControlWithRemoveButton)sender;
			// Focus moves to the previous control so it does not vanish with the removed one,
			// except while unsupported fields are being removed in bulk.
			if (!removingUnsupportedFields)
			{
				this.SelectNextControl(removableControl, false, true, true, true);
			}
            tableLayout_Details.SuspendLayout();

			var key = removableControl.Tag as string;
            if (detailsEditControls.TryGetValue(key, out var pair))
			{
				// Removing an empty field is not a change to the contact; only a field with
				// non-blank content raises Changed.
				if (!String.IsNullOrWhiteSpace(pair.StringValue))
				{
					Changed = true;
				}

				var row = tableLayout_Details.GetRow(pair.Label);
				var column1 = tableLayout_Details.GetColumn(pair.Label);
				var column2 = column1 + 1;
				// The link labels mark the end of the field rows, so only field rows are shifted.
				// Example: removing the left field in row 2 with left fields in rows 1 to 4 and
				// the links in row 6 moves rows 3 and 4 to 2 and 3 in columns 0 and 1 only,
				// leaving the other side untouched.
				var unrelatedRow = tableLayout_Details.GetRow(linkLabel_PersonalDetails);

				tableLayout_Details.Controls.Remove(removableControl);
				tableLayout_Details.Controls.Remove(pair.Label);

				foreach (var control in tableLayout_Details.Controls)
				{
					var controlRow = tableLayout_Details.GetRow((Control)control);
					if (controlRow > row && controlRow < unrelatedRow)
					{
						var controlColumn = tableLayout_Details.GetColumn((Control)control);
						if (controlColumn == column1 || controlColumn == column2)
						{
							tableLayout_Details.SetRow((Control)control, controlRow - 1);
						}
					}
				}

				pair.Label.Dispose();
				removableControl.Dispose();

				// RowCount is not reduced here; the freed row stays for later fields to reuse.
				detailsEditControls.Remove(key);
			}

			tableLayout_Details.ResumeLayout();
			changingDetailsControls = false;
		}

		/// <summary>
		/// Inserts an overview text box at rowIndex of tableLayoutPanel_Overview_Left, shifting the
		/// existing rows down by one, with a purpose label in column 0 when purpose is given; group
		/// is stored in the wrapper's Tag.
		/// </summary>
		private ControlWithRemoveButton addEditControl(int rowIndex, List<TextControlPair> allEditControls,
			string group, string? purpose, string data, PurposeListDelegate? getPurposes,
			PurposeConvertDelegate? purposeConvert, ImageList? imageList, object? tag = null)
		{
			changingOverviewControls = true;
			Label? label = null;
			ControlWithRemoveButton? removableControl = null;

			var textBox = createTextBox();
			textBox.Text = data;
			textBox.Tag = tag;
			textBox.ImageList = imageList;
			textBox.ImageListTint = textBoxImageListTint;
			textBox.TextChanged += (_, _) =>
			{
				Changed = true;
			};

            if (loaded)
            {
                CommonUIUtils.ScaleNewlyCreatedControl(textBox);
            }

			removableControl = new ControlWithRemoveButton(textBox);

			textBox.BorderStyle = BorderStyle.None;
            removableControl.Dock = DockStyle.Top;
            removableControl.Tag = group;

            var table = tableLayoutPanel_Overview_Left;

			table.SuspendLayout();
			// RowCount is raised before moveToNewRow because that method starts scanning at the
			// last row, so the bottom row must already have room to move into.
			table.RowCount += 1;

			table.RowStyles.Insert(rowIndex, new RowStyle(SizeType.AutoSize));

			moveToNewRow(table, rowIndex, 1);

            if (purpose is not null)
			{
				// The label's Tag keeps the raw purpose and its Text the converted display name;
				// the purpose editors later read Tag back.
				var val = purposeConvert is not null ? purposeConvert(purpose) : purpose;
				setPlaceholder(textBox, val);
				label = purposeConvert is not null ? createPurposeLabel() : createLabel();
                label.Text = val;
                label.Tag = purpose;
				table.Controls.Add(label, 0, rowIndex);
            }

            table.Controls.Add(removableControl, 1, rowIndex);

            // Only entries with a label are added to allEditControls, so an unlabelled box is not
            // counted by the remove rule below.
            if (label is not null)
			{
				allEditControls.Add(new TextControlPair(textBox, label));
			}

            // A group may not lose its last entry: remove buttons are enabled only while the list
            // holds more than one pair.
            MethodInvoker updateRemovableControls = () =>
            {
                foreach (var ctrl in allEditControls)
                {
                    if (ctrl.EditControl.Parent is ControlWithRemoveButton c)
                    {
						c.AllowRemove = allEditControls.Count > 1;
                    }
                }
            };

            updateRemovableControls();

            // The removal callback drops the pair whose editor is this box, then recomputes which
            // remove buttons are enabled and refreshes the margins.
            assignEvents(table, label, removableControl, getPurposes, purposeConvert, () =>
            {
                for (int i = 0; i < allEditControls.Count; i++)
                {
                    if (allEditControls[i].EditControl == removableControl.EmbeddedControl)
                    {
                        allEditControls.RemoveAt(i);
						break;
                    }
                }

                updateRemovableControls();
				setMarginsForGeneralContactDetails();
            });

            table.ResumeLayout();

			setTheme(removableControl);
			setMarginsForGeneralContactDetails();
			updateTabOrder(table);
			changingOverviewControls = false;

			return removableControl;
		}

        /// <summary>
        /// Wires the remove button and the clickable purpose label of one overview row; removed
        /// runs after a row is taken out and purposeChanged after a typed custom purpose is
        /// accepted.
        /// </summary>
        private void assignEvents(TableLayoutPanel parent, Control? purposeLabel, ControlWithRemoveButton? removableControl, PurposeListDelegate? getPurposes,
			PurposeConvertDelegate? purposeConvert, MethodInvoker? removed = null, MethodInvoker? purposeChanged = null)
		{
			if (removableControl is not null)
			{
				removableControl.ButtonClicked += (_, _) =>
				{
					Changed = true;
					parent.SuspendLayout();

					SelectNextControl(removableControl, false, true, true, true);
					var controlRow = parent.GetRow(removableControl);
					parent.Controls.Remove(removableControl);
					if (purposeLabel is not null)
					{
						parent.Controls.Remove(purposeLabel);
					}

					// A row below zero means the control was not found in the table, so the row
					// styles and positions are left alone. Otherwise its style is removed, rows
					// below move up by one, and only then is RowCount lowered, so the move still
					// sees the last row.
					if (controlRow >= 0)
					{
						parent.RowStyles.RemoveAt(controlRow);
						moveToNewRow(parent, controlRow + 1, -1);
						parent.RowCount -= 1;
					}

					// Invoked before Dispose so the callback can still compare against the
					// wrapper's embedded control.
					removed?.Invoke();

					removableControl.Dispose();
					purposeLabel?.Dispose();

					parent.ResumeLayout();
				};
			}

			if (purposeLabel is not null && purposeConvert is not null)
			{
				purposeLabel.Click += (_, _) =>
				{
					// The shared purpose menu is rebuilt on each click, so it only holds the
					// purposes of the label that was clicked.
					contextMenu_Purpose.Items.Clear();

					// Replaces the label with a text box of the same size, margin and cell holding
					// the raw purpose; the label is hidden, not removed, and is shown again when
					// the box closes.
					MethodInvoker showEditTextBox = () =>
					{
						var editBox = createTextBox();
						editBox.Text = purposeLabel.Tag as string ?? String.Empty;
						editBox.Width = purposeLabel.Width;
						editBox.Height = purposeLabel.Height;
						editBox.AutoSize = false;
						editBox.Margin = purposeLabel.Margin;

						// Accepting stores the typed text as the raw purpose in Tag and its
						// converted form as Text; Enter and loss of focus accept, while Escape
						// discards the text.
						MethodInvoker acceptEdit = () =>
						{
							purposeLabel.Tag = editBox.Text;
							purposeLabel.Text = purposeConvert(editBox.Text ?? String.Empty);
							editBox.Dispose();
							purposeLabel.Visible = true;
							purposeChanged?.Invoke();
						};

						editBox.PreviewKeyDown += (senderK, ke) =>
						{
							if (ke.KeyData == Keys.Escape)
							{
								editBox.Dispose();
								purposeLabel.Visible = true;
								removableControl?.EmbeddedControl.Focus();
								// Marking the key as an input key lets the text box receive Enter
								// and Escape.
								ke.IsInputKey = true;
							}
							else if (ke.KeyData == Keys.Enter)
							{
								acceptEdit();
								removableControl?.EmbeddedControl.Focus();
								ke.IsInputKey = true;
							}
						};

						editBox.TextChanged += (d, args) =>
						{
							Changed = true;
						};

						editBox.LostFocus += (s, e) =>
						{
							acceptEdit();
						};

						parent.SuspendLayout();
						//row and column copy meaning "get row and column for me", weird design

						var pos = parent.GetCellPosition(purposeLabel);
						purposeLabel.Visible = false;
						parent.Controls.Add(editBox, pos.Column, pos.Row);
						editBox.PerformLayout();
						editBox.Focus();
						parent.ResumeLayout();
					};


					if (getPurposes is not null)
					{
						bool someFound = false;
						var purposes = getPurposes();
						if (purposes is null)
						{
							// A null purpose list ends the click with no menu and no edit box.
							return;
						}

						foreach (var purpose in purposes)
						{
							someFound = true;

							// Picking a menu item sets Tag and Text directly and raises Changed;
							// it does not call purposeChanged.
							var tsiItem = contextMenu_Purpose.Items.Add(purposeConvert(purpose), null, (_, _) =>
						{
							Changed = true;
							purposeLabel.Tag = purpose;
							purposeLabel.Text = purposeConvert?.Invoke(purpose);
						});

							tsiItem.Tag = purpose;
						}

						// The Custom entry, which opens the edit box, is offered only when custom
						// details are allowed; the menu opens just below the label.
						if (someFound)
						{
							if (!UnsupportedFields.HasFlag(Contact.UnsupportedFields.DontUseCustomDetails))
							{
								contextMenu_Purpose.Items.Add(new ToolStripSeparator());

								contextMenu_Purpose.Items.Add(MailClient.Resources.UI.Forms.Custom, null, (a, b) =>
								{
									showEditTextBox();
								});
							}

							contextMenu_Purpose.Show(purposeLabel, new Point(0, purposeLabel.Height));
						}
						else
						{
							// With an empty purpose list the edit box opens at once, whatever the
							// custom-details flag says.
							showEditTextBox();
						}
					}
					else
					{
						if (!UnsupportedFields.HasFlag(Contact.UnsupportedFields.DontUseCustomDetails))
						{
							showEditTextBox();
						}
					}
				};
			}
		}

        private Label createLabel()
        {
            var lbl = new SingleLineRightAlignedLabel();
            setLabelStyle(lbl);
            return lbl;
        }

        /// <summary>
        /// UseMnemonic is off so an ampersand in a purpose name is shown as written instead of
        /// marking a shortcut key.
        /// </summary>
        private Label createPurposeLabel()
        {
            var lbl = new PurposeLabel();
            setLabelStyle(lbl);
            lbl.UseMnemonic = false;
            return lbl;
        }

		/// <summary>
		/// Applies the form's active theme to the control and then to its children.
		/// </summary>
		private void setTheme(Control control)
		{
            var theme = ThemeManager.Instance.GetActiveTheme(this);
            setThemeForControl(control, theme);
            setThemeForChildControl(control, theme);
        }

		/// <summary>
		/// Labels fill their cell and size themselves; the theme is applied here only once the form
		/// has loaded.
		/// </summary>
		private void setLabelStyle(Label lbl)
		{
            lbl.Dock = DockStyle.Fill;
            lbl.AutoSize = true;
            lbl.Margin = CommonUIConstants.DefaultControlMargin;

            if (loaded)
            {
                ThemeSetter.SetThemeForControl(lbl);
            }
        }

		private ControlTextBox createTextBox()
		{
			var textBox = new ControlTextBox();
			if (loaded)
			{
				ThemeSetter.SetThemeForControl(textBox);
			}
			return textBox;
		}

		private ComboBoxWithDataGrid createCombo()
		{
			var combobox = new ComboBoxWithDataGrid();
			combobox.UseDatagridForPaint = false;
            if (loaded)
            {
                ThemeSetter.SetThemeForControl(combobox);
            }
			return combobox;
        }

        /// <summary>
        /// Rebuilds countriesList from the keys of the invariant CountryNames resource set. Each
        /// key is shown through GetString, which uses the current UI culture, and the key itself is
        /// used when no string exists. The list is then sorted, because resource set enumeration
        /// has no defined order.
        /// </summary>
        private void loadCountries()
        {
            countriesList = new BindableList<UICountryName>();

            var resourceManager = MailClient.Resources.UI.CountryNames.ResourceManager;

            var resourceSet = resourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, true);

            foreach (DictionaryEntry resource in resourceSet)
            {
                countriesList.Add(new UICountryName()
                {
                    CountryDisplay = resourceManager.GetString((string)resource.Key) ?? (string)resource.Key,
                });
            }

            countriesList.Sort(new UICountryNameComparer());
        }

        /// <summary>
        /// Turns a purpose such as HOME_2 into a display name. The text after the last underscore
        /// is the number and is passed as the format argument to the chosen resource string; a
        /// number of 1 is dropped. Example: HOME_2 gives AddressHome formatted with 2; WORK_1 and
        /// WORK both give AddressWork formatted with an empty string.
        /// </summary>
        private string getAddressTypeNameFromPurpose(string purpose)
        {
            int index = purpose.LastIndexOf('_');
            string number = String.Empty;

            if (index != -1)
            {
                number = purpose.Substring(index + 1);
                purpose = purpose.Substring(0, index);
            }

            if (number == "1")
            {
                number = String.Empty;
            }

            string formattedString = purpose.ToUpper() switch
            {
                "WORK" => MailClient.Resources.UI.Forms.AddressWork,
                "HOME" => MailClient.Resources.UI.Forms.AddressHome,
                "OTHER" => MailClient.Resources.UI.Forms.AddressDefault,
                _ => String.Format(MailClient.Resources.UI.Forms.FormatGeneral, purpose
                    .Replace('_', ' ')
                    .FirstLetterUpper()),
            };

            // Trim removes the space left behind when the number is empty.
            return String.Format(formattedString, number).Trim();
        }

        /// <summary>
        /// Moves every control at or after startRowIndex by offset rows across all columns; callers
        /// adjust RowCount and RowStyles themselves.
        /// </summary>
        private void moveToNewRow(TableLayoutPanel panel, int startRowIndex, int offset)
        {
            if (offset > 0)
            {
                // A downward shift runs from the bottom up so no moved control lands in a row
                // still to be scanned and moves twice. Example: rows 2 to 4 with offset 1 move 4
                // to 5, then 3 to 4, then 2 to 3.
                for (int i = panel.RowCount - 1; i >= startRowIndex; i--)
                {
                    for (int j = 0; j < panel.ColumnCount; j++)
                    {
                        var control = panel.GetControlFromPosition(j, i);

						if (control is not null)
                        {
                            panel.SetRow(control, i + offset);
                        }

                    }
                }
            }
            else
            {
                // An upward shift runs from the top down for the same reason, filling each freed
                // row before the row below it is visited.
                for (int i = startRowIndex; i < panel.RowCount; i++)
                {
                    for (int j = 0; j < panel.ColumnCount; j++)
                    {
                        var control = panel.GetControlFromPosition(j, i);

						if (control is not null)
                        {
                            panel.SetRow(control, i + offset);
                        }
                    }
                }
            }
        }
    }
}
