/*
 * Previews a FormGeneral window with caption mouse events off. When a theme property whose name
 * contains "Active" (case-sensitive) is selected, the form is forced into its focused state before
 * the base handles that property.
 */
using MailClient.Common.UI.Themes;
using MailClient.ThemeEditor.UI.Forms;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.ThemeEditor.Model;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers
{
	public class FormGeneralVisualizer : GenericFormVisualizer<FormGeneral>
	{

		public override void Visualize( ControlPreviewPanel parent )
		{
			parent.DrawBorder = true;
			base.Visualize( parent );
			form.AllowCaptionMouseEvents = false;
		}

		public override void SetActiveThemeProperty( ThemeProperty property )
		{
			form.ForcedFocus = property.Name.Contains( "Active" );
			base.SetActiveThemeProperty( property );
		}
	}
}
