/*
 * Connects a spell-checking engine to an HTML editor hosted in an embedded Chromium browser, both
 * for checking as the user types and for stepping through misspellings one at a time. Assigning
 * EditorControl wires handlers for browser word checks, document changes, suggestions and
 * dictionary edits, and Active switches the browser's continuous checking on or off and triggers a
 * recheck. Continuous checks arrive one word at a time and are answered from a cache of results,
 * which Recheck and the dictionary handlers clear or update. The stepwise path fetches cleaned
 * inner HTML, runs it through word processors that mark or replace words by index, writes the
 * result back and runs scripts that style and scroll to the highlighted word.
 * lastMisspelledWordIndex carries the search position between FindNextMisspelled,
 * ReplaceCurrentWord and Reset.
 */
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Dictionaries;
using MailClient.Streams;
using MailClient.UI.Controls;
using MailClient.UI.SpellChecker;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using static MailClient.UI.SpellChecker.SpellCheckWordsProcessor;
using static MailClient.UI.SpellChecker.ReplaceWordsProcessor;
using System.Drawing.Imaging;
using MailClient.Properties;
using MailClient.Utils;

namespace MailClient.UI.SpellChecker {
    public class DocumentSpellChecker : Component
    {
        /// <summary>
        /// CSS class for words marked as misspelled; it is also registered with the browser's
        /// cleanup class list so that the markup can be stripped.
        /// </summary>
        private const string SpellCheckClassName = "spellcheck";
        /// <summary>
        /// CSS class for the single misspelling the stepwise search currently points at.
        /// </summary>
        private const string SpellCheckHighlightClassName = "spellcheckHighlight";
        private int lastMisspelledWordIndex; // Record last misspeled word index. Counting is started from 1 as it is needed to distinguish default value.
        /// <summary>
        /// Set by the stepwise search and read by ReplaceCurrentWord, ReplaceAll and IgnoreAll;
        /// while it is empty, both replace methods return without doing anything.
        /// </summary>
        public string CurrentWord { get; private set; } = "";
        /// <summary>
        /// ReplaceCurrentWord, ReplaceAll and FindNextMisspelled use this without a null check, so
        /// an editor must be assigned before they are called.
        /// </summary>
        private ControlHtmlEditor editorControl;
        /// <summary>
        /// Read by the DocumentChange handler: when false, a newly set inner HTML gets the
        /// spell-check styles injected and its words counted instead of a recheck.
        /// </summary>
        bool checkWholeDocument = true; /* true if whole document should be checked */

        private static readonly string spellCheckStyle;
        private static readonly string spellCheckHighlightStyle;
        private static readonly string spellcheckStyleJS;

        static DocumentSpellChecker()
        {
            try
            {
                // The underline image resource is saved as PNG and base64-encoded into a data URL,
                // then tiled horizontally along the bottom of a marked word to draw the underline.
                var stream = new ScatteredMemoryStream();
                Properties.Resources.underline.Save(stream, ImageFormat.Png);
                string base64 = Convert.ToBase64String(stream.ToArray());
                spellCheckStyle = string.Format("background-image: url(data:image/gif;base64,{0}); background-repeat: repeat-x; background-position: 0 100%", base64);
                spellCheckHighlightStyle = "background-color: #ff6;";
            }
            catch
            {
            }

            // Script that adds one style element, found by its id, holding both spell-check
            // classes, and only if a head element exists. It also leaves the class names in global
            // script variables and then calls findNextMisspelled if an earlier scroll script
            // deferred that function. The ?? fallbacks give empty style text if building the
            // styles above failed.
            spellcheckStyleJS =
				$@"var style = ""{(spellCheckStyle ?? string.Empty)}"";var spellCheckClassName = ""{SpellCheckClassName}"";var styleHighlight = ""{(spellCheckHighlightStyle ?? string.Empty)}"";var spellCheckHighlightClassName = ""{SpellCheckHighlightClassName}"";var styles = document.getElementsByTagName('style');
				var found = false;
				for (var i = 0; i < styles.length; i++)
				{{
					if (styles[i].id == spellCheckClassName)
					{{
						found = true;
						break;
					}};
				}}

				if (!found)
				{{
					if (document.getElementsByTagName('head').length > 0) {{ 
						document.getElementsByTagName('head')[0].innerHTML = document.getElementsByTagName('head')[0].innerHTML + '<style id=\'' + spellCheckClassName + '\'>.' + spellCheckClassName + ' {{' + style + '}} .' + spellCheckHighlightClassName + ' {{' + styleHighlight + '}}</style>';
					}}
				}}
				if (typeof findNextMisspelled !== 'undefined') {{
					findNextMisspelled();
				}}
				";
        }

