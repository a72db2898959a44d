/*
 * Previews the search header in a bordered panel. AutoSize is turned off and the width fixed at
 * 200, and it shows a mail search with sample filter text marked as filtered.
 */
using MailClient.Storage.Application;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.UI.Controls;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers;

public class SearchVisualizer : GenericControlVisualizer<ControlSearchHeader> {
	public override void Visualize(ControlPreviewPanel parent) {
		parent.DrawBorder = true;
		base.Visualize(parent);

		control.AutoSize = false;
		control.Width = 200;
		control.SearchedItemType = ItemType.Mail;
		control.Text = "from:alex@mail.example";
		control.IsFiltered = true;
	}
}
