using System.Windows.Forms;
using MailClient.IM;

namespace MailClient.UI.Controls.Chat;

/// <summary>
/// Shows a chat message on its own, in a window of its own.
/// </summary>
public static class MessageViewer
{
	public static void OpenMyMessage(IIMMessage message)
	{
		var form = new Form
		{
			Text = message.Sender?.Caption ?? message.UserUIN,
			StartPosition = FormStartPosition.CenterScreen,
			Width = 480,
			Height = 360,
		};
		form.Controls.Add(new System.Windows.Forms.TextBox
		{
			Multiline = true,
			ReadOnly = true,
			ScrollBars = ScrollBars.Vertical,
			Dock = DockStyle.Fill,
			Text = MailClient.HtmlConversion.HtmlConversion.MakePlainText(message.Message),
		});
		form.FormClosed += (s, e) => form.Dispose();
		form.Show();
	}
}
