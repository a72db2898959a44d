using System.Windows.Forms;
using MailClient.Common.UI.Controls;
using MailClient.UI.Controls;
using MailClient.UI.Forms.NotificationForms;
using MailClient.UI.Notifications;

namespace MailClient.Settings;

/// <summary>
/// The pop-up that asks whether settings sent by the server are to be imported, with Yes and No.
/// Each answer removes the notification before raising its event, with the settings of the
/// notification answered.
/// </summary>
public class FormServerSettingsNotification : FormGenericNotification
{
	private readonly ControlButtonAutoSize button_Yes;
	private readonly ControlButtonAutoSize button_No;
	private readonly TableLayoutPanelEx tableLayoutPanel1;

	/// <summary>
	/// Guards OnLayout while the buttons are still being made.
	/// </summary>
	private readonly bool loaded;

	public event EventHandler<ServerSettingsInfoEventArgs>? YesClicked;

	public event EventHandler<ServerSettingsInfoEventArgs>? NoClicked;

	protected override string NotificationDisplayName => MailClient.Resources.UI.Notifications.ServerSettings;

	public FormServerSettingsNotification()
	{
		SuspendLayout();
		button_Yes = CreateButton("button_Yes", MailClient.Resources.UI.Notifications.Yes);
		button_No = CreateButton("button_No", MailClient.Resources.UI.Notifications.No);
		tableLayoutPanel1 = new TableLayoutPanelEx
		{
			Name = "tableLayoutPanel1",
			BackColor = System.Drawing.Color.Transparent,
			AutoSize = true,
			ColumnCount = 3,
			RowCount = 1,
			Dock = DockStyle.Bottom,
		};
		tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
		tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
		tableLayoutPanel1.Controls.Add(button_Yes, 1, 0);
		tableLayoutPanel1.Controls.Add(button_No, 2, 0);
		Controls.Add(tableLayoutPanel1);
		Name = "FormServerSettingsNotification";
		ResumeLayout(false);
		PerformLayout();

		button_Yes.Click += (sender, e) => Answer(YesClicked);
		button_No.Click += (sender, e) => Answer(NoClicked);

		// The question stays on screen until the user answers it.
		autoHide = false;
		loaded = true;
	}

	protected override void OnDisplayedNotificationChanged(EventArgs e)
	{
		// Nothing is shown when no notification is present.
		if (CurrentNotification == null)
			return;

		Title = MailClient.Resources.ServerSettings.ServerSettingsDoYouWantToImportTitle;
		Content = MailClient.Resources.ServerSettings.ServerSettingsDoYouWantToImport;

		base.OnDisplayedNotificationChanged(e);
	}

	protected override void OnLayout(LayoutEventArgs levent)
	{
		base.OnLayout(levent);

		// The content area ends where the button row starts, so the text cannot cover the buttons.
		if (loaded)
		{
			contentRect.Height = tableLayoutPanel1.Top - contentRect.Top;
		}
	}

	private void Answer(EventHandler<ServerSettingsInfoEventArgs>? handler)
	{
		var info = CurrentNotification?.Item as ServerSettingsInfo;
		// Removed first, so handlers already see the question gone.
		removeCurrentNotification();
		handler?.Invoke(this, new ServerSettingsInfoEventArgs(info!));
	}

	private static ControlButtonAutoSize CreateButton(string name, string text)
	{
		return new ControlButtonAutoSize
		{
			Name = name,
			Text = text,
			BackColor = System.Drawing.Color.Transparent,
			BackgroundImageCornerPixels = 5,
			BitmapSource = MailClient.Properties.Resources.btnBlue,
			DisabledBitmapSource = null,
			ForeColor = System.Drawing.Color.White,
			Image = null,
			Type = MailClient.UI.Controls.controlButton.ButtonType.PushAndHighlight,
		};
	}
}
