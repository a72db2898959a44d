/*
 * Edits theme-wide values instead of previewing a control. Selecting Author, Name or Screenshot
 * shows a matching editor filled from that property's current value; any other property clears the
 * panel. Edits are written into the theme last passed to ApplyTheme, on each Changed event and
 * again when the editor is removed. Removal happens on every property switch and on Deactivate.
 * Visualize only stores the panel, so it must run before SetActiveThemeProperty.
 */
using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI.Themes;
using MailClient.ThemeEditor.Model;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.ThemeEditor.UI.Controls.GlobalVisualizer;
using MailClient.UI.Themes;

namespace MailClient.ThemeEditor.UI.Visualizers
{
	public class GlobalPropertiesVisualizer : IThemeVisualizer
	{
		private Control? control;
		private ControlPreviewPanel? parent;
		/// <summary>
		/// Set by ApplyTheme, and saveActualValue writes into it, so a theme must be applied before
		/// any editor saves.
		/// </summary>
		private SerializableColorTheme currentTheme;
		
		public void ApplyTheme( SerializableColorTheme theme )
		{
			this.currentTheme = theme;
		}

		public void Deactivate()
		{
			this.removeCurrentControl();
		}

		public void SetActiveThemeProperty( ThemeProperty property )
		{
			// Layout stays suspended while the old editor is removed and the new one added, and
			// resumes once the switch is done.
			this.parent.SuspendLayout();

			switch( property.Name )
			{
				case nameof( SerializableColorTheme.Author ):
					this.removeCurrentControl();
					var controlEnterAuthor = new ControlEnterAuthor();
					// A null or non-string value gives an empty author rather than null; the theme
					// name below is handled the same way.
					controlEnterAuthor.Author = ( property.Property.GetValue( property.ParentObject ) as string ) ?? string.Empty;

					this.addControl( controlEnterAuthor );
					break;
				case nameof( SerializableColorTheme.Name ):
					this.removeCurrentControl();
					var controlEnterThemeName = new ControlEnterThemeName();
					controlEnterThemeName.ThemeName = ( property.Property.GetValue( property.ParentObject ) as string ) ?? string.Empty;

					this.addControl( controlEnterThemeName );
					break;
				case nameof( SerializableColorTheme.Screenshot ):
					this.removeCurrentControl();
					var controlEnterScreenshot = new ControlEnterScreenshot();
					// Any value that is not an Image, including null, gives the editor no image.
					controlEnterScreenshot.Image = property.Property.GetValue( property.ParentObject ) is Image screenshot ? screenshot : null;
					this.addControl( controlEnterScreenshot );
					break;
				default:
					this.removeCurrentControl();
					break;
			}

			this.parent.ResumeLayout();
		}

		public void Visualize( ControlPreviewPanel parent )
		{
			this.parent = parent;
		}

		private void addControl( Control control )
		{
			this.control = control;
			this.parent.Controls.Add( control );
			this.setThemeForControl( control );

			// Only editors implementing IGlobalVisualizerControl push changes as they happen; any
			// other editor saves only when it is removed.
			if( control is IGlobalVisualizerControl globalControl )
				globalControl.Changed += this.Iglobal_Changed;
		}

		private void Iglobal_Changed( object? sender, System.EventArgs e )
		{
			this.saveActualValue();
		}

		/// <summary>
		/// Applies the general theme setter to the editor and, recursively, to every nested
		/// control.
		/// </summary>
		private void setThemeForControl( Control control )
		{
			ThemeSetter.SetThemeForControl( control );

			foreach( Control ctrl in control.Controls )
				this.setThemeForControl( ctrl );
		}

		private void removeCurrentControl()
		{
			if( this.control != null )
			{
				// Saving before disposal keeps the editor's last value. A second removal does
				// nothing because the field is cleared below.
				this.saveActualValue();
				this.parent.Controls.Remove( this.control );
				this.control.Dispose();

				this.control = null;
			}
		}
		
		private void saveActualValue()
		{
			// Only the editor type that is currently shown writes its own field; the other theme
			// values are left untouched.
			if( this.control is ControlEnterAuthor enterAuthor )
				this.currentTheme.Author = enterAuthor.Author;
			else if( this.control is ControlEnterThemeName enterThemeName )
				this.currentTheme.Name = enterThemeName.ThemeName;
			else if( this.control is ControlEnterScreenshot enterScreenshot )
				this.currentTheme.Screenshot = enterScreenshot.Image;
		}
	}
}
