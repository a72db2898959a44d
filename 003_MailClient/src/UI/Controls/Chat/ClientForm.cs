using System.Windows.Forms;
using MailClient.Common.UI.Controls.CefWebBrowserEx;

namespace MailClient.UI.Controls.Chat;

/// <summary>
/// The window showing the page of a client shared in a chat.
/// </summary>
public class ClientForm : Form
{
	private readonly CefWebBrowserEx browser = new CefWebBrowserEx { Dock = DockStyle.Fill };

	public ClientForm(ChatClient client)
	{
		Client = client;
		Text = client.Name;
		Width = 800;
		Height = 600;
		Controls.Add(browser);
		Load += (s, e) => browser.Load(client.Url);
	}

	public ChatClient Client { get; }
}
