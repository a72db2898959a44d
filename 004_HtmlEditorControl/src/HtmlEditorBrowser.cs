/*
 * Turns a CEF browser control into a WinForms HTML editor: each editing command is sent as a
 * JavaScript string through ExecuteJavaScript or EvaluateJavaScript, and results come back later
 * to callbacks, which use BeginInvoke before showing dialogs or touching forms. The page reports
 * selection changes, edits, keys, link hovers and suggestion activity as FunctionCallback
 * messages, which webBrowser_JsFunctionCallback turns into .NET events. Loading follows a fixed
 * order: LoadStarted suspends modify events, the first document change injects the embedded
 * scripts and globals, then resumes those events and inserts any text typed meanwhile. Fields
 * carry paint-format, direction-key and modify-suspension state between handlers.
 */
using MailClient;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.HtmlConversion;
using MailClient.HtmlOperations;
using MailClient.UI;
using MailClient.Utils;
using MailClient.Utils.Text;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;
using static MailClient.Common.UI.Marshalling;
using GraphicsUnit = MailClient.HtmlOperations.GraphicsUnit;
using MessageBox = MailClient.Common.UI.MessageBox;
using MethodInvoker = System.Windows.Forms.MethodInvoker;

namespace HtmlEditorControl
{
	/// <summary>
	/// The control is its own browser, so every editing action becomes a script run in the loaded
	/// page. Methods that need a value from the page cannot return it directly; they take a
	/// callback that runs when the evaluation result arrives, and nothing here blocks waiting for
	/// it.
	/// </summary>
	public class HtmlEditorBrowser : CefWebBrowserEx
	{
		/// <summary>
		/// Tells the host where to anchor a suggestion popup. Top and Bottom share one X coordinate
		/// and differ only in Y, and the startSuggestion branch of the dispatcher has already
		/// scaled both into control pixels.
		/// </summary>
		public class StartSuggestionEventArgs : EventArgs
		{
			public SuggestionType Type { get; }
			public Point Top { get; }
			public Point Bottom { get; }

			public StartSuggestionEventArgs(SuggestionType type, Point top, Point bottom)
			{
				this.Type = type;
				this.Top = top;
				this.Bottom = bottom;
			}
		}
		/// <summary>
		/// Value and OldValue reach subscribers without the leading trigger character (@, # or :),
		/// and Position and OldPosition are each reduced by one to match, as done in the
		/// updateSuggestion branch of the dispatcher.
		/// </summary>
		public class UpdateSuggestionEventArgs : EventArgs
		{
			public SuggestionType Type { get; }
			public string Value { get; }
			public int Position { get; }
			public string OldValue { get; }
			public int OldPosition { get; }
			public Point Top { get; }
			public Point Bottom { get; }
			
			public UpdateSuggestionEventArgs(SuggestionType type, string value, int position, string oldValue, int oldPosition, Point top, Point bottom)
			{
				this.Type = type;
				this.Value = value;
				this.Position = position;
				this.OldValue = oldValue;
				this.OldPosition = oldPosition;
				this.Top = top;
				this.Bottom = bottom;
			}
		}
		
		/// <summary>
		/// Raised with the link of a mention that the page reports as removed; the dispatcher drops
		/// reports with a blank link, so Url is never null or whitespace here.
		/// </summary>
		public class RemoveAtMentionEventArgs : EventArgs
		{
			public string Url { get; }
			
			public RemoveAtMentionEventArgs(string url)
			{
				this.Url = url;
			}
		}

		public class NewAtMentionEventArgs : EventArgs
		{
			public string Url { get; }
			
			public NewAtMentionEventArgs(string url)
			{
				this.Url = url;
			}
		}

		/// <summary>
		/// Setting Handled in a subscriber stops the default behaviour for the same gesture, which
		/// is the link tooltip on enter, hiding it on leave and Ctrl+click navigation on click.
		/// </summary>
		public class AtMentionMouseEventArgs : EventArgs
		{
			public string Url { get; }
			public string FullAddress { get; }
			public Rectangle Rect { get; }
			
			public bool Handled { get; set; }

			public AtMentionMouseEventArgs(string url, string fullAddress, Rectangle rect)
			{
				this.Url = url;
				this.FullAddress = fullAddress;
				this.Rect = rect;
			}
		}

		/// <summary>
		/// Works like AtMentionMouseEventArgs but without a full address; Handled again suppresses
		/// the default tooltip or navigation for the gesture.
		/// </summary>
		public class HashChannelMouseEventArgs : EventArgs
		{
			public string Url { get; }
			public Rectangle Rect { get; }
			
			public bool Handled { get; set; }

			public HashChannelMouseEventArgs(string url, Rectangle rect)
			{
				this.Url = url;
				this.Rect = rect;
			}
		}
		
		/// <summary>
		/// Each value matches one type string sent by the page: "mention", "channel" and "emoji",
		/// converted by GetSuggestionType.
		/// </summary>
		public enum SuggestionType
		{
			AtMention,
			HashChannel,
			ColonEmoji
		}

		/// <summary>
		/// Unknown type strings throw, so a type the page sends without a matching case here ends
		/// the callback handler with an exception instead of raising any suggestion event.
		/// </summary>
		private static SuggestionType GetSuggestionType(string type)
		{
			return type switch
			{
				"mention" => SuggestionType.AtMention,
				"channel" => SuggestionType.HashChannel,
				"emoji" => SuggestionType.ColonEmoji,
				_ => throw new NotImplementedException()
			};
		}

		private enum LinkType
		{
			None,
			Mention,
			Channel
		}

		/// <summary>
		/// Unlike GetSuggestionType this never throws; an unknown or null type becomes None, so the
		/// link gets the plain tooltip and Ctrl+click handling.
		/// </summary>
		private static LinkType GetLinkType(string type)
		{
			return type switch
			{
				"mention" => LinkType.Mention,
				"channel" => LinkType.Channel,
				_ => LinkType.None
			};
		}

		/// <summary>
		/// Preset bounding boxes shared by three paths: SetImageSize(ImageSize) looks a preset up
		/// directly, GetImageAttributes classifies an image against them, and CreateInsertImageHtml
		/// scales new images into one. The loops stop at the first matching entry, so where an
		/// image fits several presets the enumeration order decides.
		/// </summary>
		private Dictionary<ImageSize, Size> imageSizes = new Dictionary<ImageSize, Size>()
		{
			{ImageSize.Large, new Size(1024, 768)},
			{ImageSize.Medium, new Size(640, 480)},
			{ImageSize.Small, new Size(300, 200)},
		};

		/// <summary>
		/// Read by the linkMouseEnter handler; when false it returns before any tooltip or
		/// AtMentionMouseEnter and HashChannelMouseEnter event.
		/// </summary>
		private bool showLinkToolTip = true;
		private bool capitalizeFirstLetter = false;
		private bool autoDetectURL = true;
		/// <summary>
		/// Mirrors whether the page may report edits; SuspendModifyEvents clears it and
		/// ResumeModifyEvents sets it, and script injection copies it into the page global
		/// allowModify.
		/// </summary>
		private bool allowModifyEvent = false;
		private bool readOnly = false;
		private bool shortcutsEnabled = true;
		/// <summary>
		/// Counts nested suspensions per frame. The scripts in SuspendModifyEvents and
		/// ResumeModifyEvents run only when Inc or Dec returns true, and the counter is cleared
		/// when the main frame starts loading and on dispose.
		/// </summary>
		private SuspendModifyCounter suspendModifyCounter = new SuspendModifyCounter(null);
		/// <summary>
		/// False from the start of a main-frame load until OnDocumentChange has injected the editor
		/// scripts; while it is false OnDocumentChange takes the injection branch and OnKeyPress
		/// buffers typed characters.
		/// </summary>
		private bool loaded = false;
		/// <summary>
		/// Created on the first key press before loading finishes; its text is inserted as plain
		/// text once the editor scripts are ready.
		/// </summary>
		private StringBuilder beforeLoadTextBuilder = null;
		/// <summary>
		/// Set in ProcessCmdKey while Ctrl+Shift is held with no other key, and read and reset in
		/// OnKeyUp, where releasing the chord switches the paragraph direction.
		/// </summary>
		private bool formatLtr;
		private bool formatRtl;
		private ImageSize defaultImageInsertSize = ImageSize.Small;
		
		public readonly string TransparentSelectionStyleName = "transparentSelection";
		public readonly string TableDesignStyleName = "tableDesignStyle";

		/// <summary>
		/// Injected on load under TableDesignStyleName. It colours the resize bar while dragging
		/// and selected table cells, positions the resize bars, and collapses the borders of tables
		/// declared with border="0" and cellspacing="0".
		/// </summary>
		private string tableStyle =
			"\r\n\r\n\t\t\t.resize_bar_dragging { background-color: #83A9EA; opacity: 0.8}\r\n\t\t\t.table_cell_selected { background-color: #83A9EA !important; opacity: 0.8}\r\n\t\t\t.table_resize_bar { user-select: none; padding: 0; margin: 0; position: absolute}\r\n\t\t\ttable[border=\"0\"][cellspacing=\"0\"] { border-collapse : collapse }";
		
		[System.ComponentModel.DefaultValue(true)]
		public bool ShowLinkToolTip
		{
			get => this.showLinkToolTip;
			set => this.showLinkToolTip = value;
		}
		
		/// <summary>
		/// Only stored here; the page receives it the next time refreshKeyPressEvents runs, which
		/// happens on AutoDetectURL changes and on document loads.
		/// </summary>
		[System.ComponentModel.DefaultValue(false)]
		public bool CapitalizeFirstLetter
		{
			get => this.capitalizeFirstLetter;
			set => this.capitalizeFirstLetter = value;
		}
		
		[System.ComponentModel.DefaultValue(true)]
		public bool ShortcutsFormattingEnabled { get; set; } = true;
		
		[System.ComponentModel.DefaultValue(false)]
		public bool EnablePaste { get; set; } = false;
		
		[System.ComponentModel.DefaultValue(false)]
		public bool InsertImagesAsBase64Encoded { get; set; } = false;

		[System.ComponentModel.DefaultValue(false)]
		public bool DisableEmbedStickers { get; set; } = false;

		/// <summary>
		/// The change is pushed to the page only when a browser exists; otherwise OnDocumentChange
		/// sends the stored value through refreshKeyPressEvents once the document loads.
		/// </summary>
		[System.ComponentModel.DefaultValue(true)]
		public bool AutoDetectURL
		{
			get => this.autoDetectURL;
			set
			{
				if (this.autoDetectURL != value)
				{
					this.autoDetectURL = value;
					if (this.Browser != null)
						this.refreshKeyPressEvents();
				}
			}
		}

		/// <summary>
		/// Stored only; refreshContentEditable applies it to Editable after browser creation and on
		/// each document load, while IsInputKey and ProcessCmdKey read it on every key.
		/// </summary>
		[System.ComponentModel.DefaultValue(false)]
		public bool ReadOnly
		{
			get => this.readOnly;
			set => this.readOnly = value;
		}

		[System.ComponentModel.DefaultValue(true)]
		public bool ShortcutsEnabled
		{
			get => this.shortcutsEnabled;
			set => this.shortcutsEnabled = value;
		}
		
		[System.ComponentModel.DefaultValue(ImageSize.Small)]
		public ImageSize DefaultImageInsertSize
		{
			get => this.defaultImageInsertSize;
			set => this.defaultImageInsertSize = value;
		}

		private bool atMentionsEnabled = false;
		
		/// <summary>
		/// The setter pushes the flag at once, and OnDocumentChange sends it again right after
		/// injecting the scripts, so the page ends up with the stored value even when it changed
		/// before loading finished.
		/// </summary>
		[System.ComponentModel.DefaultValue(false)]
		public bool AtMentionsEnabled
		{
			get => this.atMentionsEnabled;
			set
			{
				if (this.atMentionsEnabled != value)
				{
					this.atMentionsEnabled = value;

					string javaScript = $"atMentionsEnabled = {(value ? "true" : "false")};";

					this.ExecuteJavaScript(javaScript);
				}
			}
		}
		
		private bool colonEmojisEnabled = false;
		
		[System.ComponentModel.DefaultValue(false)]
		public bool ColonEmojisEnabled
		{
			get => this.colonEmojisEnabled;
			set
			{
				if (this.colonEmojisEnabled != value)
				{
					this.colonEmojisEnabled = value;

					string javaScript = $"colonEmojisEnabled = {(value ? "true" : "false")};";

					this.ExecuteJavaScript(javaScript);
				}
			}
		}
		
		private bool hashChannelsEnabled = false;
		
		[System.ComponentModel.DefaultValue(false)]
		public bool HashChannelsEnabled
		{
			get => this.hashChannelsEnabled;
			set
			{
				if (this.hashChannelsEnabled != value)
				{
					this.hashChannelsEnabled = value;

					string javaScript = $"hashChannelsEnabled = {(value ? "true" : "false")};";

					this.ExecuteJavaScript(javaScript);
				}
			}
		}

		/// <summary>
		/// PasteNeeded is raised first by Paste and chooses the mode through
		/// PasteNeededEventArgs.Mode; BeforePaste then gets the HTML about to be inserted and may
		/// replace it.
		/// </summary>
		public event EventHandler<PasteNeededEventArgs> PasteNeeded;
		public event EventHandler<PasteEventArgs> BeforePaste;

		public event EventHandler Modified;
		public event EventHandler SelectionChanged;
		public event EventHandler PaintFormatCancelled;
		public event EventHandler TextFormatChanged;
		public event EventHandler<LinkUrlNeededEventArgs> LinkUrlNeeded;
		public event EventHandler<StartSuggestionEventArgs> StartSuggestion;
		public event EventHandler<UpdateSuggestionEventArgs> UpdateSuggestion;
		public event EventHandler<RemoveAtMentionEventArgs> RemoveAtMention;
		public event EventHandler<NewAtMentionEventArgs> NewAtMention;
		public event EventHandler<EventArgs> CancelSuggestion;
		public event EventHandler<AtMentionMouseEventArgs> AtMentionMouseEnter;
		public event EventHandler<AtMentionMouseEventArgs> AtMentionMouseLeave;
		public event EventHandler<AtMentionMouseEventArgs> AtMentionMouseClick;
		public event EventHandler<HashChannelMouseEventArgs> HashChannelMouseEnter;
		public event EventHandler<HashChannelMouseEventArgs> HashChannelMouseLeave;
		public event EventHandler<HashChannelMouseEventArgs> HashChannelMouseClick;

		protected virtual void OnTextFormatChanged(EventArgs e)
		{
			TextFormatChanged?.Invoke(this, e);
		}
		
		protected virtual void OnLinkUrlNeeded(LinkUrlNeededEventArgs e)
		{
			LinkUrlNeeded?.Invoke(this, e);
		}

		/// <summary>
		/// The tooltip shown for hovered links; it is positioned at the link rectangle and hidden
		/// on link leave, scroll and undo.
		/// </summary>
		private ToolTip toolTipLink;
		/// <summary>
		/// Together with paintFormatInfo this holds the format-painter state: PaintFormat fills
		/// both, and the next mouseUp from the page applies the stored format to the new selection
		/// and then cancels it.
		/// </summary>
		private bool formatPainting;
		private TextFormatInfo paintFormatInfo;
		/// <summary>
		/// Holds the single non-modal symbol picker; InsertSymbol reuses it while it exists and its
		/// FormClosed handler disposes and clears it.
		/// </summary>
		private FormInsertSymbol insertSymbolForm;

		private const string tableResizeBarsClassName = "table_resize_bar";

		private const string dragDropSelectionId = "dragDropSelection";

		/// <summary>
		/// Returns this control, so every this.WebBrowser call acts on the same browser that the
		/// other methods call directly.
		/// </summary>
		public CefWebBrowserEx WebBrowser => this;

		/// <summary>
		/// Registers the receiver for the FunctionCallback messages the page sends, and adds the
		/// drag-caret element, both injected style sheets and the resize-bar class to the base
		/// class's cleanup lists. LoadStarted is hooked here so the modify-suspension sequence
		/// begins with every load.
		/// </summary>
		public HtmlEditorBrowser() : base()
		{
			this.toolTipLink = new ToolTip();

			this.AddMessageReceiveDelegate("FunctionCallback", webBrowser_JsFunctionCallback);

			this.AllowDrop = true;

			this.CustomCleanupIds.Add(HtmlEditorBrowser.dragDropSelectionId);
			this.CustomCleanupCssIds.Add(this.TransparentSelectionStyleName);
			this.CustomCleanupCssIds.Add(this.TableDesignStyleName);
			this.CustomCleanupClassNames.Add(HtmlEditorBrowser.tableResizeBarsClassName);

			this.WebBrowser.LoadStarted += WebBrowser_LoadStarted;
		}

		/// <summary>
		/// Supplies the editor's own CEF client, which keeps a reference to this control.
		/// </summary>
		protected override CefWebClient CreateWebClient()
		{
			return new HtmlEditorCefClient(this);
		}
		
