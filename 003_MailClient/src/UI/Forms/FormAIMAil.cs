/*
 * Builds the writing assistant window in code and streams rewritten text into the result box.
 * ShowAIForm checks the licensing restriction first and then creates the form. When it was passed
 * an instruction other than None or Custom, or any tone other than None, it hooks GenerateAsync to
 * Shown, so writing starts once the window appears. GenerateAsync joins the instruction and the
 * tone into one prompt, asks the chat service to rewrite the source text and appends each streamed
 * piece. The generation field is shared: each run replaces it, and closing the form cancels it.
 */
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using MailClient.Protocols.AI;

namespace MailClient.UI.Forms;

/// <summary>
/// The writing assistant: rewrites the selected text of a message with the AI service as an
/// instruction (or a tone) asks; OK inserts the text in <see cref="textbox_GeneratedText"/>.
/// </summary>
public class FormAIMAil : Form
{
	private readonly string sourceText;
	private readonly TextBox textInstruction;
	private readonly ComboBox comboTone;
	private readonly Button buttonGenerate;
	private readonly Button buttonOk;
	/// <summary>
	/// Token source of the latest generation. A new Generate click cancels the previous stream
	/// before it starts its own.
	/// </summary>
	private CancellationTokenSource? generation;

	/// <summary>The text the assistant wrote (editable before it is inserted).</summary>
	public readonly TextBox textbox_GeneratedText;

	private FormAIMAil(AIInstruction instruction, Tone tone, string selectedText)
	{
		sourceText = selectedText ?? string.Empty;

		Text = "Writing assistant";
		FormBorderStyle = FormBorderStyle.Sizable;
		MinimizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		ClientSize = new Size(560, 460);

		var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(10) };
		layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
		layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
		layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		layout.RowStyles.Add(new RowStyle(SizeType.Percent, 35));
		layout.RowStyles.Add(new RowStyle(SizeType.Percent, 65));
		layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));

		// A predefined instruction shows its enum name as the prompt text, while None and Custom
		// leave the box empty for the user to type in.
		textInstruction = new TextBox { Dock = DockStyle.Fill, Text = instruction is AIInstruction.None or AIInstruction.Custom ? string.Empty : instruction.ToString() };
		comboTone = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Left, Width = 160 };
		foreach (Tone value in Enum.GetValues(typeof(Tone)))
			comboTone.Items.Add(value);
		comboTone.SelectedItem = tone;

		var source = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, Text = sourceText };
		textbox_GeneratedText = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true, Dock = DockStyle.Fill };

		layout.Controls.Add(new Label { Text = "Instruction:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
		layout.Controls.Add(textInstruction, 1, 0);
		layout.Controls.Add(new Label { Text = "Tone:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
		layout.Controls.Add(comboTone, 1, 1);
		layout.Controls.Add(new Label { Text = "Text:", AutoSize = true }, 0, 2);
		layout.Controls.Add(source, 1, 2);
		layout.Controls.Add(new Label { Text = "Result:", AutoSize = true }, 0, 3);
		layout.Controls.Add(textbox_GeneratedText, 1, 3);

		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
		var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
		buttonOk = new Button { Text = "Insert", DialogResult = DialogResult.OK, AutoSize = true, Enabled = false };
		buttonGenerate = new Button { Text = "Generate", AutoSize = true };
		buttonGenerate.Click += async (s, e) => await GenerateAsync();
		cancel.Click += (s, e) => Close();
		buttonOk.Click += (s, e) => Close();
		// Insert is enabled only while the result box has text, whether the service wrote it or
		// the user typed it. The Clear call at the start of each generation disables it again.
		textbox_GeneratedText.TextChanged += (s, e) => buttonOk.Enabled = textbox_GeneratedText.Text.Length > 0;
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(buttonOk);
		buttons.Controls.Add(buttonGenerate);
		layout.Controls.Add(buttons, 0, 4);
		layout.SetColumnSpan(buttons, 2);
		Controls.Add(layout);
		CancelButton = cancel;
	}

	/// <summary>
	/// The assistant for the selected text; it starts writing at once when an instruction or tone
	/// was chosen. Show it with Show(owner); null when the AI feature is not available.
	/// </summary>
	public static FormAIMAil? ShowAIForm(IWin32Window owner, AIInstruction instruction, Tone tone, string selectedText)
	{
		if (Program.LicensingManager.IsFeatureRestricted(owner, MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.AI, false))
		{
			MailClient.Licensing.zaltaVikLicenseSource.ShowAIFeatureRestrictedDialog(owner);
			return null;
		}
		var form = new FormAIMAil(instruction, tone, selectedText);
		// Writing starts without a click only when there is something to do, meaning a predefined
		// instruction or a real tone.
		if (instruction is not (AIInstruction.None or AIInstruction.Custom) || tone != Tone.None)
			form.Shown += async (s, e) => await form.GenerateAsync();
		return form;
	}

	private async Task GenerateAsync()
	{
		generation?.Cancel();
		generation = new CancellationTokenSource();
		var token = generation.Token;

		var instruction = new StringBuilder(textInstruction.Text.Trim());
		// The prompt is the trimmed instruction followed by " Use a <tone name in lower case>
		// tone.". With an empty instruction, the tone sentence stands alone without a leading
		// space.
		if (comboTone.SelectedItem is Tone tone && tone != Tone.None)
			instruction.Append(instruction.Length > 0 ? " " : string.Empty).Append("Use a ").Append(tone.ToString().ToLowerInvariant()).Append(" tone.");
		// This is the English name of the UI's neutral language; for example, a German UI ("de")
		// gives "German".
		string language = new CultureInfo(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName).EnglishName;

		buttonGenerate.Enabled = false;
		textbox_GeneratedText.Clear();
		try
		{
			var service = Program.AIServiceManager.GetChatService();
			await foreach (var piece in service.RewriteTextAsync(instruction.ToString(), sourceText, language, token))
			{
				// Once the form is gone or a newer generation has started, this loop stops
				// appending, so output from an older run never mixes into the current result.
				if (token.IsCancellationRequested || IsDisposed)
					return;
				textbox_GeneratedText.AppendText(piece);
			}
		}
		catch (AIException ex)
		{
			// Service errors appear as a warning, and any text received before the error stays in
			// the result box.
			MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
		catch (OperationCanceledException)
		{
		}
		finally
		{
			// Generate is enabled again after success, error or cancellation, but this is skipped
			// once the form has been disposed.
			if (!IsDisposed)
				buttonGenerate.Enabled = true;
		}
	}

	protected override void OnFormClosed(FormClosedEventArgs e)
	{
		// Closing the window cancels a running stream, which then ends either at the token check
		// in the loop or through OperationCanceledException.
		generation?.Cancel();
		base.OnFormClosed(e);
	}
}
