using System.Windows.Forms;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Note;

namespace MailClient.UI.Controls.Note;

/// <summary>
/// The list of notes of the notes view; the selected note is shown in the bound note detail.
/// </summary>
public class ControlNoteList : UserControl
{
	private readonly ListBox listBoxNotes;
	private IViewProvider? provider;

	public ControlNoteList()
	{
		listBoxNotes = new ListBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None, IntegralHeight = false };
		listBoxNotes.Format += (sender, e) =>
		{
			// A note is listed by the first line of its text.
			if (e.ListItem is NoteItem note)
			{
				string body = (note.vNote as MailClient.VObject.Component)?.Properties.Find<MailClient.VObject.Properties.TextProperty>("BODY")?.Text ?? string.Empty;
				int end = body.IndexOfAny(new[] { '\r', '\n' });
				e.Value = end >= 0 ? body.Substring(0, end) : body;
			}
		};
		listBoxNotes.SelectedIndexChanged += listBoxNotes_SelectedIndexChanged;
		Controls.Add(listBoxNotes);
	}

	/// <summary>The detail control that shows (and edits) the selected note.</summary>
	public ControlNoteDetail? BoundNoteDetail { get; set; }

	/// <summary>The provider whose notes are listed, or null.</summary>
	public IViewProvider? Provider => provider;

	/// <summary>The note selected in the list, or null.</summary>
	public NoteItem? SelectedNote => listBoxNotes.SelectedItem as NoteItem;

	/// <summary>Raised when another note (or none) was selected.</summary>
	public event EventHandler? SelectedNoteChanged;

	/// <summary>
	/// Lists the notes of <paramref name="viewProvider"/> (null empties the list); the list follows
	/// the changes of the provider's items.
	/// </summary>
	public void SetFolder(IViewProvider? viewProvider)
	{
		if (provider != null)
			provider.ViewVersionIdChanged -= Provider_ViewVersionIdChanged;
		provider = viewProvider;
		if (provider != null)
			provider.ViewVersionIdChanged += Provider_ViewVersionIdChanged;
		ReloadNotes();
	}

	/// <summary>
	/// Reads the notes of the provider anew; the selected note stays selected when it is still
	/// there.
	/// </summary>
	public void ReloadNotes()
	{
		var selected = SelectedNote;
		var notes = provider?.GetViewItems<NoteItem>().ToList() ?? new List<NoteItem>();
		// The same notes are left as listed (a note being edited keeps its text).
		if (notes.Cast<object>().SequenceEqual(listBoxNotes.Items.Cast<object>()))
		{
			listBoxNotes.Refresh();
			return;
		}
		listBoxNotes.BeginUpdate();
		try
		{
			listBoxNotes.Items.Clear();
			foreach (var note in notes)
				listBoxNotes.Items.Add(note);
			if (selected != null && listBoxNotes.Items.Contains(selected))
				listBoxNotes.SelectedItem = selected;
			else if (listBoxNotes.Items.Count > 0)
				listBoxNotes.SelectedIndex = 0;
		}
		finally
		{
			listBoxNotes.EndUpdate();
		}
		if (listBoxNotes.Items.Count == 0 && BoundNoteDetail != null)
			BoundNoteDetail.Note = null;
	}

	/// <summary>Selects the first note.</summary>
	public void SelectFirst()
	{
		if (listBoxNotes.Items.Count > 0)
			listBoxNotes.SelectedIndex = 0;
	}

	private void Provider_ViewVersionIdChanged(object? sender, EventArgs e)
	{
		if (InvokeRequired)
			BeginInvoke(new Action(ReloadNotes));
		else
			ReloadNotes();
	}

	private async void listBoxNotes_SelectedIndexChanged(object? sender, EventArgs e)
	{
		SelectedNoteChanged?.Invoke(this, EventArgs.Empty);
		if (BoundNoteDetail == null)
			return;
		var selected = listBoxNotes.SelectedItem as NoteItem;
		if (selected == BoundNoteDetail.Note)
			return;
		// The note shown before keeps its changes: they are saved before the next one is shown.
		if (BoundNoteDetail.AnythingChanged)
			await BoundNoteDetail.SaveNoteAsync(null, null, false);
		BoundNoteDetail.Note = selected;
	}
}
