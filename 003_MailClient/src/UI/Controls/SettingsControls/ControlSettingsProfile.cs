/*
 * Shows the startup profiles held by ProfileManager.Instance in a one-column grid, lets the user
 * launch, create, rename, delete or make default a profile, and stores a "ShowProfileManager" flag
 * in the registry settings. Each action that changes the profile list calls ProfileManager and
 * then ReloadProfiles. ReloadProfiles rebuilds the grid from a new list of the current profiles
 * and sets the Launch and Delete buttons from the selection. Launching a profile and turning the
 * checkbox on both pass a licensing check for the ProfileManager feature first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.TaskDialog;
using MailClient.Licensing.Restrictions;
using MailClient.UI.Forms;

namespace MailClient.UI.Controls.SettingsControls;

public class ControlSettingsProfile : ControlSettingsBase
{
	/// <summary>
	/// Ids for the delete prompt's custom buttons, compared with the value TaskDialog.Show returns.
	/// </summary>
	private const int ButtonKeepDataId = 100;
	private const int ButtonDeleteDataId = 101;
	private const int DefaultButtonId = 102;

	public ControlSettingsProfile()
	{
		InitializeComponent();

		// In the designer the grid is left unconfigured, so ProfileManager and resources are not
		// touched.
		if (UIUtils.DesignMode)
			return;

		this.dataGrid_Profiles.BeginUpdate();

		// The column binds to DisplayName, while the tooltip handler shows the profile's Path.
		var col = new Common.UI.Controls.ControlDataGrid.DataGridColumn(Resources.UI.Forms.Name, 100)
		{
			Binding = nameof(ProfileManager.StartupProfile.DisplayName),
		};
		this.dataGrid_Profiles.Columns.Add(col);

		this.dataGrid_Profiles.ContextMenuStrip = this.menuStripContext;

		this.dataGrid_Profiles.EndUpdate();
	}

	private void ReloadProfiles()
	{
		// The grid gets a fresh list built from ProfileManager.Instance.Profiles on each reload,
		// so changes made through ProfileManager show up only after this runs.
		this.dataGrid_Profiles.SetDataSource(new Collections.BindableList<ProfileManager.StartupProfile>(Enumerable.ToList<ProfileManager.StartupProfile>(ProfileManager.Instance.Profiles)));
		this.dataGrid_Profiles.SelectFirst();

		// With an empty profile list nothing is selected, the count is 0, and both Launch and
		// Delete are disabled.
		this.button_Delete.Enabled = this.button_Launch.Enabled = this.dataGrid_Profiles.SelectedRows.Count == 1;
	}

	public override void LoadSettings()
	{
		// Only a stored 1 counts as checked; a missing value falls back to 0.
		this.check_General_ShowProfileManager.Checked = Utils.RegistrySettings.GetValue("ShowProfileManager", 0) == 1;

		this.ReloadProfiles();
	}

	public override void SaveSettingsInternal()
	{
		// Unchecked writes null rather than 0; LoadSettings reads anything but 1 as unchecked.
		Utils.RegistrySettings.SetValue("ShowProfileManager", this.check_General_ShowProfileManager.Checked ? 1 : (int?)null);
	}

	public override void Reload()
	{
		this.ReloadProfiles();
	}

	protected override Dictionary<string, Control[]> GetAllowedControls()
	{
		var result = new Dictionary<string, Control[]>();

		// Settings are always enabled
		return result;
	}

	private void button_Create_Click(object sender, EventArgs e)
	{
		using (var wizard = new wizardAddProfile())
		{
			wizard.ShowDialog(this);

			// The list is reloaded even if the wizard was cancelled, and the new profile is
			// selected only when the wizard reports one.
			this.ReloadProfiles();

			if (wizard.AddedProfile != null)
			{
				this.dataGrid_Profiles.SelectedItems = new object[]
				{
					wizard.AddedProfile
				};
			}
		}
	}

	private void button_Delete_Click(object sender, EventArgs e)
	{
		this.DeleteFocusedProfile();
	}

	private void DeleteFocusedProfile()
	{
		// Works on the first selected profile; the Delete key also reaches this path.
		var profile = Enumerable.First(this.dataGrid_Profiles.SelectedItems.OfType<ProfileManager.StartupProfile>());

		// The profile whose path matches the running data store is refused before any prompt is
		// shown.
		if (profile.Path == Program.DataStore.Location)
		{
			// Application is running using this profile. Can not be deleted.
			Common.UI.MessageBox.Show(this, Resources.UI.Forms.ProfilesCannotDeleteCurrentProfile,
				Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}

		var taskDialog = new TaskDialog
		{
			Content = String.Format(Resources.UI.Forms.ProfilesDeleteQuestion, profile.Path),
			MainIcon = MessageBoxIcon.Question,
			WindowTitle = Resources.UI.Forms.DeleteProfile,
			DefaultButton = DefaultButtonId,
			Buttons = new[]
			{
				new TaskDialogButton(ButtonKeepDataId, Resources.UI.Forms.ProfilesDeleteQuestionDoNotDeleteData),
				new TaskDialogButton(ButtonDeleteDataId, Resources.UI.Forms.ProfilesDeleteQuestionDeleteData),
				new TaskDialogButton((int)DialogResult.Cancel, Common.UI.Resources.TaskDialog.Cancel),
			},
		};

		var result = taskDialog.Show(this);

		if (result == (int)DialogResult.Cancel)
		{
			// Not deleted
			return;
		}

		// Only the "delete data" choice removes the folder recursively. Errors are ignored, so the
		// profile entry is still removed. "Keep data" skips this step and only removes the entry.
		if (result == ButtonDeleteDataId)
		{
			try
			{
				System.IO.Directory.Delete(profile.Path, true);
			}
			catch (Exception)
			{
			}
		}

		// Delete
		ProfileManager.Instance.Remove(Enumerable.First(this.dataGrid_Profiles.SelectedItems.OfType<ProfileManager.StartupProfile>()));
		this.ReloadProfiles();
	}

	private void button_Launch_Click(object sender, EventArgs e)
	{
		// A restricted licence stops the launch; the true argument is passed through to the check.
		if (Program.LicensingManager.IsFeatureRestricted(this, FeatureRestriction.RestrictedFeature.ProfileManager, true))
			return;

		ProfileManager.LaunchProfile(Enumerable.First(this.dataGrid_Profiles.SelectedItems.OfType<ProfileManager.StartupProfile>()));
	}

	private void button_Rename_Click(object sender, EventArgs e)
	{
		// Asks again after a duplicate name, until the user confirms a unique name or cancels.
		while (true)
		{
			using (var formInput = new FormInputBox(Resources.UI.Forms.RenameProfileWindowTitle, Resources.UI.Forms.RenameProfileDescription, null, false))
			{
				if (formInput.ShowDialog(this) == DialogResult.OK)
				{
					// Profile name must be unqiue
					if (ProfileManager.Instance.Profiles.Any(p => p.Name.Equals(formInput.Result, StringComparison.OrdinalIgnoreCase)))
					{
						// The name check ignores case and includes the selected profile itself, so
						// a rename that changes only letter case is rejected.
						Common.UI.MessageBox.Show(this, Resources.UI.Forms.ProfileNameExists,
							Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						continue;
					}

					// Add new and delete older
					var oldProfile = Enumerable.First(this.dataGrid_Profiles.SelectedItems.OfType<ProfileManager.StartupProfile>());

					// A rename is an Add under the new name with the old path, followed by
					// removing the old entry; the profile's data folder stays where it is.
					ProfileManager.Instance.Add(formInput.Result, oldProfile.Path, false);

					ProfileManager.Instance.Remove(oldProfile);

					this.ReloadProfiles();

					break;
				}
				else
					break;
			}
		}
	}

	private void dataGridProfiles_CellDoubleClicked(object sender, Common.UI.Controls.ControlDataGrid.DataGridCellClickedEventArgs e)
	{
		// A double-click goes through the Launch handler, so the licensing check applies to it as
		// well.
		this.button_Launch_Click(this, new EventArgs());
	}

	private void dataGridProfiles_CellNeedToolTip(object sender, Common.UI.Controls.ControlDataGrid.DataGridNeedToolTipEventArgs e)
	{
		if (e.BoundObject is ProfileManager.StartupProfile profile)
		{
			e.Action = Common.UI.Controls.ControlDataGrid.CustomToolTipAction.Show;
			e.Text = profile.Path;
		}
	}

	protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
	{
		var keysCompat = keyData.Compat();

		// Delete is handled here and true is returned, so the base class does not process the key.
		if (keysCompat == Keys.Delete)
		{
			this.DeleteFocusedProfile();
			return true;
		}

		return base.ProcessCmdKey(ref msg, keyData);
	}

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);

		// The handler is attached in OnLoad rather than in InitializeComponent.
		this.check_General_ShowProfileManager.CheckedChanged += this.check_General_ShowProfileManager_CheckedChanged;
	}

	private void check_General_ShowProfileManager_CheckedChanged(object? sender, EventArgs e)
	{
		if (this.check_General_ShowProfileManager.Checked)
		{
			if (Program.LicensingManager.IsFeatureRestricted(this, FeatureRestriction.RestrictedFeature.ProfileManager, true))
			{
				// Unchecking raises CheckedChanged again, but with Checked false the outer test
				// ends it there.
				this.check_General_ShowProfileManager.Checked = false;
			}
		}
	}

	private void menuStripContext_Opening(object sender, System.ComponentModel.CancelEventArgs e)
	{
		if (this.dataGrid_Profiles.FocusedItem is ProfileManager.StartupProfile profile)
		{
			// The current default cannot be made default again; if the focused item is not a
			// profile, the enabled state stays as it was.
			this.menuItem_Context_MakeDefault.Enabled = !profile.IsDefault;
		}
	}

	private void menuItem_Context_MakeDefault_Click(object sender, EventArgs e)
	{
		if (this.dataGrid_Profiles.FocusedItem is ProfileManager.StartupProfile profile)
		{
			// Reload refreshes the grid so the new default shows up.
			ProfileManager.Instance.ChangeDefaultToProfile(profile);

			this.Reload();
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}

		base.Dispose(disposing);
	}

	/// <summary>
	/// Rows 0 to 2 of the table hold the checkbox, the grid and the button strip, each spanning 5
	/// columns; text and sizes come from the resource file.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlSettingsProfile));
		this.group_Language_Languages = new Common.UI.Controls.SeparatorBox();
		this.tableLayoutPanel1 = new Common.UI.Controls.TableLayoutPanelEx();
		this.check_General_ShowProfileManager = new Common.UI.Controls.ControlButtons.ControlCheckBox();
		this.dataGrid_Profiles = new Common.UI.Controls.ControlDataGrid.ControlDataGrid();
		this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
		this.button_Launch = new Common.UI.Controls.ControlButton();
		this.button_Create = new Common.UI.Controls.ControlButton();
		this.button_Rename = new Common.UI.Controls.ControlButton();
		this.button_Delete = new Common.UI.Controls.ControlButton();
		this.menuStripContext = new Common.UI.Controls.ContextMenuStripEx(this.components);
		this.menuItem_Context_MakeDefault = new Common.UI.Controls.ToolStripMenuItemEx();
		this.group_Language_Languages.SuspendLayout();
		this.tableLayoutPanel1.SuspendLayout();
		this.flowLayoutPanel1.SuspendLayout();
		this.menuStripContext.SuspendLayout();
		this.SuspendLayout();
		// 
		// group_Language_Languages
		// 
		this.group_Language_Languages.BoxStyle = Common.UI.Controls.SeparatorBox.Style.HeadingFooter;
		this.group_Language_Languages.Controls.Add(this.tableLayoutPanel1);
		resources.ApplyResources(this.group_Language_Languages, "group_Language_Languages");
		this.group_Language_Languages.Name = "group_Language_Languages";
		// 
		// tableLayoutPanel1
		// 
		resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
		this.tableLayoutPanel1.Controls.Add(this.check_General_ShowProfileManager, 0, 0);
		this.tableLayoutPanel1.Controls.Add(this.dataGrid_Profiles, 0, 1);
		this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 2);
		this.tableLayoutPanel1.Name = "tableLayoutPanel1";
		this.tableLayoutPanel1.SetColumnSpan(this.check_General_ShowProfileManager, 5);
		// 
		// check_General_ShowProfileManager
		// 
		resources.ApplyResources(this.check_General_ShowProfileManager, "check_General_ShowProfileManager");
		this.check_General_ShowProfileManager.Name = "check_General_ShowProfileManager";
		// 
		// dataGrid_Profiles
		// 
		this.dataGrid_Profiles.AllowGroupHeaderSelection = false;
		this.dataGrid_Profiles.AutomaticallyResizeColumnsToFit = true;
		this.dataGrid_Profiles.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tableLayoutPanel1.SetColumnSpan(this.dataGrid_Profiles, 5);
		this.dataGrid_Profiles.ContentTooltipMode = Common.UI.Controls.ControlDataGrid.ControlDataGrid.ToolTipMode.Ellipsis;
		resources.ApplyResources(this.dataGrid_Profiles, "dataGrid_Profiles");
		this.dataGrid_Profiles.FullRowSelect = true;
		this.dataGrid_Profiles.GridStyle = Common.UI.Controls.ControlDataGrid.ControlDataGrid.GridStyleFormat.Headings;
		this.dataGrid_Profiles.GroupHeaderSpacing = new System.Windows.Forms.Padding(4, 8, 4, 2);
		this.dataGrid_Profiles.Name = "dataGrid_Profiles";
		this.dataGrid_Profiles.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		this.dataGrid_Profiles.ShowColumnHeader = false;
		this.dataGrid_Profiles.CellDoubleClicked += this.dataGridProfiles_CellDoubleClicked;
		this.dataGrid_Profiles.CellNeedToolTip += this.dataGridProfiles_CellNeedToolTip;
		// 
		// flowLayoutPanel1
		// 
		resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
		this.tableLayoutPanel1.SetColumnSpan(this.flowLayoutPanel1, 5);
		this.flowLayoutPanel1.Controls.Add(this.button_Launch);
		this.flowLayoutPanel1.Controls.Add(this.button_Create);
		this.flowLayoutPanel1.Controls.Add(this.button_Rename);
		this.flowLayoutPanel1.Controls.Add(this.button_Delete);
		this.flowLayoutPanel1.Name = "flowLayoutPanel1";
		// 
		// button_Launch
		// 
		resources.ApplyResources(this.button_Launch, "button_Launch");
		this.button_Launch.IsHighlighted = true;
		this.button_Launch.Name = "button_Launch";
		this.button_Launch.Click += this.button_Launch_Click;
		// 
		// button_Create
		// 
		resources.ApplyResources(this.button_Create, "button_Create");
		this.button_Create.Name = "button_Create";
		this.button_Create.Click += this.button_Create_Click;
		// 
		// button_Rename
		// 
		resources.ApplyResources(this.button_Rename, "button_Rename");
		this.button_Rename.Name = "button_Rename";
		this.button_Rename.Click += this.button_Rename_Click;
		// 
		// button_Delete
		// 
		resources.ApplyResources(this.button_Delete, "button_Delete");
		this.button_Delete.Name = "button_Delete";
		this.button_Delete.Click += this.button_Delete_Click;
		// 
		// menuStripContext
		// 
		this.menuStripContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuItem_Context_MakeDefault});
		this.menuStripContext.Name = "menuStripContext";
		resources.ApplyResources(this.menuStripContext, "menuStripContext");
		this.menuStripContext.Opening += new System.ComponentModel.CancelEventHandler(this.menuStripContext_Opening);
		// 
		// menuItem_Context_MakeDefault
		// 
		this.menuItem_Context_MakeDefault.Name = "menuItem_Context_MakeDefault";
		resources.ApplyResources(this.menuItem_Context_MakeDefault, "menuItem_Context_MakeDefault");
		this.menuItem_Context_MakeDefault.Click += new System.EventHandler(this.menuItem_Context_MakeDefault_Click);
		// 
		// ControlSettingsProfile
		// 
		this.Controls.Add(this.group_Language_Languages);
		this.Name = "ControlSettingsProfile";
		resources.ApplyResources(this, "$this");
		this.group_Language_Languages.ResumeLayout(false);
		this.tableLayoutPanel1.ResumeLayout(false);
		this.tableLayoutPanel1.PerformLayout();
		this.flowLayoutPanel1.ResumeLayout(false);
		this.flowLayoutPanel1.PerformLayout();
		this.menuStripContext.ResumeLayout(false);
		this.ResumeLayout(false);
	}

	public class SearchProvider : ISettingsControlSearchProvider
	{
		public IEnumerable<string> GetKeywords()
		{
			// Gives no search keywords, so search has no terms for this page.
			yield break;
		}
	}

	#region Fields

	/// <summary>
	/// Owns the context menu, which Dispose releases through this container.
	/// </summary>
	private System.ComponentModel.IContainer components;
	private Common.UI.Controls.SeparatorBox group_Language_Languages;
	private Common.UI.Controls.TableLayoutPanelEx tableLayoutPanel1;
	private Common.UI.Controls.ControlDataGrid.ControlDataGrid dataGrid_Profiles;
	private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
	private Common.UI.Controls.ControlButtons.ControlCheckBox check_General_ShowProfileManager;
	private Common.UI.Controls.ControlButton button_Create;
	private Common.UI.Controls.ControlButton button_Rename;
	private Common.UI.Controls.ControlButton button_Delete;
	private Common.UI.Controls.ControlButton button_Launch;
	private Common.UI.Controls.ContextMenuStripEx menuStripContext;
	private Common.UI.Controls.ToolStripMenuItemEx menuItem_Context_MakeDefault;

	#endregion
}
