/*
 * Previews a menu-style toolbar button with a Settings, separator, Exit drop-down, coloured from
 * the theme's form caption button colours. Selecting a theme property maps its name to a group
 * through ButtonBehaviorHandler, and that group sets the button's state. Disabled turns the button
 * off and Checked checks it. Hovered adds the hovered state, and Pressed adds both hovered and
 * pressed.
 */
using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Themes;
using MailClient.ThemeEditor.Model;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.ThemeEditor.UI.Controls.PropertyDataGrid.BehaviorHandlers;
using ButtonState = MailClient.Common.UI.Controls.ControlToolStrip.ButtonState;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers
{
	public class MenuButtonVisualizer : GenericControlVisualizer<ControlToolStripButtonWithState>
	{
		public MenuButtonVisualizer()
		{
		}

		public override void Visualize( ControlPreviewPanel parent )
		{
			parent.DrawBorder = true;
			base.Visualize( parent );

			this.control.DropDownItems.Add( Resources.Visualizers.Settings );
			this.control.DropDownItems.Add( new ToolStripSeparator() );
			this.control.DropDownItems.Add( Resources.Visualizers.Exit );
			this.control.ToolStripStyle = true;
			this.control.Style = ButtonDisplayStyle.Menu;
			this.control.Padding = new Padding( 14, 7, 14, 7 );
			this.control.Text = Resources.Visualizers.Menu;
		}

		public override void ApplyTheme( SerializableColorTheme theme )
		{
			this.control.ApplyColors( theme.FormCaptionButtonColors );
		}

		public override void SetActiveThemeProperty( ThemeProperty property )
		{
			base.SetActiveThemeProperty( property );

			// A null property or null name becomes an empty string before the lookup.
			string groupName = ButtonBehaviorHandler.GetGroupByPropertyName( property?.Name ?? string.Empty );

			// Every group except Disabled leaves the button enabled.
			this.control.Enabled = groupName != Resources.DataGroups.Disabled;

			this.control.Checked = groupName == Resources.DataGroups.Checked;
			// Hovered and Pressed are cleared first so that no state from the previously selected
			// property carries over; only the matching group below adds them back.
			this.control.RemoveState( ButtonState.Hovered );
			this.control.RemoveState( ButtonState.Pressed );

			if( groupName == Resources.DataGroups.Hovered )
				this.control.AddState( ButtonState.Hovered );
			else if( groupName == Resources.DataGroups.Pressed )
			{
				this.control.AddState( ButtonState.Hovered );
				this.control.AddState( ButtonState.Pressed );
			}
		}
	}
}
