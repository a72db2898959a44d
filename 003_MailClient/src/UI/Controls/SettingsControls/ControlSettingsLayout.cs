/*
 * Maps two three-way radio groups onto Program.Settings: message panel position
 * (MailPanelPositionOptions) and sidebar state (SidebarStateOptions). LoadSettings checks one
 * radio per group from the stored values, and SaveSettingsInternal converts the checked radios
 * back. GetAllowedControls ties four setting keys to those groups.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlButtons;
using MailClient.Settings;

#nullable enable

namespace MailClient.UI.Controls.SettingsControls;

public class ControlSettingsLayout : ControlSettingsBase
{
	private IContainer? components = null;

	private TableLayoutPanelEx tableLayoutPanel21;

	private SeparatorBox group_Appearance_Sidebar;

	private ControlRadioButton radio_Layout_SidebarHidden;

	private ControlRadioButton radio_Layout_SidebarMinimized;

	private ControlRadioButton radio_Layout_SidebarExpanded;

	private SeparatorBox group_Appearance_Layout;

	private ControlRadioButton radio_Layout_MessagePanelOff;

	private ControlRadioButton radio_Layout_MessageOnTheLeft;

	private ControlRadioButton radio_Layout_MessageOnTheBottom;

	private TableLayoutPanelEx tableLayoutPanelEx1;

	private TableLayoutPanelEx tableLayoutPanelEx2;

	public ControlSettingsLayout()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Panel: None checks Off, Bottom checks Bottom, and any other value checks the OnTheLeft
	/// radio. Sidebar: Hidden and Minimized check their radios, and any other value checks
	/// Expanded.
	/// </summary>
	public override void LoadSettings()
	{
		bool panelVisible = Program.Settings.MailPanelPositionOptions != MailPanelPosition.None;
		bool panelOnBottom = Program.Settings.MailPanelPositionOptions == MailPanelPosition.Bottom;
		if (!panelVisible)
		{
			radio_Layout_MessagePanelOff.Checked = true;
		}
		else if (panelOnBottom)
		{
			radio_Layout_MessageOnTheBottom.Checked = true;
		}
		else
		{
			radio_Layout_MessageOnTheLeft.Checked = true;
		}
		bool sidebarVisible = Program.Settings.SidebarStateOptions != SidebarState.Hidden;
		bool sidebarMinimized = Program.Settings.SidebarStateOptions == SidebarState.Minimized;
		if (!sidebarVisible)
		{
			radio_Layout_SidebarHidden.Checked = true;
		}
		else if (sidebarMinimized)
		{
			radio_Layout_SidebarMinimized.Checked = true;
		}
		else
		{
			radio_Layout_SidebarExpanded.Checked = true;
		}
	}

	/// <summary>
	/// The last branch of each chain also catches a group with nothing checked, giving Expanded and
	/// Right. The OnTheLeft radio is saved as MailPanelPosition.Right, which LoadSettings reads
	/// back onto that same radio.
	/// </summary>
	public override void SaveSettingsInternal()
	{
		bool sidebarVisible = !radio_Layout_SidebarHidden.Checked;
		bool sidebarMinimized = radio_Layout_SidebarMinimized.Checked;
		if (!sidebarVisible)
		{
			Program.Settings.SidebarStateOptions = SidebarState.Hidden;
		}
		else if (sidebarMinimized)
		{
			Program.Settings.SidebarStateOptions = SidebarState.Minimized;
		}
		else
		{
			Program.Settings.SidebarStateOptions = SidebarState.Expanded;
		}
		bool panelVisible = !radio_Layout_MessagePanelOff.Checked;
		bool panelOnBottom = radio_Layout_MessageOnTheBottom.Checked;
		if (!panelVisible)
		{
			Program.Settings.MailPanelPositionOptions = MailPanelPosition.None;
		}
		else if (panelOnBottom)
		{
			Program.Settings.MailPanelPositionOptions = MailPanelPosition.Bottom;
		}
		else
		{
			Program.Settings.MailPanelPositionOptions = MailPanelPosition.Right;
		}
	}

	/// <summary>
	/// Both panel keys name the same three radios, and both sidebar keys name the same three
	/// sidebar radios.
	/// </summary>
	protected override Dictionary<string, Control[]> GetAllowedControls()
	{
		return new Dictionary<string, Control[]>
		{
			{
				"MailPanelOnBottom",
				new Control[3] { radio_Layout_MessageOnTheBottom, radio_Layout_MessageOnTheLeft, radio_Layout_MessagePanelOff }
			},
			{
				"ShowMailPanel",
				new Control[3] { radio_Layout_MessageOnTheBottom, radio_Layout_MessageOnTheLeft, radio_Layout_MessagePanelOff }
			},
			{
				"SidebarMinimized",
				new Control[3] { radio_Layout_SidebarExpanded, radio_Layout_SidebarMinimized, radio_Layout_SidebarHidden }
			},
			{
				"SidebarVisible",
				new Control[3] { radio_Layout_SidebarExpanded, radio_Layout_SidebarMinimized, radio_Layout_SidebarHidden }
			}
		};
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(MailClient.UI.Controls.SettingsControls.ControlSettingsLayout));
			this.tableLayoutPanel21 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
			this.group_Appearance_Layout = new MailClient.Common.UI.Controls.SeparatorBox();
			this.tableLayoutPanelEx2 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
			this.radio_Layout_MessageOnTheBottom = new MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton();
			this.radio_Layout_MessageOnTheLeft = new MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton();
			this.radio_Layout_MessagePanelOff = new MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton();
			this.group_Appearance_Sidebar = new MailClient.Common.UI.Controls.SeparatorBox();
			this.tableLayoutPanelEx1 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
			this.radio_Layout_SidebarExpanded = new MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton();
			this.radio_Layout_SidebarMinimized = new MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton();
			this.radio_Layout_SidebarHidden = new MailClient.Common.UI.Controls.ControlButtons.ControlRadioButton();
			this.tableLayoutPanel21.SuspendLayout();
			this.group_Appearance_Layout.SuspendLayout();
			this.tableLayoutPanelEx2.SuspendLayout();
			this.group_Appearance_Sidebar.SuspendLayout();
			this.tableLayoutPanelEx1.SuspendLayout();
			this.SuspendLayout();
			// tableLayoutPanel21
			componentResourceManager.ApplyResources(this.tableLayoutPanel21, "tableLayoutPanel21");
			this.tableLayoutPanel21.Controls.Add(this.group_Appearance_Layout, 0, 0);
			this.tableLayoutPanel21.Controls.Add(this.group_Appearance_Sidebar, 0, 1);
			this.tableLayoutPanel21.Name = "tableLayoutPanel21";
			// group_Appearance_Layout
			componentResourceManager.ApplyResources(this.group_Appearance_Layout, "group_Appearance_Layout");
			this.group_Appearance_Layout.BoxStyle = MailClient.Common.UI.Controls.SeparatorBox.Style.TitledSeparator;
			this.group_Appearance_Layout.Controls.Add(this.tableLayoutPanelEx2);
			this.group_Appearance_Layout.Name = "group_Appearance_Layout";
			// tableLayoutPanelEx2
			componentResourceManager.ApplyResources(this.tableLayoutPanelEx2, "tableLayoutPanelEx2");
			this.tableLayoutPanelEx2.Controls.Add(this.radio_Layout_MessageOnTheBottom, 0, 0);
			this.tableLayoutPanelEx2.Controls.Add(this.radio_Layout_MessageOnTheLeft, 0, 1);
			this.tableLayoutPanelEx2.Controls.Add(this.radio_Layout_MessagePanelOff, 0, 2);
			this.tableLayoutPanelEx2.Name = "tableLayoutPanelEx2";
			// radio_Layout_MessageOnTheBottom
			this.radio_Layout_MessageOnTheBottom.Checked = true;
			componentResourceManager.ApplyResources(this.radio_Layout_MessageOnTheBottom, "radio_Layout_MessageOnTheBottom");
			this.radio_Layout_MessageOnTheBottom.Name = "radio_Layout_MessageOnTheBottom";
			// radio_Layout_MessageOnTheLeft
			componentResourceManager.ApplyResources(this.radio_Layout_MessageOnTheLeft, "radio_Layout_MessageOnTheLeft");
			this.radio_Layout_MessageOnTheLeft.Name = "radio_Layout_MessageOnTheLeft";
			// radio_Layout_MessagePanelOff
			componentResourceManager.ApplyResources(this.radio_Layout_MessagePanelOff, "radio_Layout_MessagePanelOff");
			this.radio_Layout_MessagePanelOff.Name = "radio_Layout_MessagePanelOff";
			// group_Appearance_Sidebar
			componentResourceManager.ApplyResources(this.group_Appearance_Sidebar, "group_Appearance_Sidebar");
			this.group_Appearance_Sidebar.BoxStyle = MailClient.Common.UI.Controls.SeparatorBox.Style.TitledSeparator;
			this.group_Appearance_Sidebar.Controls.Add(this.tableLayoutPanelEx1);
			this.group_Appearance_Sidebar.Name = "group_Appearance_Sidebar";
			// tableLayoutPanelEx1
			componentResourceManager.ApplyResources(this.tableLayoutPanelEx1, "tableLayoutPanelEx1");
			this.tableLayoutPanelEx1.Controls.Add(this.radio_Layout_SidebarExpanded, 0, 0);
			this.tableLayoutPanelEx1.Controls.Add(this.radio_Layout_SidebarMinimized, 0, 1);
			this.tableLayoutPanelEx1.Controls.Add(this.radio_Layout_SidebarHidden, 0, 2);
			this.tableLayoutPanelEx1.Name = "tableLayoutPanelEx1";
			// radio_Layout_SidebarExpanded
			this.radio_Layout_SidebarExpanded.Checked = true;
			componentResourceManager.ApplyResources(this.radio_Layout_SidebarExpanded, "radio_Layout_SidebarExpanded");
			this.radio_Layout_SidebarExpanded.Name = "radio_Layout_SidebarExpanded";
			// radio_Layout_SidebarMinimized
			componentResourceManager.ApplyResources(this.radio_Layout_SidebarMinimized, "radio_Layout_SidebarMinimized");
			this.radio_Layout_SidebarMinimized.Name = "radio_Layout_SidebarMinimized";
			// radio_Layout_SidebarHidden
			componentResourceManager.ApplyResources(this.radio_Layout_SidebarHidden, "radio_Layout_SidebarHidden");
			this.radio_Layout_SidebarHidden.Name = "radio_Layout_SidebarHidden";
			// ControlSettingsLayout
			this.Controls.Add(this.tableLayoutPanel21);
			this.Name = "ControlSettingsLayout";
			componentResourceManager.ApplyResources(this, "$this");
			this.tableLayoutPanel21.ResumeLayout(false);
			this.tableLayoutPanel21.PerformLayout();
			this.group_Appearance_Layout.ResumeLayout(false);
			this.group_Appearance_Layout.PerformLayout();
			this.tableLayoutPanelEx2.ResumeLayout(false);
			this.tableLayoutPanelEx2.PerformLayout();
			this.group_Appearance_Sidebar.ResumeLayout(false);
			this.group_Appearance_Sidebar.PerformLayout();
			this.tableLayoutPanelEx1.ResumeLayout(false);
			this.tableLayoutPanelEx1.PerformLayout();
			this.ResumeLayout(false);

	}
}
