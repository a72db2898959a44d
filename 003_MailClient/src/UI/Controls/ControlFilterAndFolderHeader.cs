/*
 * Builds the header strip above a mail item grid: a select-all check button, a tool strip, a
 * select toggle and a filter button in one table layout, with the folder name and count painted
 * into the free space when the tool strip is hidden. Assigning DataGrid subscribes to the grid's
 * select-mode, multiline and selection events, so the header follows the grid's state. The header
 * also drives the grid: clicking select enters or cancels select mode, and clicking select-all
 * selects or clears every row. Layout picks text-plus-image or image-only buttons from the
 * available width, and fonts and colors are taken from the active theme.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Permissions;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI;
using MailClient.Common.UI.Themes;
using ToolStripItem = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItem;

namespace MailClient.UI.Controls
{
	/// <summary>
	/// Displays labels and buttons for item list filter and select controls.
	/// </summary>
	public class ControlFilterAndFolderHeader : AutomationViewUserControl
	{
		/// <summary>
		/// Mirrors the tool strip's visibility and decides which table column stretches.
		/// </summary>
		private bool showToolStrip = true;
		/// <summary>
		/// Text height and width used by GetPreferredSize and OnLayout. It is reset to Size.Empty
		/// on font change so that it is measured again on next use.
		/// </summary>
		private Size cachedTextSize = Size.Empty;

		/// <summary>
		/// Grid whose events this header listens to. Keep it changed only through the DataGrid
		/// setter so handlers are attached and detached in pairs.
		/// </summary>
		private Common.UI.Controls.ControlDataGrid.ControlDataGrid dataGrid;
		private bool inSelectMode;

		private System.ComponentModel.IContainer components;
		private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayout;
		private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton button_Filter;
		private ControlFilterAndFolderHeader.HeaderControlToolStrip controlToolStrip;
		private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton button_Select;
		private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton button_SelectAll;

		/// <summary>
		/// Gets the tool strip control.
		/// </summary>
		public MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStrip ToolStrip
		{
			get { return controlToolStrip; }
		}

		/// <summary>
		/// Gets the collection of System.Windows.Forms.ToolStripItem objects attached to the ToolStrip.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemCollection ToolStripItems
		{
			get { return controlToolStrip.Items; }
		}

		/// <summary>
		/// Gets or sets the folder name.
		/// </summary>
		[Browsable(false), DefaultValue(null)]
		public string FolderName
		{
			get { return folderName; }
			set
			{
				if (folderName != value)
				{
					folderName = value;
					// Only a repaint is needed, since the name is drawn in tableLayout_Paint and
					// is not a child control.
					tableLayout.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the message count.
		/// </summary>
		[Browsable(false), DefaultValue(null)]
		public string FolderCount
		{
			get { return folderCount; }
			set
			{
				// Unlike FolderName, this setter repaints even when the value is unchanged.
				folderCount = value;
				tableLayout.Invalidate();
			}
		}

		private string folderName;
		private string folderCount;
		/// <summary>
		/// True only while the tool strip is hidden; tableLayout_Paint draws the name and count
		/// only then.
		/// </summary>
		private bool folderNameAndCountVisible;

		/// <summary>
		/// Gets or sets whether to show the filter/select button toolstrip.
		/// </summary>
		[DefaultValue(true)]
		public bool ShowToolStrip
		{
			get { return showToolStrip; }
			set
			{
				// The name text replaces the tool strip, so the two are never shown together.
				showToolStrip = value;
				ToolStrip.Visible = value;

				folderNameAndCountVisible = !value;

				// Column 1 holds the tool strip and column 3 holds no control. The visible one of
				// the two takes the 100 percent remainder and the other one autosizes.
				tableLayout.ColumnStyles[1].SizeType = value ? SizeType.Percent : SizeType.AutoSize;
				tableLayout.ColumnStyles[3].SizeType = value ? SizeType.AutoSize : SizeType.Percent;

				tableLayout.ColumnStyles[1].Width = tableLayout.ColumnStyles[3].Width = 100;

				// Fonts may have been skipped earlier because the handle did not exist yet.
				setFont();
				tableLayout.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets whether to show the filter button.
		/// </summary>
		[DefaultValue(true)]
        public bool ShowFilterButton
		{
			get { return button_Filter.Visible; }
			set { button_Filter.Visible = value; }
		}

		/// <summary>
		/// Gets or sets whether to switch the select button into the selected state. 
		/// </summary>
		[DefaultValue(false)]
		public bool InSelectMode
		{
			get { return inSelectMode; }
			set
			{
				if (inSelectMode != value)
				{
					inSelectMode = value;

					// The select-all button is only visible in select mode, and the select toggle
					// shows as checked while it is active.
					button_SelectAll.Visible = InSelectMode;
					button_Select.Checked = InSelectMode;
				}
			}
		}

		/// <summary>
		/// Gets or sets the filter drop-down context menu.
		/// </summary>
		[DefaultValue(null)]
		new public ContextMenuStrip FilterContextMenu
		{
			// Hides the inherited member. The menu is attached to the filter button, which is set
			// up in InitializeComponent to open it as a drop-down.
			get { return button_Filter.ContextMenuStrip; }
			set { button_Filter.ContextMenuStrip = value; }
		}

		/// <summary>
		/// Gets or sets the data grid control.
		/// </summary>
		[DefaultValue(null)]
		public Common.UI.Controls.ControlDataGrid.ControlDataGrid DataGrid
		{
			get { return dataGrid; }
			set
			{
				if (dataGrid != value)
				{
					// Detach from the old grid first, or it would keep calling into this header
					// after being replaced.
					if (dataGrid != null)
					{
						dataGrid.SelectModeChanged -= new EventHandler(DataGrid_SelectModeChanged);
						dataGrid.MultilineChanged -= new EventHandler(DataGrid_MultilineChanged);
						dataGrid.SelectedIndicesChanged -= new EventHandler<EventArgs>(DataGrid_SelectedIndicesChanged);
					}

					dataGrid = value;

					if (dataGrid != null)
					{
						// Sync with the new grid before subscribing, so the header starts in the
						// grid's current mode.
						InSelectMode = dataGrid.InSelectMode;
						dataGrid.SelectModeChanged += new EventHandler(DataGrid_SelectModeChanged);
						dataGrid.MultilineChanged += new EventHandler(DataGrid_MultilineChanged);
						dataGrid.SelectedIndicesChanged += new EventHandler<EventArgs>(DataGrid_SelectedIndicesChanged);
					}

					// OnLayout depends on the grid's MultiLine and pushes SelectColumnWidth to it,
					// so a new grid needs a fresh layout.
					PerformLayout();
				}
			}
		}


		private bool isMainFormFiltered;

		/// <summary>
		/// Gets or sets whether to show the 'Search results' in the folder name.
		/// </summary>
		[Browsable(false), DefaultValue(false)]
		public bool IsMainFormFiltered
		{
			get { return isMainFormFiltered; }
			set
			{
				if (isMainFormFiltered != value)
				{
					isMainFormFiltered = value;
					// Switches the painted name between the folder name and the search-results
					// text.
					tableLayout.Invalidate();
				}
			}
		}


		/// <summary>
		/// Occurs when select button is clicked.
		/// </summary>
		public event EventHandler SelectClicked;

		/// <summary>
		/// Occurs when select all button is clicked.
		/// </summary>
		public event EventHandler SelectAllClicked;


		/// <summary>
		/// Initializes a new instance of the ControlFilterAndFolderHeader class.
		/// </summary>
		public ControlFilterAndFolderHeader()
		{
			InitializeComponent();

			// Image lists and cursors are runtime resources, so the designer only gets the bare
			// layout.
			if (!UIUtils.DesignMode)
			{
				ShowInAutomationContentView = ShowInAutomationControlView = false;
				button_Filter.ImageList = ImageResources.Filter;
				button_Select.ImageList = MultiResImageResources.MultiSelect;
				button_Filter.AllowImageInvert = button_Select.AllowImageInvert = true;

				button_SelectAll.ImageList = ImageResources.CheckUnchecked;
				button_SelectAll.ColorStyle = Common.UI.Controls.ControlToolStrip.Colors.ColorStyle.Frame;
				button_SelectAll.Cursor = CommonUIUtils.HandCursor;
				button_SelectAll.CanUseNativeControl = false;

				// a frame color style looks better for this control
				button_Filter.ColorStyle = button_Select.ColorStyle = Common.UI.Controls.ControlToolStrip.Colors.ColorStyle.Frame;
			}
		}

		/// <summary>
		/// Releases the unmanaged resources used by the System.Windows.Forms.Control and
		/// its child controls and optionally releases the managed resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Updates the theme of the control.
		/// </summary>
		public void UpdateTheme()
		{
			setFont();
			setButtonColors();
		}

		/// <summary>
		/// Colors are assigned in order: ApplyColors sets the theme colors first, and the later
		/// ForeColor assignment then overrides the foreground with a fixed gray.
		/// </summary>
		private void setButtonColors()
		{
			button_SelectAll.BackColor = Color.Transparent;
			button_SelectAll.ForeColor = button_SelectAll.HoverForeColor = button_SelectAll.PressedForeColor = 
                System.Drawing.Color.FromArgb(150, 150, 150);

			IColorTheme theme = ThemeManager.Instance.GetActiveTheme(this);
			button_Filter.ApplyColors(theme.ToolStripColors);
			button_Select.ApplyColors(theme.ToolStripColors);

			button_Filter.ImageInvertBehavior = button_Select.ImageInvertBehavior =
				ImageInvertBehavior.BackColor | ImageInvertBehavior.HoverBackColor | ImageInvertBehavior.HoverForeColor | ImageInvertBehavior.PressedForeColor;

			button_Filter.ForeColor = button_Select.ForeColor = System.Drawing.Color.FromArgb(153, 153, 153);
		}

		private Font folderNameFont;
		private Font folderCountFont;

        /// <summary>
        /// Builds fonts only when a handle exists. OnLoad and ShowToolStrip call it again later,
        /// and painting falls back to Font while these fields are still null. A theme size of 0 or
        /// less uses the default theme's size.
        /// </summary>
        private void setFont()
		{
			if (IsHandleCreated)
			{
				IColorTheme theme = ThemeManager.Instance.GetActiveTheme(this);
				float fontSize = theme.ItemHeaderFontSize > 0 ? theme.ItemHeaderFontSize : DefaultColorTheme.Instance.ItemHeaderFontSize;

				folderNameFont = ScaleUtils.ScaleFont(this, this.Font.FontFamily.Name.TryCreateSemiboldFont(fontSize));
				folderCountFont = ScaleUtils.ScaleFont(this, this.Font.FontFamily.Name.CreateFont(fontSize));
			}
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);

			setFont();
			// Invalidates the measured text so the next size or layout pass measures it with the
			// new font.
			cachedTextSize = Size.Empty;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			setFont();
			setButtonColors();
		}

		protected override void OnForeColorChanged(EventArgs e)
		{
			base.OnForeColorChanged(e);

			setButtonColors();
		}

        /// <summary>
        /// Handles the <see cref="Button.Click"/> event of the select button.
        /// </summary>
		private void button_Select_Click(object sender, EventArgs e)
		{
            // With a grid, the grid owns select mode. The cancel branch does not clear
            // InSelectMode; DataGrid_SelectModeChanged copies the grid's state when that event
            // fires. Without a grid, the header toggles its own flag.
            if (dataGrid != null)
            {
                if (dataGrid.InSelectMode)
                {
                    dataGrid.CancelSelectMode(Common.UI.Controls.ControlDataGrid.ControlDataGrid.DataGridOperation.UserUIAction);
                }
                else
                {
                    InSelectMode = true;
                    dataGrid.EnterSelectMode();
                }
            }
            else
            {
                InSelectMode = !InSelectMode;
            }

			SelectClicked?.Invoke(this, e);
		}

        /// <summary>
        /// Handles the <see cref="Button.Click"/> event of the select all button.
        /// </summary>
		private void button_SelectAll_Click(object sender, EventArgs e)
		{
			if (DataGrid != null)
			{
				// Works as a toggle: if all rows are already selected, the selection is cleared,
				// otherwise every row is selected.
				if (DataGrid.SelectedItemsCount == DataGrid.ItemsCount)
				{
					DataGrid.SelectedRows.Clear();
				}
				else
				{
					DataGrid.SelectAll();
				}
			}

			SelectAllClicked?.Invoke(this, e);
		}

        /// <summary>
        /// Handles the <see cref="Control.Paint"/> event of the table layout panel.
        /// </summary>
		private void tableLayout_Paint(object sender, PaintEventArgs e)
		{
			// NOTE: ControlSwitchViewToolStrip and ControlPageNavigation also draw a bottom line, so
			// there is no need to draw it again, but we always draw it our self, so the control can
			// be used without switch view toolstrip and page navigation.
			using (Pen pen = new Pen(ThemeManager.Instance.GetActiveTheme(this).LightLine))
			{
				e.Graphics.DrawLine(pen, 0, Height - 1, Width, Height - 1);
			}

			if (folderNameAndCountVisible)
			{
				// The text starts 6 scaled pixels to the right of the select-all button, or of the
				// left edge when that button is hidden, and it may extend up to the select button.
				int x = ScaleUtils.Scale(this, 6) + (button_SelectAll.Visible ? button_SelectAll.Right : 0);

				Rectangle textBounds = new Rectangle(x, 0, button_Select.Left - x, tableLayout.Height);

				string? folderNameText = IsMainFormFiltered ? Resources.UI.Forms.SearchResults : folderName;

				// draw the foldername/search results text
				if (!string.IsNullOrEmpty(folderNameText))
				{
					Font headerFont = folderNameFont ?? this.Font;

					// Moves x past the name so the count follows it. For example, with the
					// select-all button's right edge at 30, scale 1 and a name 80 pixels wide, the
					// name starts at 36 and the count starts at 116.
					x += TextRendererEx.MeasureText(
						folderNameText, headerFont, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.NoPrefix).Width;

					TextRendererEx.DrawText(e.Graphics, folderNameText, headerFont, textBounds, this.ForeColor,
						TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter);

					// compute new textbounds
					textBounds = new Rectangle(x, 0, button_Select.Left - x, tableLayout.Height);
				}

				// NoPadding keeps the count flush against the end of the name.
				if (!string.IsNullOrEmpty(folderCount))
				{
					Font headerFont = folderCountFont ?? this.Font;
                    TextRendererEx.DrawText(e.Graphics, folderCount, headerFont, textBounds, this.ForeColor,
						TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter);
				}
			}
		}

		/// <summary>
		/// Handles the <see cref="DataGrid.SelectModeChanged"/> event of the DataGrid control.
		/// </summary>
		private void DataGrid_SelectModeChanged(object sender, EventArgs e)
		{
			// The select-all image is refreshed here as well, since entering or leaving select
			// mode can go with a change of selection.
			InSelectMode = DataGrid.InSelectMode;
			setSelectButtonImage();
		}

		/// <summary>
		/// Handles the <see cref="DataGrid.MultilineChanged"/> event of the DataGrid control.
		/// </summary>
		private void DataGrid_MultilineChanged(object sender, EventArgs e)
		{
			PerformLayout();
		}

		/// <summary>
		/// Handles the <see cref="DataGrid.SelectedIndicesChanged"/> event of the DataGrid control.
		/// </summary>
		private void DataGrid_SelectedIndicesChanged(object sender, EventArgs e)
		{
			setSelectButtonImage();
		}

		/// <summary>
		/// Chooses from item counts: with no items or none selected the box is unchecked, with all
		/// selected it is checked, and otherwise it is undetermined. For example, with 10 items and
		/// 3 selected it shows undetermined.
		/// </summary>
		private void setSelectButtonImage()
		{
			Common.UI.ImageList.ImageList imageList = ImageResources.CheckUnchecked;

			if (DataGrid.ItemsCount > 0)
			{
				if (DataGrid.SelectedItemsCount == DataGrid.ItemsCount)
				{
					imageList = ImageResources.CheckChecked;
				}
				else if (DataGrid.SelectedItemsCount > 0)
				{
					imageList = ImageResources.CheckUndetermined;
				}
			}

			button_SelectAll.ImageList = imageList;
		}

        /// <summary>
		/// Gets the preferred size of the control.
		/// </summary>
		public override Size GetPreferredSize(Size proposedSize)
		{
			// Shares cachedTextSize with OnLayout; whichever measures first after a reset fills
			// it, and later calls reuse it.
			if (cachedTextSize == Size.Empty)
			{
				cachedTextSize = TextRenderer.MeasureText(button_Filter.Text, this.Font);
			}

			// Minimum height is a 16-pixel scaled image plus the filter button padding. The result
			// is the larger of that and the text height plus fixed gaps, margins and paddings. For
			// example, at scale 1 with 15-pixel text and zero margins, the text height gives
			// 15+6+14=35.
			int height2 = ScaleUtils.Scale(this, 16) + button_Filter.Padding.Vertical;

			return new Size(
				proposedSize.Width,
				Math.Max(
                    height2,
					cachedTextSize.Height + ScaleUtils.Scale(this, 6) + 2 * ScaleUtils.Scale(this, 7) + ToolStrip.ItemsMargin.Vertical + Padding.Vertical + ToolStrip.Margin.Vertical + ToolStrip.Padding.Vertical));
		}

        /// <inheritdoc />
		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);

			if (ShowToolStrip)
			{
				Size toolStripSize = ToolStrip.GetPreferredSize(new Size(-1, 0));

				if (cachedTextSize == Size.Empty)
				{
					cachedTextSize = TextRenderer.MeasureText(button_Filter.Text + button_Select.Text, this.Font);
				}

				int width = cachedTextSize.Width + ScaleUtils.Scale(this, 16);
				int singleButtonWidth = width + button_Filter.Padding.Horizontal;

				// Text-plus-image buttons are used only for a single-line grid whose width, minus
				// the tool strip's preferred width and the margins, still exceeds one button's
				// width. In every other case the buttons show only images.
				if (DataGrid != null && !DataGrid.MultiLine &&
					(Width - button_Filter.Margin.Horizontal - ToolStrip.Margin.Horizontal - toolStripSize.Width) > singleButtonWidth)
				{
					button_Filter.Style = button_Select.Style = ButtonDisplayStyle.Button;
				}
				else
				{
					button_Filter.Style = button_Select.Style = ButtonDisplayStyle.Image;
				}
			}

			if (DataGrid != null)
			{
				// Divides by the scale factor to pass an unscaled width. For example, a 48-pixel
				// button at scale 1.5 gives a column width of 32.
				DataGrid.SelectColumnWidth = (int)(button_SelectAll.Width / ScaleUtils.GetScaleFactor(this).Width);
			}
		}

        /// <inheritdoc />
		protected override void WndProc(ref Message m)
		{
			// The message is dropped, without reaching base, when the point lies right of the
			// filter button's left edge and the filter button is shown.
			if (m.Msg == 0x7B && ShowFilterButton) // WM_CONTEXTMENU
			{
				if (PointToClient(m.LParam.GetPointFromLParam()).X > button_Filter.Left)
				{
					return;
				}
			}

			base.WndProc(ref m);
		}

        /// <summary>
		/// Initializes components of the control.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlFilterAndFolderHeader));
			tableLayout = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
			button_SelectAll = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			controlToolStrip = new ControlFilterAndFolderHeader.HeaderControlToolStrip();
			button_Select = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			button_Filter = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			tableLayout.SuspendLayout();
			SuspendLayout();
			// 
			// tableLayout
			// 
			resources.ApplyResources(tableLayout, "tableLayout");
			tableLayout.Controls.Add(button_SelectAll, 0, 0);
			tableLayout.Controls.Add(controlToolStrip, 1, 0);
			tableLayout.Controls.Add(button_Select, 4, 0);
			tableLayout.Controls.Add(button_Filter, 5, 0);
			tableLayout.Name = "tableLayout";
			tableLayout.Paint += new System.Windows.Forms.PaintEventHandler(tableLayout_Paint);
			// 
			// button_SelectAll
			// 
			resources.ApplyResources(button_SelectAll, "button_SelectAll");
			button_SelectAll.IgnoreFontHeightForPreferredSize = true;
			button_SelectAll.ImageAlignment = MailClient.Common.UI.Controls.ControlToolStrip.ButtonTextAlignment.Beside;
			button_SelectAll.Name = "button_SelectAll";
			button_SelectAll.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Image;
			button_SelectAll.Click += new System.EventHandler(button_SelectAll_Click);
			// 
			// controlToolStrip
			// 
			resources.ApplyResources(controlToolStrip, "controlToolStrip");
			controlToolStrip.ItemsMargin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			controlToolStrip.ItemsPadding = new System.Windows.Forms.Padding(10, 7, 10, 7);
			controlToolStrip.MoreButtonAlignment = MailClient.Common.UI.Controls.ControlToolStrip.MoreButtonAlignment.Middle;
			controlToolStrip.Name = "controlToolStrip";
			controlToolStrip.VerticalItemsAlignment = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripVerticalAlignment.Bottom;
			// 
			// button_Select
			// 
			resources.ApplyResources(button_Select, "button_Select");
			button_Select.CanUseNativeControl = false;
			button_Select.IgnoreFontHeightForPreferredSize = true;
			button_Select.ImageAlignment = MailClient.Common.UI.Controls.ControlToolStrip.ButtonTextAlignment.Beside;
			button_Select.Name = "button_Select";
			button_Select.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Image;
			button_Select.Click += new System.EventHandler(button_Select_Click);
			// 
			// button_Filter
			// 
			resources.ApplyResources(button_Filter, "button_Filter");
			button_Filter.CanUseNativeControl = false;
			button_Filter.DropDownArrowVisible = false;
			button_Filter.IgnoreFontHeightForPreferredSize = true;
			button_Filter.ImageAlignment = MailClient.Common.UI.Controls.ControlToolStrip.ButtonTextAlignment.Beside;
			button_Filter.Name = "button_Filter";
			button_Filter.ShowContextMenuAsDropDown = true;
			button_Filter.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Image;
			// 
			// ControlFilterAndFolderHeader
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			Controls.Add(tableLayout);
			Name = "ControlFilterAndFolderHeader";
			tableLayout.ResumeLayout(false);
			tableLayout.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}

        /// <summary>
        /// Tool strip whose overflow button shows only a centered image.
        /// </summary>
        private class HeaderControlToolStrip : ControlToolStripWithUnderlinedMoreButton
        {
            protected override void CustomizeMoreButton(ControlToolStripButton button)
            {
                base.CustomizeMoreButton(button);

                button.Style = ButtonDisplayStyle.Image; // draw the image in the center of the button
            }
        }
    }
}
