using System.Drawing;
using System.Text;
using System.Windows.Forms;
using MailClient.UI.SpellChecker;

namespace MailClient.UI.Forms;

/// <summary>
/// Walks the misspelled words of an HTML document one after the other: each is shown in its
/// sentence with the dictionary's suggestions, and can be ignored (once or everywhere), added to
/// the user's words, or changed (here or everywhere). The corrected document is read back with
/// <see cref="GetInnerHtml"/>; closing with <see cref="DialogResult.OK"/> means the corrections are
/// to be kept. When no misspelled word is left <see cref="End"/> is raised; unless a handler
/// prevents it the form then tells the user the check is complete and closes with OK.
/// </summary>
public class FormSpellCheck : Form
{
	/// <summary>The data of <see cref="End"/>.</summary>
	public class EndEventArgs : EventArgs
	{
		/// <summary>Set by a handler that ends the check its own way (no message, no closing).</summary>
		public bool PreventDefault { get; set; }
	}

	/// <summary>Collects the words of a document in order (index 1 is the first word).</summary>
	private sealed class WordListProcessor : HtmlWordsProcessor
	{
		public readonly List<string> Words = new List<string>();

		protected override void WriteWord(StringBuilder output, string word)
		{
			Words.Add(word);
			base.WriteWord(output, word);
		}
	}

	private const int ContextWords = 12;
	private const int SuggestionCount = 8;

	private readonly RichTextBox textContext;
	private readonly TextBox textChangeTo;
	private readonly ListBox listSuggestions;
	private readonly Button buttonIgnore;
	private readonly Button buttonIgnoreAll;
	private readonly Button buttonAddToDictionary;
	private readonly Button buttonChange;
	private readonly Button buttonChangeAll;
	private readonly Button buttonClose;
	private readonly Label labelStatus;

	private readonly HashSet<string> ignoredWords = new HashSet<string>(StringComparer.Ordinal);

	private ISpellChecker spellChecker;
	private string html;
	private string currentWord;
	private int currentWordIndex;
	private bool ended;

	public FormSpellCheck(ISpellChecker spellChecker, string documentHtml)
		: this(spellChecker, documentHtml, true)
	{
	}

