/*
 * Builds the address section of the contact form. Each ContactAddress becomes a nested table panel
 * of tagged labels, text boxes and a country combo, and the panels are laid out two per row in
 * tableLayout_Addresses. Controls are identified only by string tags such as "STREET" or "CITY",
 * and setAddressTexts later reads those tags to fill in localized captions and placeholders. The
 * purpose of an address is stored in both the panel's Tag and its header label's Tag.
 * addressControls fixes the order in which alignAddresses places the panels. The file also numbers
 * repeated address types and reads or writes detail values, creating an edit control from the
 * personal or business context menu when a key has none yet.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlTextBox;
using ControlDataGrid = MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Contact;
using MailClient.UI.Controls;

namespace MailClient.UI.Forms;

public partial class formContact : BorderlessBaseFormWithToolbar
{
	/// <summary>
	/// Creates the panel for one address, registers it in addressControls and the address table,
	/// wires its events and returns it. Row 0 holds a header line (the purpose label on the left
	/// and the show-more link on the right), and rows 1 to 6 hold the fields.
	/// </summary>
	private Control addAddress(ContactAddress address)
	{
		TableLayoutPanelEx tablePanelAddress = new TableLayoutPanelEx();
		tablePanelAddress.RowCount = 7;
		tablePanelAddress.ColumnCount = 3;
		tablePanelAddress.AutoSize = true;
		tablePanelAddress.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		tablePanelAddress.Dock = DockStyle.Fill;
		tablePanelAddress.Tag = address.Purpose;
		tablePanelAddress.Margin = new Padding(0);
		tablePanelAddress.Padding = new Padding(0, 0, 0, 14);
		tablePanelAddress.SuspendLayout();

		// Adds RowCount - 1, that is six, AutoSize row styles.
		for (int i = 0; i < tablePanelAddress.RowCount - 1; i++)
		{
			tablePanelAddress.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		}

		// The label column and the third column (the ZIP box) size to their content, and the
		// middle field column takes the remaining width.
		tablePanelAddress.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
		tablePanelAddress.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
		tablePanelAddress.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

		TableLayoutPanelEx tablePanelFirstLine = new TableLayoutPanelEx();
		tablePanelFirstLine.AutoSize = true;
		tablePanelFirstLine.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		tablePanelFirstLine.RowCount = 1;
		tablePanelFirstLine.ColumnCount = 3;
		tablePanelFirstLine.Dock = DockStyle.Top;
		tablePanelFirstLine.Margin = new Padding(0);
		tablePanelFirstLine.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		tablePanelFirstLine.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
		tablePanelFirstLine.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
		tablePanelFirstLine.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
		tablePanelFirstLine.SuspendLayout();

		RemovableLabel lblPurpose = new RemovableLabel();
		lblPurpose.Margin = label_General.Margin;
		lblPurpose.Tag = address.Purpose;
		tablePanelFirstLine.Controls.Add(lblPurpose, 0, 0);

		LinkLabelEx moreLinkLabel = new LinkLabelEx();
		moreLinkLabel.LinkBehavior = LinkBehavior.HoverUnderline;
		moreLinkLabel.AutoSize = true;
		moreLinkLabel.Dock = DockStyle.Right;
		moreLinkLabel.TextAlign = ContentAlignment.MiddleLeft;
		moreLinkLabel.Margin = label_General.Margin;
		moreLinkLabel.Text = Resources.UI.Forms.ShowMore;
		setTheme(moreLinkLabel);
		tablePanelFirstLine.Controls.Add(moreLinkLabel, 2, 0);

		tablePanelAddress.Controls.Add(tablePanelFirstLine, 0, 0);
		// The header spans all three columns, so the right-docked link lines up with the right
		// edge of the fields below it.
		tablePanelAddress.SetColumnSpan(tablePanelFirstLine, tablePanelAddress.ColumnCount);
		tablePanelFirstLine.ResumeLayout();

		// Read once. When this is false, the mailing name and GPS boxes start empty and are left
		// out of the auto-expand check below.
		bool supportMailingAndGPSFields = this.SupportMailingAndGPSFields;

		// Mailing name
		Label labelMailingName = createLabel();
		labelMailingName.Tag = "MAILING_NAME";
		labelMailingName.Visible = false;
		tablePanelAddress.Controls.Add(labelMailingName, 0, 1);

		ControlTextBox textMailingName = createTextBox();
		textMailingName.Text = supportMailingAndGPSFields ? address.MailingName : string.Empty;
		textMailingName.Tag = "MAILING_NAME";
		textMailingName.Visible = false;
		tablePanelAddress.Controls.Add(textMailingName, 1, 1);
		tablePanelAddress.SetColumnSpan(textMailingName, 2);

		// Street
		Label labelStreet = createLabel();
		labelStreet.Tag = "STREET";
		tablePanelAddress.Controls.Add(labelStreet, 0, 2);

		ControlTextBox textStreet = createTextBox();
		textStreet.Text = address.Street;
		textStreet.Tag = "STREET";
		tablePanelAddress.Controls.Add(textStreet, 1, 2);
		tablePanelAddress.SetColumnSpan(textStreet, 2);

		// City and ZIP
		Label labelCity = createLabel();
		labelCity.Tag = "CITY";
		tablePanelAddress.Controls.Add(labelCity, 0, 3);

		ControlTextBox textCity = createTextBox();
		textCity.Text = address.City;
		textCity.Tag = "CITY";
		tablePanelAddress.Controls.Add(textCity, 1, 3);

		ControlTextBox textZip = createTextBox();
		textZip.Text = address.Zip;
		textZip.Tag = "ZIP";
		// Once the form is loaded, the 80-pixel minimum is scaled to the form's DPI. Before that,
		// the raw value is used.
		textZip.MinimumSize = new Size(loaded ? ScaleUtils.Scale(this, 80) : 80, 0);
		tablePanelAddress.Controls.Add(textZip, 2, 3);

		// State/county
		Label labelCounty = createLabel();
		labelCounty.Tag = "COUNTY";
		labelCounty.Visible = false;
		tablePanelAddress.Controls.Add(labelCounty, 0, 4);

		ControlTextBox textState = createTextBox();
		textState.Text = address.County;
		textState.Tag = "COUNTY";
		textState.Visible = false;
		tablePanelAddress.Controls.Add(textState, 1, 4);
		tablePanelAddress.SetColumnSpan(textState, 2);

		// Country
		Label labelCountry = createLabel();
		labelCountry.Tag = "COUNTRY";
		tablePanelAddress.Controls.Add(labelCountry, 0, 5);

		ComboBoxWithDataGrid comboCountry = createCombo();
		comboCountry.Tag = "COUNTRY";
		comboCountry.Text = address.Country;
		comboCountry.UseLetterLookup = true;
		comboCountry.Editable = true;
		comboCountry.Dock = DockStyle.Top;
		// A single column of width int.MaxValue, bound to the CountryDisplay property of each list
		// item.
		var CountryDisplay = new ControlDataGrid.DataGridColumn("value", int.MaxValue);
		CountryDisplay.Binding = "CountryDisplay";

		comboCountry.DataGrid.Columns.Clear();
		comboCountry.DataGrid.Columns.Add(CountryDisplay);

		comboCountry.DataGrid.BeginUpdate();

		// The country list is loaded lazily for the first address and then reused as the data
		// source for every later address combo.
		if (countriesList == null)
		{
			loadCountries();
		}
		comboCountry.DataGrid.SetDataSource(countriesList, null);
		comboCountry.DataGrid.EndUpdate();

		tablePanelAddress.Controls.Add(comboCountry, 1, 5);
		tablePanelAddress.SetColumnSpan(comboCountry, 2);

		// GPS
		Label labelGPS = createLabel();
		labelGPS.Tag = "GPS";
		labelGPS.Visible = false;
		tablePanelAddress.Controls.Add(labelGPS, 0, 6);

		ControlTextBox textGPS = createTextBox();
		textGPS.Text = supportMailingAndGPSFields ? address.GEO : string.Empty;
		textGPS.Tag = "GPS";
		textGPS.Name = "text_Address_GPS";
		textGPS.Visible = false;
		tablePanelAddress.Controls.Add(textGPS, 1, 6);
		tablePanelAddress.SetColumnSpan(textGPS, 2);

		setPlaceholder(textGPS, "GPS");

		// Only a panel without a string purpose gets one generated, on the first edit in any of
		// its text boxes. The purpose is built from the hash of the original address.Street +
		// address.Zip, not from the current text, and is formatted as uppercase hex (a hash of -1
		// would give "FFFFFFFF"). String hashes are randomized per process in .NET, so the result
		// can differ between runs. Setting the Tag stops regeneration on later edits.
		foreach (Control control in tablePanelAddress.Controls)
		{
			if (control is ControlTextBox textBox)
			{
				textBox.TextChanged += (sender, arg) =>
				{
					if (string.IsNullOrEmpty(tablePanelAddress.Tag as string))
					{
						string type = address.Street + address.Zip;

						string newPurpose = type.GetHashCode().ToString("X");

						tablePanelAddress.Tag = newPurpose;
						lblPurpose.Tag = newPurpose;
					}
				};
			}
		}

		// The combo text is grey while the placeholder is showing and uses the normal text colour
		// once a real value is shown.
		comboCountry.SelectedIndexChanged += (sender, args) => comboCountry.ForeColor = !comboCountry.IsPlaceholder ? SystemColors.ControlText : Color.Gray;
		comboCountry.EditedTextChanged += (sender, args) =>
		{
			comboCountry.ForeColor = !comboCountry.IsPlaceholder ? SystemColors.ControlText : Color.Gray;
		};

		// The county row is always part of the extra fields. The mailing name and GPS rows count
		// toward auto-expanding only when they are supported, but the link toggles both lists.
		List<Control> moreControls = new List<Control>
		{
			labelCounty, textState
		};

		List<Control> hideableControls = new List<Control>
		{
			labelMailingName, textMailingName, labelGPS, textGPS
		};

		List<Control> wholeRange = new List<Control>(moreControls);

		if (supportMailingAndGPSFields)
			wholeRange.AddRange(hideableControls);

		bool showMore = false;

		foreach (Control range in wholeRange)
		{
			// Labels are ignored here. Only a non-empty text box forces the extra rows open.
			if (range is ControlTextBox && !string.IsNullOrEmpty(range.Text))
				showMore = true;
		}

		// The position of the panel in this list decides its grid cell in alignAddresses.
		addressControls.Add(tablePanelAddress);

		// Layout stays suspended while the panel is added, positioned, ordered for tabbing and
		// captioned. setAddressTexts must run after all tagged children exist.
		tableLayout_Addresses.SuspendLayout();
		this.tableLayout_Addresses.Controls.Add(tablePanelAddress);
		this.alignAddresses();
		this.updateTabOrder(this.tableLayout_Addresses);
		this.setAddressTexts(tablePanelAddress);
		tablePanelAddress.ResumeLayout();
		this.tableLayout_Addresses.ResumeLayout();
		this.tabAddresses.PerformLayout();

		// The final callback walks the panels in the address table. For each panel whose first
		// child is a RemovableLabel with a purpose Tag, it refreshes the caption from that
		// purpose.
		this.assignEvents(tablePanelFirstLine, lblPurpose, null, () => new List<string>(), getAddressTypeNameFromPurpose, null, () =>
		{
			List<string> newPurposes = new List<string>();

			foreach (Control address in this.tableLayout_Addresses.Controls)
			{
				if (address is TableLayoutPanel panel)
				{
					if (panel.Controls[0] is RemovableLabel label)
					{
						string purpose = label.Tag as string;

						if (purpose == null)
							continue;

						newPurposes.Add(purpose);

						label.Text = this.getAddressTypeNameFromPurpose(purpose);
					}
				}
			}
		});

		// (A folder-change hook that re-initialised a job-title list of a separate work page stood here; this
		// form has no such page: the job title is the plain text_Overview_JobTitle box, with nothing to re-initialise.)

		lblPurpose.NeedsRemove += (s, e) =>
		{
			// Removing an address is delegated to removeAddress with this panel.
			this.removeAddress(tablePanelAddress);
		};

		// Flips the visibility of every extra control. The link text then follows the first county
		// control: ShowLess when the extra rows are visible, ShowMore when they are hidden. Layout
		// is then re-resumed and the panels realigned, because the panel height changes.
		MethodInvoker linkClicked = delegate
		{
			foreach (Control range in moreControls)
			{
				range.Visible = !range.Visible;
			}

			foreach (Control range in hideableControls)
			{
				range.Visible = !range.Visible;
			}

			moreLinkLabel.Text = moreControls.First().Visible ? Resources.UI.Forms.ShowLess : Resources.UI.Forms.ShowMore;

			tablePanelAddress.ResumeLayout();
			alignAddresses();
			tabAddresses.PerformLayout();
		};

		moreLinkLabel.LinkClicked += (s, e) =>
		{
			linkClicked();
		};

		// Starts expanded when any relevant field already holds text, so stored county, mailing or
		// GPS data is not hidden.
		if (showMore)
		{
			linkClicked();
		}

		return tablePanelAddress;
	}

	/// <summary>
	/// Fills captions and placeholders for the direct children of one address panel, choosing the
	/// text by each child's type and tag.
	/// </summary>
	private void setAddressTexts(TableLayoutPanel addressPanel)
	{
		foreach (Control item in addressPanel.Controls)
		{
			if (item is TableLayoutPanel)
			{
				foreach (Control control in item.Controls)
				{
					if (control is RemovableLabel)
					{
						// A header label with no purpose keeps its text. The inner loop stops at
						// the purpose label in either case.
						string purpose = control.Tag as string;

						if (string.IsNullOrEmpty(purpose))
							break;

						control.Text = this.getAddressTypeNameFromPurpose(purpose);
						break;
					}
					else if (control is LinkLabel)
					{
						// The show-more link gets a "+ " prefix here. The toggle in addAddress
						// sets the text without this prefix.
						string showMoreText = "+ " + Resources.UI.Forms.ShowMore;

						control.Text = showMoreText;
					}
				}
			}
			else if (item is ComboBoxWithDataGrid)
			{
				// Only the combo tagged COUNTRY receives the country placeholder.
				if(String.Equals("COUNTRY", item.Tag as string))
				{
					((ComboBoxWithDataGrid)item).PlaceholderText = Resources.UI.Forms.AddressPlaceholderCountry;
				}
			}
			else if (item is Label)
			{
				string tag = item.Tag as string;

				if ("MAILING_NAME" == tag)
				{
					item.Text = Resources.UI.Forms.MailingName;
				}
				else if ("STREET" == tag)
				{
					item.Text = Resources.UI.Forms.Street;
				}
				else if ("CITY" == tag)
				{
					item.Text = Resources.UI.Forms.CityZIP;
				}
				else if ("COUNTY" == tag)
				{
					item.Text = Resources.UI.Forms.StateCounty;
				}
				else if ("COUNTRY" == tag)
				{
					item.Text = Resources.UI.Forms.Country;
				}
				else if ("GPS" == tag)
				{
					item.Text = Resources.UI.Forms.GPS;
				}
			}
			else if (item is ControlTextBox)
			{
				ControlTextBox ctrl = (ControlTextBox)item;

				string tag = item.Tag as string;

				if ("MAILING_NAME" == tag)
				{
					ctrl.PlaceholderText = Resources.UI.Forms.AddressPlaceholderMailingName;
				}
				else if ("STREET" == tag)
				{

					ctrl.PlaceholderText = Resources.UI.Forms.AddressPlaceholderStreet;
				}
				else if ("CITY" == tag)
				{
					ctrl.PlaceholderText = Resources.UI.Forms.AddressPlaceholderCity;
				}
				else if ("ZIP" == tag)
				{
					ctrl.PlaceholderText = Resources.UI.Forms.AddressPlaceholderZip;
				}
				else if ("COUNTRY" == tag)
				{
					ctrl.PlaceholderText = Resources.UI.Forms.Country;
				}
				else if ("GPS" == tag)
				{
					// The GPS placeholder goes through setPlaceholder, the same call used when the
					// box is created.
					this.setPlaceholder(ctrl, "GPS");
				}
			}
		}
	}

	// aligns addresses in two columns
	private void alignAddresses()
	{
		// Adds one extra row for the add-address link. With 3 addresses: Ceiling(3 / 2f) = 2, plus
		// 1 gives 3 rows.
		this.tableLayout_Addresses.RowCount = (int)Math.Ceiling(addressControls.Count / 2f) + 1;

		foreach (RowStyle row in this.tableLayout_Addresses.RowStyles)
			row.SizeType = SizeType.AutoSize;

		SizeF scaleFactor = ScaleUtils.GetScaleFactor(this);

		for (int i = 0; i <= addressControls.Count - 1; i++)
		{
			// Fills the grid row by row. For 3 addresses, index 0 goes to (0,0), index 1 to (1,0)
			// and index 2 to (0,1).
			this.tableLayout_Addresses.SetCellPosition(addressControls[i], new TableLayoutPanelCellPosition(i % 2, i / 2));

			// Puts a 12-pixel gap between the two columns and above every row except the first,
			// then scales it. Index 2 gets Padding(0,12,12,0) before scaling.
			addressControls[i].Margin = ScaleUtils.Scale(scaleFactor, new Padding(i % 2 == 0 ? 0 : 12, i > 1 ? 12 : 0, i % 2 == 0 ? 12 : 0, 0));
		}

		// Moves the add link to the last row, below all address panels.
		this.tableLayout_Addresses.SetCellPosition(this.linkLabel_AddAddress, new TableLayoutPanelCellPosition(0, this.tableLayout_Addresses.RowCount - 1));
	}

	// generates an address type into the style of the other types
	private string changePurpose(string purpose, Dictionary<string, int> purposes)
	{
		// Upper-cases the purpose and strips the last "_" suffix to get the base type. If the base
		// is a known key, increments its counter and returns base_N. Example: "home_2" with
		// {"HOME": 2} becomes "HOME_3" and the counter is stored as 3. An unknown base returns the
		// input unchanged, not upper-cased.
		string expanded = purpose.ToUpper();
		int currentIndex = expanded.LastIndexOf('_');

		if (currentIndex > -1)
		{
			expanded = expanded.Substring(0, currentIndex);
		}

		if (purposes.ContainsKey(expanded))
		{
			int newIndex = purposes[expanded] + 1;

			string newPurpose = expanded + "_" + newIndex;

			purposes[expanded] = newIndex;

			return newPurpose;
		}

		return purpose;
	}

	private object? getDetailsValue(string key)
	{
		// Returns null when no edit control exists for the key.
		if (this.detailsEditControls.TryGetValue(key, out EditControlPair pair))
		{
			return pair.Value;
		}

		return null;
	}

	private string getDetailsStringValue(string key)
	{
		// A missing key or a value that is not a string yields an empty string.
		return this.getDetailsValue(key) as string ?? string.Empty;
	}

    private void setDetailsValue<T>(string key, T value)
    {
		this.setDetailsValue(key, value, false);
    }

    /// <summary>
    /// The checked variant skips empty values, so it never creates an edit control just to hold
    /// nothing.
    /// </summary>
    private void setDetailsValueWithCheck<T>(string key, T value)
    {
        this.setDetailsValue(key, value, true);
    }

    private void setDetailsValue<T>(string key, T value, bool testValue)
	{
        if (testValue)
        {
            // null, an empty string and Gender.NotAvailable all count as empty.
            if (value == null
                || (value is string && string.IsNullOrEmpty(value as string))
                || (value is Gender && (value as Gender?) == Gender.NotAvailable))
            {
                return;
            }
        }

        // When an edit control for the key already exists, only its value is replaced.
        if (this.detailsEditControls.TryGetValue(key, out EditControlPair pair))
		{
			pair.Value = value;
			return;
		}

		bool found = false;

		// Otherwise, the key is looked up by Tag in the personal menu first, and a left-aligned
		// control is added with the menu text as its caption.
		foreach (ToolStripMenuItem item in this.contextMenu_PersonalDetails.Items)
		{
			if (item.Tag as string == key)
			{
				this.addDetailsEditControl(key, item.Text.EnsureNotNull(), value, LeftRightAlignment.Left);
				found = true;
				break;
			}
		}

		// Keys only in the business menu get a right-aligned control. A key found in neither menu
		// is dropped without effect.
		if (!found)
		{
			foreach (ToolStripMenuItem item in this.contextMenu_BusinessDetails.Items)
			{
				if (item.Tag as string == key)
				{
					this.addDetailsEditControl(key, item.Text.EnsureNotNull(), value, LeftRightAlignment.Right);
					break;
				}
			}
		}
	}
}
