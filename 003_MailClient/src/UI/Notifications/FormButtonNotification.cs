using System.Drawing;
using System.Windows.Forms;
using MailClient.UI.Controls;
using MailClient.UI.Forms.NotificationForms;

namespace MailClient.UI.Notifications;

/// <summary>
/// A notification pop-up that asks a question: a row of answer buttons at the bottom, the text
/// above them. It stays on screen until the user answers (or closes it). The answer only raises an
/// event: the handler acts on it and then reports the notification handled, which removes it.
/// </summary>
public abstract class FormButtonNotification : FormGenericNotification
{
	private readonly FlowLayoutPanel buttonPanel;
	private readonly bool loaded;

	protected FormButtonNotification()
	{
		SuspendLayout();
		buttonPanel = new FlowLayoutPanel
		{
			Dock = DockStyle.Bottom,
			FlowDirection = FlowDirection.RightToLeft,
			AutoSize = true,
			AutoSizeMode = AutoSizeMode.GrowAndShrink,
			WrapContents = false,
			BackColor = Color.Transparent,
			Padding = new Padding(0, 2, 0, 2),
		};
		Controls.Add(buttonPanel);
		ResumeLayout(false);

		// The question stays until it is answered.
		autoHide = false;
		loaded = true;
	}

	/// <summary>
	/// Adds an answer button; buttons are placed from the right edge, in the order added.
	/// </summary>
	protected Button AddButton(string text, EventHandler click)
	{
		var button = new ControlButtonAutoSize
		{
			Text = text,
			AutoSize = true,
			AutoSizeMode = AutoSizeMode.GrowAndShrink,
			BackColor = Color.Transparent,
			Margin = new Padding(4, 0, 0, 0),
		};
		button.Click += (sender, e) =>
		{
			if (!ReadOnly)
				click(this, EventArgs.Empty);
		};
		buttonPanel.Controls.Add(button);
		return button;
	}

	/// <summary>
	/// The window must fit the header, three lines of text and the buttons.
	/// </summary>
	protected override void OnLoad(EventArgs e)
	{
		Height = Math.Max(Height, HeaderHeight + 3 * Font.Height + buttonPanel.Height + Padding.Vertical + 4);
		base.OnLoad(e);
	}

	protected override void OnLayout(LayoutEventArgs levent)
	{
		base.OnLayout(levent);

		// Layout moves contentRect, so its bottom is set again: the text ends where the buttons
		// start and cannot cover them.
		if (loaded)
			contentRect.Height = Math.Max(0, buttonPanel.Top - contentRect.Top);
	}
}