	/// <param name="spellChecker">The dictionary the words are checked against.</param>
	/// <param name="documentHtml">The document checked.</param>
	/// <param name="showActionButton">
	/// Whether <see cref="ActionButton"/> is offered (the composer uses it to send the message at
	/// once); without it the Close button keeps the corrections made so far.
	/// </param>
	public FormSpellCheck(ISpellChecker spellChecker, string documentHtml, bool showActionButton)
	{
		this.spellChecker = spellChecker ?? throw new ArgumentNullException(nameof(spellChecker));
		html = documentHtml ?? string.Empty;

		Text = "Spelling";
		FormBorderStyle = FormBorderStyle.Sizable;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		MinimumSize = new Size(520, 360);
		Size = new Size(560, 400);

		var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 6, Padding = new Padding(10) };
		layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
		layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
		layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		layout.RowStyles.Add(new RowStyle(SizeType.Percent, 45));
		layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		layout.RowStyles.Add(new RowStyle(SizeType.Percent, 55));
		layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));

		layout.Controls.Add(new Label { Text = "Not in dictionary:", AutoSize = true }, 0, 0);
		textContext = new RichTextBox { ReadOnly = true, Dock = DockStyle.Fill, BackColor = SystemColors.Window, DetectUrls = false, ScrollBars = RichTextBoxScrollBars.Vertical };
		layout.Controls.Add(textContext, 0, 1);

		var topButtons = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Dock = DockStyle.Fill, WrapContents = false };
		buttonIgnore = CreateButton("Ignore", (s, e) => Ignore());
		buttonIgnoreAll = CreateButton("Ignore all", (s, e) => IgnoreAll());
		buttonAddToDictionary = CreateButton("Add to dictionary", (s, e) => AddToDictionary());
		topButtons.Controls.AddRange(new Control[] { buttonIgnore, buttonIgnoreAll, buttonAddToDictionary });
		layout.Controls.Add(topButtons, 1, 1);

		layout.Controls.Add(new Label { Text = "Change to:", AutoSize = true, Margin = new Padding(3, 8, 3, 3) }, 0, 2);
		textChangeTo = new TextBox { Dock = DockStyle.Fill };
		textChangeTo.TextChanged += (s, e) => UpdateButtons();
		layout.Controls.Add(textChangeTo, 0, 3);

		listSuggestions = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
		listSuggestions.SelectedIndexChanged += (s, e) =>
		{
			if (listSuggestions.SelectedItem is string suggestion)
				textChangeTo.Text = suggestion;
		};
		listSuggestions.DoubleClick += (s, e) =>
		{
			if (listSuggestions.SelectedItem is string)
				Change(false);
		};
		layout.Controls.Add(listSuggestions, 0, 4);

		var changeButtons = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Dock = DockStyle.Fill, WrapContents = false };
		buttonChange = CreateButton("Change", (s, e) => Change(false));
		buttonChangeAll = CreateButton("Change all", (s, e) => Change(true));
		changeButtons.Controls.AddRange(new Control[] { buttonChange, buttonChangeAll });
		layout.Controls.Add(changeButtons, 1, 3);
		layout.SetRowSpan(changeButtons, 2);

		labelStatus = new Label { AutoSize = true, ForeColor = SystemColors.GrayText, Anchor = AnchorStyles.Left, Margin = new Padding(3, 10, 3, 3) };
		layout.Controls.Add(labelStatus, 0, 5);

		var bottomButtons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill, WrapContents = false };
		// Without the action button Close keeps the corrections (the editor writes them back on
		// OK); with it Close gives up, and the action button is the way forward.
		buttonClose = new Button { Text = showActionButton ? "Cancel" : "Close", AutoSize = true, DialogResult = showActionButton ? DialogResult.Cancel : DialogResult.OK, MinimumSize = new Size(90, 0) };
		ActionButton = new Button { Text = "OK", AutoSize = true, DialogResult = DialogResult.OK, Visible = showActionButton, MinimumSize = new Size(90, 0) };
		bottomButtons.Controls.Add(buttonClose);
		bottomButtons.Controls.Add(ActionButton);
		layout.Controls.Add(bottomButtons, 1, 5);

		Controls.Add(layout);
		AcceptButton = buttonChange;
		CancelButton = buttonClose;
	}

	/// <summary>
	/// Raised when no misspelled word is left. Without <see cref="EndEventArgs.PreventDefault"/>
	/// the form says so and closes with <see cref="DialogResult.OK"/>.
	/// </summary>
	public event EventHandler<EndEventArgs> End;

	/// <summary>The button that ends the check with <see cref="DialogResult.OK"/> at any time (its text is up to the caller).</summary>
	public Button ActionButton { get; }

	/// <summary>Passes the corrected document to <paramref name="callback"/>.</summary>
	public void GetInnerHtml(Action<string> callback)
	{
		callback?.Invoke(html);
	}

	/// <summary>Checks against another dictionary from now on, starting again with the current word.</summary>
	public void SetSpellChecker(ISpellChecker newSpellChecker)
	{
		if (newSpellChecker == null || ReferenceEquals(newSpellChecker, spellChecker))
			return;
		spellChecker = newSpellChecker;
		if (IsHandleCreated && !ended)
			FindNext(Math.Max(0, currentWordIndex - 1));
	}

	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		FindNext(0);
	}

	protected virtual void OnEnd(EndEventArgs e)
	{
		End?.Invoke(this, e);
	}

	private Button CreateButton(string text, EventHandler click)
	{
		var button = new Button { Text = text, AutoSize = true, MinimumSize = new Size(130, 0) };
		button.Click += click;
		return button;
	}

	/// <summary>Finds the first misspelled, not ignored word after word number <paramref name="afterIndex"/>.</summary>
	private void FindNext(int afterIndex)
	{
		string found = null;
		int foundIndex = 0;
		var processor = new SpellCheckWordsProcessor(spellChecker, "spellcheck", "spellcheckHighlight");
		processor.MisspelledWordFound += (s, e) =>
		{
			int index = processor.WordIndex;
			e.PerformCheck = found == null && index > afterIndex && !ignoredWords.Contains(e.Word);
			if (e.PerformCheck)
			{
				found = e.Word;
				foundIndex = index;
			}
		};
		processor.ProcessHtml(html, out string _);

		if (found == null)
		{
			currentWord = null;
			currentWordIndex = 0;
			ShowNoWord();
			EndCheck();
			return;
		}

		currentWord = found;
		currentWordIndex = foundIndex;
		ShowWord();
	}

	private void ShowWord()
	{
		var processor = new WordListProcessor();
		processor.ProcessHtml(html, out string _);
		var words = processor.Words;
		int position = currentWordIndex - 1;

		textContext.Clear();
		int first = Math.Max(0, position - ContextWords);
		int last = Math.Min(words.Count - 1, position + ContextWords);
		var before = new StringBuilder();
		if (first > 0)
			before.Append("… ");
		for (int i = first; i < position && i < words.Count; i++)
			before.Append(words[i]).Append(' ');
		textContext.AppendText(before.ToString());
		int start = textContext.TextLength;
		textContext.AppendText(currentWord);
		textContext.Select(start, currentWord.Length);
		textContext.SelectionColor = Color.Red;
		textContext.SelectionFont = new Font(textContext.Font, FontStyle.Bold);
		var after = new StringBuilder();
		for (int i = position + 1; i <= last; i++)
			after.Append(' ').Append(words[i]);
		if (last < words.Count - 1)
			after.Append(" …");
		textContext.Select(textContext.TextLength, 0);
		textContext.SelectionColor = textContext.ForeColor;
		textContext.SelectionFont = textContext.Font;
		textContext.AppendText(after.ToString());
		textContext.Select(start, 0);
		textContext.ScrollToCaret();

		listSuggestions.BeginUpdate();
		listSuggestions.Items.Clear();
		foreach (string suggestion in spellChecker.Suggest(currentWord, SuggestionCount) ?? Enumerable.Empty<string>())
			listSuggestions.Items.Add(suggestion);
		listSuggestions.EndUpdate();
		listSuggestions.Enabled = listSuggestions.Items.Count > 0;
		if (listSuggestions.Items.Count > 0)
			listSuggestions.SelectedIndex = 0;
		else
			textChangeTo.Text = currentWord;

		labelStatus.Text = $"Word {currentWordIndex} of {words.Count}";
		UpdateButtons();
		textChangeTo.Focus();
		textChangeTo.SelectAll();
	}

	private void ShowNoWord()
	{
		textContext.Clear();
		listSuggestions.Items.Clear();
		textChangeTo.Text = string.Empty;
		labelStatus.Text = "The spelling check is complete.";
		UpdateButtons();
	}

	private void UpdateButtons()
	{
		bool hasWord = currentWord != null;
		buttonIgnore.Enabled = hasWord;
		buttonIgnoreAll.Enabled = hasWord;
		buttonAddToDictionary.Enabled = hasWord;
		buttonChange.Enabled = hasWord && textChangeTo.Text != currentWord;
		buttonChangeAll.Enabled = buttonChange.Enabled;
		textChangeTo.Enabled = hasWord;
	}

	private void EndCheck()
	{
		if (ended)
			return;
		ended = true;
		var e = new EndEventArgs();
		OnEnd(e);
		if (e.PreventDefault)
			return;
		MailClient.Common.UI.MessageBox.Show(this, "The spelling check is complete.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
		DialogResult = DialogResult.OK;
		if (!Modal)
			Close();
	}

	private void Ignore()
	{
		if (currentWord != null)
			FindNext(currentWordIndex);
	}

	private void IgnoreAll()
	{
		if (currentWord == null)
			return;
		ignoredWords.Add(currentWord);
		FindNext(currentWordIndex);
	}

	private void AddToDictionary()
	{
		if (currentWord == null)
			return;
		spellChecker.Add(currentWord);
		FindNext(currentWordIndex);
	}

	private void Change(bool all)
	{
		if (currentWord == null)
			return;
		string newText = textChangeTo.Text;
		int index = currentWordIndex;
		int replacementWords = CountWords(newText);

		// Words before the current one stay, except earlier occurrences that Change all also
		// replaces; the search goes on after the words that now stand in the current one's place.
		int occurrencesBefore = 0;
		if (all)
		{
			var words = new WordListProcessor();
			words.ProcessHtml(html, out string _);
			for (int i = 0; i < index - 1 && i < words.Words.Count; i++)
			{
				if (words.Words[i] == currentWord)
					occurrencesBefore++;
			}
		}

		var processor = new ReplaceWordsProcessor(currentWord, newText);
		if (!all)
		{
			// Only the occurrence at the current position is replaced.
			processor.WordFound += (s, e) => e.PerformReplace = processor.WordIndex == index;
		}
		processor.ProcessHtml(html, out string newHtml);
		html = newHtml;

		FindNext(index - 1 + occurrencesBefore * (replacementWords - 1) + replacementWords);
	}

	private static int CountWords(string text)
	{
		var processor = new WordListProcessor();
		processor.ProcessHtml(System.Net.WebUtility.HtmlEncode(text ?? string.Empty), out string _);
		return processor.Words.Count;
	}
}
