using System.Windows.Forms;
using MailClient.Storage.Application.Note;
using MailClient.VObject;
using MailClient.VObject.Properties;

namespace MailClient.UI.Controls.Note;

/// <summary>
/// Shows and edits the text (the BODY of the vNote) of one note; the changes are kept until
/// they are saved.
/// </summary>
public class ControlNoteDetail : UserControl
{
	private readonly System.Windows.Forms.TextBox textBoxBody;
	private NoteItem? note;
	private bool loading;

	public ControlNoteDetail()
	{
		textBoxBody = new System.Windows.Forms.TextBox { Multiline = true, AcceptsReturn = true, AcceptsTab = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, BorderStyle = BorderStyle.None };
		textBoxBody.TextChanged += (_, _) =>
		{
			if (!loading)
				AnythingChanged = true;
		};
		Controls.Add(textBoxBody);
	}

	/// <summary>The note shown (null shows nothing). Unsaved changes of the note shown before are dropped.</summary>
	public NoteItem? Note
	{
		get => note;
		set
		{
			note = value;
			loading = true;
			try
			{
				textBoxBody.Text = (value?.vNote as Component)?.Properties.Find<TextProperty>("BODY")?.Text ?? string.Empty;
				textBoxBody.Enabled = value != null;
			}
			finally
			{
				loading = false;
			}
			AnythingChanged = false;
		}
	}

	/// <summary>Whether the text was edited since the note was shown or last saved.</summary>
	public bool AnythingChanged { get; private set; }

	/// <summary>
	/// Writes the edited text into the note's vNote and saves the note off the UI thread; then
	/// <paramref name="onSaved"/> runs on the UI thread (or <paramref name="onError"/> when saving
	/// failed). When <paramref name="askFirst"/> is set, the user is asked first, and nothing is
	/// saved (and no callback runs) when the user declines.
	/// </summary>
	public async Task SaveNoteAsync(Action? onSaved, Action<Exception>? onError, bool askFirst)
	{
		var saved = note;
		if (saved?.vNote is not Component component)
		{
			onSaved?.Invoke();
			return;
		}
		if (askFirst && MessageBox.Show(this, "Save the changes of the note?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			return;

		string text = textBoxBody.Text;
		AnythingChanged = false;
		try
		{
			await Task.Run(() =>
			{
				component.Properties.Set("BODY", new TextProperty("BODY", text));
				saved.Save();
			});
		}
		catch (Exception ex)
		{
			AnythingChanged = true;
			if (onError == null)
				throw;
			onError(ex);
			return;
		}
		onSaved?.Invoke();
	}
}
