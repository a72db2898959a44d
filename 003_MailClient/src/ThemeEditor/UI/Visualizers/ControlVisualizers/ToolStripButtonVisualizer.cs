/*
 * Previews a single tool-strip button in the chosen ButtonVisualizer style and mirrors the
 * selected theme property's state group on it. Visualize builds an underlined button for
 * Underline, and otherwise a stateful button with a three-item drop-down. The button is
 * highlighted for Highlighted and added to an auto-sizing tool strip. SetActiveThemeProperty looks
 * up the group for the property name and sets enabled, checked and the hover or pressed states.
 */
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.ThemeEditor.Resources;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.ThemeEditor.UI.Controls.PropertyDataGrid.BehaviorHandlers;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers;

public class ToolStripButtonVisualizer : GenericControlVisualizer<ControlToolStrip> {
	private readonly ButtonVisualizer.ButtonStyle style;
	/// <summary>
	/// Assigned in Visualize; SetActiveThemeProperty dereferences it, so Visualize must run before
	/// that method.
	/// </summary>
	protected ControlToolStripButton button;

	public ToolStripButtonVisualizer(ButtonVisualizer.ButtonStyle style) {
		this.style = style;
	}

	public override void Visualize(ControlPreviewPanel parent) {
		base.Visualize(parent);

		if (style == ButtonVisualizer.ButtonStyle.Underline) {
			button = new Controls.ControlToolStripUnderlinedButtonWithState();
		} else {
			button = new ControlToolStripButtonWithState();
			button.DropDownItems.Add(Resources.DataProviders.Item1);
			button.DropDownItems.Add(Resources.DataProviders.Item2);
			button.DropDownItems.Add(Resources.DataProviders.Item3);
		}

		if (style == ButtonVisualizer.ButtonStyle.Highlighted) {
			button.IsHighlighted = true;
		}

		button.Style = ButtonDisplayStyle.TextImage;
		button.Padding = new System.Windows.Forms.Padding(14, 7, 14, 7);
		button.ToolStripStyle = true;
		button.ImageList = MailClient.MultiResImageResources.Edit;
		button.Text = Resources.Visualizers.SampleText;

		control.Items.Add(button);

		control.AutoSize = true;
		control.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
	}

	public override void SetActiveThemeProperty(Model.ThemeProperty property) {
		base.SetActiveThemeProperty(property);

		// A null property is treated as an empty name, and whatever group that yields decides the
		// button's states.
		string propertyGroup = ButtonBehaviorHandler.GetGroupByPropertyName(property?.Name ?? string.Empty);
		button.Enabled = propertyGroup != DataGroups.Disabled;
		button.Checked = propertyGroup == DataGroups.Checked;

		if (button is ControlToolStripUnderlinedButtonWithState underlineButton) {
			// Both states are cleared first so a previous property's state does not carry over.
			// Hovered adds Checked alone, and Pressed adds Checked plus Pressed.
			underlineButton.RemoveState(ButtonState.Checked);
			underlineButton.RemoveState(ButtonState.Pressed);

			if (propertyGroup == DataGroups.Hovered) {
				underlineButton.AddState(ButtonState.Checked);
			} else if (propertyGroup == DataGroups.Pressed) {
				underlineButton.AddState(ButtonState.Checked);
				underlineButton.AddState(ButtonState.Pressed);
			}
		} else if (button is ControlToolStripButtonWithState buttonWithState) {
			// Same state mapping as above, for the non-underlined button.
			buttonWithState.RemoveState(ButtonState.Checked);
			buttonWithState.RemoveState(ButtonState.Pressed);

			if (propertyGroup == DataGroups.Hovered) {
				buttonWithState.AddState(ButtonState.Checked);
			} else if (propertyGroup == DataGroups.Pressed) {
				buttonWithState.AddState(ButtonState.Checked);
				buttonWithState.AddState(ButtonState.Pressed);
			}
		}
	}
}
