/*
 * Previews the new-mail notification inside the panel without calling base.Visualize. The form is
 * made non-top-level with auto-hide and shadow off and preview mode on, then shown with a sample
 * mail before it is added as a child control.
 */
using MailClient.Common.UI.Themes;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.UI.Forms.NotificationForms;
using MailClient.UI.Notifications;
using MailClient.UI.Themes;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers
{
	public class NotificationVisualizer : GenericFormVisualizer<FormMailNotification>
	{
		public override void Visualize( ControlPreviewPanel parent )
		{
			parent.DrawBorder = true;
			
			this.form = new FormMailNotification();
			this.form.AutoHide = false;
			this.form.ReadOnly = true;
			this.form.AllowShadow = false;
			this.form.PreviewMode = true;
			// TopLevel must be false before the form can be added to the panel's Controls.
			this.form.TopLevel = false;
			this.form.Visible = true;

			this.form.ShowNotification(
				new Notification(
					MailItemProvider.GetMailItem()!, null! ) );
			
			parent.Controls.Add( this.form );
		}

	}
}
