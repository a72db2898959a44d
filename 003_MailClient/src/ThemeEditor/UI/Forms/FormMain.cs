/*
 * Edits a color theme. A tree of color groups picks which properties the grid shows, grid edits
 * change a cloned preview theme, and a preview panel draws controls with that theme. CloneTheme
 * and setPreviewTheme are the only places that replace previewTheme and themeMapping, and they
 * always replace both together. The form handles ThemeManager.ActiveThemeNeeded so that controls
 * under the preview panel get previewTheme while the editor itself keeps the active theme.
 * Opening, creating, saving and closing share currentThemeFileName and currentThemeChanged, and
 * askSavingChanges runs before any action that would drop edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Controls.ControlTreeView;
using MailClient.Common.UI.Forms;
using MailClient.Common.UI.Themes;
using MailClient.ThemeEditor.Model;
using MailClient.ThemeEditor.Resources;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.ThemeEditor.UI.Controls.GroupsTreeView;
using MailClient.ThemeEditor.UI.Controls.PropertyDataGrid;
using MailClient.ThemeEditor.Utils;
using MailClient.UI.Themes;
using MailClient.Utils;
using MsgBox = MailClient.Common.UI.MessageBox;

namespace MailClient.ThemeEditor.UI.Forms
{
	public class FormMain : BorderlessFormWithToolbar
	{
		/// <summary>
		/// Rebuilt from previewTheme in setPreviewTheme. Its Theme is what gets saved and applied,
		/// and it supplies each group's grid properties.
		/// </summary>
		private ThemeGroupMapping themeMapping;
		private SerializableColorTheme previewTheme;
		/// <summary>
		/// True only while base.UpdateColorCacheIfNeeded runs, so every theme request made during
		/// that call receives previewTheme.
		/// </summary>
		private bool updatingColorCache;
		/// <summary>
		/// Null or empty until a theme is opened or saved. It decides between a plain save and Save
		/// As.
		/// </summary>
		private string currentThemeFileName;
		/// <summary>
		/// Set by grid edits and cleared by a successful save, an open or a new theme.
		/// </summary>
		private bool currentThemeChanged;
		private IContainer components;
		private ControlPreview controlPreview;
		private MailClient.Common.UI.Controls.SplitterEx.SlimSplitter slimSplitter2;
		private ControlPropertyDataGrid propertyDataGrid;
		private MailClient.Common.UI.Controls.SplitterEx.SlimSplitter slimSplitter1;
		private GroupsTreeView treeView_ThemeGroups;
		private ControlToolStripButton stripButton_Open;
		private ControlToolStripButton stripButton_New;
		private ControlToolStripButton stripButton_Apply;
		private ControlToolStripButton stripButton_Pick;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_SaveAs;

		public FormMain(string initialThemeType)
		{
			InitializeComponent();
			if (!CommonUIUtils.DesignMode) {
				base.ActionButton.ImageList = MultiResImageResources.Save;
				stripButton_Open.ImageList = MultiResImageResources.Open;
				stripButton_New.ImageList = MultiResImageResources.New;
				stripButton_Apply.ImageList = MultiResImageResources.Redo;
				stripButton_Pick.ImageList = MultiResImageResources.ColorPicker;
				ColorGroup colorGroup = ColorGroupTree.ReadTree();
				treeView_ThemeGroups.ReadGroups(colorGroup);
				treeView_ThemeGroups.Nodes.First().Expand();
				if (!string.IsNullOrEmpty(initialThemeType)) {
					IColorTheme initialTheme;
					if (initialThemeType.StartsWith("file://")) {
						initialTheme = ThemeSettingsLoader.LoadThemeFromFile(System.Uri.UnescapeDataString(initialThemeType.Substring(7)));
					} else {
						initialTheme = ThemeSettingsLoader.GetBuiltInTheme(initialThemeType);
					}
					// If the loader returns null, the default theme is used.
					CloneTheme(initialTheme ?? BrandingUtils.GetDefaultColorTheme());
				} else {
					CloneTheme(BrandingUtils.GetDefaultColorTheme());
				}
				propertyDataGrid.DataGrid.FocusedIndexChanged += DataGrid_FocusedIndexChanged;
				// Removed again in Dispose. ThemeManager.Instance would otherwise keep a reference
				// to this form.
				ThemeManager.Instance.ActiveThemeNeeded += ThemeManager_ActiveThemeNeeded;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				ThemeManager.Instance.ActiveThemeNeeded -= ThemeManager_ActiveThemeNeeded;
			}
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			EventsProvider.SetUpEvents();
			ContactsProvider.SetUpContacts();
			ConversationsProvider.SetUpConversations();
			TasksProvider.SetUpTasks();
			ChatProvider.SetUpChat();
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// F5 returns true so the key goes no further. F6 starts the pick without awaiting it
			// and still passes the key to the base class.
			if (keyData == Keys.F5) {
				InterProcessUtils.ApplyThemeToRunningMailClient(this, themeMapping.Theme);
				return true;
			} else if (keyData == Keys.F6) {
				stripButton_Pick_Click(null, EventArgs.Empty);
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected override void UpdateColorCacheIfNeeded()
		{
			updatingColorCache = true;
			base.UpdateColorCacheIfNeeded();
			updatingColorCache = false;
		}

		/// <summary>
		/// Preview controls are skipped here so the editor theme never overwrites the previewTheme
		/// they were given.
		/// </summary>
		protected override void setThemeForControl(Control control, IColorTheme theme)
		{
			if (!IgnoreTheme && !IsPreviewControl(control)) {
				ThemeSetter.SetThemeForControl(control, theme);
			}
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Cancel keeps the form open. Yes has already tried to save before the form closes.
			if (askSavingChanges() == DialogResult.Cancel) {
				e.Cancel = true;
			}
			base.OnFormClosing(e);
		}

		private void CloneTheme(IColorTheme theme)
		{
			// Edits go to this copy, not to the source theme. The suggested colors leave out pure
			// white, pure black and any color with alpha below 255, so a color with A=128 is
			// dropped.
			SerializableColorTheme clonedTheme = new SerializableColorTheme(theme);
			setPreviewTheme(clonedTheme);
			IEnumerable<Tuple<Color, int>> colorCount = ColorUtils.GetColorsCountInTheme(clonedTheme).Where(t => !t.Item1.ARGBEquals(Color.White) && !t.Item1.ARGBEquals(Color.Black) && t.Item1.A == byte.MaxValue);
			propertyDataGrid.CommonThemeColors = colorCount.Select(t => t.Item1);
		}

		private void ThemeManager_ActiveThemeNeeded(object sender, ThemeNeededEventArgs e)
		{
			if (updatingColorCache) {
				e.Theme = previewTheme;
			} else if (sender is Control && IsPreviewControl(sender as Control)) {
				e.Theme = previewTheme;
			}
		}

		/// <summary>
		/// Forms that are top-level or owned by this form count as editor UI. Parentless controls
		/// other than this form and popup helpers count as preview. Otherwise the parent chain is
		/// walked to the preview's ContentPanel. Any remaining hidden form counts as preview.
		/// </summary>
		private bool IsPreviewControl(Control control)
		{
			Control controlParent = control.Parent;
			Form controlForm = control as Form;
			if (controlForm != null) {
				if (controlForm.Owner == this || controlForm.TopLevel) {
					return false;
				}
			}
			if (controlParent == null && control != this && !(control is PopupWindowHelper)) {
				return true;
			}
			while (controlParent != null) {
				if (controlParent == controlPreview.ContentPanel) {
					return true;
				}
				controlParent = controlParent.Parent;
			}
			if (control is Form && !control.Visible) {
				return true;
			}
			return false;
		}

		private void stripButton_ActionButton_Click(object sender, EventArgs e)
		{
			// With no file name, saveAs asks for a location. A cancelled dialog leaves the name
			// null.
			if (!string.IsNullOrEmpty(currentThemeFileName)) {
				saveTheme(currentThemeFileName);
			} else {
				//save as
				currentThemeFileName = saveAs();
			}
		}

		private void menuItem_SaveAs_Click(object sender, EventArgs e)
		{
			// The returned name is discarded, so later plain saves still go to the earlier
			// currentThemeFileName.
			saveAs();
		}

		private void stripButton_Open_Click(object sender, EventArgs e)
		{
			if (askSavingChanges() != DialogResult.Cancel) {
				using (OpenFileDialog ofd = new OpenFileDialog()) {
					ofd.Filter = string.Format("{0}|*.emtheme", Resources.UI.ThemeFiles);
					if (ofd.ShowDialog(this) == DialogResult.OK) {
						try {
							// If LoadFromFile returns null, the old preview theme stays, but the
							// file name and changed flag are still reset. A thrown exception shows
							// a message and changes nothing.
							SerializableColorTheme theme = SerializableColorTheme.LoadFromFile(ofd.FileName);
							if (theme != null) {
								setPreviewTheme(theme);
							}
							currentThemeFileName = ofd.FileName;
							currentThemeChanged = false;
							return;
						} catch (Exception exc) {
							MsgBox.Show(string.Format(Resources.UI.ErrorWhenLoadingTheme, exc.Message), Resources.UI.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
				}
			}
		}

		private void stripButton_New_Click(object sender, EventArgs e)
		{
			if (askSavingChanges() != DialogResult.Cancel) {
				using (WizardNewTheme wizard = new WizardNewTheme()) {
					// The file name is cleared so the next save asks for a location.
					if (wizard.ShowDialog(this) == DialogResult.OK && wizard.NewTheme != null) {
						currentThemeChanged = false;
						currentThemeFileName = null;
						CloneTheme(wizard.NewTheme);
					}
				}
			}
		}

		private void stripButton_Apply_Click(object sender, EventArgs e)
		{
			InterProcessUtils.ApplyThemeToRunningMailClient(this, themeMapping.Theme);
		}

		private async void stripButton_Pick_Click(object sender, EventArgs e)
		{
            try
            {
                // The form stays disabled while the pick is awaited. Toggling TopMost brings the
                // window to the front before it is restored and the picked group is expanded.
                this.Enabled = false;
                string pickedGroupType = await InterProcessUtils.PickGroupTypeFromRunningClient(this);
                if (!string.IsNullOrEmpty(pickedGroupType))
                {
                    TopMost = true;
                    TopMost = false;
                    CommonUIUtils.Restore(this);
                    treeView_ThemeGroups.ExpandColorGroup(pickedGroupType);
                }

                this.Enabled = true;
            }
            catch
            {
            }
		}

		private void treeView_ThemeGroups_NodeSelected(object sender, TreeViewNodeSelectedEventArgs e)
		{
			GroupTreeNode groupNode = e.Node as GroupTreeNode;
			if (groupNode != null) {
				refreshPropertiesForColorGroup(groupNode.ColorGroup);
			}
		}

		private void splitter_Paint(object sender, PaintEventArgs e)
		{
			// Draws a one-pixel vertical line at the splitter's left edge in the DarkLine color of
			// the theme active for this form.
			using (Pen pen = new Pen(ThemeManager.Instance.GetActiveTheme(this).DarkLine)) {
				e.Graphics.DrawLine(pen, 0, 0, 0, (sender as Control).Height);
			}
		}

		private void DataGrid_FocusedIndexChanged(object sender, DataGridFocusedIndexChangedEventArgs e)
		{
			// Focused items that are not a ThemeProperty are ignored.
			ThemeProperty themeProperty = propertyDataGrid.DataGrid.FocusedItem as ThemeProperty;
			if (themeProperty != null) {
				controlPreview.SetActiveThemeProperty(themeProperty);
			}
		}

		private void propertyDataGrid_ThemePropertyChanged(object sender, EventArgs e)
		{
			// The order is to mark the theme dirty, repaint the preview, and then call
			// ThemeManager's non-public OnThemeChanged by reflection. The ?. makes that call do
			// nothing if the method isn't found.
			currentThemeChanged = true;
			controlPreview.ApplyTheme();
			typeof(ThemeManager).GetMethod("OnThemeChanged", BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(ThemeManager.Instance, new object[] { System.EventArgs.Empty });
		}

		private void propertyDataGrid_ReplaceEverywhereNeeded(object sender, ControlPropertyDataGrid.ReplaceEverywhereEventArgs e)
		{
			// The occurrence count is only used in the confirmation text. The replacement runs
			// only after the user answers Yes.
			int colorCount = ColorUtils.GetColorCount(previewTheme, e.OriginalColor);
			if (MsgBox.Show(this, string.Format(Resources.UI.AreYouSureToChangeColor, colorCount, ColorToString(e.OriginalColor), ColorToString(e.NewColor)), Resources.UI.ReplaceColors, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
				ColorUtils.ReplaceAllColors(previewTheme, e.OriginalColor, e.NewColor);
			}
		}

		private void setPreviewTheme(SerializableColorTheme theme)
		{
			// previewTheme must be set before the mapping is built from it. The grid is then
			// refreshed for the selected group so it doesn't show properties of the old theme.
			previewTheme = theme;
			themeMapping = new ThemeGroupMapping(previewTheme);
			controlPreview.CurrentThemePreview = previewTheme;
			GroupTreeNode groupNode = treeView_ThemeGroups.SelectedNode as GroupTreeNode;
			if (groupNode != null) {
				refreshPropertiesForColorGroup(groupNode.ColorGroup);
			}
		}

		private void refreshPropertiesForColorGroup(ColorGroup group)
		{
			propertyDataGrid.ShowColorProperties(group, themeMapping.GetProperties(group, false));
			controlPreview.Preview(group);
		}

		private string saveAs()
		{
			string fileName = null;
			using (SaveFileDialog sfd = new SaveFileDialog()) {
				string defaultExtension = ".emtheme";
				sfd.Filter = string.Format("{0}|*{1}", Resources.UI.ThemeFiles, defaultExtension);
				sfd.FileName = Resources.UI.Theme + defaultExtension;
				sfd.DefaultExt = defaultExtension;
				if (sfd.ShowDialog(this) == DialogResult.OK) {
					fileName = sfd.FileName;
					// The comparison is case-sensitive, so "dark.txt" becomes "dark.txt.emtheme"
					// and "dark.EMTHEME" becomes "dark.EMTHEME.emtheme".
					if (Path.GetExtension(fileName) != defaultExtension) {
						fileName += defaultExtension;
					}
					saveTheme(fileName);
				}
			}
			return fileName;
		}

		/// <summary>
		/// Themes that aren't serializable are wrapped in a SerializableColorTheme first. Only
		/// SystemException is caught, and the changed flag is cleared only after SaveToFile
		/// returns.
		/// </summary>
		private void saveTheme(string fileName)
		{
			try {
				IColorTheme theme = themeMapping.Theme;
				SerializableColorTheme serializableTheme = theme as SerializableColorTheme;
				if (serializableTheme == null) {
					serializableTheme = new SerializableColorTheme(theme);
				}
				serializableTheme.SaveToFile(fileName);
				currentThemeChanged = false;
			} catch (System.SystemException exc) {
				MsgBox.Show(string.Format(Resources.UI.ErrorWhenSavingTheme, exc.Message), Resources.UI.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Returns Yes after a save attempt, even if Save As was cancelled or the save failed. It
		/// returns Cancel for Cancel, and No both when the user says No and when nothing changed.
		/// Callers check only for Cancel.
		/// </summary>
		private DialogResult askSavingChanges()
		{
			if (currentThemeChanged) {
				DialogResult dr = MsgBox.Show(this, Resources.UI.CurrentThemeHasBeenChanged, Resources.UI.ThemeChanged, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
				if (dr == DialogResult.Yes) {
					if (!string.IsNullOrEmpty(currentThemeFileName)) {
						//save
						saveTheme(currentThemeFileName);
					} else {
						//save as
						saveAs();
					}
					return dr;
				} else if (dr == DialogResult.Cancel) {
					return dr;
				}
			}
			return DialogResult.No;
		}

		/// <summary>
		/// Alpha is dropped: Color.FromArgb(128, 255, 0, 0) gives "[255,0,0]".
		/// </summary>
		private string ColorToString(Color color)
		{
			return $"[{color.R},{color.G},{color.B}]";
		}

		/// <summary>
		/// Attaches every click, paint, node-selection and grid handler above. FocusedIndexChanged
		/// and ActiveThemeNeeded are attached in the constructor instead, and only outside design
		/// mode.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FormMain));
			this.treeView_ThemeGroups = new GroupsTreeView();
			this.slimSplitter1 = new MailClient.Common.UI.Controls.SplitterEx.SlimSplitter();
			this.propertyDataGrid = new ControlPropertyDataGrid();
			this.slimSplitter2 = new MailClient.Common.UI.Controls.SplitterEx.SlimSplitter();
			this.controlPreview = new ControlPreview();
			this.stripButton_Open = new ControlToolStripButton();
			this.stripButton_New = new ControlToolStripButton();
			this.stripButton_Apply = new ControlToolStripButton();
			this.stripButton_Pick = new ControlToolStripButton();
			this.menuItem_SaveAs = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.toolStrip_Center.SuspendLayout();
			this.panel_Content.SuspendLayout();
			this.toolStrip_Left.SuspendLayout();
			((ISupportInitialize)this).BeginInit();
			this.SuspendLayout();
			// 
			// stripButton_ActionButton
			// 
			this.stripButton_ActionButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuItem_SaveAs});
			resources.ApplyResources(this.stripButton_ActionButton, "stripButton_ActionButton");
			this.stripButton_ActionButton.Click += new System.EventHandler(this.stripButton_ActionButton_Click);
			// 
			// toolStrip_Center
			// 
			this.toolStrip_Center.Controls.Add(this.stripButton_Apply);
			this.toolStrip_Center.Controls.Add(this.stripButton_Pick);
			this.toolStrip_Center.Items.Add(this.stripButton_Apply);
			this.toolStrip_Center.Items.Add(this.stripButton_Pick);
			resources.ApplyResources(this.toolStrip_Center, "toolStrip_Center");
			// 
			// panel_Content
			// 
			this.panel_Content.Controls.Add(this.controlPreview);
			this.panel_Content.Controls.Add(this.slimSplitter2);
			this.panel_Content.Controls.Add(this.propertyDataGrid);
			this.panel_Content.Controls.Add(this.slimSplitter1);
			this.panel_Content.Controls.Add(this.treeView_ThemeGroups);
			resources.ApplyResources(this.panel_Content, "panel_Content");
			// 
			// toolStrip_Left
			// 
			this.toolStrip_Left.Controls.Add(this.stripButton_Open);
			this.toolStrip_Left.Controls.Add(this.stripButton_New);
			this.toolStrip_Left.Items.Add(this.stripButton_Open);
			this.toolStrip_Left.Items.Add(this.stripButton_New);
			resources.ApplyResources(this.toolStrip_Left, "toolStrip_Left");
			this.toolStrip_Left.Controls.SetChildIndex(this.stripButton_New, 0);
			this.toolStrip_Left.Controls.SetChildIndex(this.stripButton_Open, 0);
			this.toolStrip_Left.Controls.SetChildIndex(this.stripButton_ActionButton, 0);
			// 
			// treeView_ThemeGroups
			// 
			this.treeView_ThemeGroups.AllowHScroll = false;
			this.treeView_ThemeGroups.AllowNodeImageInvert = true;
			resources.ApplyResources(this.treeView_ThemeGroups, "treeView_ThemeGroups");
			this.treeView_ThemeGroups.Name = "treeView_ThemeGroups";
			this.treeView_ThemeGroups.SelectedInactiveNodeForeColor = System.Drawing.Color.Empty;
			this.treeView_ThemeGroups.SelectedNodeForeColor = System.Drawing.Color.Empty;
			this.treeView_ThemeGroups.NodeSelected += new System.EventHandler<TreeViewNodeSelectedEventArgs>(this.treeView_ThemeGroups_NodeSelected);
			// 
			// slimSplitter1
			// 
			resources.ApplyResources(this.slimSplitter1, "slimSplitter1");
			this.slimSplitter1.Name = "slimSplitter1";
			this.slimSplitter1.TabStop = false;
			this.slimSplitter1.Paint += new System.Windows.Forms.PaintEventHandler(this.splitter_Paint);
			// 
			// propertyDataGrid
			// 
			resources.ApplyResources(this.propertyDataGrid, "propertyDataGrid");
			this.propertyDataGrid.Name = "propertyDataGrid";
			this.propertyDataGrid.ThemePropertyChanged += new System.EventHandler(this.propertyDataGrid_ThemePropertyChanged);
			this.propertyDataGrid.ReplaceEverywhereNeeded += new System.EventHandler<ControlPropertyDataGrid.ReplaceEverywhereEventArgs>(this.propertyDataGrid_ReplaceEverywhereNeeded);
			// 
			// slimSplitter2
			// 
			resources.ApplyResources(this.slimSplitter2, "slimSplitter2");
			this.slimSplitter2.Name = "slimSplitter2";
			this.slimSplitter2.TabStop = false;
			this.slimSplitter2.Paint += new System.Windows.Forms.PaintEventHandler(this.splitter_Paint);
			// 
			// controlPreview
			// 
			resources.ApplyResources(this.controlPreview, "controlPreview");
			this.controlPreview.Name = "controlPreview";
			// 
			// stripButton_Open
			// 
			resources.ApplyResources(this.stripButton_Open, "stripButton_Open");
			this.stripButton_Open.Name = "stripButton_Open";
			this.stripButton_Open.Click += new System.EventHandler(this.stripButton_Open_Click);
			// 
			// stripButton_New
			// 
			resources.ApplyResources(this.stripButton_New, "stripButton_New");
			this.stripButton_New.Name = "stripButton_New";
			this.stripButton_New.Click += new System.EventHandler(this.stripButton_New_Click);
			// 
			// stripButton_Apply
			// 
			resources.ApplyResources(this.stripButton_Apply, "stripButton_Apply");
			this.stripButton_Apply.Name = "stripButton_Apply";
			this.stripButton_Apply.Click += new System.EventHandler(this.stripButton_Apply_Click);
			// 
			// stripButton_Pick
			// 
			resources.ApplyResources(this.stripButton_Pick, "stripButton_Pick");
			this.stripButton_Pick.Name = "stripButton_Pick";
			this.stripButton_Pick.Click += new System.EventHandler(this.stripButton_Pick_Click);
			// 
			// menuItem_SaveAs
			// 
			this.menuItem_SaveAs.Name = "menuItem_SaveAs";
			resources.ApplyResources(this.menuItem_SaveAs, "menuItem_SaveAs");
			this.menuItem_SaveAs.Click += new System.EventHandler(this.menuItem_SaveAs_Click);
			// 
			// FormMain
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Name = "FormMain";
			this.Controls.SetChildIndex(this.panel_Content, 0);
			this.toolStrip_Center.ResumeLayout(false);
			this.toolStrip_Center.PerformLayout();
			this.panel_Content.ResumeLayout(false);
			this.toolStrip_Left.ResumeLayout(false);
			this.toolStrip_Left.PerformLayout();
			((ISupportInitialize)this).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
