/*
 * Shows a ControlLetterSelector as the base creates it, only turning on the preview panel's border
 * first.
 */
using MailClient.ThemeEditor.UI.Controls;
using MailClient.UI.Controls;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers
{
	public class LetterSelectorVisualizer : GenericControlVisualizer<ControlLetterSelector>
	{
		public override void Visualize( ControlPreviewPanel parent )
		{
			parent.DrawBorder = true;
			base.Visualize( parent );
		}
	}
}
