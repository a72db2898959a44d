using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.ThemeEditor.Model;

namespace MailClient.ThemeEditor.UI.Controls.PropertyDataGrid.BehaviorHandlers;

/// <summary>
/// How the property grid shows the colours of a kind of colour group: the grouping of the grid
/// and which properties are shown.
/// </summary>
public interface IBehaviorHandler
{
	/// <summary>
	/// Sets up the grid (grouping) for the properties.
	/// </summary>
	void DefineDataGrid(ControlDataGrid dataGrid, List<ThemeProperty> properties);

	/// <summary>
	/// The properties of the group that are shown.
	/// </summary>
	List<ThemeProperty> FilterItems(ColorGroup group, List<ThemeProperty> properties);
}
