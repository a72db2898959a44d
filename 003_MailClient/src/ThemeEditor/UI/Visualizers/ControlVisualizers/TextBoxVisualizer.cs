/*
 * Previews the contact text box in one of two forms chosen at construction. Normal fills it with
 * sample text plus one contact; WithPlaceholder leaves it empty with placeholder text. The box is
 * 300 scaled units wide and takes no interaction. It is disabled when the selected theme
 * property's name mentions "disable".
 */
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.UI.Controls.TextBox;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers;

public class TextBoxVisualizer : GenericControlVisualizer<ControlContactTextBox> {
	public enum TextBoxType {
		Normal,
		WithPlaceholder
	}

	private readonly TextBoxType type;

	public TextBoxVisualizer(TextBoxType type) {
		this.type = type;
	}

	public override void Visualize(ControlPreviewPanel parent) {
		base.Visualize(parent);

		if (type == TextBoxType.Normal) {
			control.Text = Resources.Visualizers.SampleText + " ";
			control.AddContact(ContactItemProvider.GetContactItem(), false);
		} else {
			control.PlaceholderText = Resources.Visualizers.SampleText;
		}

		control.Width = Common.UI.ScaleUtils.Scale(parent, 300);
		control.NoInteraction = true;
	}

	public override void SetActiveThemeProperty(Model.ThemeProperty property) {
		base.SetActiveThemeProperty(property);
		// A null property also leaves the box disabled. Name matching ignores letter case.
		control.Enabled = property != null && !property.Name.ToLower().Contains("disable");
	}
}
