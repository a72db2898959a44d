using System.Drawing;
using System.Windows.Forms;
using MailClient.Exporters.Settings;
using QRCoder;

namespace MailClient.UI.Forms;

/// <summary>
/// Exports settings (accounts, signatures, ...) as QR codes that the mobile app scans: the
/// derived form fills the caption, description and options and says what to export; the data is
/// cut into pieces, one QR code each, shown one after the other.
/// </summary>
public abstract class FormQRExport : Form
{
	/// <summary>The most characters put into one QR code.</summary>
	private const int ChunkLength = 1200;

	protected readonly Label labelCaption;
	protected readonly Label labelDescription;
	protected readonly FlowLayoutPanel panelOptions;
	protected readonly Button buttonExport;

	private readonly PictureBox picture;
	private readonly Label labelPage;
	private readonly Button buttonPrevious;
	private readonly Button buttonNext;
	private readonly Panel panelCodes;
	private List<Bitmap> codes = new();
	private int current;

	protected FormQRExport()
	{
		Text = "QR code export";
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		ClientSize = new Size(460, 520);

		labelCaption = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 32, Font = new Font(SystemFonts.MessageBoxFont.FontFamily, 13f) };
		labelDescription = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 48 };
		panelOptions = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
		buttonExport = new Button { Text = "Export", AutoSize = true, Dock = DockStyle.Bottom };
		buttonExport.Click += (s, e) => Export();

		picture = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };
		labelPage = new Label { Dock = DockStyle.Bottom, TextAlign = ContentAlignment.MiddleCenter, Height = 24 };
		buttonPrevious = new Button { Text = "<", Width = 40, Dock = DockStyle.Left };
		buttonNext = new Button { Text = ">", Width = 40, Dock = DockStyle.Right };
		buttonPrevious.Click += (s, e) => ShowCode(current - 1);
		buttonNext.Click += (s, e) => ShowCode(current + 1);
		panelCodes = new Panel { Dock = DockStyle.Fill, Visible = false };
		panelCodes.Controls.Add(picture);
		panelCodes.Controls.Add(buttonPrevious);
		panelCodes.Controls.Add(buttonNext);
		panelCodes.Controls.Add(labelPage);

		var content = new Panel { Dock = DockStyle.Fill, Padding = new Padding(12) };
		content.Controls.Add(panelOptions);
		content.Controls.Add(panelCodes);
		content.Controls.Add(buttonExport);
		content.Controls.Add(labelDescription);
		content.Controls.Add(labelCaption);
		Controls.Add(content);
	}

	/// <summary>True where QR codes can be made (the QR encoder is part of the program).</summary>
	public static bool QRExportAvailable => true;

	/// <summary>What to export, from the options the user chose.</summary>
	protected abstract SettingsExport GetExporter();

	private void Export()
	{
		byte[] data;
		try
		{
			using var stream = new MemoryStream();
			GetExporter().Export(stream);
			data = stream.ToArray();
		}
		catch (Exception ex) when (ex is IOException or InvalidOperationException or UnauthorizedAccessException)
		{
			MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			return;
		}

		string text = Convert.ToBase64String(data);
		int count = Math.Max(1, (text.Length + ChunkLength - 1) / ChunkLength);
		foreach (var old in codes)
			old.Dispose();
		codes = new List<Bitmap>(count);
		using var generator = new QRCodeGenerator();
		for (int i = 0; i < count; i++)
		{
			// Each piece says which it is, so the app can put them together in any order.
			string piece = $"{i + 1}/{count}:" + text.Substring(i * ChunkLength, Math.Min(ChunkLength, text.Length - i * ChunkLength));
			using var qr = generator.CreateQrCode(piece, QRCodeGenerator.ECCLevel.L);
			codes.Add(qr.GetGraphic(4));
		}

		panelOptions.Visible = false;
		buttonExport.Visible = false;
		panelCodes.Visible = true;
		ShowCode(0);
	}

	private void ShowCode(int index)
	{
		if (codes.Count == 0)
			return;
		current = Math.Max(0, Math.Min(codes.Count - 1, index));
		picture.Image = codes[current];
		labelPage.Text = $"{current + 1} / {codes.Count}";
		buttonPrevious.Enabled = current > 0;
		buttonNext.Enabled = current < codes.Count - 1;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			foreach (var code in codes)
				code.Dispose();
			codes.Clear();
		}
		base.Dispose(disposing);
	}
}
