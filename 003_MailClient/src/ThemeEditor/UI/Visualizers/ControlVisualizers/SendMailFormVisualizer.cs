/*
 * Previews the compose-mail form inside a bordered panel. The form is created through a non-public
 * constructor and its top-level controls are disabled. The container is sized to 500 by 400 scaled
 * units and painted with an opaque form of the theme's background.
 */
using MailClient.Accounts.Mail;
using MailClient.Common.UI;
using MailClient.Common.UI.Themes;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.UI.Forms;
using MailClient.UI.Mail.Composing;
using System.Reflection;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers;

public class SendMailFormVisualizer : GenericFormVisualizer<formSendMail> {
	public override void Visualize(ControlPreviewPanel parent) {
		parent.DrawBorder = true;
		base.Visualize(parent);
	}

	protected override void VisualizeCreateControl() {
		var parameterTypes = new[] {
			typeof(Mail.IMail),
			typeof(SendResponseType),
			typeof(MailAccount),
			typeof(Mail.IMail)
		};

		var parameters = new object[] {
			null,
			SendResponseType.Forward,
			null,
			null
		};

		// Reflection looks up the non-public instance constructor taking (IMail, SendResponseType,
		// MailAccount, IMail), invoked with nulls and Forward. If no constructor has these exact
		// types, GetConstructor returns null and the Invoke call throws.
		var constructor = typeof(formSendMail).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null, parameterTypes, null);

		form = (formSendMail) constructor.Invoke(parameters);

		// disable all controls form
		// only want to use form in visualizer
		foreach (System.Windows.Forms.Control item in form.Controls) {
			item.Enabled = false;
		}
	}

	protected override void VisualizeAfterCreateControl() {
		base.VisualizeAfterCreateControl();

		containerControl.Size = ScaleUtils.Scale(parentControl, new System.Drawing.Size(500, 400));
	}

	public override void ApplyTheme(SerializableColorTheme theme) {
		// because transparency bug
		containerControl.BackColor = CommonPaintUtils.EnsureOpaque(theme.SendMailFormBackground);

		base.ApplyTheme(theme);
	}
}
