/*
 * Lists the release notes carried by a set of update files and lets the user start that update.
 * FillHistory merges the files' version histories into one formatted RichTextBox. UpdateNow hands
 * the same files to formDownloadVersion and, after that dialog returns OK and this window closes,
 * to UpdateManager.Instance.RunSetup.
 */
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using MailClient.Updates;

namespace MailClient.UI.Forms;

/// <summary>
/// Shows what the versions of an update bring, newest first (the version, its date, its title
/// and its notes), with the choice of downloading and installing the update at once.
/// </summary>
public class formVersionHistory : Form
{
	private readonly List<UpdateFileItem> files;

	public formVersionHistory(IEnumerable<UpdateFileItem> files)
	{
		// A null sequence becomes empty and null entries are dropped, so the later queries can
		// read each file's members without checking the file for null.
		this.files = (files ?? Enumerable.Empty<UpdateFileItem>()).Where(f => f != null).ToList();

		Text = "What's new";
		StartPosition = FormStartPosition.CenterScreen;
		MinimumSize = new Size(420, 320);
		Size = new Size(560, 480);

		var text = new RichTextBox
		{
			Dock = DockStyle.Fill,
			ReadOnly = true,
			BorderStyle = BorderStyle.None,
			BackColor = SystemColors.Window,
			DetectUrls = true,
		};
		text.LinkClicked += (s, e) => UIUtils.OpenUrl(e.LinkText);
		FillHistory(text);

		var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };
		var close = new Button { Text = "Close", AutoSize = true, MinimumSize = new Size(90, 0) };
		close.Click += (s, e) => Close();
		// Update now is enabled only when at least one file has a non-blank download address; with
		// no files at all it stays disabled.
		var update = new Button { Text = "Update now", AutoSize = true, MinimumSize = new Size(90, 0), Enabled = this.files.Any(f => !string.IsNullOrWhiteSpace(f.Url)) };
		update.Click += (s, e) => UpdateNow();
		buttons.Controls.Add(close);
		buttons.Controls.Add(update);

		Controls.Add(text);
		Controls.Add(buttons);
		CancelButton = close;
	}

	private void FillHistory(RichTextBox text)
	{
		// When two files list the same version, the first entry met wins, and the merged list runs
		// newest first.
		var versions = files.SelectMany(f => f.VersionHistory ?? new List<VersionHistoryItem>())
			.GroupBy(v => v.Version)
			.Select(g => g.First())
			.OrderByDescending(v => v.Version)
			.ToList();

		if (versions.Count == 0)
		{
			// Without any notes, the highest version above 0.0 is named. DefaultIfEmpty adds a
			// null that Max passes over, so when no version is above 0.0 the generic sentence is
			// shown.
			var latest = files.Select(f => f.Version).Where(v => v != null && v > new Version()).DefaultIfEmpty().Max();
			text.Text = latest != null ? "Version " + latest + " is available." : "A new version is available.";
			return;
		}

		// Each entry is a larger bold heading, then an italic long-form date, then the plain-text
		// notes. SelectionFont is set before each AppendText so that the appended run takes that
		// font.
		using var headingFont = new Font(text.Font.FontFamily, text.Font.Size * 1.25f, FontStyle.Bold);
		using var dateFont = new Font(text.Font, FontStyle.Italic);
		foreach (var version in versions)
		{
			text.SelectionFont = headingFont;
			text.AppendText(string.IsNullOrWhiteSpace(version.Caption) ? "Version " + version.Version : version.Caption + " (" + version.Version + ")");
			text.AppendText(Environment.NewLine);
			text.SelectionFont = dateFont;
			text.AppendText(version.Date.ToString("D", CultureInfo.CurrentCulture));
			text.AppendText(Environment.NewLine);
			text.SelectionFont = text.Font;
			text.AppendText(MailClient.HtmlConversion.HtmlConversion.MakePlainText(version.Text ?? string.Empty).Trim());
			text.AppendText(Environment.NewLine + Environment.NewLine);
		}
		// Moves the caret back to the start so the newest version is what shows first.
		text.Select(0, 0);
	}

	private void UpdateNow()
	{
		using var download = new formDownloadVersion(files);
		if (download.ShowDialog(this) == DialogResult.OK)
		{
			Close();
			UpdateManager.Instance.RunSetup(files, false, true);
		}
	}
}
