using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Forms;

/// <summary>
/// Explains that a search found only in downloaded message parts, and offers what to do about it.
/// </summary>
public class FormIncompleteSearch : Form
{
	/// <summary>What the user chose.</summary>
	public enum ActionType
	{
		/// <summary>Nothing; the warning stays.</summary>
		None,
		/// <summary>Do not show the warning again.</summary>
		DontShow,
		/// <summary>Download whole messages of the searched folders from now on.</summary>
		DownloadAlways,
		/// <summary>Download the missing message bodies of the searched folders once, now.</summary>
		DownloadNow,
	}

	private readonly RadioButton radioDownload;
	private readonly RadioButton radioDontShow;
	private readonly RadioButton radioDownloadNow;

	public FormIncompleteSearch()
	{
		Text = "Incomplete search";
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		AutoSize = true;
		AutoSizeMode = AutoSizeMode.GrowAndShrink;

		var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 1, Padding = new Padding(12) };
		layout.Controls.Add(new Label
		{
			AutoSize = true,
			MaximumSize = new Size(420, 0),
			Text = "Only the downloaded parts of the messages were searched. Messages whose content was not downloaded may be missing from the result.",
		});
		radioDownload = new RadioButton { AutoSize = true, Checked = true, Text = "Always download whole messages of the searched folders" };
		radioDownloadNow = new RadioButton { AutoSize = true, Text = "Download the missing messages of the searched folders now" };
		radioDontShow = new RadioButton { AutoSize = true, Text = "Do not show this warning again" };
		layout.Controls.Add(radioDownload);
		layout.Controls.Add(radioDownloadNow);
		layout.Controls.Add(radioDontShow);

		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
		var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
		var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, AutoSize = true };
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(ok);
		layout.Controls.Add(buttons);
		Controls.Add(layout);
		AcceptButton = ok;
		CancelButton = cancel;
	}

	/// <summary>The chosen action (None when cancelled).</summary>
	public ActionType Action => DialogResult != DialogResult.OK ? ActionType.None
		: radioDontShow.Checked ? ActionType.DontShow
		: radioDownloadNow.Checked ? ActionType.DownloadNow
		: ActionType.DownloadAlways;
}
