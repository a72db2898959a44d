/*
 * Previews a label and rebuilds it whenever the selected theme property changes. A name containing
 * "disable" in any case gets a disabled LabelEx; any other name gets a
 * SingleLineRightAlignedLabel. The last theme passed to ApplyTheme is remembered so that the new
 * label is themed straight after the swap.
 */
using System;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Themes;
using MailClient.ThemeEditor.Model;
using MailClient.ThemeEditor.UI.Controls;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers
{
	public class LabelVisualizer : ControlVisualizer
	{
		/// <summary>
		/// Null until ApplyTheme has run. SetActiveThemeProperty hands it back to ApplyTheme after
		/// each swap.
		/// </summary>
		private SerializableColorTheme currentTheme;

		public LabelVisualizer() : base( typeof( SingleLineRightAlignedLabel ) ) { }

		public override void Visualize( ControlPreviewPanel parent )
		{
			base.Visualize( parent );

			this.control.Text = Resources.Visualizers.SampleText;
			this.control.AutoSize = true;
		}

		public override void ApplyTheme( SerializableColorTheme theme )
		{
			base.ApplyTheme( theme );
			this.currentTheme = theme;
		}

		public override void SetActiveThemeProperty( ThemeProperty property )
		{
			base.SetActiveThemeProperty( property );

			// ToLower makes the match case-insensitive, so both "Disabled" and "TextDisabledColor"
			// take this branch.
			if( property.Name.ToLower().Contains( "disable" ) )
			{
				// The old label is disposed before it is replaced. The new one is added to the
				// panel only when a parent is set.
				this.control?.Dispose();
				this.control = new LabelEx();
				this.control.Enabled = false;
				this.control.Text = Resources.Visualizers.SampleText;
				this.control.AutoSize = true;
				this.parentControl?.Controls.Add( this.control );
			}
			else
			{
				this.control?.Dispose();
				this.control = new SingleLineRightAlignedLabel();
				this.control.Text = Resources.Visualizers.SampleText;
				this.control.AutoSize = true;
				this.parentControl?.Controls.Add( this.control );
			}

			this.ApplyTheme( this.currentTheme );
		}
	}
}
