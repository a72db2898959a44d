using System.ComponentModel;
using System.Windows.Forms;
using HtmlEditorControl;
using MailClient.Common.UI.Controls.ControlToolStrip;

namespace MailClient.UI.Controls.ToolStripButtons;

/// <summary>
/// The paste options button shown by the HTML editor after a paste: its drop-down offers the other
/// formats the clipboard holds (keep formatting, text only, image, as quote) and a link to the
/// default paste setting.
/// </summary>
public class ControlToolStripButtonPasteOptions : ControlToolStripButton
{
	/// <summary>
	/// The format picked in the drop-down.
	/// </summary>
	public class FormatSelectedEventArgs : EventArgs
	{
		public FormatSelectedEventArgs(PasteFormat format)
		{
			Format = format;
		}

		public PasteFormat Format { get; }
	}

	private PasteFormat availableFormats;

	public ControlToolStripButtonPasteOptions()
	{
		DropDownOpening += (s, e) => FillDropDown();
		FillDropDown();
	}

	/// <summary>
	/// The formats the clipboard holds.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public PasteFormat AvailableFormats
	{
		get => availableFormats;
		set
		{
			availableFormats = value;
			FillDropDown();
		}
	}

	/// <summary>
	/// Raised when a format was picked.
	/// </summary>
	public event EventHandler<FormatSelectedEventArgs>? FormatSelected;

	/// <summary>
	/// Raised when the user wants to set the default paste format.
	/// </summary>
	public event EventHandler? SettingDefaultOptionNeeded;

	/// <summary>
	/// Opens the drop-down (as when the button is clicked, e.g. on pressing Ctrl).
	/// </summary>
	public void PerformAction()
	{
		ShowDropDown();
	}

	private void FillDropDown()
	{
		DropDownItems.Clear();
		AddFormat(PasteFormat.Html, "Keep Formatting");
		AddFormat(PasteFormat.Plain, "Text Only");
		AddFormat(PasteFormat.Image, "Picture");
		AddFormat(PasteFormat.Quote, "As Quotation");
		if (DropDownItems.Count > 0)
			DropDownItems.Add(new ToolStripSeparator());
		var settings = new ToolStripMenuItem("Set Default Paste...");
		settings.Click += (s, e) => SettingDefaultOptionNeeded?.Invoke(this, EventArgs.Empty);
		DropDownItems.Add(settings);
	}

	private void AddFormat(PasteFormat format, string text)
	{
		if ((availableFormats & format) == 0 && !(format == PasteFormat.Quote && (availableFormats & (PasteFormat.Html | PasteFormat.Plain)) != 0))
			return;
		var item = new ToolStripMenuItem(text) { Tag = format };
		item.Click += (s, e) => FormatSelected?.Invoke(this, new FormatSelectedEventArgs(format));
		DropDownItems.Add(item);
	}
}