        /// <summary>
        /// Receives a word and its running index from the processor. The returned bool is passed
        /// back as PerformCheck, so returning true picks that word as the one to act on.
        /// </summary>
        public delegate bool MisspelledWordFoundCallback(string word, int index);
        /// <summary> Word could be checked in more different contexts. </summary>
        readonly Dictionary<string, bool> words = new Dictionary<string, bool>();
        /// <summary>
        /// While true, OnEnd does not raise End.
        /// </summary>
        private bool suppressEnd = false;

        public event EventHandler<EventArgs> ActiveChanged;
        private bool active;

        public event EventHandler<WordCheckEventArgs> NextWord;

        /// <summary>
        ///  This event is fired whenever the spell cheker run's out of words.
        /// </summary>
        public event EventHandler End;

        /// <summary>
        /// Words that IgnoreAll excludes from the stepwise search; the continuous check in
        /// WebBrowser_SpellCheckNeeded does not consult this list.
        /// </summary>
        readonly List<string> ignoredWords = new List<string>();

        private IContainer components;


        public ControlHtmlEditor EditorControl
        {
            get
            {
                return editorControl;
            }
            set
            {
                // Handlers are detached from the previous editor first, so that swapping editors,
                // or assigning the same one again as CheckWholeDocument does, never leaves
                // duplicate subscriptions.
                if (editorControl != null)
                {
                    editorControl.SuggestionsNeeded -= HtmlEditor_SuggestionsNeeded;
                    editorControl.AddCurrentWordToDictionary -= editorControl_AddCurrentWordToDictionary;
                    editorControl.RemoveCurrentWordFromDictionary -= editorControl_RemoveCurrentWordFromDictionary;

                    editorControl.WebBrowser.DocumentChange -= WebBrowser_DocumentChange;
                    editorControl.WebBrowser.SpellCheckNeeded -= WebBrowser_SpellCheckNeeded;
                    editorControl.WebBrowser.KeyDown -= WebBrowser_KeyDown;
                }
                editorControl = value;
                if (editorControl != null)
                {
                    editorControl.SuggestionsNeeded += HtmlEditor_SuggestionsNeeded;
                    editorControl.AddCurrentWordToDictionary += editorControl_AddCurrentWordToDictionary;
                    editorControl.RemoveCurrentWordFromDictionary += editorControl_RemoveCurrentWordFromDictionary;

                    editorControl.WebBrowser.DocumentChange += WebBrowser_DocumentChange;
                    editorControl.WebBrowser.SpellCheckNeeded += WebBrowser_SpellCheckNeeded;
                    editorControl.WebBrowser.KeyDown += WebBrowser_KeyDown;

                    // The Contains checks keep the cleanup list free of duplicates when the same
                    // editor is assigned more than once.
                    if (!editorControl.WebBrowser.CustomCleanupClassNames.Contains(SpellCheckClassName))
                    {
                        editorControl.WebBrowser.CustomCleanupClassNames.Add(SpellCheckClassName);
                    }
                    if (!editorControl.WebBrowser.CustomCleanupClassNames.Contains(SpellCheckHighlightClassName))
                    {
                        editorControl.WebBrowser.CustomCleanupClassNames.Add(SpellCheckHighlightClassName);
                    }
                    // A newly attached editor takes on the current Active state, since
                    // OnActiveChanged only reaches an editor that is already attached.
                    editorControl.WebBrowser.ContinuousSpellCheckingEnabled = active;
                }
            }
        }

        public bool Active
        {
            get
            {
                return active;
            }
            set
            {
                // Assigning the value it already holds does nothing, so ActiveChanged fires and a
                // recheck happens only on a real change.
                if (this.active != value)
                {
                    active = value;
                    OnActiveChanged(value);
                }
            }
        }

