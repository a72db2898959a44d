/*
 * Previews the read-mail window filled with a sample mail from MailItemProvider. The form is built
 * through a non-public constructor found by reflection, and its top-level child controls are
 * disabled. After the base step, the container is enlarged to a scaled 500 x 400 and the
 * non-public loadMail method is invoked with the same mail. ApplyTheme copies the read-mail
 * background to the container only when that colour is not transparent.
 */
using System;
using System.Reflection;
using System.Resources;
using MailClient.Common.UI;
using MailClient.Mail;
using MailClient.Storage;
using MailClient.Storage.Application.Mail;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.UI.Forms;
using MailClient.Utils;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers
{
	public class MailFormVisualizer : GenericFormVisualizer<formMail>
	{
		/// <summary>
		/// Created once per visualizer and used both for the constructor and for loadMail, so the
		/// form shows the mail it was built with.
		/// </summary>
		private readonly MailItem mailItem = MailItemProvider.GetMailItem();

		public override void Visualize( ControlPreviewPanel parent )
		{
			parent.DrawBorder = true;
			base.Visualize( parent );
		}

		protected override void VisualizeCreateControl()
		{
			var ctorParamTypes = new Type[]
			{
				typeof(IMail),
				typeof(MailClient.Storage.Application.IViewProvider),
				typeof(ViewModifiers),
				typeof(MailClient.Storage.Query.SortField[])
			};
			// Matches ctorParamTypes position by position; the view provider and the sort fields
			// are passed as null.
			object?[] ctorParam = [ this.mailItem, null, ViewModifiers.Default, null ];
			// GetConstructor returns null when no non-public instance constructor takes exactly
			// these four types.
			var ctor = typeof( formMail ).GetConstructor( BindingFlags.Instance | BindingFlags.NonPublic, null, ctorParamTypes, null );
			
			this.form = (formMail)ctor.Invoke( ctorParam );
			
			// Only the form's direct children are disabled; nested controls inherit the disabled
			// look through them.
			foreach( var ctrl in form.Controls )
				( ( System.Windows.Forms.Control )ctrl ).Enabled = false;
		}

		protected override void VisualizeAfterCreateControl()
		{
			//Desing size is too small
			base.VisualizeAfterCreateControl();
			this.containerControl.Size = Common.UI.ScaleUtils.Scale( this.parentControl, new System.Drawing.Size( 500, 400 ) );
			
			// The null-conditional call skips loading when no non-public instance method named
			// loadMail exists.
			this.form.GetType().GetMethod( "loadMail", BindingFlags.Instance | BindingFlags.NonPublic )
				?.Invoke( this.form, [ this.mailItem ] );
		}
		
		public override void ApplyTheme( Common.UI.Themes.SerializableColorTheme theme )
		{
			//Don't apply alpha channel, (ZaltaVex use 0 alpha for base mail view and use transparent effect)
			if( !theme.ReadMailFormBackground.IsTransparent() )
				this.containerControl.BackColor = theme.ReadMailFormBackground;

			base.ApplyTheme( theme );
		}
	}
}