		/// <summary>
		/// Read-only state is applied as soon as the native browser exists, before any document
		/// change arrives.
		/// </summary>
		protected override void OnBrowserAfterCreated(CefBrowser browser)
		{
			base.OnBrowserAfterCreated(browser);
			
			this.refreshContentEditable();
		}

		/// <summary>
		/// Each registered name becomes a callback the page can send. linkMouseEnter and linkClick
		/// also ask for innerHTML and innerText, and the dispatcher reads their rectangle, link,
		/// address, type and scale at indexes 3 to 7, two slots later than the 1 to 5 used for
		/// linkMouseLeave.
		/// </summary>
		private void assignJSCallbacks()
		{
			this.RegisterFunctionCallback("selectionChange");
			this.RegisterFunctionCallback("textModified");
			this.RegisterFunctionCallback("keyPressed");
			this.RegisterFunctionCallback("linkMouseEnter", "innerHTML", "innerText");
			this.RegisterFunctionCallback("linkMouseLeave");
			this.RegisterFunctionCallback("linkClick", "innerHTML", "innerText");
			this.RegisterFunctionCallback("windowScroll");
			this.RegisterFunctionCallback("mouseUp");
			this.RegisterFunctionCallback("startSuggestion");
			this.RegisterFunctionCallback("updateSuggestion");
			this.RegisterFunctionCallback("cancelSuggestion");
			this.RegisterFunctionCallback("removeAtMention");
			this.RegisterFunctionCallback("newAtMention");
		}

