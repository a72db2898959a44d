using System.Windows.Forms;

namespace MailClient.UI.Controls.Chat;

/// <summary>
/// A window holding a chat, with a search box over all chats above it.
/// </summary>
public class ChatForm : Form
{
	private readonly System.Windows.Forms.TextBox searchBox = new System.Windows.Forms.TextBox { Dock = DockStyle.Top, Visible = false };

	public ChatForm()
	{
		Controls.Add(searchBox);
	}

	/// <summary>The text of the search over all chats.</summary>
	public string GlobalSearchValue
	{
		get => searchBox.Text;
		set => searchBox.Text = value;
	}

	/// <summary>Shows the search box (focused) or hides it.</summary>
	public void ToggleSearchControl()
	{
		searchBox.Visible = !searchBox.Visible;
		if (searchBox.Visible)
			searchBox.Focus();
	}
}