        protected virtual void OnActiveChanged(bool value)
        {
            if (editorControl != null)
            {
                editorControl.WebBrowser.ContinuousSpellCheckingEnabled = value;
            }
            // Runs after continuous checking is switched so the browser re-evaluates every word
            // under the new state. Recheck returns silently when no browser is available.
            Recheck();
            ActiveChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            // Setting EditorControl to null goes through its setter, which unsubscribes every
            // handler from the editor and its browser.
            if (disposing)
                EditorControl = null;

            if (disposing && components != null)
            {
                components.Dispose();

            }
            base.Dispose(disposing);
        }

        public DocumentSpellChecker()
        {
            InitializeComponent();
        }

        public DocumentSpellChecker(IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            InitializeComponent();
        }

		private void WebBrowser_KeyDown(object sender, KeyEventArgs e)
		{
			// Ctrl+Shift+K raises spell-check tracing to Verbose and opens the log, which enables
			// the Trace lines in WebBrowser_SpellCheckNeeded.
			if (e.KeyCode == Keys.K && e.Control && e.Shift)
			{
                Utils.Tracing.SpellcheckTrace.Level = TraceLevel.Verbose;
				Utils.Tracing.InitializeLog(DesktopTracing.LogPath);
			}
		}

		/// <summary>
		/// Answers the browser's per-word query. A word that is null or one character long is never
		/// flagged. Results are cached in words, keyed by the exact word, until Recheck clears the
		/// cache. When no spell checker is set or the checker is inactive, e.IsMisspelled is left
		/// untouched.
		/// </summary>
		private void WebBrowser_SpellCheckNeeded(object sender, SpellCheckNeededEventArgs e)
        {
            // This callback runs in the CEF IO thread. There must be no UI functionality here.
            if (Active && spellChecker != null)
            {
                bool isMisspelled = false;
                Trace.WriteLineIf(Utils.Tracing.SpellcheckTrace.TraceVerbose, $"checking for misspelled word: '{e.Word}'", "SPELLCHECK");
                if (!string.IsNullOrEmpty(e.Word) && e.Word.Length > 1)
                {
                    if (!words.TryGetValue(e.Word, out isMisspelled))
                    {
                        isMisspelled = !spellChecker.Spell(e.Word);
                        Trace.WriteLineIf(Utils.Tracing.SpellcheckTrace.TraceVerbose, $"    '{e.Word}' is {(isMisspelled ? "misspelled" : "spelled correctly")}", "SPELLCHECK");

                        if (isMisspelled)
                        {
                            // A flagged word containing a straight or typographic apostrophe is
                            // split at the first one and judged by its parts. For example, "dog's"
                            // gives "dog" and "s"; "s" is a single character and counts as
                            // correct, so the result depends only on whether "dog" is spelled
                            // correctly.
                            int indexOfApostroph = e.Word.IndexOfAny(new [] { '’', '\'' });
                            if (indexOfApostroph >= 0)
                            {
                                var firstPart = e.Word.Substring(0, indexOfApostroph);
                                var secondPart = e.Word.Substring(indexOfApostroph + 1);
                                bool firstPartMisspelled = false;
                                if (!string.IsNullOrEmpty(firstPart) && firstPart.Length > 1)
                                {
                                    if (!words.TryGetValue(e.Word, out firstPartMisspelled))
                                    {
                                        firstPartMisspelled = !spellChecker.Spell(firstPart);
                                        words[firstPart] = firstPartMisspelled;
                                    }
                                }
                                bool secondPartMisspelled = false;
                                if (!string.IsNullOrEmpty(secondPart) && secondPart.Length > 1)
                                {
                                    if (!words.TryGetValue(e.Word, out secondPartMisspelled))
                                    {
                                        secondPartMisspelled = !spellChecker.Spell(secondPart);
                                        words[secondPart] = secondPartMisspelled;
                                    }
                                }
                                isMisspelled = firstPartMisspelled || secondPartMisspelled;
                                Trace.WriteLineIf(Utils.Tracing.SpellcheckTrace.TraceVerbose, $"    apostroph found in '{e.Word}'. The word is {(isMisspelled ? "misspelled" : "spelled correctly")}", "SPELLCHECK");
                            }
                        }
                        // The result for the whole word is cached after any apostrophe split, so
                        // later queries for it skip the engine and the split.
                        words[e.Word] = isMisspelled;
                    }
                    else
                    {
                        Trace.WriteLineIf(Utils.Tracing.SpellcheckTrace.TraceVerbose, $"    '{e.Word}' found in cache. {(isMisspelled ? "Misspelled" : "Spelled correctly")}", "SPELLCHECK");
                    }
                }
                e.IsMisspelled = isMisspelled;
            }
        }