		/// <summary>
		/// The modify counter is cleared along with the tooltip so no per-frame suspension entries
		/// outlive the control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.toolTipLink.Dispose();
				this.suspendModifyCounter.Clear();
			}
			base.Dispose(disposing);
		}

		private static string unifyNewLines(string str)
		{
			if (String.IsNullOrEmpty(str))
				return str;

			return str.Replace('\r', '\n').Replace("\r\n", "\n").Replace("\n", "\r\n");
		}

		/// <summary>
		/// OnBeginPaste and OnEndPaste bracket the insertion in PasteHtmlSmart with the
		/// suspendObservers and resumeObservers page events, so page observers are paused while the
		/// pasted HTML goes in.
		/// </summary>
		public void OnBeginPaste()
		{
			SendJSEvent("suspendObservers");
		}

		public void OnShowPasteOptions()
		{
			SendJSEvent("showPasteOptions");
		}

		public void OnEndPaste()
		{
			SendJSEvent("resumeObservers");
		}

		public void OnHidePasteOptions()
		{
			SendJSEvent("hidePasteOptions");
		}

		/// <summary>
		/// The name is inserted as is between single quotes in the script, so it must be a plain
		/// event name; the callers here pass fixed names.
		/// </summary>
		protected void SendJSEvent(string eventName)
		{
			string script = "document.dispatchEvent(new CustomEvent('" + eventName + "'));";

			this.WebBrowser.ExecuteJavaScript(script);
		}

		/// <summary>
		/// Used for plain clipboard text pasted as HTML: it is HTML-escaped and then runs of spaces
		/// are rewritten by ReplaceMultipleSpaces.
		/// </summary>
		public static string HtmlEscapePlain(string str)
		{
			var escaped = HtmlConversion.HtmlEscape(str);

			return escaped.ReplaceMultipleSpaces();
		}

		/// <summary>
		/// True for an SVG data URI prefix or an .svg file extension, both compared
		/// case-insensitively; CreateInsertImageHtml uses this to read SVG files raw instead of
		/// decoding them as a bitmap.
		/// </summary>
		public static bool IsSvgImage(string path)
		{
			return path.StartsWith("data:image/svg", StringComparison.OrdinalIgnoreCase) || 
			       Path.GetExtension(path).Equals(".svg", StringComparison.OrdinalIgnoreCase);
		}

		public static bool IsWebpImage(string path)
		{
			return path.StartsWith("data:image/webp", StringComparison.OrdinalIgnoreCase) 
			       || Path.GetExtension(path).Equals(".webp", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Collapses the selection to the start of the body; FindReplaceReset uses it so the next
		/// window.find search begins at the top of the document.
		/// </summary>
		public void SetCaretOnStart()
		{
			var script = "if (document.body) { window.getSelection().collapse(document.body); }";
			
			this.WebBrowser.ExecuteJavaScript(script);
		}

		/// <summary>
		/// The page's tryPasteTable gets the first chance to merge the HTML into a table. If it
		/// takes it, pasted receives false and nothing else is inserted; otherwise the HTML
		/// replaces the selection between the observer events and pasted receives true. The flag
		/// therefore tells whether the ordinary insertion ran, not whether anything was pasted.
		/// </summary>
		public void PasteHtmlSmart(string html, Action<bool> pasted = null)
		{
			string javaScript = @"
				(function() {
					var html = '" + JsUtils.JavaScriptStringEncodeNoXmlEmbed(html) + @"';
					if (typeof(tryPasteTable) !== 'undefined' && tryPasteTable(html)) {
						return true;
					}
					return false;
				})();";

			
			// EnsureNotNull makes a missing argument list fail here instead of at GetBool.
			this.EvaluateJavaScript(javaScript, message => {
				using var response = message.Arguments.EnsureNotNull();
				var tryPaste = response.GetBool(0);

				if (!tryPaste)
				{
					this.OnBeginPaste();

					this.SetSelectedHtml(html);
					pasted?.Invoke(true);

					this.OnEndPaste();
				}
				else
				{
					pasted?.Invoke(false);
				}
			});
		}

		/// <summary>
		/// When the body has children the caret goes after the last one. With an empty body the new
		/// range keeps its default position at the start of the document and is selected as is.
		/// </summary>
		public void SetCaretOnEnd()
		{
			const string script = "if (document.body) {\n" +
			                      "\tvar range = document.createRange();\n" +
			                      "\tvar selection = document.getSelection();\n" +
			                      "\tif (document.body.childNodes.length > 0) {\n" +
			                      "\t\trange.setStartAfter(document.body.childNodes[document.body.childNodes.length - 1]);\n" +
			                      "\t\trange.setEndAfter(document.body.childNodes[document.body.childNodes.length - 1]);\n" +
			                      "\t}\n" +
			                      "\tselection.removeAllRanges();\n" +
			                      "\tselection.addRange(range);\n" +
			                      "}";
			this.WebBrowser.ExecuteJavaScript(script);
		}

		/// <summary>
		/// Reports the tag name of the element holding the start of the selection, or an empty
		/// string when there is no range.
		/// </summary>
		public void GetPasteContext(HtmlCallback callback)
		{
			const string script = "var selection = document.getSelection(); if (selection.rangeCount > 0 && selection.getRangeAt(0).startContainer.parentNode) selection.getRangeAt(0).startContainer.parentNode.tagName; else \"\";";
			
			this.EvaluateJavaScript(script, message =>
			{
				using var response = message.Arguments;
				callback(response.GetString(0));
			});
		}

		/// <summary>
		/// Gathers the formatting at the caret in one evaluation returning a 13-entry array. Each
		/// style flag combines queryCommandState with the parity of countCommands: an even count
		/// keeps the state and an odd one inverts it, so bold state true with one counted command
		/// reports false. The script first steps from a text node to its parent, then to the
		/// previous sibling when the focus sits at offset 0 after the anchor, then down through
		/// single-child chains.
		/// </summary>
		public void GetFontAttributes(FontAttributesCallback callback)
		{
			string javaScript = @"
				var arr = new Array();

				var selection = document.getSelection();
				var focusNode = selection ? selection.focusNode : null;
                var anchorNode = selection ? selection.anchorNode : null;

				var node = focusNode;
				if (node && node.nodeType != Node.ELEMENT_NODE)	// take the parent element if this is text node - cannot call getComputedStyle on text node
                    node = node.parentNode;

                // if the focus is at the very beginning of the element
				if (selection && anchorNode && focusNode && node && (anchorNode.compareDocumentPosition(focusNode) & Node.DOCUMENT_POSITION_FOLLOWING) && selection.focusOffset == 0 && node.previousElementSibling)
                    node = node.previousElementSibling;

				if (node && node.nodeType === Node.ELEMENT_NODE)
				{
					while (node && node.firstElementChild && node.firstElementChild == node.lastElementChild)
						node = node.firstElementChild;
				}

				var boldCommands = typeof(countCommands) != 'undefined' ? countCommands('bold') : 0;
				var italicCommands = typeof(countCommands) != 'undefined' ? countCommands('italic') : 0;
				var underlineCommands = typeof(countCommands) != 'undefined' ? countCommands('underline') : 0;
				var strikethroughCommands = typeof(countCommands) != 'undefined' ? countCommands('strikethrough') : 0;

				var fontName = document.queryCommandValue('fontName');

				if (typeof(trim) !== 'undefined')
					arr.push(trim(fontName, '""'));
				else
					arr.push(fontName);
				arr.push(document.queryCommandValue('fontsize'));
				arr.push(document.queryCommandState('bold') ? boldCommands % 2 == 0 : boldCommands % 2 == 1);
				arr.push(document.queryCommandState('italic') ? italicCommands % 2 == 0 : italicCommands % 2 == 1);
				arr.push(document.queryCommandState('underline') ? underlineCommands % 2 == 0 : underlineCommands % 2 == 1);
				arr.push(node != null && node.nodeType === Node.ELEMENT_NODE ? window.getComputedStyle(node).getPropertyValue('font-size') : null);
                arr.push(typeof(getAlignment) != 'undefined' ? getAlignment() : '');
				arr.push(typeof(getImage) != 'undefined' ? getImage() != null : false);
				arr.push(document.queryCommandState('strikethrough') ? strikethroughCommands % 2 == 0 : strikethroughCommands % 2 == 1);
				arr.push(document.queryCommandState('subscript'));
				arr.push(document.queryCommandState('superscript'));
				arr.push(typeof(isLtr) != 'undefined' ? isLtr() : '');
				arr.push(typeof(isRtl) != 'undefined' ? isRtl() : '');

				// return
				arr;";

			// The array order is fixed by the script: 0 font name, 1 legacy size, 2 bold, 3
			// italic, 4 underline, 5 computed font-size, 6 alignment, 7 image selected, 8
			// strikethrough, 9 subscript, 10 superscript, 11 left-to-right, 12 right-to-left.
			// Reading a new value means appending it to both the script and this list.
			this.EvaluateJavaScript(javaScript, message =>
			{
				using var response = message.Arguments;
				using var resultList = response.GetList(0);

				// Check if selection is an image
				bool isImage = resultList.GetBool(7);

				// Get font name
				var fontName = resultList.GetString (0) ?? string.Empty;

				// Get font size
				var fontSize = resultList.GetString (1) ?? string.Empty;

				// Determine font styles
				bool bold = !isImage && resultList.GetBool(2);
				bool italic = !isImage && resultList.GetBool(3);
				bool underline = !isImage && resultList.GetBool(4);
				var fontEmSize = resultList.GetString(5) ?? string.Empty;

				// Determine font em size
				var unit = GraphicsUnit.Point;
				bool strikeout = !isImage && resultList.GetBool(8);
				bool subscript = !isImage && resultList.GetBool(9);
				bool superscript = !isImage && resultList.GetBool(10);
				
				float realSize = 0.0f;

				// Only px and pt values are parsed: "13.33px" gives 13.33 with Pixel and "10pt"
				// gives 10 with Point, while any other unit or a failed parse leaves 0 with Point.
				if (!String.IsNullOrEmpty(fontEmSize))
				{
					// Parse to get the value only
					if (fontEmSize.EndsWith("px", StringComparison.InvariantCultureIgnoreCase))
					{
						fontEmSize = fontEmSize.Substring(0, fontEmSize.Length - 2).Trim();
						float.TryParse(fontEmSize, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out realSize);
						unit = GraphicsUnit.Pixel;
					}
					else if (fontEmSize.EndsWith("pt", StringComparison.InvariantCultureIgnoreCase))
					{
						fontEmSize = fontEmSize.Substring(0, fontEmSize.Length - 2).Trim();
						float.TryParse(fontEmSize, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out realSize);
						unit = GraphicsUnit.Point;
					}
				}

				// Parse to get value
				int.TryParse(fontSize, out var result);
				
				// Keeps only the first family of a single-quoted list: "'Segoe UI', Arial" finds
				// the closing quote at index 9 and becomes "Segoe UI". A closing quote at index 1,
				// as in "''", is left alone so the name never becomes empty.
				if (fontName.Length > 0 && fontName[0] == '\'')
				{
					var firstQuote = fontName.IndexOf('\'', 1);
					
					if (firstQuote > 1)
					{
						fontName = fontName.Substring(1, firstQuote - 1);
					}
				}

				// justifyLeft, an empty string and any unknown value all fall back to Left.
				var textAlignment = HtmlTextAlignment.Left;

				switch (resultList.GetString(6))
				{
					case "justifyRight":
						textAlignment = HtmlTextAlignment.Right;
						break;
					case "justifyCenter":
						textAlignment = HtmlTextAlignment.Center;
						break;
					case "justifyFull":
						textAlignment = HtmlTextAlignment.Justify;
						break;
				}
				
				var isLtr = resultList.GetBool(11);
				var isRtl = resultList.GetBool(12);
				var direction = HtmlTextDirection.Unspecified;

				// Left-to-right wins when both flags are set; neither set leaves Unspecified.
				if (isLtr)
					direction = HtmlTextDirection.LeftToRight;
				else if (isRtl)
					direction = HtmlTextDirection.RightToLeft;

				callback(new HtmlFontProperty(fontName, (HtmlFontSize)result, bold, italic, underline, strikeout, subscript, superscript, realSize, unit, textAlignment, direction));
			});
		}

		/// <summary>
		/// Evaluates two scripts together: the first reads the foreground colour, the second walks
		/// up from the parent of the focus node to the first element with a background colour,
		/// stopping before the body. An empty text colour becomes black, while an empty background
		/// stays empty.
		/// </summary>
		public void GetFontColor(FontColorCallback callback)
		{
			string[] javaScript = {
				"document.queryCommandValue('ForeColor')",
				@"
					var selection = document.getSelection();
					var node = selection ? selection.focusNode : null; 
					if (node)
						node = node.parentNode;
					var ret = '';
					if (node && node.nodeType == Node.ELEMENT_NODE)
					{
						do {
								if (node.bgColor)
									ret = node.bgColor;
								if (node.backColor)
									ret = node.backColor;
								if (node.backgroundColor)
									ret = node.backgroundColor;
								if (node.style.backgroundColor)
									ret = node.style.backgroundColor;

								if (ret)
									break;

								node = node.parentElement;
							} while (node && node != document.body);
					}
					ret;"
			};
			this.EvaluateJavaScript(javaScript, message =>
			{
				using var response = message.Arguments;

				// Get font color
				var textColor = GetColorFromString(response.GetString(0));

				if (textColor.IsEmpty)
					textColor = Color.Black;
				
				// Get background color
				var backColor = GetColorFromString(response.GetString(1));

				callback(textColor, backColor);
			});
		}

		/// <summary>
		/// False when the page helper getTable is missing as well as when the caret is outside a
		/// table.
		/// </summary>
		public void IsTableSelected(BoolDelegate callback)
		{
			const string script = "typeof(getTable) !== 'undefined' ? getTable() != null : false;";
			MessageDelegate action = message =>
			{
				using var response = message.Arguments;
				callback(response.GetBool(0));
			};
			this.EvaluateJavaScript(script, message => action(message));
		}

		/// <summary>
		/// p is a point in page coordinates, passed to caretRangeFromPoint. With
		/// preserveSelectionAtPoint, a point inside a non-empty current selection sets exists, and
		/// then neither moveCaret nor selectWord changes the selection, so the user's selection
		/// survives. Outside a text node the word stays null and the callback gets null.
		/// </summary>
		public void GetWordAt(Point p, bool moveCaret, bool selectWord, bool preserveSelectionAtPoint, StringDelegate callback)
		{
			string script = $@"
			var word = null;
			var selection = document.getSelection();
			var range = document.caretRangeFromPoint({JsUtils.ToJS(p.X)}, {JsUtils.ToJS(p.Y)});
			
			var exists = false;
			if ({JsUtils.ToJS(preserveSelectionAtPoint)} && selection.rangeCount > 0) {{
				var current = selection.getRangeAt(0);
				var beg = range.compareBoundaryPoints(Range.START_TO_START, current);
				var end = range.compareBoundaryPoints(Range.END_TO_END, current);
				var len = current.compareBoundaryPoints(Range.START_TO_END, current);
				exists = (beg >= 0) && (end <= 0) && (len != 0);
			}}

			if (range.startContainer.nodeType === Node.TEXT_NODE) {{
				if ({JsUtils.ToJS(moveCaret)} && !exists) {{
					selection.removeAllRanges();
					selection.addRange(range);
				}}
				range.expand('word');
				word = range.toString().trim();
				if ({JsUtils.ToJS(selectWord)} && !exists) {{
					selection.removeAllRanges();
					selection.addRange(range);
				}}
			}}
			word;
			";
			
			MessageDelegate action = message =>
			{
				using var response = message.Arguments;
				callback(response.GetString(0));
			};
			
			this.EvaluateJavaScript(script, message => action(message));
		}

		/// <summary>
		/// When the helper is missing the script returns an empty string instead of a list, and the
		/// callback receives a default TableSelectionProperty.
		/// </summary>
		public void GetTableSelectionAttributes(SelectionAttributesCallback callback)
		{
			string tableSelProps = @"typeof(getTableSelectionProperties) !== 'undefined' ? getTableSelectionProperties() : '';";

			this.EvaluateJavaScript(new []{ tableSelProps }, message =>
			{
				using var response = message.Arguments.EnsureNotNull();

				// Get selection properties
				TableSelectionProperty tableSelection = default;
				if (response.GetValueType(0) == CefValueType.List)
				{
					var dictValueProps = response.GetList(0).EnsureNotNull();
					
					tableSelection = new TableSelectionProperty
					{
						TableSelected = dictValueProps.GetBool(0),
						CellBgColor = GetColorFromString(dictValueProps.GetString(1)),
						AlignmentV = dictValueProps.GetString(2) ?? "middle",
						AlignmentH = dictValueProps.GetString(3) ?? "left",
						Borders = dictValueProps.GetString(4)
					};
				}

				callback(new HtmlSelectionProperty {TableSelection = tableSelection});
			});
		}

		/// <summary>
		/// Runs three scripts in one evaluation: table properties, the word around the caret and
		/// the caret offset inside that word. Both word scripts move the selection with modify and
		/// then put the saved range back, so the user's selection ends where it started. With the
		/// caret after "hel" in "hello", CurrentWord is "hello" and PositionInsideWord is 3.
		/// </summary>
		public void GetSelectionAttributes(SelectionAttributesCallback callback)
		{
			string tableSelProps = "typeof(getTableSelectionProperties) !== 'undefined' ? getTableSelectionProperties() : '';";

			string currentWord = @"	
					var selection = document.getSelection();
					if (selection.rangeCount > 0)
					{
						var originalRange = selection.getRangeAt(0).cloneRange();
					
						selection.modify('move', 'backward', 'word');
						selection.modify('extend', 'forward', 'word');
					
						var word = selection.toString().trim();

						selection.removeAllRanges();
						selection.addRange(originalRange);

						word;
					}";
			
			string wordPosition = @"	
					var selection = document.getSelection();
					if (selection.rangeCount > 0)
					{
						var originalRange = selection.getRangeAt(0).cloneRange();
					
						// determine the position inside the current word
						selection.modify('extend', 'backward', 'word');
						var position = 0;
						if (selection.toString())
							position = selection.toString().length;

						selection.removeAllRanges();
						selection.addRange(originalRange);

						position;
					}";

            this.EvaluateJavaScript(new []{ tableSelProps, currentWord, wordPosition }, message =>
			{
				using var response = message.Arguments;

				// Get selection properties
				TableSelectionProperty tableSelection = default;
				if (response.GetValueType(0) == CefValueType.List)
				{
					var dictValueProps = response.GetList(0);
					
					tableSelection = new TableSelectionProperty
					{
						TableSelected = dictValueProps.GetBool(0),
						CellBgColor = GetColorFromString(dictValueProps.GetString(1)),
						AlignmentV = dictValueProps.GetString(2) ?? "middle",
						AlignmentH = dictValueProps.GetString(3) ?? "left",
						Borders = dictValueProps.GetString(4)
					};
				}
				
				callback(new HtmlSelectionProperty
				{
					TableSelection = tableSelection,
					CurrentWord = response.GetString(1) ?? string.Empty,
					PositionInsideWord = response.GetValueType(2) == CefValueType.Int ? response.GetInt(2) : 0
				});
			});
		}

		/// <summary>
		/// With includeFullDataSrc false, a data URI source is cut at its first comma, so
		/// "data:image/png;base64,..." comes back as "data:image/png;base64" and the encoded
		/// payload never crosses to .NET; a data URI without a comma becomes empty.
		/// </summary>
		public void GetImageAttributes(ImageAttributesCallback callback, bool includeFullDataSrc = false)
		{
			string javaScript = @"
				var fullSrc = " + includeFullDataSrc.ToString(CultureInfo.InvariantCulture).ToLowerInvariant() + @";
				var image = getImage();
				var arr = new Array();
				if (image)
				{
					arr.push(image.hasAttribute('width'));
					arr.push(image.hasAttribute('height'));
					arr.push(image.width);
					arr.push(image.height);
					arr.push(image.naturalWidth);
					arr.push(image.naturalHeight);
					var src = image.src;
					if (src && src.startsWith('data:') && !fullSrc) {
						var i = src.indexOf(',');
						if (i > 0) {
							src = src.substr(0, i);
						}
						else {
							src = '';
						}
					}
					arr.push(src);
					arr.push(image.alt);
				}

				// return
				arr;";

			this.EvaluateJavaScript(javaScript, message =>
			{
				// The callback is skipped on an invalid message or when no image is selected,
				// since the array then has fewer than 8 entries; callers cannot rely on it being
				// called.
				if (!message.IsValid)
				{
					return;
				}
				
				using var response = message.Arguments;
				using var resultList = response?.GetList(0);
				
				if (resultList is not { Count: 8})
				{
					return;
				}

				var widthAttrib = resultList.GetBool(0);
				var heightAttrib = resultList.GetBool(1);

				var width = resultList.GetInt(2);
				var height = resultList.GetInt(3);
				var naturalWidth = resultList.GetInt(4);
				var naturalHeight = resultList.GetInt(5);
				var location = resultList.GetString(6) ?? string.Empty;
				var altText = resultList.GetString(7) ?? string.Empty;
				
				// Default means neither a width nor a height attribute, Custom means at least one;
				// the preset loop below replaces either when the displayed size fits a preset box.
				// A 300x150 display matches Small because its width equals 300 and its height
				// stays within 200.
				var imageSize = ImageSize.Custom;

				if (!widthAttrib && !heightAttrib)
					imageSize = ImageSize.Default;

				var imageRealSize = ImageSize.Custom;

				foreach (var size in imageSizes)
				{
					if (width == size.Value.Width && height <= size.Value.Height || 
					    height == size.Value.Height && width <= size.Value.Width)
					{
						imageSize = size.Key;
						break;
					}
				}

				// Picks the first preset reached on either axis by the natural size; a natural
				// size below Small on both axes stays Custom. Since a large image reaches several
				// presets, the first one enumerated wins: natural 700x500 reaches Medium and Small
				// but not Large.
				foreach (var size in imageSizes)
				{
					if (naturalWidth >= size.Value.Width ||
					    naturalHeight >= size.Value.Height)
					{
						imageRealSize = size.Key;
						break;
					}
				}

				callback(new HtmlImageProperty(imageSize, new Size(width, height), new Size(naturalWidth, naturalHeight), imageRealSize, location, altText));
			});
		}

		public void GetListAttributes(HtmlCallback callback)
		{
			this.EvaluateJavaScript("typeof(getListType) != 'undefined' ? getListType() : null", message =>
			{
				using var response = message.Arguments;
				callback(response.GetString(0));
			});
		}

		/// <summary>
		/// Runs the script only when the counter reports the first suspension for the frame: the
		/// page global allowModify becomes false and a marker div with id disallowmodify is
		/// appended to the body, if there is one.
		/// </summary>
		public void SuspendModifyEvents(CefFrame frame)
		{
			if (this.suspendModifyCounter.Inc(frame))
			{
				this.allowModifyEvent = false;
				var script = @"
					allowModify = false;
					var div = document.createElement('div');
					div.id = 'disallowmodify';
					if (document.body)
						document.body.appendChild(div);";
				
				
				this.WebBrowser.ExecuteJavaScript(script, frame);
			}
		}

		/// <summary>
		/// When the counter reports the last resume, the marker div is removed if present;
		/// allowModify is set to true directly only when no marker is found.
		/// </summary>
		public void ResumeModifyEvents(CefFrame frame)
		{
			if (this.suspendModifyCounter.Dec(frame))
			{
				this.allowModifyEvent = true;
				var script = @"
					var div = document.body ? document.getElementById('disallowmodify') : null;
					if (div)
						document.body.removeChild(div);
					else
						allowModify = true;";

				this.WebBrowser.ExecuteJavaScript(script, frame);
			}
		}

		private void refreshContentEditable()
		{
			this.WebBrowser.Editable = !this.readOnly;
		}

		/// <summary>
		/// Spaces become U+00A0 so the inserted name keeps its spacing in the HTML. The page
		/// function receives text, href and then fullAddress, which is not the order of this
		/// method's parameters.
		/// </summary>
		public void SetAtMention(string text, string fullAddress, string href)
		{
			this.WebBrowser.ExecuteJavaScript($"if (setAtMention != 'undefined') {{ setAtMention('{JsUtils.JavaScriptStringEncodeNoXmlEmbed(text.Replace(" ", "\u00A0"))}', '{JsUtils.JavaScriptStringEncodeNoXmlEmbed(href)}', '{JsUtils.JavaScriptStringEncodeNoXmlEmbed(fullAddress)}'); }}");
		}
		
		public void SetHashChannel(string text, string href)
		{
			this.WebBrowser.ExecuteJavaScript($"if (setHashChannel != 'undefined') {{ setHashChannel('{JsUtils.JavaScriptStringEncodeNoXmlEmbed(text.Replace(" ", "\u00A0"))}', '{JsUtils.JavaScriptStringEncodeNoXmlEmbed(href)}'); }}");
		}

		public void SetColonUnicodeEmoji(string text)
		{
			this.WebBrowser.ExecuteJavaScript($"if (setColonUnicodeEmoji != 'undefined') {{ setColonUnicodeEmoji('{JsUtils.JavaScriptStringEncodeNoXmlEmbed(text.Replace(" ", "\u00A0"))}'); }}");
		}

		public void SetColonCustomEmoji(string html)
		{
			this.WebBrowser.ExecuteJavaScript($"if (setColonCustomEmoji != 'undefined') {{ setColonCustomEmoji('{html}'); }}");
		}
		
		public void SetTextWithSuggestions(SuggestionType type, string text)
		{
			switch (type)
			{
				case SuggestionType.AtMention:
					text = "@" + text;
					break;
				case SuggestionType.HashChannel:
					text = "#" + text;
					break;
				case SuggestionType.ColonEmoji:
					break;
				default:
					throw new NotImplementedException();
			}

			this.WebBrowser.ExecuteJavaScript($"if (setTextWithSuggestions != 'undefined') {{ setTextWithSuggestions('{JsUtils.JavaScriptStringEncodeNoXmlEmbed(text)}'); }}");
		}
		public void StopSuggestion()
		{
			this.WebBrowser.ExecuteJavaScript("if (stopSuggestion != 'undefined') { stopSuggestion(); }");
		}

		/// <summary>
		/// bool.ToString gives "True" or "False", and lowering it turns these into the JavaScript
		/// literals true and false.
		/// </summary>
		private void refreshKeyPressEvents()
		{
			string javaScript = String.Format("allowLinksDetect = {0}; capitalizeFirstLetter = {1}; ",
				this.autoDetectURL.ToString().ToLower(),
				this.capitalizeFirstLetter.ToString().ToLower());
			
			this.WebBrowser.ExecuteJavaScript(javaScript);
		}

		/// <summary>
		/// Index 0 of every message is the callback name, and the remaining indexes depend on the
		/// callback. Link, scroll, mouse-up and textModified branches marshal to the UI thread,
		/// while selectionChange, keyPressed and the suggestion and mention branches raise their
		/// events on the thread that delivers the message.
		/// </summary>
		private void webBrowser_JsFunctionCallback(CefProcessMessage message, CefFrame frame)
		{
			using var response = message.Arguments;

			var callbackName = response.GetString(0);

			if (callbackName == "selectionChange")
			{
				if (SelectionChanged != null)
					SelectionChanged(this, EventArgs.Empty);
			}
			else if (callbackName == "linkMouseEnter")
			{
				string href = null;
				string fulladdress = null;
				Rectangle linkRect;
				
				// Turning tooltips off also stops AtMentionMouseEnter and HashChannelMouseEnter,
				// since this return comes before them.
				if (!this.showLinkToolTip)
					return;
				
				href = response.GetString(4);

				if (String.IsNullOrEmpty(href))
					return;

				fulladdress = response.GetString(5);

				LinkType type = GetLinkType(response.GetString(6));
				
				// The page sends CSS coordinates plus a scale factor at index 7; multiplying
				// converts the link rectangle to control pixels.
				double uiScaleFactor = UIUtils.GetScaleFactor(response, 7);
				
				using (var rectDictionary = response.GetDictionary(3))
					linkRect = getRectFromJSRect(rectDictionary, uiScaleFactor);

                Marshalling.SafeBeginInvoke(this, () =>
				{
					if (type == LinkType.Mention && this.AtMentionsEnabled)
					{
						var args = new AtMentionMouseEventArgs(href, fulladdress, linkRect);
						this.AtMentionMouseEnter?.Invoke(this, args);
						
						if (args.Handled)
							return;
					}
					else if (type == LinkType.Channel && this.HashChannelsEnabled)
					{
						var args = new HashChannelMouseEventArgs(href, linkRect);
						this.HashChannelMouseEnter?.Invoke(this, args);
						
						if (args.Handled)
							return;
					}
					
					// The tooltip appears only when Ctrl is not the exact modifier state, so with
					// Ctrl+Shift held it still shows.
					if (Control.ModifierKeys != Keys.Control)
					{
						try
						{
							// Percent escapes such as "%20" are decoded for display; a malformed
							// escape keeps the raw link.
							href = Uri.UnescapeDataString(href);
						}
						catch (UriFormatException)
						{
						}
						
						// LinkUrlNeeded lets the host rewrite the shown link before it is
						// shortened.
						var args = new LinkUrlNeededEventArgs(href);
						OnLinkUrlNeeded(args);

						href = args.Url;

						// A 200-character link becomes its first 128 characters plus an ellipsis,
						// 129 characters in all.
						if (href.Length > 128)
							href = string.Concat(href.AsSpan(0, 128), "…");

						var tooltip = Resources.htmleditorcontrol_base.CtrlClickToFollowLink;

						// On macOS the resource text is rewritten from "Ctrl+" to "Shift+".
						if (OperatingSystem.IsMacOS())
							tooltip = tooltip.Replace("Ctrl+", "Shift+");

						// The tooltip is placed at the link's bottom-left, with X clamped to at
						// least 0 and Y to at most the control height so it stays near the visible
						// area.
						toolTipLink.Show(string.Format("{0}\r\n{1}", href, tooltip), this, Math.Max(0, linkRect.X), Math.Min(linkRect.Bottom, Height));
					}
				});
			}
			else if (callbackName == "linkMouseLeave")
			{
				string href = null;
				string fulladdress = null;
				Rectangle linkRect;

				href = response.GetString(2);

				fulladdress = response.GetString(3);

				LinkType type = GetLinkType(response.GetString(4));

				double uiScaleFactor = UIUtils.GetScaleFactor(response, 5);
				
				using (var rectDictionary = response.GetDictionary(1))
					linkRect = getRectFromJSRect(rectDictionary, uiScaleFactor);

				Marshalling.SafeBeginInvoke(this, () =>
				{
					// A mention needs a non-blank link here, while a channel link is passed on
					// even when blank; unhandled cases end by hiding the tooltip.
					if (type == LinkType.Mention && this.AtMentionsEnabled && !String.IsNullOrWhiteSpace(href))
					{
						var args = new AtMentionMouseEventArgs(href, fulladdress, linkRect);
						this.AtMentionMouseLeave?.Invoke(this, args);
						
						if (args.Handled)
							return;
					}
					else if (type == LinkType.Channel && this.HashChannelsEnabled)
					{
						var args = new HashChannelMouseEventArgs(href, linkRect);
						this.HashChannelMouseLeave?.Invoke(this, args);
						
						if (args.Handled)
							return;
					}

					this.toolTipLink.Hide(this);
				});
			}
			else if (callbackName == "linkClick")
			{
				string href = null;
				string fulladdress = null;
				Rectangle linkRect;

				// Indexes match linkMouseEnter because both callbacks were registered with the
				// same two extra properties.
				href = response.GetString(4);

				fulladdress = response.GetString(5);
				LinkType type = GetLinkType(response.GetString(6));
				
				double uiScaleFactor = UIUtils.GetScaleFactor(response, 7);
				
				using (var rectDictionary = response.GetDictionary(3))
					linkRect = getRectFromJSRect(rectDictionary, uiScaleFactor);

				Marshalling.SafeBeginInvoke(this, () =>
				{
					if (type == LinkType.Mention && this.AtMentionsEnabled && !String.IsNullOrWhiteSpace(href))
					{
						var args = new AtMentionMouseEventArgs(href, fulladdress, linkRect);
						this.AtMentionMouseClick?.Invoke(this, args);
						
						if (args.Handled)
							return;
					}
					else if (type == LinkType.Channel && this.HashChannelsEnabled)
					{
						var args = new HashChannelMouseEventArgs(href, linkRect);
						this.HashChannelMouseClick?.Invoke(this, args);
						
						if (args.Handled)
							return;
					}
					
					// Navigation happens only with exactly Ctrl held and a non-empty link, and
					// Load navigates this browser itself to the link.
					if (Control.ModifierKeys == Keys.Control)
					{
						if (!String.IsNullOrEmpty(href))
						{
							this.Load(href);
						}
					}
				});
			}
			else if (callbackName == "windowScroll")
			{
				// A scroll moves the link away from the tooltip's position, so the tooltip is
				// hidden instead of being left out of place.
				this.BeginInvoke(new MethodInvoker(() => this.toolTipLink.Hide(this)));
			}
			else if (callbackName == "mouseUp")
			{
				// A mouse up after PaintFormat applies the stored format to the new selection.
				// Whether or not painting was active, cancelPaintFormat then ends painting mode,
				// so one click uses the painter once.
				this.BeginInvoke(new MethodInvoker(() =>
				{
					if (this.formatPainting && this.paintFormatInfo != null)
					{
						// The format is copied to a local first because cancelPaintFormat, below,
						// nulls the field before the asynchronous font callback runs.
						var info = this.paintFormatInfo;

						GetFontAttributes(prop =>
						{
							// remove all styles
							this.execCommandText("bold");
							this.execCommandText("italic");
							this.execCommandText("underline");
							this.execCommandText("strikethrough");

							if (prop.Bold == info.FontStyle.Bold)
							{
								this.FormatBold();
								ExecuteJavaScriptWithTest("removeContainingFormatTags('b');");
							}

							if (prop.Italic == info.FontStyle.Italic)
							{
								this.FormatItalic();
								ExecuteJavaScriptWithTest("removeContainingFormatTags('i');");
							}

							if (prop.Underline == info.FontStyle.Underline)
							{
								this.FormatUnderline();
								ExecuteJavaScriptWithTest("removeContainingFormatTags('u');");
							}

							if (prop.Strikeout == info.FontStyle.Strikeout)
							{
								this.FormatStrikeout();
								ExecuteJavaScriptWithTest("removeContainingFormatTags('s');");
							}

							// Subscript and superscript are toggled only when they differ from the
							// target, without the first pass used for the other styles.
							if (prop.Subscript != info.FontStyle.Subscript)
								this.FormatSubscript();
							
							if (prop.Superscript != info.FontStyle.Superscript)
								this.FormatSuperscript();
							
							this.SetFont(info.FontStyle.Name);
							// The size is rounded to one decimal before use: 13.333 becomes
							// 133.33, rounds to 133 and ends as 13.3.
							this.SetFontSize((float)Math.Round(info.FontStyle.RealSize * 10) / 10, info.FontStyle.RealSizeUnit);

							//Text color
							if (!info.TextColor.IsEmpty)
								this.SetFontColor(info.TextColor);

							//Background color
							this.SetHighlightColor(info.BackColor);
						});
					}

					this.cancelPaintFormat();
				}));
			}
			else if (callbackName == "textModified")
			{
				this.BeginInvoke(new MethodInvoker(() =>
				{
					if (this.Modified != null)
						this.Modified(this, EventArgs.Empty);
				}));
			}
			else if (callbackName == "keyPressed")
			{
				// Only the first character of the reported string is raised; a null or empty
				// string raises nothing. Going through OnKeyPress also feeds the pre-load buffer.
				var str = response.GetString(1);
				var chr = str?.FirstOrDefault();

				if (chr != null)
					this.OnKeyPress(new KeyPressEventArgs(chr.Value));
			}
			else if (callbackName == "startSuggestion")
			{
				// Index 1 is the type, 2 to 4 are start X, top and bottom, and 5 is the scale
				// factor. With factor 1.5 a start of 100 becomes 150.
				var sugType = GetSuggestionType(response.GetString(1));
				double uiScaleFactor = UIUtils.GetScaleFactor(response, 5);
				var start = (int)(response.GetDouble(2) * uiScaleFactor);
				var top = (int)(response.GetDouble(3) * uiScaleFactor);
				var bottom = (int)(response.GetDouble(4) * uiScaleFactor);
				
				var pointTop = new Point(start, top);
				var pointBottom = new Point(start, bottom);

				var args = new StartSuggestionEventArgs(sugType, pointTop, pointBottom);

                this.StartSuggestion?.Invoke(this, args);
			}
			else if (callbackName == "updateSuggestion")
			{
				var sugType = GetSuggestionType(response.GetString(1));

				var text = response.GetString(2) ?? string.Empty;
				var position = response.GetInt(3);

				// The trigger character is stripped only when it matches the type: a mention
				// "@ann" at position 4 becomes "ann" at 3, while "ann" without "@" stays as it is.
				if (((sugType == SuggestionType.AtMention && text.StartsWith('@')) ||
				     (sugType == SuggestionType.HashChannel && text.StartsWith('#')) ||
				     (sugType == SuggestionType.ColonEmoji && text.StartsWith(':'))))
				{
					text = text.Substring(1);
					position--;
				}

				var oldValue = response.GetString(4) ?? string.Empty;
				var oldPosition = response.GetInt(5);

				if (((sugType == SuggestionType.AtMention && oldValue.StartsWith('@')) ||
				     (sugType == SuggestionType.HashChannel && oldValue.StartsWith('#')) ||
				     (sugType == SuggestionType.ColonEmoji && oldValue.StartsWith(':'))))
				{
					oldValue = oldValue.Substring(1);
					oldPosition--;
				}

				double uiScaleFactor = UIUtils.GetScaleFactor(response, 9);

				var start = (int)(response.GetDouble(6) * uiScaleFactor);
				var top = (int)(response.GetDouble(7) * uiScaleFactor);
				var bottom = (int)(response.GetDouble(8) * uiScaleFactor);

				var pointTop = new Point(start, top);
				var pointBottom = new Point(start, bottom);

				var args = new UpdateSuggestionEventArgs(sugType, text, position, oldValue, oldPosition, pointTop, pointBottom);

                this.UpdateSuggestion?.Invoke(this, args);
			}
			else if (callbackName == "removeAtMention")
			{
				// A blank link is ignored, so subscribers never get an empty Url.
				var url = response.GetString(1);
				
				if (string.IsNullOrWhiteSpace(url))
				{
					return;
				}
				
				var args = new RemoveAtMentionEventArgs(url);

				this.RemoveAtMention?.Invoke(this, args);
			}
			else if (callbackName == "newAtMention")
			{
				var url = response.GetString(1);
				
				if (string.IsNullOrWhiteSpace(url))
				{
					return;
				}
				
				this.NewAtMention?.Invoke(this, new NewAtMentionEventArgs(url));
			}
			else if (callbackName == "cancelSuggestion")
			{
                this.CancelSuggestion?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// A main-frame load resets the ready state and drops all per-frame suspensions. Every
		/// frame is then suspended, and the ResumeModifyEvents call in the injection branch of
		/// OnDocumentChange balances it for that frame.
		/// </summary>
		private void WebBrowser_LoadStarted(object sender, LoadStartEventArgs e)
		{
			if (e.Frame.IsMain)
			{
				this.loaded = false;
				this.suspendModifyCounter.Clear();
			}

			this.SuspendModifyEvents(e.Frame);
		}

		/// <summary>
		/// Before the editor is ready, the first ordinary change runs the injection branch and then
		/// the base handler at the end. Once ready, the base handler runs inside the loaded branch,
		/// which returns so it is not called twice. LinksAssignNeeded only reattaches link
		/// callbacks before reaching the base handler.
		/// </summary>
		protected override void OnDocumentChange(DocumentChangeEventArgs e)
		{
			if (e.ChangeType == DocumentChangeType.LinksAssignNeeded)
			{
				ExecuteJavaScriptWithTest("setLinksCallbacks()");
			}
			else
			{
				if (this.loaded)
				{
					base.OnDocumentChange(e);
					
					if (e.ChangeType == DocumentChangeType.Navigated || e.ChangeType == DocumentChangeType.Loaded)
					{
						this.refreshContentEditable();
						this.refreshKeyPressEvents();
					}

					// Navigated additionally reruns the page's assignEvents, after the editable
					// and key settings have been pushed again.
					if (e.ChangeType == DocumentChangeType.Navigated)
						this.WebBrowser.ExecuteJavaScript("assignEvents()");

					return;
				}
				else
				{
					// Callbacks are registered before the scripts are injected so the page has
					// them from its first event.
					this.assignJSCallbacks();

					Assembly assembly = Assembly.GetExecutingAssembly();
					Stream stream_table = assembly.GetManifestResourceStream("HtmlEditorControl.HtmlEditorBrowser_table.js");
					StreamReader tableStream = new StreamReader(stream_table);
					Stream stream_main = assembly.GetManifestResourceStream("HtmlEditorControl.HtmlEditorBrowser_main.js");
					StreamReader mainStream = new StreamReader(stream_main);
					Stream stream_image = assembly.GetManifestResourceStream("HtmlEditorControl.HtmlEditorBrowser_image.js");
					StreamReader imageStream = new StreamReader(stream_image);
					// The shared editor script comes from the assembly that holds
					// WebBrowserJsUtils, not from this one.
					Stream streamShared = typeof(WebBrowserJsUtils).Assembly.GetManifestResourceStream("MailClient.SharedJS.HtmlEditor_shared.js");
					StreamReader sharedHtmlEditorJsStream = new StreamReader(streamShared);

					// The scripts run in this order, table, main, image, shared, each with its own
					// name; the globals below are set only after all four.
					this.ExecuteJavaScript(tableStream.ReadToEnd(), "editor_table");
					this.ExecuteJavaScript(mainStream.ReadToEnd(), "editor_main");
					this.ExecuteJavaScript(imageStream.ReadToEnd(), "editor_image");
					this.ExecuteJavaScript(sharedHtmlEditorJsStream.ReadToEnd(), "editor_shared");

					// Passed to the page so sizes it writes use the same unit as the UI font
					// setting.
					string fontUnits = CommonUIUtils.UIFontUnit == GraphicsUnit.Pixel ? "px" : "pt";
					
					string javaScript = $@"
							transparentSelectionStyleName = '{this.TransparentSelectionStyleName}'; 
							allowModify = {this.allowModifyEvent.ToString().ToLower()};	
							dragDropSelectionId = '{HtmlEditorBrowser.dragDropSelectionId}';
							tableDesignStyleName = '{this.TableDesignStyleName}';
							RESIZE_BAR_CLASS = '{HtmlEditorBrowser.tableResizeBarsClassName}';
							regex = /{"(\\b((?:https?|ftp|ssh)://|www\\.|ftp\\.|mailto:)((?:\\([-\\p{Letter}+&@#/%=~_\\[\\];|$\\*0-9?!:,.]*\\)|[-\\p{Letter}+&@#/%=~_\\[\\];|$\\*0-9?!:,.'])*(?:\\([-\\p{Letter}+&@#/%=~_\\[\\];|$\\*0-9?!:,.]*\\)|[-\\p{Letter}+&@#/%=~_\\[\\];|$\\*0-9])))".Replace("/", "\\/")}/iu;
							fontUnits = '{fontUnits}';";

					this.ExecuteJavaScript(javaScript, "editor");
					// Each lookup runs before its enabled flag is resent, so existing mentions,
					// channels and emojis in the document are found even when the feature flag
					// changed before loading.
					this.ExecuteJavaScript("lookupExistingMentions(); atMentionsEnabled = " + (this.atMentionsEnabled ? "true" : "false") + ";");
					this.ExecuteJavaScript("lookupExistingChannels(); hashChannelsEnabled = " + (this.hashChannelsEnabled ? "true" : "false") + ";");
					this.ExecuteJavaScript("lookupExistingEmojis(); colonEmojisEnabled = " + (this.colonEmojisEnabled ? "true" : "false") + ";");
					this.InsertStyle(this.tableStyle, this.TableDesignStyleName);
					
					this.refreshContentEditable();
					this.refreshKeyPressEvents();

					if (!loaded)
					{
						// Outside macOS the caret is first placed at the start of the body. loaded
						// is set before the buffered text is inserted, so key presses from then on
						// go to the editor instead of the buffer.
						if (!RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
							this.SetCaretOnStart();

						loaded = true;

						if (this.beforeLoadTextBuilder != null)
							this.SetSelectedText(this.beforeLoadTextBuilder.ToString());
					}

					// This resume balances the suspension from LoadStarted, so edits are reported
					// only after injection is complete.
					this.ResumeModifyEvents(e.Frame);

					// If the current input language is right-to-left, the new document starts in
					// right-to-left mode; an unknown culture id is ignored and leaves the default
					// direction.
					short keyboardLang = CommonUIUtils.GetCurrentInputLanguage(0);

					try
					{
						CultureInfo currentCulture = CultureInfo.GetCultureInfo(keyboardLang);

						if (currentCulture.TextInfo.IsRightToLeft)
						{
							FormatRtL();
						}
					}
					catch (CultureNotFoundException)
					{
						// ignored
					}
				}
			}
			
			base.OnDocumentChange(e);
		}

		/// <summary>
		/// While editable, every key counts as an input key so arrows, Tab and similar keys reach
		/// the browser instead of being used for dialog navigation.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			if (ReadOnly)
				return base.IsInputKey(keyData);
			return true;
		}

		/// <summary>
		/// Cut, copy and paste messages go to this control's own handlers. Paste falls through to
		/// the base only when PasteInternal returns false, which it never does in this class.
		/// Select all runs both this control's handler and the base one.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				case NativeMethods.WM_CUT:
					this.Cut();
					return;
				case NativeMethods.WM_COPY:
					this.Copy();
					return;
				case NativeMethods.WM_PASTE:
					if (this.PasteInternal())
						return;
					break;
				case NativeMethods.WM_SELECTALL:
					this.SelectAll();
					break;
			}

			base.WndProc(ref m);
		}

		/// <summary>
		/// Copy is handled before the ReadOnly check, so it works in read-only mode, while every
		/// other branch is reached only when editable.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			KeyEventArgs e = new KeyEventArgs(keyData);

			if (e.KeyData.IsCopy())
			{
				// With shortcuts off, Ctrl+C goes to the base handler but still counts as handled;
				// other chords that IsCopy accepts still call Copy.
				if (!this.ShortcutsEnabled && e.KeyCode == Keys.C)
				{
					base.ProcessCmdKey(ref msg, keyData);

					return true;
				}
				
				this.Copy();
				return true;
			}
			else if (this.ReadOnly)
			{
				return base.ProcessCmdKey(ref msg, keyData);
			}
			else if (e.KeyData.IsPastePlain())
			{
				if (!this.ShortcutsEnabled)
				{
					base.ProcessCmdKey(ref msg, keyData);

					return true;
				}
				
				this.PastePlain();
				return true;
			}
			else if (e.KeyData.IsPaste())
			{
				if (!this.ShortcutsEnabled && e.KeyCode == Keys.V)
				{
					base.ProcessCmdKey(ref msg, keyData);

					return true;
				}
				
				return this.PasteInternal();
			}
			else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.F)
			{
				if (!this.ShortcutsEnabled)
				{
					base.ProcessCmdKey(ref msg, keyData);

					return true;
				}
				
				this.ShowFindReplaceDialog(false);
				return true;
			}
			else if (e.KeyData.IsCut())
			{
				if (!this.ShortcutsEnabled)
				{
					base.ProcessCmdKey(ref msg, keyData);

					return true;
				}
				
				this.Cut();
				return true;
			}
			else if (e.KeyData.IsUndo())
			{
				if (!this.ShortcutsEnabled)
				{
					base.ProcessCmdKey(ref msg, keyData);

					return true;
				}
				
				this.Undo();
				return true;
			}
			else if (e.KeyData.IsRedo())
			{
				if (!this.ShortcutsEnabled)
				{
					base.ProcessCmdKey(ref msg, keyData);

					return true;
				}
				
				this.Redo();
				return true;
			}
			else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.I)
			{
				if (this.ShortcutsFormattingEnabled)
					this.FormatItalic();

				return true;
			}
			else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.U)
			{
				if (this.ShortcutsFormattingEnabled)
					this.FormatUnderline();

				return true;
			}
			else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.B)
			{
				if (this.ShortcutsFormattingEnabled)
					this.FormatBold();

				return true;
			}
			else if (e.Modifiers == (Keys.Control | Keys.Shift) && e.KeyCode == Keys.L)
			{
				if (this.ShortcutsFormattingEnabled)
					this.InsertUnorderedList("disc");
				return true;
			}
			else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.OemCloseBrackets)
			{
				// ]
				this.ChangeFontSize(1);
				return true;
			}
			else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.OemOpenBrackets)
			{
				// [
				this.ChangeFontSize(-1);
				return true;
			}
			else if (e.Modifiers == (Keys.Control | Keys.Shift) && e.KeyCode == Keys.Space)
			{
				// acts like a non-breaking space
				this.WebBrowser.SetSelectedHtml("&nbsp;");
				return true;
			}
			else if (e.Modifiers == Keys.Shift && e.KeyCode == Keys.Tab)
			{
				string javaScript = @"
								var ret = false;
								if (typeof(findNextPlaceholder) !== 'undefined' && findNextPlaceholder(true))
									{ret = true;} //do nothing, next placeholder was selected in JS
								else if (document.queryCommandState('InsertOrderedList') || document.queryCommandState('InsertUnorderedList')) 
								{ 
									document.execCommand('outdent', false, null);
									ret = true;
								}
								else
								{
									var selection = document.getSelection();
									
									if (selection.toString().length == 0 && selection.rangeCount > 0)
									{
										var rng = selection.getRangeAt(0);
										if (rng.startOffset >=4)
										{
											rng.setStart(rng.startContainer, rng.startOffset - 4);
											if (rng.toString().trim() == '')
											{
												rng.deleteContents();
												ret = true;
											}
										}

										if (!ret)
											selection.collapseToEnd();
									}
								}

								ret; ";
				this.EvaluateJavaScript(javaScript, message =>
				{
					using var response = message.Arguments;
					var handled = response.GetBool(0);

					this.BeginInvoke(new MethodInvoker(() =>
					{
						this.OnKeyDown(new KeyEventArgs(Keys.Shift | Keys.Tab) {Handled = handled});
					}));
				});
				// The key is reported as handled at once, while OnKeyDown runs later when the
				// script result arrives.
				return true;
			}
			else if (e.KeyCode == Keys.Tab && !this.ImmHasMarkedText())
			{
				string javaScript = @"if(typeof(findNextPlaceholder) !== 'undefined' && findNextPlaceholder(false))
										{} //do nothing, next placeholder was selected in JS
									else if (document.queryCommandState('InsertOrderedList') || document.queryCommandState('InsertUnorderedList')) 
										document.execCommand('indent', false, null);
									else if (typeof(getTable) !== 'undefined' && getTable())
										moveToNextTableCell();
									else
										document.execCommand('InsertText', false, '    ');";
				this.ExecuteJavaScript(javaScript);
				return true;
			}
			else if (e.KeyCode == Keys.Space && e.Modifiers == Keys.Control)
			{
				// remove formatting
				FormatRemove();
				return true;
			}
			else
			{
				if (this.ShortcutsEnabled && this.ShortcutsFormattingEnabled)
				{
					if (e.Modifiers == Keys.Control && e.KeyCode == Keys.K)
					{
						InsertLink();
						return true;
					}
					else if (e.KeyData.HasDisjointModifier() && e.Shift && e.KeyCode == Keys.I)
					{
						InsertImage();
						return true;
					}
					else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.M)
					{
						InsertImageAsLink();
						return true;
					}
				}
					
				// Ctrl+Shift with key code 161 down (high bit of GetKeyState) and no other key
				// pressed marks right-to-left; the same with key code 160 marks left-to-right.
				// Nothing changes until OnKeyUp sees the chord released.
				if (e.KeyData.HasDisjointModifier() && (WinApi.Win32.GetKeyState(161) & 0x8000) == 0x8000)
				{
					if (this.countPressedKeysWithoutCtrlShift() == 0)
					{
						formatRtl = true;
						return true;
					}
				}
				else if (e.KeyData.HasDisjointModifier() && (WinApi.Win32.GetKeyState(160) & 0x8000) == 0x8000)
				{
					if (this.countPressedKeysWithoutCtrlShift() == 0)
					{
						formatLtr = true;
						return true;
					}
				}

				// While editable, Delete returns false so it goes to the browser as an ordinary
				// key.
				if (!this.ReadOnly && e.KeyData.Compat() == Keys.Delete)
					return false;
				else
					return base.ProcessCmdKey(ref msg, keyData);
			}
		}
		
		/// <summary>
		/// True only while the macOS text input client has uncommitted marked text; a null context
		/// or client gives false.
		/// </summary>
		private bool ImmHasMarkedText()
		{
			return AppKit.NSTextInputContext.CurrentInputContext?.Client?.HasMarkedText == true;
		}

		/// <summary>
		/// Releasing Ctrl+Shift applies the direction marked in ProcessCmdKey, and only when the
		/// native name of the current input language contains right-to-left text. Both flags are
		/// reset on every key up, so pressing another key first drops a pending switch.
		/// </summary>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			if ((e.KeyData == (Keys.Control | Keys.ShiftKey)) || (e.KeyData == (Keys.Shift | Keys.ControlKey)))
			{
				if (this.formatLtr || this.formatRtl)
				{
					short keyboardLang = CommonUIUtils.GetCurrentInputLanguage(0);

					try
					{
						CultureInfo currentCulture = CultureInfo.GetCultureInfo(keyboardLang);
						var rtlRanges = new List<TextRange>(currentCulture.NativeName.GetRtlRanges());

						if (rtlRanges.Count > 0)
						{
							if (formatRtl)
							{
								FormatRtL();
								e.Handled = true;
							}
							else if (formatLtr)
							{
								FormatLtR();
								e.Handled = true;
							}
						}
					}
					catch (CultureNotFoundException)
					{
						// ignored
					}
				}
			}
			
			this.formatRtl = this.formatLtr = false;
			
			base.OnKeyUp(e);
		}

		/// <summary>
		/// Before loading finishes, typed characters are kept for insertion once the scripts are
		/// ready.
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (!this.loaded)
			{
				if (this.beforeLoadTextBuilder == null)
					this.beforeLoadTextBuilder = new StringBuilder();

				this.beforeLoadTextBuilder.Append(e.KeyChar);
			}
		}

		/// <summary>
		/// Lets callers report a change made without the page noticing, as the image-size setters
		/// do after their scripts.
		/// </summary>
		public void RaiseModified()
		{
			if (this.Modified != null)
				this.Modified(this, EventArgs.Empty);
		}

		/// <summary>
		/// Both HTML and plain text go to the clipboard before the selection is cleared; if the
		/// clipboard throws, the selection is kept.
		/// </summary>
		public void Cut()
		{
			if (this.Browser == null) return;
			CefFrame frame = this.Browser.GetFocusedFrame();

			this.GetSelectedHtmlAndText((selectedHtml, selectedText) =>
			{
				if (!string.IsNullOrEmpty(selectedHtml))
				{
					try
					{
						ClipboardHelper.CopyToClipboard(selectedHtml, selectedText);
						this.SetSelectedText(String.Empty);
					}
					catch (ExternalException)
					{
						// ignore if external exceptions triggered...
					}
				}

			});
		}

		/// <summary>
		/// Rich paste when formatting shortcuts or EnablePaste are on, plain paste otherwise; the
		/// true result marks the key or message as handled.
		/// </summary>
		protected virtual bool PasteInternal()
		{
			if (this.ShortcutsFormattingEnabled || EnablePaste)
				this.Paste();
			else
				this.PastePlain();
			
			return true;
		}

		/// <summary>
		/// PasteNeeded chooses the mode. Cancel does nothing, User pastes the HTML the subscriber
		/// supplied, and every other mode reads the clipboard itself. Without a BeforePaste
		/// subscriber the system modes use the frame's native paste, so no HTML is rewritten.
		/// </summary>
		public void Paste()
		{
			PasteNeededEventArgs e = new PasteNeededEventArgs();

			if (this.PasteNeeded != null)
			{
				this.PasteNeeded(this, e);
			}

			// Skip the paste
			if (e.Mode == PasteMode.Cancel)
			{
				// Do nothing
			}
			// User paste
			else if (e.Mode == PasteMode.User)
			{
				if (this.BeforePaste != null)
					this.BeforePaste(this, e);

				this.PasteHtmlSmart(e.PasteHtml);
			}

			// System paste
			else
			{
				if (this.BeforePaste == null)
				{
					if (this.Browser != null)
						this.Browser.GetMainFrame().Paste();

					return;
				}

				try
				{
					PasteEventArgs args = null;

					IDataObject dataObject = Clipboard.GetDataObject();
					
					// Check for HTML
					if (e.Mode != PasteMode.SystemNoFormat
					    && dataObject?.GetDataPresent("HTML Format") == true)
					{
						var html = ClipboardHelper.GetHtmlFromDataObject(dataObject);
						
						args = new PasteEventArgs();
						args.PasteHtml = html ?? string.Empty;
					}
					// Check for Plain
					else if (dataObject?.GetDataPresent("Text") == true)
					{
						args = new PasteEventArgs();
						args.PasteHtml = HtmlEscapePlain(Clipboard.GetText());
					}

					// When neither HTML nor text is on the clipboard, or the clipboard throws,
					// execution reaches the native paste below.
					if (args != null)
					{
						this.BeforePaste(this, args);
						this.PasteHtmlSmart(args.PasteHtml);
						
						ExecuteJavaScriptWithTest("setLinksCallbacks()");
						
						return;
					}
				}
				catch (ExternalException)
				{
				}
				
				if (this.Browser != null)
					this.Browser.GetMainFrame().Paste();
			}

			ExecuteJavaScriptWithTest("setLinksCallbacks()");
		}
		
		/// <summary>
		/// Without a subscriber the text is inserted as plain text. With one, the escaped text
		/// wrapped in a span is offered to BeforePaste; if the subscriber leaves it equal, the
		/// plain text is inserted, otherwise the returned HTML is pasted. pasted is passed on only
		/// in that HTML case.
		/// </summary>
		public void PastePlain(Action<bool> pasted = null)
		{
			try
			{
				if (Clipboard.ContainsText())
				{
					string plain = Clipboard.GetText();

					if (this.BeforePaste != null)
					{
						var escapedString = string.Format("<span>{0}</span>", HtmlEscapePlain(plain));
						var args = new PasteEventArgs() {PasteHtml = escapedString};

						this.BeforePaste(this, args);

						if (args.PasteHtml == escapedString)
							this.SetSelectedText(plain);
						else
							this.PasteHtmlSmart(args.PasteHtml, pasted);
					}
					else
						this.SetSelectedText(plain);
				}
			}
			catch (ExternalException)
			{
				MessageBox.Show(Resources.htmleditorcontrol_base.PasteOperationFailed, Resources.htmleditorcontrol_base.PasteFailed, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// After undoing, the page scrolls to the selection and the link tooltip is hidden, since
		/// the content under it may have changed.
		/// </summary>
		public void Undo()
		{
			if (this.Browser != null)
			{
				this.Browser.GetMainFrame().Undo();

				this.ExecuteJavaScript("scrollToSelectionElement();");
				
				this.toolTipLink.Hide(this);
			}
		}

		public void Redo()
		{
			if (this.Browser != null)
			{
				this.Browser.GetMainFrame().Redo();

				this.ExecuteJavaScript("scrollToSelectionElement();");
			}
		}

		public void SelectAll()
		{
			this.Browser.GetMainFrame().SelectAll();
		}

		public void InsertLine()
		{
			this.execCommand("InsertHorizontalRule");
		}

		/// <summary>
		/// The symbol picker opens with the font at the caret, or the control's font when that name
		/// is not an installed family. Only one picker exists at a time; a second call restores the
		/// open one instead of creating another.
		/// </summary>
		public void InsertSymbol()
		{
			GetFontAttributes(font =>
			{
				this.BeginInvoke(new MethodInvoker(() =>
				{
					FontFamily fontFamily = null;
					try
					{
						fontFamily = new FontFamily(font.Name);
					}
					catch (ArgumentException)
					{
						fontFamily = this.Font.FontFamily;
					}

					SynchronizationContext.Current?.Post(_ =>
					{
						if (this.insertSymbolForm == null)
						{
							this.insertSymbolForm = new FormInsertSymbol(fontFamily);
							this.insertSymbolForm.SymbolSelected += FormInsertSymbol_SymbolSelected;
							this.insertSymbolForm.FormClosed += InsertSymbolForm_FormClosed;
							this.insertSymbolForm.Show(this);
						}
						else
						{
							this.insertSymbolForm.Restore();
						}
					}, null);
				}));
			});
		}

		/// <summary>
		/// The placeholder is followed by a non-breaking space so typing continues outside the
		/// span, and addPlaceholderCallbacks then gives the new span its page handlers.
		/// </summary>
		public void InsertPlaceholder()
		{
			using (FormAddPlaceholder form = new FormAddPlaceholder())
			{
				var showResult = form.ShowDialog(this);

				if (showResult == DialogResult.OK)
				{
					this.SetSelectedHtml("<span class=\"_em_placeholder\">" + form.Result + "</span>&nbsp;");

					this.ExecuteJavaScript("addPlaceholderCallbacks();");
				}
			}
		}

		public void AddMention()
		{
			this.ExecuteJavaScript("insertNewMention()");
		}

		public void AddChannel()
		{
			this.ExecuteJavaScript("insertNewChannel()");
		}

		/// <summary>
		/// The dialog starts with the selected text and drives the document through the four
		/// delegates, each of which runs its own script.
		/// </summary>
		public void ShowFindReplaceDialog(bool replace)
		{
			this.GetSelectedText(text =>
			{
				this.BeginInvoke(new MethodInvoker(() =>
				{
					string selectedText = text;

					using (FormFindAndReplace findReplace = new FormFindAndReplace(selectedText, new FindReplaceResetDelegate(this.FindReplaceReset), new FindNextDelegate(this.FindNext), new FindReplaceOneDelegate(this.FindReplaceOne), new FindReplaceAllDelegate(this.FindReplaceAll), replace))
					{
						findReplace.ShowDialog(this);
					}
				}));
			});
		}

		public void FindReplaceReset()
		{
			this.SetCaretOnStart();
		}

		/// <summary>
		/// window.find searches from the current selection onward. When nothing more is found, the
		/// user is told and the caret goes back to the start, so the next search begins at the top.
		/// </summary>
		public void FindNext(string findText, bool matchCase)
		{
			string javaScript = "window.find('" + JsUtils.JavaScriptStringEncodeNoXmlEmbed(findText) + "', " + matchCase.ToString().ToLower() + "); ";

			this.EvaluateJavaScript(javaScript, message =>
			{
				using var response = message.Arguments;
				if (!response.GetBool(0))
				{
					this.BeginInvoke(new MethodInvoker(() =>
					{
						MessageBox.Show(Resources.htmleditorcontrol_base.NoMoreOccurrencesFound, Resources.htmleditorcontrol_base.FindAndReplace3, MessageBoxButtons.OK, MessageBoxIcon.Information);
						this.FindReplaceReset();
					}));
				}
			});
		}

		/// <summary>
		/// If the selected text already equals the search text exactly, it is replaced without
		/// searching; otherwise the next match is found and replaced. A false result means no
		/// replacement was made.
		/// </summary>
		public void FindReplaceOne(string findText, string replaceText, bool matchCase)
		{
			string javaScript = 
				"var sel = document.getSelection().toString(); " +
				"var findText = '" + JsUtils.JavaScriptStringEncodeNoXmlEmbed(findText) + "'; " +
				"var success = false;" +
				"if (sel == findText)" +
				"	success = true;" +
				"else" +
				"	success = window.find(findText, " + matchCase.ToString().ToLower() + "); " +
				"if (success) document.execCommand('InsertText', false, '" + JsUtils.JavaScriptStringEncodeNoXmlEmbed(replaceText) + "'); success;";

			this.EvaluateJavaScript(javaScript, message =>
			{
				using var response = message.Arguments;
				if (!response.GetBool(0))
				{
					this.BeginInvoke(new MethodInvoker(() =>
					{
						MessageBox.Show(Resources.htmleditorcontrol_base.AllOccurrencesHaveBeen, Resources.htmleditorcontrol_base.FindAndReplace, MessageBoxButtons.OK, MessageBoxIcon.Information);
						this.FindReplaceReset();
					}));
				}
			});
		}

		/// <summary>
		/// Replaces matches one by one, each InsertText leaving the caret after its replacement,
		/// and reports the count.
		/// </summary>
		public void FindReplaceAll(string findText, string replaceText, bool matchCase)
		{
			string javaScript =
				"var count = 0;" +
				"var replace = '" + JsUtils.JavaScriptStringEncode(replaceText) + "';" +
				"while(window.find('" + JsUtils.JavaScriptStringEncode(findText) + "', " + matchCase.ToString().ToLower() + ")) {" +
				"	count++;" +
				"	document.execCommand('InsertText', false, replace); " +
				"}" +
				"count;";

			this.EvaluateJavaScript(javaScript, message =>
			{
				using var response = message.Arguments;
				var found = response.GetInt(0);

				this.BeginInvoke(new MethodInvoker(() =>
				{
					MessageBox.Show(String.Format(Resources.htmleditorcontrol_base.OccurrencesReplaced, found), Resources.htmleditorcontrol_base.FindAndReplace2, MessageBoxButtons.OK, MessageBoxIcon.Information);
					this.FindReplaceReset();
				}));
			});
		}

		/// <summary>
		/// The dialog's text is inserted as plain text, not parsed as HTML.
		/// </summary>
		public void ShowInsertTextDialog()
		{
			using (FormEditHtml xForm = new FormEditHtml())
			{
				xForm.HTML = "";
				xForm.ReadOnly = false;
				xForm.SetCaption(Resources.htmleditorcontrol_base.EnterText);
				if (xForm.ShowDialog(this) == DialogResult.OK)
				{
					this.SetSelectedText(xForm.HTML);
				}
			}
		}

		public void ShowInsertHtmlDialog()
		{
			using (FormEditHtml xForm = new FormEditHtml())
			{
				xForm.HTML = "";
				xForm.ReadOnly = false;
				xForm.SetCaption(Resources.htmleditorcontrol_base.EnterHtml);
				if (xForm.ShowDialog(this) == DialogResult.OK)
				{
					this.SetSelectedHtml(xForm.HTML);
				}
			}
		}

		/// <summary>
		/// With no selection the whole body is edited, otherwise only the selected HTML.
		/// </summary>
		public void EditHtml()
		{
			this.GetSelectedText(text =>
			{
				if (string.IsNullOrEmpty(text))
					this.HtmlContentsEdit();
				else
					this.HtmlSelectedContentsEdit();
			});
		}

		/// <summary>
		/// The cleaned body HTML is formatted for the dialog, and a confirmed edit replaces the
		/// whole body.
		/// </summary>
		public void HtmlContentsEdit()
		{
			this.GetCleanedInnerHtml(html =>
			{
				this.BeginInvoke(new MethodInvoker(() =>
				{
					using (FormEditHtml xForm = new FormEditHtml())
					{
						xForm.HTML = html.FormatHtml();
						xForm.ReadOnly = false;
						xForm.SetCaption(Resources.htmleditorcontrol_base.EditHtml);

						if (xForm.ShowDialog(this) == DialogResult.OK)
						{
							this.SetInnerHtml(xForm.HTML);
						}
					}
				}));
			});
		}

		public void HtmlSelectedContentsEdit()
		{
			this.GetCleanedSelectedHtml(html =>
			{
				this.BeginInvoke(new MethodInvoker(() =>
				{
					using (FormEditHtml xForm = new FormEditHtml())
					{
						xForm.HTML = html.FormatHtml();
						xForm.ReadOnly = false;
						xForm.SetCaption(Resources.htmleditorcontrol_base.EditHtml);

						if (xForm.ShowDialog(this) == DialogResult.OK)
						{
							this.SetSelectedHtml(xForm.HTML);
						}
					}
				}));
			});
		}

		public void InsertDateTime()
		{
			DateTime dt = DateTime.Now;
			this.SetSelectedText(DateTimeUtils.ToLongDateString(dt) + " " + DateTimeUtils.ToLongTimeString(dt));
		}

        /// <summary>
        /// Edits the table at the caret if there is one, otherwise prompts for a new table.
        /// </summary>
        public void InsertOrEditTable()
        {
            this.EvaluateJavaScript("typeof(getTable) !== 'undefined' ? getTable() != null : false;", message =>
            {
                using var response = message.Arguments;
                if (response.GetBool(0))
                    this.TableEdit();
                else
                    this.InsertTablePrompt();
            });
        }

        public void Cleanup()
        {
	        this.ExecuteJavaScriptWithTest("clearBars();");
        }

        /// <summary>
        /// Reads the table at the caret into an 11-entry array, fills the properties dialog with it
        /// and rebuilds the table from the dialog's result through CreateOrEditTable in edit mode.
        /// </summary>
        private void TableEdit()
        {
	        string javaScript = @"
				var table = getTable();
				var arr = new Array();
				if (table)
				{
					arr.push(table.caption != null ? table.caption.innerText : '');
					arr.push(table.caption != null ? table.caption.align : '');
					arr.push(table.align);
					arr.push(table.border);
					arr.push(table.rows.length > 0 ? table.rows[0].cells.length : 0);
                    arr.push(table.rows.length);
					arr.push(table.cellPadding);
					arr.push(table.cellSpacing);
					arr.push(table.width ? table.width : window.getComputedStyle(table).width);
					arr.push(table.title);
					arr.push(table.summary);
				}

				// return
				arr;";

	        this.EvaluateJavaScript(javaScript, message =>
	        {
		        HtmlTableProperty tableProp = new HtmlTableProperty(true); //edit

		        using var response = message.Arguments;
		        using var resultList = response.GetList(0);
		        tableProp.CaptionText = resultList.GetString(0) ?? string.Empty;
		        // The caption's single align value gives either a horizontal alignment (left,
		        // right, center) or a location (top, bottom); any other value leaves both
		        // defaults.
		        switch ((resultList.GetString(1) ?? string.Empty).ToLower())
		        {
			        case "left":
				        tableProp.CaptionAlignment = HorizontalAlignOption.Left;
				        break;
			        case "right":
				        tableProp.CaptionAlignment = HorizontalAlignOption.Right;
				        break;
			        case "center":
				        tableProp.CaptionAlignment = HorizontalAlignOption.Center;
				        break;
			        case "top":
				        tableProp.CaptionLocation = VerticalAlignOption.Top;
				        break;
			        case "bottom":
				        tableProp.CaptionLocation = VerticalAlignOption.Bottom;
				        break;
		        }

		        switch ((resultList.GetString(2) ?? string.Empty).ToLower())
		        {
			        case "left":
				        tableProp.TableAlignment = HorizontalAlignOption.Left;
				        break;
			        case "right":
				        tableProp.TableAlignment = HorizontalAlignOption.Right;
				        break;
			        case "center":
				        tableProp.TableAlignment = HorizontalAlignOption.Center;
				        break;
		        }

		        // A border, padding or spacing that does not parse as a byte keeps the property
		        // default.
		        if (byte.TryParse(resultList.GetString(3) ?? string.Empty, out var result))
			        tableProp.BorderSize = result;

		        // Counts are cast to byte, so in an unchecked context 300 columns would become 44.
		        tableProp.TableColumns = (byte)resultList.GetInt(4);
                tableProp.TableRows = (byte)resultList.GetInt(5);

                if (byte.TryParse(resultList.GetString(6) ?? string.Empty, out result))
			        tableProp.CellPadding = result;
		        if (byte.TryParse(resultList.GetString(7) ?? string.Empty, out result))
			        tableProp.CellSpacing = result;

		        // "50%" gives 50 in Percent and "600px" gives 600 in Pixel. A computed width such
		        // as "612.5px" fails to parse, so TableWidth keeps its value while the unit is set
		        // to Pixel.
		        var width = resultList.GetString(8);

		        if (!string.IsNullOrEmpty(width))
		        {
			        if (width.TrimEnd().EndsWith("%"))
			        {
				        if (ushort.TryParse(width.Remove(width.LastIndexOf("%"), 1), out var widthPercent))
					        tableProp.TableWidth = widthPercent;
				        
				        tableProp.TableWidthMeasurement = MeasurementOption.Percent;
			        }
			        else
			        {
				        // default - Pixels
				        if (ushort.TryParse(width.Replace("px", "").Trim(), out var widthPx))
					        tableProp.TableWidth = widthPx;

				        tableProp.TableWidthMeasurement = MeasurementOption.Pixel;
			        }
		        }
		        else
		        {
			        tableProp.TableWidth = 0;
			        tableProp.TableWidthMeasurement = MeasurementOption.Pixel; // default when null
		        }

		        tableProp.Title = resultList.GetString(9) ?? string.Empty;
		        tableProp.Summary = resultList.GetString(10) ?? string.Empty;

		        this.BeginInvoke(new MethodInvoker(() =>
		        {
			        using (FormTableProperties form = new FormTableProperties())
			        {
				        form.TableProperties = tableProp;

				        if (form.ShowDialog(this) == DialogResult.OK)
				        {
					        this.CreateOrEditTable(false, form.TableProperties);
				        }
			        }
		        }));
	        });
        }

        /// <summary>
        /// Builds a quick table whose alignment follows the current paragraph: right and center
        /// carry over, everything else is Default.
        /// </summary>
        public void InsertTable(int rowCount, int columnCount)  //quick table
		{
			this.GetFontAttributes(font =>
			{
				HtmlTableProperty tableProp = new HtmlTableProperty(true);
				tableProp.TableRows = (byte)rowCount;  
				tableProp.TableColumns = (byte)columnCount;
                
                HorizontalAlignOption alignment = font.TextAlignment switch
				{
					HtmlTextAlignment.Right => HorizontalAlignOption.Right,
					HtmlTextAlignment.Center => HorizontalAlignOption.Center,
					_ => HorizontalAlignOption.Default
				};
				tableProp.TableAlignment = alignment;

				this.InsertTable(tableProp);
			});
		}

		private void InsertTable(HtmlTableProperty tableProp)
		{
            CreateOrEditTable(true, tableProp);
		}

		/// <summary>
		/// Builds one script that either creates a table or edits the one at the caret, setting
		/// border, rows and columns, alignment, padding, spacing, title, summary, width and
		/// caption. Text values are encoded for single-quoted JavaScript literals; numeric ones are
		/// written as they are.
		/// </summary>
		private void CreateOrEditTable(bool create, HtmlTableProperty tableProp)
		{
			StringBuilder javaScript = new StringBuilder();

            javaScript.AppendLine(create ? "var table = document.createElement('table');" : "var table = getTable();");
			javaScript.Append("table.border = ");
			javaScript.Append(tableProp.BorderSize);
			javaScript.AppendLine(";");
            javaScript.Append("editTableRowColumns(table, ");
            javaScript.Append(tableProp.TableRows);
            javaScript.AppendLine(", ");
            javaScript.Append(tableProp.TableColumns);
            javaScript.AppendLine(");");
            javaScript.Append("table.align = '");
			// The enum name is lowered, so Center becomes "center" and Default becomes "default".
			javaScript.Append(tableProp.TableAlignment.ToString().ToLower());
			javaScript.AppendLine("';");
			javaScript.Append("table.cellPadding = '");
			javaScript.Append(tableProp.CellPadding);
			javaScript.AppendLine("';");
			javaScript.Append("table.cellSpacing = '");
			javaScript.Append(tableProp.CellSpacing);
			javaScript.AppendLine("';");
			javaScript.Append("table.title = '");
			javaScript.Append(JsUtils.JavaScriptStringEncodeNoXmlEmbed(tableProp.Title));
			javaScript.AppendLine("';");
			javaScript.Append("table.summary = '");
			javaScript.Append(JsUtils.JavaScriptStringEncodeNoXmlEmbed(tableProp.Summary));
			javaScript.AppendLine("';");
			// A width of 0 leaves the table's width untouched; otherwise the width is set, with a
			// percent sign for Percent, and any inline style width is cleared so the attribute
			// takes effect.
			if (tableProp.TableWidth > 0)
			{
				string measurements = tableProp.TableWidthMeasurement == MeasurementOption.Percent ?
					"%" : string.Empty;
				
				javaScript.Append("table.width = '");
				javaScript.Append(tableProp.TableWidth);
				javaScript.Append(measurements);
				javaScript.AppendLine("'; table.style.width = '';");
			}

			// A caption is created or reused when there is text or a location; when editing with
			// neither, any existing caption is deleted.
			if (!string.IsNullOrEmpty(tableProp.CaptionText) || tableProp.CaptionLocation != VerticalAlignOption.Default)
			{
				javaScript.Append("var caption = (table.caption != null) ? table.caption : table.createCaption(); caption.innerText = '");
				javaScript.Append(JsUtils.JavaScriptStringEncodeNoXmlEmbed(tableProp.CaptionText));
				javaScript.AppendLine("';");
				if (tableProp.CaptionLocation != VerticalAlignOption.Default)
				{
					javaScript.Append("caption.align = '");
					javaScript.Append(tableProp.CaptionLocation.ToString());
					javaScript.AppendLine("';");
				}
			}
			else if (!create)
				javaScript.AppendLine("if (table.caption != null) table.deleteCaption();");

			// For a new table, a range at the start of the body is made first if there is no
			// selection, the table replaces the selected contents, and an empty div with a line
			// break is added after it so the caret can move below the table.
			if (create)
			{
				javaScript.AppendLine(@"
					if (!selection || !selection.anchorNode)
					{
						var range = document.createRange();
						range.setStart(document.body, 0);
						range.collapse(true);
						if (!selection)
							selection = window.getSelection();
						selection.removeAllRanges();
						selection.addRange(range);
					}

					table.createTFoot(); // Workaround for a specific crash in Safari
					table.style.borderCollapse = 'collapse';
					window.getSelection().deleteFromDocument();
					window.getSelection().getRangeAt(0).insertNode(table);
					adjustWidth(table, 0, 0);
					setBorderStylesFromParentToCells(table);
					window.getSelection().getRangeAt(0).collapse();
					var div = document.createElement('div');
					div.appendChild(document.createElement('br'));
					table.parentNode.insertBefore(div, table.nextSibling);
				");
			}

			this.ExecuteJavaScript(javaScript.ToString());
		}

		/// <summary>
		/// The prompt's alignment follows the current paragraph; a confirmed dialog with zero rows
		/// or columns inserts nothing.
		/// </summary>
		public void InsertTablePrompt()
		{
			this.GetFontAttributes(font =>
			{
				this.BeginInvoke(new MethodInvoker(() =>
				{
					using FormTableProperties form = new FormTableProperties();

					HorizontalAlignOption alignment = font.TextAlignment switch
					{
						HtmlTextAlignment.Right => HorizontalAlignOption.Right,
						HtmlTextAlignment.Center => HorizontalAlignOption.Center,
						_ => HorizontalAlignOption.Default
					};

					form.TableProperties = new HtmlTableProperty(true) {TableAlignment = alignment};

					if (form.ShowDialog(this) == DialogResult.OK)
					{
						if (form.TableProperties.TableRows > 0 && form.TableProperties.TableColumns > 0)
						{
							this.InsertTable(form.TableProperties);
						}
					}
				}));
			});
		}

		/// <summary>
		/// Every structural change is followed by updateResizeRect so the resize bars match the new
		/// layout.
		/// </summary>
		public void InsertTableRow(bool below)
		{
			this.ExecuteJavaScriptWithTest("insertTableRow(" + below.ToString().ToLowerInvariant() + "); updateResizeRect(getTable()); ");
		}

		public void DeleteTableRow()
		{
			this.ExecuteJavaScriptWithTest("deleteTableRow(); updateResizeRect(getTable()); ");

		}

		public void InsertTableColumn(bool behind)
		{
			this.ExecuteJavaScriptWithTest("insertTableColumn(" + behind.ToString().ToLowerInvariant() + "); updateResizeRect(getTable()); ");
		}

		public void DeleteTableColumn()
		{
			this.ExecuteJavaScriptWithTest("deleteTableColumn(); updateResizeRect(getTable()); ");
		}

		public void SplitTableCell(bool vertical)
		{
			this.ExecuteJavaScriptWithTest("splitCells(" + vertical.ToString().ToLowerInvariant() + "); updateResizeRect(getTable()); ");
		}

		public void MergeTableCells()
		{
			this.ExecuteJavaScriptWithTest("mergeCells(); ");
		}

		public void DeleteTable()
		{
			this.ExecuteJavaScriptWithTest("deleteTable(); ");
		}

		public void SplitTable()
		{
			this.ExecuteJavaScriptWithTest("splitTable(); ");
		}

		/// <summary>
		/// An empty colour is sent as an empty string.
		/// </summary>
		public void SetTableShading(Color clr)
		{
			string clrValue = clr.IsEmpty ? string.Empty : clr.ToHtml();

			this.ExecuteJavaScriptWithTest("setTableShading('" + clrValue + "');");
		}

		public void SetTableCellsAlignment(string verticalAlign, string horizontalAlign)
		{
			this.ExecuteJavaScriptWithTest($"setCellsAlignment('{verticalAlign}', '{horizontalAlign}');");
		}

		public void SetTableCellsBorder(string border, bool set)
		{
			this.ExecuteJavaScriptWithTest($"setCellsBorderForSelection('{border}', {set.ToString().ToLowerInvariant()});");
		}

		/// <summary>
		/// Each selected file adds its image HTML and a line break; a file that yields no HTML is
		/// skipped. The pooled builder is released only on the path where files were chosen.
		/// </summary>
		public void InsertImage()
		{
			using (OpenFileDialog fileDialog = new OpenFileDialog())
			{
				fileDialog.RestoreDirectory = true;
				fileDialog.Filter = $"{Resources.htmleditorcontrol_base.Images} (*.jpg, *.jpeg, *.gif, *.png, *.bmp, *.webp)|*.jpg;*.jpeg;*.gif;*.png;*.bmp;*.webp";
				fileDialog.Multiselect = true;

				if (fileDialog.ShowDialog() == DialogResult.OK)
				{
					var sb = StringBuilderCache.Acquire();

					foreach (var fileName in fileDialog.FileNames)
					{
						this.CreateInsertImageHtml(sb, fileName);
						sb.AppendLine();
					}

					if (sb.Length > 0)
						this.SetSelectedHtml(sb.ToString());

					StringBuilderCache.Release(sb);
				}
			}
		}

		public void InsertImage(string location)
		{
			var sb = StringBuilderCache.Acquire();
			
			this.CreateInsertImageHtml(sb, location);

			this.SetSelectedHtml(sb.GetStringAndRelease());
		}

		/// <summary>
		/// Evaluates four scripts together: whether the page helper getLink exists, the link's
		/// href, the selected text, and whether the link is fully selected. Nothing happens when
		/// the helper is missing. The href is unescaped and may be rewritten through LinkUrlNeeded,
		/// a blank href falls back to the selected text, and the action runs on the UI thread with
		/// the helper script so it can locate the anchor again.
		/// </summary>
		public void GetLink(Action<string, string, string, bool> actionToExecute)
		{
			string jsBase = "var anchor = typeof(getLink) === 'function' ? getLink(true) : null;";
			string isAnchor = "typeof(getLink) === 'function'";
			string javaScriptHref = $"{jsBase}anchor ? anchor.getAttribute('href') : '';";
			string javaScriptHrefText = jsBase + "document.getSelection().toString();";
			string javaScriptInsideLink = jsBase + "anchor ? isFullySelected(anchor) : false;";

			this.EvaluateJavaScript(new [] { isAnchor, javaScriptHref, javaScriptHrefText, javaScriptInsideLink }, message =>
			{
				using var response = message.Arguments;

				var isSelectionAnchor = response.GetBool(0);
				if (!isSelectionAnchor)
					return; // we don't want to do anything with a different selection than a link (like a picture)
				
					var hrefLink = response.GetString(1) ?? string.Empty;
					var hrefText = response.GetString(2) ?? string.Empty;
					var insideLink = response.GetBool(3);
				
					try
					{
						hrefLink = Uri.UnescapeDataString(hrefLink);
					}
					catch (UriFormatException)
					{
					}
				
					var args = new LinkUrlNeededEventArgs(hrefLink);
					this.OnLinkUrlNeeded(args);

					hrefLink = args.Url;

					// Editing an existing link also requires a non-empty href; otherwise the
					// insert path is taken.
					insideLink = !string.IsNullOrEmpty(hrefLink) & insideLink;

					if (string.IsNullOrWhiteSpace(hrefLink))
					{
						hrefLink = hrefText;
					}

					this.BeginInvoke(new Action(() => actionToExecute(hrefLink, hrefText, jsBase, insideLink)));
			});
		}
		
		/// <summary>
		/// A given Uri skips the dialog, with the text defaulting to the link itself. Otherwise the
		/// dialog must return Yes. A new link is made only with a non-empty href: createLink is
		/// run, the anchor's text and events are set and the caret is put after it. An existing
		/// link is updated, or unwrapped when the href is empty.
		/// </summary>
		public void InsertLink(Uri link = null, string text = null, bool newLineAfter = false)
		{
			GetLink((hrefLink, hrefText, jsBase, insideLink) =>
			{
				var shouldAdd = false;

				if (link != null)
				{
					hrefLink = link.ToString();
					hrefText = text ?? hrefLink;
					shouldAdd = true;
				}
				else
				{
					using (FormEnterHref xForm = new FormEnterHref(hrefText, hrefLink))
					{
						DialogResult res = xForm.ShowDialog(this);

						if (res == DialogResult.Yes)
						{
							hrefLink = xForm.HrefLink;
							hrefText = xForm.HrefText;

							shouldAdd = true;
						}
					}
				}
				
				if (shouldAdd)
				{
					string javaScript = "var href = '" + JsUtils.JavaScriptStringEncodeNoXmlEmbed(hrefLink) + "';var text = '" + JsUtils.JavaScriptStringEncodeNoXmlEmbed(hrefText) + "';var imgSelected = (selectedElm != null && selectedElm.tagName.toLowerCase() == 'img');";

					if (!insideLink)
					{
						if (!String.IsNullOrEmpty(hrefLink))
						{
							javaScript += @"	
								if (imgSelected)
								{
									var rng = document.createRange();
									rng.selectNode(selectedElm);
								}

								document.execCommand('createLink', false, href);";

							javaScript += jsBase + @"
								if (!imgSelected && text && anchor) {
									anchor.textContent = text;
									if (!anchorLinkMatchesText(anchor))
										anchor.removeAttribute('spellcheck');
								}
								else if (imgSelected)
									resetResizeRectOnSelectionChange = true;
								
								setEventsToLink(anchor);

								//set the selection
								var range = document.createRange();
								range.selectNode(anchor);
								range.collapse();
								selection.removeAllRanges();
								selection.addRange(range);
								";

							// execute the script
							this.ExecuteJavaScript(javaScript);

							if (newLineAfter)
								this.SetSelectedHtml("<br/><br/>");
						}
					}
					else
					{
						//Edit link
						javaScript += jsBase + @"
									if (anchor) {
										if (!imgSelected)
											anchor.textContent = text;
										if (!href)
										{
											// remove the link
											anchor.outerHTML = anchor.innerHTML;
										}
										else
										{
											anchor.href = href;
											if (!anchorLinkMatchesText(anchor))
												anchor.removeAttribute('spellcheck');
										}
									}
									";
						
						this.ExecuteJavaScript(javaScript);
						
						if (newLineAfter)
							this.SetSelectedHtml("<br/><br/>");
					}
				}
			});
		}

		public void InsertImageAsLink()
		{
			//Get href and alternate text from image caret
			string javaScriptHref = $@"if (selectedElm != null && selectedElm.tagName == 'IMG') {{ selectedElm.src; }} else {{ '' }};";
			string javaScriptAltText = $@"if (selectedElm != null && selectedElm.tagName == 'IMG') {{ selectedElm.alt; }} else {{ '' }};";

			this.EvaluateJavaScript(new[] {javaScriptHref, javaScriptAltText}, message =>
			{
				using var response = message.Arguments;

				var imageSrc = response.GetString(0) ?? string.Empty;
				var imageAlt = response.GetString(1) ?? string.Empty;

				var imageSelected = false;
				var imageHref = "http://";

				if (!String.IsNullOrEmpty(imageSrc))
				{
					imageHref = imageSrc;
					imageSelected = true;
				}
				
				this.BeginInvoke(new MethodInvoker(() =>
				{
					using (var xForm = new FormEnterImageAsLink())
					{
						xForm.HrefLink = imageHref;
						xForm.AltText = imageAlt;

						var res = xForm.ShowDialog(this);

						if (res == DialogResult.Yes)
						{
							if (!imageSelected)
							{
								var alt = string.IsNullOrEmpty(xForm.AltText)
									? ""
									: "alt=\"" + HtmlConversion.HtmlAttributeValueEscape(xForm.AltText) + "\"";

								this.SetSelectedHtml(
									$"<IMG src=\"{HtmlConversion.HtmlAttributeValueEscape(xForm.HrefLink)}\" border=\"0\" {alt}/>");
							}
							else
							{
								javaScriptHref = "var newSrc = '" + JsUtils.JavaScriptStringEncodeNoXmlEmbed(xForm.HrefLink) + "';var newAlt = '" + JsUtils.JavaScriptStringEncodeNoXmlEmbed(xForm.AltText) + "';if (selectedElm != null && selectedElm.tagName == 'IMG') {	selectedElm.src = newSrc; selectedElm.alt = newAlt; };";
								this.ExecuteJavaScript(javaScriptHref);
							}
						}
					}
				}));
			});
		}

		public void RemoveLink()
		{
			this.ExecuteJavaScript("removeLink();");
		}

		/// <summary>
		/// EnlargeSmaller starts checked when RealSize exceeds OriginalSize on either axis. The
		/// form is disposed in finally because it is not created in a using statement.
		/// </summary>
		public void ShowImageProperties()
		{
			this.GetImageAttributes(imageProp =>
			{
				var form = new FormImageProperties();

				form.ImageWidth = imageProp.RealSize.Width;
				form.ImageHeight = imageProp.RealSize.Height;
				form.EnlargeSmaller = imageProp.RealSize.Width > imageProp.OriginalSize.Width ||
				                      imageProp.RealSize.Height > imageProp.OriginalSize.Height;

				try
				{
					if (form.ShowDialog(this) == DialogResult.OK)
					{
						this.SetImageSize(new Size(form.ImageWidth, form.ImageHeight), form.PreserveProportions, form.EnlargeSmaller);
					}
				}
				finally
				{
					form?.Dispose();
				}
			}, false);
		}

		public void SetImageSrc(string src)
		{
			string javaScript = "var img = typeof(getImage) != 'undefined' ? getImage() : null; if (img) { img.src = '" + JsUtils.JavaScriptStringEncodeNoXmlEmbed(src) + "'; updateResizeRect(img); }";
			this.ExecuteJavaScript(javaScript);
		}

		/// <summary>
		/// The callback writes the source straight into a single-quoted JavaScript literal, and
		/// nothing here encodes it, so it must append text already valid in that position.
		/// </summary>
		public void SetImageSrcNoValidation(Action<StringBuilder> srcCallback)
		{
			var javaScript = StringBuilderCache.Acquire();
			javaScript.Append("var img = typeof(getImage) != 'undefined' ? getImage() : null; if (img) { img.src = '");
			srcCallback(javaScript);
			javaScript.Append("'; updateResizeRect(img); }");

			this.ExecuteJavaScript(javaScript.GetStringAndRelease());
		}

		public void SetImageAlt(string alt)
		{
			string javaScript = "var img = typeof(getImage) != 'undefined' ? getImage() : null; if (img) { img.alt = '" + JsUtils.JavaScriptStringEncodeNoXmlEmbed(alt) + "'; }";
			this.ExecuteJavaScript(javaScript);
		}

		/// <summary>
		/// Custom has no preset size and throws. Default sends -1 for both sides to the page's
		/// setImageSize; any other value uses its preset box.
		/// </summary>
		public void SetImageSize(ImageSize size)
		{
			if (size == ImageSize.Custom)
				throw new ArgumentException();

			if (size == ImageSize.Default)
			{
				string javaScript = "var img = typeof(getImage) != 'undefined' ? getImage() : null; if (img) setImageSize(img, -1, -1);";

				this.ExecuteJavaScript(javaScript);
				this.RaiseModified();
			}
			else
			{
				this.SetImageSize(imageSizes[size]);
			}
		}

		public void SetImageSize(Size size)
		{
			string javaScript = $"var img = typeof(getImage) != 'undefined' ? getImage() : null; if (img) setImageSize(img, {size.Width}, {size.Height});";
			this.ExecuteJavaScript(javaScript);
			this.RaiseModified();
		}

		/// <summary>
		/// Used by the image properties dialog; both flags are passed to the page's setImageSize as
		/// JavaScript booleans.
		/// </summary>
		private void SetImageSize(Size size, bool keepProportions, bool enlargeSmall)
		{
			string javaScript = $"var img = typeof(getImage) != 'undefined' ? getImage() : null; if (img) setImageSize(img, {size.Width}, {size.Height}, {keepProportions.ToString().ToLower()}, {enlargeSmall.ToString().ToLower()});";
			this.ExecuteJavaScript(javaScript);
			this.RaiseModified();
		}

		/// <summary>
		/// Each toggle is followed by TextFormatChanged so listeners can refresh their style state.
		/// </summary>
		public void FormatBold()
		{
			this.execCommandText("bold");
			this.OnTextFormatChanged(EventArgs.Empty);
		}

		public void FormatItalic()
		{
			this.execCommandText("italic");
			this.OnTextFormatChanged(EventArgs.Empty);
		}

		public void FormatUnderline()
		{
			this.execCommandText("underline");
			this.OnTextFormatChanged(EventArgs.Empty);
		}

		public void FormatStrikeout()
		{
			this.execCommandText("strikethrough");
			this.OnTextFormatChanged(EventArgs.Empty);
		}

		public void FormatSubscript()
		{
			this.execCommandText("subscript");
			this.OnTextFormatChanged(EventArgs.Empty);
		}

		public void FormatSuperscript()
		{
			this.execCommandText("superscript");
			this.OnTextFormatChanged(EventArgs.Empty);
		}

		public void FormatRemove()
		{
			this.ExecuteJavaScriptWithTest("removeFormatting();");
		}

		/// <summary>
		/// Alignment goes through the table-aware command so selected table cells are handled, and
		/// updateSelectionForSelectedElement then runs on the page.
		/// </summary>
		public void JustifyLeft()
		{
			execCommandWithTableTest("justifyLeft");
            this.ExecuteJavaScript("updateSelectionForSelectedElement()");
        }

		public void JustifyRight()
		{
			execCommandWithTableTest("justifyRight");
            this.ExecuteJavaScript("updateSelectionForSelectedElement()");
        }

		public void JustifyCenter()
		{
            execCommandWithTableTest("justifyCenter");
            this.ExecuteJavaScript("updateSelectionForSelectedElement()");
        }

		public void JustifyBoth()
		{
            execCommandWithTableTest("justifyFull");
            this.ExecuteJavaScript("updateSelectionForSelectedElement()");
        }

		public void InsertOrderedList(string type)
		{
			this.ExecuteJavaScriptWithTest("insertOrderedList('" + type + "')");
		}

		public void InsertUnorderedList(string type)
		{
			this.ExecuteJavaScriptWithTest("insertUnorderedList('" + type + "')");
		}

		public void Outdent()
		{
            this.ExecuteJavaScript("execCommandWithSelectionUpdate(\"outdent\")");
		}

		public void Indent()
		{
            this.ExecuteJavaScript("execCommandWithSelectionUpdate(\"indent\")");
		}

		public void FormatLtR()
		{
            this.ExecuteJavaScriptWithTest("formatLtr();");
			this.OnTextFormatChanged(EventArgs.Empty);
		}

		public void FormatRtL()
		{
            this.ExecuteJavaScriptWithTest("formatRtl();");
            this.OnTextFormatChanged(EventArgs.Empty);
		}

		/// <summary>
		/// The painter starts only when both the font and the colours have arrived, so a mouse up
		/// before then applies nothing.
		/// </summary>
		public void PaintFormat()
		{
			this.GetFontAttributes(prop =>
			{
				this.GetFontColor((textClr, backClr) =>
				{
					this.paintFormatInfo = new TextFormatInfo(prop, textClr, backClr);
					this.formatPainting = true;
				});
			});
		}

		/// <summary>
		/// The name is encoded here and wrapped in single quotes by execCommandText.
		/// </summary>
		public void SetFont(string fontName)
		{
			this.execCommandText("FontName", JsUtils.JavaScriptStringEncodeNoXmlEmbed(fontName));
		}

		public void SetFontSize(HtmlFontSize size)
		{
			this.execCommandText("FontSize", (int)size);
		}

		/// <summary>
		/// The legacy size is computed from the real size unless given. InvariantCulture keeps a
		/// decimal point in the script, so 10.5 is written as "10.5" under any locale.
		/// </summary>
		public void SetFontSize(float emSize, GraphicsUnit unit, HtmlFontSize? htmlfontSize = null)
		{
			HtmlFontSize htmlSize = htmlfontSize ?? HtmlFontConversion.FontSizeToHtml(emSize, unit);

			this.ExecuteJavaScriptWithTest(String.Format(CultureInfo.InvariantCulture, "setFontSize({0}, {1}, '{2}'); ", (int)htmlSize, emSize, unit == GraphicsUnit.Pixel ? "px" : "pt"));
		}

		public Color SetFontColor(Color color)
		{
			string clr = string.Empty;
			if (color != Color.Empty)
				clr = color.ToHtml();

			this.execCommandText("ForeColor", clr);
			return color;
		}

		/// <summary>
		/// The highlight is applied first; when it equals the computed background of the
		/// selection's parent element, other than the body, it is replaced by transparent so the
		/// text gets no highlight matching its surroundings.
		/// </summary>
		public Color SetHighlightColor(Color color)
		{
			string clr = String.Empty;
			if (color != Color.Empty)
			{
				clr = color.ToHtml();
			}
			else
				clr = "transparent";

			string javaScript = @"
				var targetClr =  '" + clr + @"';
				var selectionParent = getSelectionParentElement();
				var parentBack = getComputedStyle(selectionParent).getPropertyValue('background-color');

				execCommandText('HiliteColor', targetClr);

				if (selectionParent != document.body && ColorArraysEqual(ColorToColorArray(targetClr), ColorToColorArray(parentBack)))
					execCommandText('HiliteColor', 'transparent');";

			this.ExecuteJavaScriptWithTest(javaScript);

			return color;
		}

		/// <summary>
		/// The legacy size is clamped to 1 to 7, so 7 plus 1 stays 7. A collapsed caret first
		/// selects the surrounding word. The real size changes in the UI unit, converting points to
		/// pixels at 96/72 when needed: 12pt becomes 16px and then 17px.
		/// </summary>
		public void ChangeFontSize(int increment)
		{
			this.GetFontAttributes(prop =>
			{
				HtmlFontSize htmlSize = (HtmlFontSize)Math.Min(Math.Max((int)prop.Size + increment, 1), 7);
                this.ExecuteJavaScriptWithTest("var selection = document.getSelection(); if (selection != null && selection.isCollapsed) {moveToPreviousWord(false); moveToNextWord(true)}");

                if (CommonUIUtils.UIFontUnit == prop.RealSizeUnit)
					this.SetFontSize(prop.RealSize + increment, prop.RealSizeUnit, htmlSize);
				else if (CommonUIUtils.UIFontUnit == GraphicsUnit.Point)
					this.SetFontSize(prop.RealSizePoint + increment, CommonUIUtils.UIFontUnit, htmlSize);
				else // px
					this.SetFontSize(prop.RealSizePoint * 96 / 72 + increment, CommonUIUtils.UIFontUnit, htmlSize);
			});
		}

		/// <summary>
		/// Only the styles that differ between the old and new font are toggled, and the name only
		/// when it changed, while the legacy size is always applied.
		/// </summary>
		public void ShowFontDialog()
		{
			this.GetFontAttributes(font =>
			{
				this.BeginInvoke(new MethodInvoker(() =>
				{
					using (FormFontAttribute formFontAttrib = new FormFontAttribute())
					{
						formFontAttrib.HtmlFont = font;

						if (formFontAttrib.ShowDialog(this) == DialogResult.OK)
						{
							HtmlFontProperty newFont = formFontAttrib.HtmlFont;
							if (font.Bold != newFont.Bold)
								this.FormatBold();
							if (font.Italic != newFont.Italic)
								this.FormatItalic();
							if (font.Underline != newFont.Underline)
								this.FormatUnderline();
							if (font.Strikeout != newFont.Strikeout)
								this.FormatStrikeout();
							if (font.Subscript != newFont.Subscript)
								this.FormatSubscript();
							if (font.Superscript != newFont.Superscript)
								this.FormatSuperscript();
							if (font.Name != newFont.Name)
								this.SetFont(newFont.Name);

							this.SetFontSize(newFont.Size);
						}
					}
				}));
			});
		}

		/// <summary>
		/// Does nothing unless painting is active, so PaintFormatCancelled fires only when a
		/// painter was actually ended.
		/// </summary>
		private void cancelPaintFormat()
		{
			if (this.formatPainting)
			{
				this.paintFormatInfo = null;
				this.formatPainting = false;

				if (this.PaintFormatCancelled != null)
					this.PaintFormatCancelled(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// EscapeUriString leaves "#" as it is, which a file URL would treat as the start of a
		/// fragment, so it is escaped as "%23" by hand.
		/// </summary>
		private string encodePath(string path)
		{
			return Uri.EscapeUriString(path).Replace("#", "%23");
		}
		
		/// <summary>
		/// Appends an img tag for a file, either embedded as base64 or referenced by a file URL.
		/// Bitmaps are decoded to encode and measure them, while SVG and WebP are read as raw
		/// bytes. With a preset default size the image is scaled into that box, and width and
		/// height are written only when the scaled size differs from the image's own size.
		/// </summary>
		private void CreateInsertImageHtml(StringBuilder sb, string location)
		{
			Image img = null;
			Size imageSize = Size.Empty;

			if (this.InsertImagesAsBase64Encoded)
			{
				if (!File.Exists(location))
					return;

				if (!IsSvgImage(location) && !IsWebpImage(location))
				{
					long fileSize = 0;
					
					try
					{
						fileSize = new FileInfo(location).Length;
						img = Image.FromFile(location);
					}
					catch (Exception e)
					{
						// After running out of memory, the large object heap is compacted once and
						// the user sees the unknown-image message instead of the exception text.
						if (e is OutOfMemoryException)
						{
							GCSettings.LargeObjectHeapCompactionMode = GCLargeObjectHeapCompactionMode.CompactOnce;
							GC.Collect();
							e = new Exception(string.Format(Resources.htmleditorcontrol_base.UnknownImage, location));
						}

						MessageBox.Show(e.Message, Resources.htmleditorcontrol_base.ImageError, MessageBoxButtons.OK, MessageBoxIcon.Error);

						return;
					}
					
					sb.Append("<img src=\"");
					
					ImageExtensions.GetBase64EncodedImageSource(sb, img, location, fileSize);
				}
				else
				{
					// Optimization: don't decompress webp or svg images to .bmp as this wastes memory and CPU time
					// and there would be no way to render the SVG vector image

					try
					{
						using var fs = File.OpenRead(location);
						
						sb.Append("<img src=\"");

						if (IsSvgImage(location))
						{
							ImageExtensions.GetBase64EncodedSvgSource(sb, fs);
						}
						else
						{
							ImageExtensions.GetBase64EncodedWebpSource(sb, fs);
						}
					}
					catch (Exception e)
					{
						MessageBox.Show(e.Message, Resources.htmleditorcontrol_base.ImageError, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			else
			{
				// The file URL uses forward slashes and ends with the last-write ticks, so a
				// changed file at the same path gets a different URL.
				sb.Append("<img src=\"file://");
				sb.Append(this.encodePath(location.Replace("\\", "/")));
				sb.Append($"?t={File.GetLastWriteTimeUtc(location).Ticks}");
			}

			if (this.defaultImageInsertSize != ImageSize.Custom &&
			    this.defaultImageInsertSize != ImageSize.Default)
			{
				// SVG images take the preset box directly since they are not decoded; other images
				// are decoded here when not already loaded, using their EXIF-rotated size, and any
				// failure leaves the size unset.
				if (IsSvgImage(location))
				{
					imageSize = imageSizes[this.defaultImageInsertSize];
				}
				else
				{
					try
					{
						img ??= Image.FromFile(location);

						var imageRealSize = img.GetImageSizeWithExifRotation();
						var imageTargetSize = imageRealSize.GetScaledImageSize(imageSizes[this.defaultImageInsertSize]);

						if (imageTargetSize != img.Size)
							imageSize = imageTargetSize;
					}
					catch
					{
						// ignore the exception
					}
				}
			}

			img?.Dispose();

			if (!imageSize.IsEmpty)
			{
				sb.Append("\" border=\"0\" width=\"");
				sb.Append(imageSize.Width);
				sb.Append("\" height=\"");
				sb.Append(imageSize.Height);
				sb.Append("\"/>");
			}
			else
			{
				sb.Append("\" border=\"0\" />");
			}
		}

		/// <summary>
		/// Takes a snapshot of all 256 key states, clears every Shift and Ctrl entry, and counts
		/// entries whose high bit marks them as down; with only Ctrl+Shift held the result is 0.
		/// </summary>
		private int countPressedKeysWithoutCtrlShift()
		{
			byte[] keyboardState = new byte[256];
			WinApi.Win32.GetKeyboardState(keyboardState);
			keyboardState[(int)(Keys.ShiftKey)] = 0;
			keyboardState[(int)(Keys.ControlKey)] = 0;
			keyboardState[(int)(Keys.LShiftKey)] = 0;
			keyboardState[(int)(Keys.RShiftKey)] = 0;
			keyboardState[(int)(Keys.LControlKey)] = 0;
			keyboardState[(int)(Keys.RControlKey)] = 0;

			int pressed = keyboardState.Count(kk => (kk & 0x80) == 0x80);

			return pressed;
		}

		/// <summary>
		/// The selection is deleted first. A non-breaking space is inserted as an entity; any other
		/// symbol is typed in the picker's font, switching FontName only when it differs from the
		/// font at the caret.
		/// </summary>
		private void FormInsertSymbol_SymbolSelected(object sender, FormInsertSymbol.SymbolSelectedEventArgs e)
		{
			FontFamily fontFamily = (sender as FormInsertSymbol)?.FontFamily;
			if (fontFamily == null)
				return;

			this.GetFontAttributes(font =>
			{
				this.SetSelectedText(""); //delete selection
				 
				if (e.SelectedSymbol == "\u00A0")
				{
					this.ExecuteJavaScript("document.execCommand('insertHTML', false, '&nbsp;');");
				}
				else
				{
					string family = fontFamily.Name;
					if (!font.Name.Equals(family, StringComparison.CurrentCultureIgnoreCase))
						this.ExecuteJavaScript($"document.execCommand('FontName', false, '{JsUtils.JavaScriptStringEncodeNoXmlEmbed(family)}');");

					this.ExecuteJavaScript($"document.execCommand('InsertText', false, '{JsUtils.JavaScriptStringEncodeNoXmlEmbed(e.SelectedSymbol)}');");
				}
			});
		}

		/// <summary>
		/// The form is disposed and cleared so the next InsertSymbol creates a new one.
		/// </summary>
		private void InsertSymbolForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			this.insertSymbolForm?.Dispose();
			this.insertSymbolForm = null;
		}

		/// <summary>
		/// Converts a page rectangle to control pixels, truncating each edge: left 10 and right 110
		/// at scale 1.25 give 12 and 137, a width of 125.
		/// </summary>
		private Rectangle getRectFromJSRect(CefDictionaryValue rectDictionary, double sf)
		{
			int left = (int) (rectDictionary.GetDouble("left") * sf);
			int top = (int) (rectDictionary.GetDouble("top") * sf);
			int right = (int) (rectDictionary.GetDouble("right") * sf);
			int bottom = (int) (rectDictionary.GetDouble("bottom") * sf);
			return new Rectangle(left, top, right - left, bottom - top);
		}

		#region TextFormatInfo class
		/// <summary>
		/// An immutable snapshot of font, text colour and background taken by PaintFormat and
		/// applied on the next mouse up.
		/// </summary>
		private class TextFormatInfo
		{
			private HtmlFontProperty fontStyle;
			private Color textColor;
			private Color backColor;

			public HtmlFontProperty FontStyle
			{
				get { return this.fontStyle; }
			}

			public Color TextColor
			{
				get { return this.textColor; }
			}

			public Color BackColor
			{
				get { return this.backColor; }
			}

			public TextFormatInfo(HtmlFontProperty fontStyle, Color textColor, Color backColor)
			{
				this.fontStyle = fontStyle;
				this.textColor = textColor;
				this.backColor = backColor;
			}
		}
		#endregion
		
		public delegate void BoolDelegate(bool value);
		public delegate void SelectionAttributesCallback(HtmlSelectionProperty font);
		public delegate void ImageAttributesCallback(HtmlImageProperty imageProp);
		public delegate void FontAttributesCallback(HtmlFontProperty font);
		public delegate void FontColorCallback(Color textClr, Color backClr);
		public delegate void StringDelegate(string word);

		/// <summary>
		/// Calls document.execCommand directly, without the isLoaded guard used by
		/// ExecuteJavaScriptWithTest.
		/// </summary>
		private void execCommand(string command)
		{
			var script = "document.execCommand(\"" + command + "\", false, null)";
			this.ExecuteJavaScript(script);
		}

		/// <summary>
		/// Uses the page helper when defined, passing true as its third argument, and falls back to
		/// the plain command otherwise.
		/// </summary>
		private void execCommandWithTableTest(string command)
		{
			var script = $@"
				var command = '{command}';

				if (typeof (execCommandWithTableTest) !== 'undefined')
				{{
					execCommandWithTableTest(command, null, true);
				}}
				else
				{{
					document.execCommand(command, false, null);
				}}";
			this.ExecuteJavaScript(script);
		}

		private void execCommandText(string command)
		{
			execCommandText(command, null);
		}

		/// <summary>
		/// Non-null data is written between single quotes through ToString, so FontSize 3 becomes
		/// execCommandText('FontSize', '3'); the values are not encoded here, which is why SetFont
		/// encodes its name first.
		/// </summary>
		private void execCommandText(string command, object data)
		{
			this.ExecuteJavaScriptWithTest(String.Format("execCommandText('{0}', {1})", command, (data == null ? "null" : "'" + data.ToString() + "'")));
		}

		/// <summary>
		/// Removes the temporary drag-selection element when the drag leaves the control.
		/// </summary>
		protected override void OnDragLeave(EventArgs e)
		{
			base.OnDragLeave(e);

			string script = $"id = '{HtmlEditorBrowser.dragDropSelectionId}'; ";
			script +=
				@"
					var span = document.getElementById(id);

					if (span) 
						span.outerHTML = '';
					";
			
			this.ExecuteJavaScript(script);
		}
		
		/// <summary>
		/// Builds one script that places the caret at the drop point and inserts HTML or text
		/// there. On macOS a dropped bitmap is saved to a temporary file and inserted as image
		/// HTML. Coordinates become CSS pixels by dividing by the scale factor, times the zoom on
		/// Windows: client X 300 at scale 1.5 and zoom 125 gives 160. A move from inside this
		/// control first deletes the dragged selection.
		/// </summary>
		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			base.OnDragDrop(drgevent);

			if ((drgevent.Effect == DragDropEffects.Copy || drgevent.Effect == DragDropEffects.Move) && drgevent.Data != null)
			{
				var sb = StringBuilderCache.Acquire();
				bool noData = false;

				sb.Append("var html = null, text = null, deleteSelected, x, y; ");

				if (drgevent.Data.GetDataPresent("Bitmap") && OperatingSystem.IsMacOS())
				{
					var img = drgevent.Data.GetData("Bitmap") as Image;
					var path = img?.SaveToTemporaryFile();

					if (!string.IsNullOrEmpty(path))
					{
						var inserHtmlBuilder = new StringBuilder();
						
						this.CreateInsertImageHtml(inserHtmlBuilder, path);
						sb.Append("html = '", JsUtils.JavaScriptStringEncodeNoXmlEmbed(inserHtmlBuilder.ToString()), "'; ");
					}
				}
				else if (drgevent.Data.GetDataPresent("HTML Format"))
				{
					var html = ClipboardHelper.GetHtmlFromDataObject(drgevent.Data);

					sb.Append("html = '", JsUtils.JavaScriptStringEncodeNoXmlEmbed(html), "'; ");
				}
				else if (drgevent.Data.GetDataPresent("Text"))
				{
					var str = drgevent.Data.GetData("Text") as string ?? string.Empty;

					sb.Append("text = '", JsUtils.JavaScriptStringEncodeNoXmlEmbed(str), "'; ");
				}
				else
				{
					noData = true;
				}

				if (!noData)
				{
					var pt = PointToClient(new Point(drgevent.X, drgevent.Y));
					var sf = ScaleUtils.GetScaleFactor(this).Width;

					if (OperatingSystem.IsWindows())
						sf *= Zoom / 100.0f;

					pt = new Point((int)(pt.X / sf), (int)(pt.Y / sf));

					sb.Append("deleteSelected = ", this.IsDragging && drgevent.Effect == DragDropEffects.Move ? "true" : "false", "; ");
					sb.Append("x = ", pt.X.ToString(), "; ");
					sb.Append("y = ", pt.Y.ToString(), "; ");
					sb.Append("id = '", dragDropSelectionId, "'; ");

					sb.Append(
						@"

					var span = document.getElementById(id);

					if (span) 
						span.outerHTML = '';

					var rng = document.caretRangeFromPoint(x, y);

					if (rng) {

						if (deleteSelected)
							document.execCommand('InsertText', false, '');

						var selection = document.getSelection();
						selection.removeAllRanges();
						selection.addRange(rng);
}
						if (html)
							document.execCommand('InsertHTML', false, html);
						else
							document.execCommand('InsertText', false, text);
					");

					this.ExecuteJavaScript(sb.ToString());
				}
				
				StringBuilderCache.Release(sb);
				
				// The move has already been done by the script, and the effect becomes None once
				// the drop is handled.
				drgevent.Effect = DragDropEffects.None;
			}

			this.ExecuteJavaScriptWithTest("hideDragCaret();");
		}

		protected override void OnDragEnter(DragEventArgs drgevent)
		{
			if (drgevent.Data != null)
				this.UpdateDragDropEffect(drgevent);

			base.OnDragEnter(drgevent);
		}

		/// <summary>
		/// Only HTML, text and bitmap data show the drag caret, at the same CSS-pixel position
		/// computed as in OnDragDrop.
		/// </summary>
		protected override void OnDragOver(DragEventArgs drgevent)
		{
			if (drgevent.Data != null &&
			    (drgevent.Data.GetDataPresent("HTML Format") ||
			     drgevent.Data.GetDataPresent("Text") ||
			     drgevent.Data.GetDataPresent("Bitmap")))
			{
				this.UpdateDragDropEffect(drgevent);

				var pt = PointToClient(new Point(drgevent.X, drgevent.Y));
				var sf = ScaleUtils.GetScaleFactor(this).Width;

				if (OperatingSystem.IsWindows())
					sf *= Zoom / 100.0f;

				pt = new Point((int)(pt.X / sf), (int)(pt.Y / sf));

				this.ExecuteJavaScriptWithTest(string.Format("showDragCaretOnPosition({0}, {1})", pt.X.ToString(), pt.Y.ToString()));
			}

			base.OnDragOver(drgevent);
		}

		/// <summary>
		/// Bit 8 of KeyState decides the effect. On Windows a drag from this control becomes Copy
		/// when the bit is set and Move otherwise, and every other drag is Move. On macOS the bit's
		/// meaning is inverted for drags from this control, so such a drag without the bit is a
		/// Move.
		/// </summary>
		protected virtual void UpdateDragDropEffect(DragEventArgs e)
		{
			var shiftPressed = (e.KeyState & 8) != 0;

			if (OperatingSystem.IsMacOS())
			{
				shiftPressed = this.IsDragging ? !shiftPressed : shiftPressed;
				e.Effect = shiftPressed ? DragDropEffects.Move : DragDropEffects.Copy;
			}
			else
			{
				e.Effect = shiftPressed && this.IsDragging ? DragDropEffects.Copy : DragDropEffects.Move;
			}
		}
		
		/// <summary>
		/// The script runs only once the page defines isLoaded, so calls made before the editor
		/// scripts are injected are skipped silently.
		/// </summary>
		private void ExecuteJavaScriptWithTest(string javaScript)
		{
			this.ExecuteJavaScript($"if (typeof(isLoaded) !== 'undefined') {{ {javaScript} }}");
		}
	}
}
