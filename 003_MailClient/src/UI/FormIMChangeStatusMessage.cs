/*
 * Builds a small fixed dialog in code with an emoji box and a status text box, and applies the
 * result itself when it closes. The caller may fill both boxes and a short emoji name before
 * showing it. When it closes with OK, emoji and text are joined into one message and set on the
 * account with the status given to the constructor.
 */
using System.Drawing;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.IM;

namespace MailClient.UI;

/// <summary>
/// Asks for the status message of a chat account (an emoji and a text) and sets it, keeping the
/// account's online status.
/// </summary>
public class FormIMChangeStatusMessage : Form
{
	private readonly IIMAccount account;
	/// <summary>
	/// Set again with the new message; the account's current status is not read at close.
	/// </summary>
	private readonly OnlineStatus status;
	private readonly TextBox textEmoji;
	private readonly TextBox textStatus;
	/// <summary>
	/// Set only through SelectedEmojiShortName; null again as soon as the emoji box text changes.
	/// </summary>
	private string? selectedEmojiShortName;

	public FormIMChangeStatusMessage(IIMAccount account, OnlineStatus status)
	{
		this.account = account;
		this.status = status;

		Text = "Status message";
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		AutoSize = true;
		AutoSizeMode = AutoSizeMode.GrowAndShrink;

		var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Padding = new Padding(10), Dock = DockStyle.Fill };
		layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
		layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 300));

		textEmoji = new TextBox { Width = 60 };
		// Any change to the emoji box drops the short name, so SelectedEmoji must be set before
		// SelectedEmojiShortName or the name is lost.
		textEmoji.TextChanged += (s, e) => selectedEmojiShortName = null;
		textStatus = new TextBox { Dock = DockStyle.Fill };

		layout.Controls.Add(new Label { Text = "Emoji:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
		layout.Controls.Add(textEmoji, 1, 0);
		layout.Controls.Add(new Label { Text = "Status message:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
		layout.Controls.Add(textStatus, 1, 1);

		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
		var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
		var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, AutoSize = true };
		var clear = new Button { Text = "Clear", AutoSize = true };
		// Clear has no DialogResult, so it empties both boxes but keeps the dialog open; OK
		// afterwards sets an empty message.
		clear.Click += (s, e) =>
		{
			textEmoji.Text = string.Empty;
			textStatus.Text = string.Empty;
		};
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(ok);
		buttons.Controls.Add(clear);
		layout.Controls.Add(buttons, 0, 2);
		layout.SetColumnSpan(buttons, 2);

		Controls.Add(layout);
		AcceptButton = ok;
		CancelButton = cancel;
	}

	/// <summary>The text of the status message.</summary>
	public string StatusText
	{
		get => textStatus.Text;
		set => textStatus.Text = value ?? string.Empty;
	}

	/// <summary>The emoji shown in front of the message.</summary>
	public string SelectedEmoji
	{
		get => textEmoji.Text;
		set => textEmoji.Text = value ?? string.Empty;
	}

	/// <summary>The short name of the emoji (":palm_tree:") for services that store names.</summary>
	public string? SelectedEmojiShortName
	{
		get => selectedEmojiShortName;
		set => selectedEmojiShortName = value;
	}

	protected override void OnFormClosed(FormClosedEventArgs e)
	{
		base.OnFormClosed(e);
		if (DialogResult != DialogResult.OK)
			return;

		// The short name wins over the emoji box when it is set.
		string emoji = !string.IsNullOrEmpty(selectedEmojiShortName) ? selectedEmojiShortName! : textEmoji.Text.Trim();
		string text = textStatus.Text.Trim();
		// A space goes between only when both parts exist: ":palm_tree:" and "On holiday" give
		// ":palm_tree: On holiday"; "" and "Busy" give "Busy".
		string message = emoji.Length > 0 && text.Length > 0 ? emoji + " " + text : emoji + text;
		account.Status = new ExtendedOnlineStatus(status, message);
	}
}