		private void WebBrowser_DocumentChange(object sender, CefWebBrowserEx.DocumentChangeEventArgs e)
        {
            // This callback runs in the UI thread.
            if (e.ChangeType == CefWebBrowserEx.DocumentChangeType.NewInnerHtmlSet && !checkWholeDocument)
            {
                // Injects the styles, and if the scroll script deferred findNextMisspelled, this
                // call also runs it now that the class name variables exist.
                editorControl.WebBrowser.ExecuteJavaScript(spellcheckStyleJS);
                editorControl.WebBrowser.GetCleanedInnerHtml((innerHtml) =>
                {
                    var wordsProcessor = new HtmlWordsProcessor();
                    wordsProcessor.ProcessHtml(innerHtml, out string newHtml);
                    // WordCount is the processor's final WordIndex, meaning the number of words it
                    // counted; the rewritten HTML is discarded.
                    WordCount = wordsProcessor.WordIndex;
                }, CefWebBrowserEx.HtmlCleanType.NormalizeSpansOnlyAndStyles);
            }
            else if (active && e.ChangeType != CefWebBrowserEx.DocumentChangeType.NormalizeHtml)
            {
                // Changes of type NormalizeHtml are excluded here, so they never trigger a
                // recheck.
                Recheck();
            }
        }

        public void Recheck()
        {
            // Returns silently if there is no editor, browser wrapper or underlying browser.
            if (editorControl?.WebBrowser == null || editorControl.WebBrowser.Browser == null)
            {
                return;
            }

            // Clearing the cache first forces every word the browser asks about next to be sent to
            // the spell checker again.
            words.Clear();
            editorControl.WebBrowser.Browser.GetHost().Recheck();
        }

        public void Reset()
        {
            // Zero is below every word index, which counting from 1 keeps, so the next
            // FindNextMisspelled can accept the first misspelled word of the document.
            lastMisspelledWordIndex = 0;
        }

        public void ReplaceCurrentWord(string newText)
        {
            if (string.IsNullOrEmpty(CurrentWord))
            {
                return;
            }

            // Runs asynchronously: the replacement happens in the callback after the browser
            // returns the cleaned HTML, not before this method returns.
            editorControl.WebBrowser.GetCleanedInnerHtml((innerHtml) =>
            {
                // When the replacement text is null or empty, this becomes the wasEmpty argument
                // below. The following search then also accepts the same index as the replaced
                // word rather than only later ones.
                bool skipWordsBeingModified = newText.IsNullOrEmpty();
                var wordsProcessor = new ReplaceWordsProcessor(CurrentWord, newText);
                // At the first found (and misspelled) word with specific index will be replaced.
                wordsProcessor.WordFound += (sender, e) => { e.PerformReplace = wordsProcessor.WordIndex == this.lastMisspelledWordIndex; };
                wordsProcessor.ProcessHtml(innerHtml, out string newHtml);
                editorControl.WebBrowser.SetInnerHtml(newHtml);
                this.FindNextMisspelled(skipWordsBeingModified);
            }, CefWebBrowserEx.HtmlCleanType.NormalizeSpansOnlyAndStyles);
        }

        public void ReplaceAll(string newText)
        {
            if (string.IsNullOrEmpty(CurrentWord))
            {
                return;
            }

            // No WordFound handler is attached, so the processor's own default decides which
            // occurrences are replaced.
            ReplaceWordsProcessor wordsProcessor = new ReplaceWordsProcessor(CurrentWord, newText);
            editorControl.WebBrowser.GetCleanedInnerHtml((innerHtml) =>
            {
                wordsProcessor.ProcessHtml(innerHtml, out string newHtml);
                editorControl.WebBrowser.SetInnerHtml(newHtml);
                FindNextMisspelled();
            }, CefWebBrowserEx.HtmlCleanType.NormalizeSpansOnlyAndStyles);
        }

