using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Controls.ControlTreeView;
using MailClient.Common.UI.Themes.DataGridColors;
using MailClient.Common.UI.Themes.TreeViewColors;

namespace MailClient.Common.UI.Themes;

/// <summary>
/// Applies a theme to the common kinds of controls. The application can install its own setter
/// (SetThemeSetterOverride), which then handles SetThemeForControl.
/// </summary>
public static class CommonThemeSetter
{
	private static IThemeSetter themeSetterOverride;

	public static void SetThemeSetterOverride(IThemeSetter themeSetter)
	{
		themeSetterOverride = themeSetter;
	}

	/// <summary>
	/// Applies the theme through the installed setter, or the common rules when there is none.
	/// </summary>
	public static void SetThemeForControl(Control control, IColorTheme theme)
	{
		if (themeSetterOverride != null)
		{
			themeSetterOverride.SetThemeForControl(control, theme);
		}
		else
		{
			SetThemeForControlWithoutOverride(control, theme);
		}
	}

	/// <summary>
	/// The common rules: input fields, labels, links, buttons, grids and trees get the theme's
	/// colours.
	/// </summary>
	public static void SetThemeForControlWithoutOverride(Control control, IColorTheme theme)
	{
		switch (control)
		{
			case ControlDataGrid dataGrid:
				SetThemeForDataGrid(dataGrid, theme.MainFormDataGridColors, theme.MainFormDataGridHeaderColors);
				break;
			case ControlTreeView treeView:
				SetThemeForTreeView(treeView, theme.MainFormTreeViewColors);
				break;
			case TextBoxBase _:
			case NumericUpDown _:
			case DateTimePicker _:
				control.BackColor = theme.TextBoxBackground.EnsureOpaqueOnWindows();
				control.ForeColor = theme.TextBoxForeground;
				break;
			case ComboBox comboBox:
				comboBox.BackColor = theme.TextBoxBackground.EnsureOpaqueOnWindows();
				comboBox.ForeColor = theme.TextBoxForeground;
				break;
			case LinkLabel linkLabel:
				linkLabel.LinkColor = theme.Link;
				linkLabel.ActiveLinkColor = theme.Link;
				linkLabel.VisitedLinkColor = theme.Link;
				linkLabel.ForeColor = theme.Label;
				break;
			case Label label:
				label.ForeColor = label.Enabled ? theme.Label : theme.LabelDisabled;
				break;
			case ButtonBase _:
				control.ForeColor = theme.FormForeground;
				break;
			case ToolStrip toolStrip:
				toolStrip.ForeColor = theme.FormForeground;
				break;
			case ProgressBar _:
				control.BackColor = CommonPaintUtils.EnsureOpaque(theme.ProgressBarBackground);
				break;
			case GroupBox _:
			case Panel _:
			case UserControl _:
			case TabControl _:
				control.ForeColor = theme.FormForeground;
				break;
		}
	}

	/// <summary>
	/// The grid's rows take the row colours, its header the header colours.
	/// </summary>
	public static void SetThemeForDataGrid(ControlDataGrid dataGrid, IDataGridColors colors, IDataGridHeaderColors headerColors)
	{
		dataGrid.BackColor = colors.Background.EnsureOpaqueOnWindows();
		dataGrid.ForeColor = colors.FontColor;
	}

	public static void SetThemeForTreeView(ControlTreeView treeView, ITreeViewColors colors)
	{
		treeView.BackColor = colors.Background.EnsureOpaqueOnWindows();
		treeView.ForeColor = colors.FontColor;
	}
}
