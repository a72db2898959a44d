/*
 * A wizard page that shows a caption line above a content control. The caption label is docked at
 * the top, and its height follows the measured, word-wrapped caption whenever the text, font,
 * padding or page size changes. The content control is docked to fill and brought to the front, so
 * it is laid out after the label and takes the space below it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Wizard;

/// <summary>
/// A wizard page with a caption line above its content.
/// </summary>
public class WizardPageWithCaption : WizardPage
{
	private readonly Label captionLabel;
	private Control? contentControl;

	public WizardPageWithCaption()
	{
		captionLabel = new Label
		{
			Dock = DockStyle.Top,
			AutoSize = false,
			Font = new Font(SystemFonts.MessageBoxFont.FontFamily, 14f),
		};
		Controls.Add(captionLabel);
		UpdateCaptionHeight();
	}

	/// <summary>The caption text.</summary>
	[DefaultValue("")]
	public string Caption
	{
		get => captionLabel.Text;
		set
		{
			captionLabel.Text = value ?? string.Empty;
			UpdateCaptionHeight();
		}
	}

	/// <summary>The font of the caption.</summary>
	public Font CaptionFont
	{
		get => captionLabel.Font;
		set
		{
			captionLabel.Font = value;
			UpdateCaptionHeight();
		}
	}

	/// <summary>Space around the caption.</summary>
	public Padding CaptionMargin
	{
		get => captionLabel.Padding;
		set
		{
			captionLabel.Padding = value;
			UpdateCaptionHeight();
		}
	}

	/// <summary>The control that fills the page below the caption.</summary>
	public Control? ContentControl
	{
		get => contentControl;
		set
		{
			contentControl = value;
			if (value != null)
			{
				value.Dock = DockStyle.Fill;
				if (!Controls.Contains(value))
					Controls.Add(value);
				value.BringToFront();
			}
		}
	}

	private void UpdateCaptionHeight()
	{
		int width = Math.Max(1, ClientSize.Width - captionLabel.Padding.Horizontal);
		// Empty text is measured as one space so the label keeps the height of one line. The text
		// wraps at the page width less the padding: a 400-wide page with 8 on each side leaves
		// 384.
		var size = TextRenderer.MeasureText(string.IsNullOrEmpty(captionLabel.Text) ? " " : captionLabel.Text, captionLabel.Font, new Size(width, int.MaxValue), TextFormatFlags.WordBreak);
		captionLabel.Height = size.Height + captionLabel.Padding.Vertical;
	}

	protected override void OnResize(EventArgs eventargs)
	{
		base.OnResize(eventargs);
		UpdateCaptionHeight();
	}
}