        /// <summary>
        /// Searches asynchronously for the first misspelled word after lastMisspelledWordIndex,
        /// highlights it, raises NextWord, and raises End when none is found. With wasEmpty true
        /// the bound is inclusive: if the last index is 4, a word at index 4 qualifies; otherwise
        /// only index 5 or higher does.
        /// </summary>
        public void FindNextMisspelled(bool wasEmpty = false)
        {
            // Captured by the callback so that only one word per pass is selected, even though the
            // processor keeps reporting later misspellings.
            bool firstFound = false;
            editorControl.WebBrowser.GetCleanedInnerHtml((innerHtml) =>
            {
                // With start of spellcheck document innerHtml is requested. However, without blocking the UI thread it could be changed very quickly (by user input).
                var stream = new ScatteredMemoryStream();
                FindNextMisspelled(spellChecker, innerHtml, stream, (string word, int wordIndex) =>
                {
                    // A word qualifies only if it lies past the bound, no earlier word in this
                    // pass was chosen, and IgnoreAll has not added it.
                    bool foundMisspelledWord = (wasEmpty ? wordIndex >= lastMisspelledWordIndex : wordIndex > lastMisspelledWordIndex) && !firstFound && !ignoredWords.Contains(word);
                    if (foundMisspelledWord)
                    {
                        firstFound = true;
                        // Both indexes move to the chosen word, so the next call searches beyond
                        // it and ReplaceCurrentWord targets it.
                        this.currentWordIndex = lastMisspelledWordIndex = wordIndex;
                        this.CurrentWord = word;
                        OnNextWord(new WordCheckEventArgs(word, true));
                    }
                    return foundMisspelledWord;
                });

                // Finding misspeled word without any replacements.
                stream.Position = 0;
                using (var reader = new StreamReader(stream))
                {
                    var newHtml = reader.ReadToEnd();
                    // This workaround ensures scrollIntoView method will be executed after spell check (if any) is finished. Callback from spell check goes to UI thread, too, as it is using the asynchronous calls.
                    editorControl.WebBrowser.SetInnerHtml(newHtml);
                    // If the styles script already ran, this scrolls to the first highlighted
                    // word, or to the top when none exists. Otherwise it defines
                    // findNextMisspelled globally, for the styles script to call later; that
                    // function clears itself so it runs only once.
                    const string scrollScript = @"
						if (typeof spellCheckHighlightClassName !== 'undefined') {
							var misspelled = document.getElementsByClassName(spellCheckHighlightClassName);
							if (misspelled.length > 0)
							{
								misspelled[0].scrollIntoView();
							}
							else
							{
								window.scroll(0, 0);
							}
						} else {
							var findNextMisspelled = function() {
								var misspelled = document.getElementsByClassName(spellCheckHighlightClassName);
								if (misspelled.length > 0)
								{
									misspelled[0].scrollIntoView();
								}
								findNextMisspelled = undefined;
							}
						}
					";
                    editorControl.WebBrowser.ExecuteJavaScript(scrollScript);

                    // If no word qualified in this pass, End is raised; OnEnd suppresses it while
                    // suppressEnd is set.
                    if (!firstFound)
                        OnEnd(EventArgs.Empty);
                }
            }, CefWebBrowserEx.HtmlCleanType.NormalizeSpansOnlyAndStyles);
        }

        /// <summary>
        /// Runs the HTML through a spell-check processor that writes the rewritten HTML to
        /// outputStream. Each misspelling it reports is passed to the callback with the processor's
        /// current WordIndex, and the callback's answer becomes PerformCheck.
        /// </summary>
        public static void FindNextMisspelled(ISpellChecker spellChecker, string innerHtml, Stream outputStream, MisspelledWordFoundCallback misspelledWordFound)
        {
            var wordsProcessor = new SpellCheckWordsProcessor(spellChecker, SpellCheckClassName, SpellCheckHighlightClassName);
            wordsProcessor.MisspelledWordFound += (object sender, SpellCheckWordsProcessor.WordCheckEventArgs e) => { e.PerformCheck = misspelledWordFound(e.Word, wordsProcessor.WordIndex); };
            wordsProcessor.ProcessHtml(innerHtml, outputStream);
        }

        public void IgnoreAll()
        {
            // No duplicate check is made, so ignoring the same word twice adds it twice; the list
            // only matters for the Contains test in the search.
            ignoredWords.Add(CurrentWord);
            FindNextMisspelled();
        }

        protected virtual void OnEnd(EventArgs e)
        {
            if (End != null && !suppressEnd)
                End(this, e);
        }

