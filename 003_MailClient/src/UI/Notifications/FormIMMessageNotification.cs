using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MailClient.IM;
using MailClient.UI.Controls;
using MailClient.UI.Forms.NotificationForms;

namespace MailClient.UI.Notifications;

/// <summary>
/// Shows an incoming chat message: the sender, the text and the sender's picture. One pop-up
/// collects the messages of one sender. When quick answers are on, a text box lets the user answer
/// right there (Enter or Send); Reply opens the conversation. The controls sit directly on the
/// form, so the handler can tell when the user is typing in it.
/// </summary>
public class FormIMMessageNotification : FormGenericNotification
{
	private const int EM_SETCUEBANNER = 0x1501;

	private readonly TextBox textReply;
	private readonly ControlButtonAutoSize buttonSend;
	private readonly ControlButtonAutoSize buttonReply;
	private readonly bool quickReply;
	private readonly bool loaded;

	/// <summary>Raised when the user sends the answer typed in the pop-up; see <see cref="Message"/>.</summary>
	public event EventHandler MessageSent;

	/// <summary>Raised when the user wants to answer in the conversation window.</summary>
	public event EventHandler Reply;

	public FormIMMessageNotification()
	{
		quickReply = Program.Settings.ShowQuickAnswerInNotification;

		SuspendLayout();
		textReply = new TextBox { Visible = quickReply, BorderStyle = BorderStyle.FixedSingle };
		textReply.KeyDown += textReply_KeyDown;
		textReply.HandleCreated += (s, e) => SendMessage(textReply.Handle, EM_SETCUEBANNER, (IntPtr)1, MailClient.Resources.UI.Notifications.TypeResponse);
		buttonSend = new ControlButtonAutoSize { Text = MailClient.Resources.UI.Notifications.Reply, AutoSize = true, Visible = quickReply, BackColor = Color.Transparent };
		buttonSend.Click += (s, e) => SendReply();
		buttonReply = new ControlButtonAutoSize { Text = MailClient.Resources.UI.Notifications.Reply, AutoSize = true, Visible = !quickReply, BackColor = Color.Transparent };
		buttonReply.Click += (s, e) =>
		{
			if (!ReadOnly && CurrentNotification != null)
				Reply?.Invoke(this, EventArgs.Empty);
		};
		Controls.Add(textReply);
		Controls.Add(buttonSend);
		Controls.Add(buttonReply);
		ResumeLayout(false);

		HandCursorOverText = true;
		loaded = true;
	}

	[DllImport("user32.dll", CharSet = CharSet.Unicode)]
	private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, string lParam);

	protected override string NotificationDisplayName => MailClient.Resources.UI.Notifications.IMMessage;

	/// <summary>The answer typed in the pop-up.</summary>
	public string Message => textReply.Text;

	/// <summary>The message shown, or null.</summary>
	public IIMMessage CurrentMessage => CurrentNotification?.Item as IIMMessage;

	/// <summary>While the user types an answer the pop-up does not fade out.</summary>
	protected override bool SuppressFadeout => base.SuppressFadeout || textReply.Focused || textReply.TextLength > 0;

	private void textReply_KeyDown(object sender, KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Enter && !e.Shift)
		{
			e.SuppressKeyPress = true;
			SendReply();
		}
		else if (e.KeyCode == Keys.Escape)
		{
			e.SuppressKeyPress = true;
			textReply.Clear();
		}
	}

	private void SendReply()
	{
		if (ReadOnly || CurrentNotification == null || string.IsNullOrWhiteSpace(textReply.Text))
			return;
		MessageSent?.Invoke(this, EventArgs.Empty);
		textReply.Clear();
	}

	protected override void OnLoad(EventArgs e)
	{
		Height = Math.Max(Height, HeaderHeight + 3 * Font.Height + buttonSend.Height + Padding.Vertical + 6);
		base.OnLoad(e);
	}

	protected override void OnDisplayedNotificationChanged(EventArgs e)
	{
		var message = CurrentMessage;
		if (message == null)
			return;

		Title = message.Sender?.Caption ?? message.UserUIN ?? string.Empty;
		Content = message.Message ?? string.Empty;

		var size = new Size(ImageHeight, ImageHeight);
		using (var avatar = AvatarHelper.GetAvatarWithFallback(message.Sender, null, Program.AvatarManager, message.UserUIN))
			Image = avatar.GetRoundImage(size);

		base.OnDisplayedNotificationChanged(e);
	}

	protected override void OnLayout(LayoutEventArgs levent)
	{
		base.OnLayout(levent);
		if (!loaded)
			return;

		// The answer row sits at the bottom, inside the padding: the text box takes what the button
		// leaves. The content ends above it.
		Rectangle area = DisplayRectangle;
		int rowHeight = Math.Max(buttonSend.PreferredSize.Height, textReply.PreferredHeight);
		int top = area.Bottom - rowHeight;
		if (quickReply)
		{
			Size buttonSize = buttonSend.PreferredSize;
			buttonSend.Bounds = new Rectangle(area.Right - buttonSize.Width, top, buttonSize.Width, rowHeight);
			textReply.Bounds = new Rectangle(contentRect.Left, top + (rowHeight - textReply.PreferredHeight) / 2,
				Math.Max(0, buttonSend.Left - 4 - contentRect.Left), textReply.PreferredHeight);
		}
		else
		{
			Size buttonSize = buttonReply.PreferredSize;
			buttonReply.Bounds = new Rectangle(area.Right - buttonSize.Width, top, buttonSize.Width, rowHeight);
		}
		contentRect.Height = Math.Max(0, top - 2 - contentRect.Top);
	}
}
