using System.Windows.Forms;

namespace MailClient.UI.Controls.Chat;

/// <summary>
/// Opens the window of a client shared in a chat, one window a client.
/// </summary>
public static class ClientChannelViewer
{
	/// <summary>Brings up the window of the client (opening it when none is open); false when it could not be shown.</summary>
	public static bool TryOpenClientFormAsync(ChatClient client, out ClientForm? form)
	{
		form = Application.OpenForms.OfType<ClientForm>().FirstOrDefault(f => f.Client.Name == client.Name && f.Client.Url == client.Url);
		try
		{
			if (form == null)
			{
				form = new ClientForm(client);
				form.FormClosed += (s, e) => ((Form)s!).Dispose();
				form.Show();
			}
			else
			{
				form.Activate();
			}
			return true;
		}
		catch (Exception ex)
		{
			LogManager.Error($"Opening client failed: {client.Name}", ex);
			form = null;
			return false;
		}
	}
}