        protected virtual void OnNextWord(WordCheckEventArgs e)
        {
            NextWord?.Invoke(this, e);
        }
        
        /// <summary>
        /// Fills the editor's suggestion request only when a spell checker is set and the word is
        /// longer than one character; otherwise the event arguments are left unchanged.
        /// </summary>
        private void HtmlEditor_SuggestionsNeeded(object sender, MailClient.UI.Controls.ControlHtmlEditor.HtmlControlSuggestionsCheckEventArgs e)
        {
            if (spellChecker != null && e.Word.Length > 1)
            {
                e.WordInDictionary = spellChecker.Spell(e.Word);
                e.Suggestions = spellChecker.Suggest(e.Word, 5).ToArray();
                e.IsCustomWord = spellChecker.IsCustom(e.Word);
            }
        }

        private void editorControl_AddCurrentWordToDictionary(object sender, MailClient.UI.Controls.ControlHtmlEditor.HtmlControlAddToDictionaryEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Word))
            {
                // Caching the word as correct makes the browser's next query for it skip the
                // engine, even before the dictionary update is seen.
                this.words[e.Word] = false;
                if (this.spellChecker != null)
                {
                    this.spellChecker.Add(e.Word);
                }
                if (sender is ControlHtmlEditor editor)
                {
                    // Asks the browser to re-evaluate the page so that marks on the newly added
                    // word are removed.
                    editor.WebBrowser?.Browser?.GetHost()?.Recheck();
                    if (OperatingSystem.IsMacOS())
                    {
                        // On macOS only, the selected word is also passed to ReplaceSelectedWord
                        // with the word itself after the dictionary update.
                        editor.ReplaceSelectedWord(e.Word, true, null);
                    }
                }
            }
        }
        
        private void editorControl_RemoveCurrentWordFromDictionary(object sender, MailClient.UI.Controls.ControlHtmlEditor.HtmlControlAddToDictionaryEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Word))
            {
                // Removing the cached entry makes the next query send the word to the spell
                // checker again, which now judges it without the custom entry.
                this.words.Remove(e.Word);
                if (spellChecker != null)
                {
                    spellChecker.Remove(e.Word);
                }
                (sender as MailClient.UI.Controls.ControlHtmlEditor)?.WebBrowser?.Browser?.GetHost()?.Recheck();
            }
        }

        /// <summary>
        /// Only on macOS.
        /// Mark misspelled word in the editor control using native macOS spell checker API.
        /// </summary>
        public void MarkNextMisspelling()
        {
            // Each null-conditional step makes this do nothing when no editor, browser or host is
            // available.
            this.EditorControl?.WebBrowser?.Browser?.GetHost()?.MarkNextMisspelling();
        }
        
        /// <summary>
        /// Only on macOS.
        /// Mark all misspelled words in the editor control using native macOS spell checker API.
        /// </summary>
        public void MarkAllMisspellings()
        {
            // Like MarkNextMisspelling, it does nothing when any link in the chain is null.
            this.EditorControl?.WebBrowser?.Browser?.GetHost()?.MarkAllMisspellings();
        }
        
        private void InitializeComponent()
        {
        }

        public int WordCount { get; private set; }

        /// <summary>
        /// Index of the word the last successful FindNextMisspelled pass selected; it stays at its
        /// old value when a pass finds nothing.
        /// </summary>
        public int CurrentWordIndex
        {
            get { return currentWordIndex; }
        }

        /// <summary> Controls whether check whole document or only part of it (text between edit and cursor). </summary>
        [DefaultValue(true)]
        public bool CheckWholeDocument
        {
            get { return checkWholeDocument; }
            // Assigning the editor to itself re-runs the EditorControl setter, detaching and
            // reattaching every handler and applying the Active state again.
            set { checkWholeDocument = value; EditorControl = EditorControl; }
        }

        private int currentWordIndex;
        private ISpellChecker spellChecker;

        /// <summary>
        /// Spell checker used in this spell checker.
        /// </summary>
        public ISpellChecker SpellChecker
        { 
            get
            {
                return spellChecker;
            }
            set
            {
                // When active, the recheck clears the cache and asks the browser to re-evaluate
                // the page with the new checker; when inactive, no recheck happens.
                this.spellChecker = value;
                if (active)
                {
                    Recheck();
                }
            }
        }
    }
}
