/*
 * Part of a user control that wraps an HTML editing browser with formatting toolbars, popups and a
 * context menu. The constructor subscribes to the browser's events, assigns toolbar and menu
 * images, and hides optional buttons. Dispose undoes the settings subscription and deletes any
 * collected temporary files. ProcessCmdKey and OnKeyDown handle popup dismissal, spellcheck
 * shortcuts and backward tabbing, and OnPaintBackground draws the border plus a separator beside
 * the edit toolbar. A static helper inspects the clipboard for an image copied together with HTML
 * whose last content is an img element.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Themes;
using MailClient.Utils;

// ReSharper disable LocalizableElement

namespace MailClient.UI.Controls
{
	public partial class ControlHtmlEditor : UserControl, IRoundedCornersControl, IInputControl
	{
		public event EventHandler<HtmlEditorControl.PasteNeededEventArgs> PasteNeeded;
		public event EventHandler ToolBarCustomizeNeeded;
		public event EventHandler ToolBarChanged;
		public event EventHandler FormattingApplied;
		public event EventHandler<ToolBarEditContextMenuOpeningEventArgs> ToolBarEditContextMenuOpening;
		public event EventHandler<EventArgs> ZoomChanged;
		/// <summary>
		/// Raises EmoticonInsert for any subscribers; with none attached the null-conditional call
		/// does nothing, and derived classes can override to intercept.
		/// </summary>
		protected virtual void OnEmoticonInsert(object sender, EmoticonInsertEventArgs e)
		{
			EmoticonInsert?.Invoke(sender, e);
		}
		protected virtual void OnFormattingApplied(object sender, EventArgs e)
		{
			FormattingApplied?.Invoke(sender, e);
		}
		private string currentWord = string.Empty;
		private bool showEditItemsInContextMenu = true;
		/// <summary>
		/// File paths collected here are deleted one by one in Dispose; a file that cannot be
		/// deleted is skipped silently.
		/// </summary>
		private readonly List<string> temporaryFiles = new List<string>();
		private bool allowImageInsertion = true;
		/// <summary>
		/// Drives both setPadding (1 pixel for FixedSingle, 2 otherwise) and the border width used
		/// for the toolbar separator in OnPaintBackground.
		/// </summary>
		private BorderStyle borderStyle = BorderStyle.Fixed3D;
		private bool showInsertVariable = true;
		private bool showPasteAsQuote = true;
		[DefaultValue(typeof(Color), "Transparent")]
		public Color FocusedBorderColor { get; set; } = Color.Transparent;
		[DefaultValue(typeof(Color), "Transparent")]
		public Color UnfocusedBorderColor { get; set; } = Color.Transparent;
		[DefaultValue("")]
		[Localizable(true)]
		public string PlaceholderText { get; set; } = string.Empty;
		[DefaultValue(typeof(Color), "LightGray")]
		public virtual Color PlaceholderColor { get; set; } = Color.LightGray;
		[DefaultValue(true)]
		public bool AllowRoundedCorners { get; set; } = true;
		/// <summary>
		/// Compared against the full key data in ProcessCmdKey, and only on macOS, to jump to the
		/// next misspelled word.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(Keys.Control | Keys.OemSemicolon)]
		public Keys NextMisspelledShortcutKeys { get; set; } = Keys.Command | Keys.OemSemicolon;
		[Browsable(false)]
		[DefaultValue(Keys.Control | Keys.Alt | Keys.OemSemicolon)]
		public Keys MarkAllMisspelledShortcutKeys { get; set; } = Keys.Command | Keys.Alt | Keys.OemSemicolon;

		public ControlHtmlEditor()
		{
			// ResizeRedraw makes a resize repaint the whole control, so the border and separator
			// drawn in OnPaintBackground follow the new size; the two buffering styles reduce
			// flicker while painting.
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			InitializeComponent();
			// Browser events are subscribed before anything else so editing, paste, drag-drop,
			// zoom and JavaScript callbacks reach this control as soon as it exists.
			htmlEditorBrowser.BeforeContextMenuOpen += WebBrowser_BeforeContextMenuOpen;
			htmlEditorBrowser.ContextMenuStrip = contextMenuStrip;
			htmlEditorBrowser.KeyDown += htmlEditor_KeyDown;
			htmlEditorBrowser.PaintFormatCancelled += htmlEditor_PaintFormatCancelled;
			htmlEditorBrowser.BeforeBrowse += htmlEditor_BeforeBrowse;
			htmlEditorBrowser.PasteNeeded += htmlEditor_PasteNeeded;
			htmlEditorBrowser.BeforePaste += HtmlEditorBrowser_BeforePaste;
			htmlEditorBrowser.Modified += HtmlEditorBrowser_Modified;
			htmlEditorBrowser.KeyUp += HtmlEditorBrowser_KeyUp;
			htmlEditorBrowser.PreviewKeyDown += HtmlEditorBrowser_PreviewKeyDown;
			htmlEditorBrowser.DocumentChange += HtmlEditorBrowser_DocumentChange;
			htmlEditorBrowser.LoadStarted += HtmlEditorBrowser_LoadStarted;
			htmlEditorBrowser.ZoomChanged += HtmlEditorBrowser_ZoomChanged;
			htmlEditorBrowser.DragEnter += HtmlEditorBrowser_DragEnter;
			htmlEditorBrowser.DragDrop += HtmlEditorBrowser_DragDrop;
			htmlEditorBrowser.AddMessageReceiveDelegate("FunctionCallback", webBrowser_JsFunctionCallback);
			// Resource lookups, settings subscriptions and image assignment run only at runtime,
			// not in the designer.
			if (UIUtils.DesignMode == false)
			{
				// If the display text for the Control key contains a '+', only the part before the
				// first one is kept, e.g. a text "Ctrl+X" becomes "Ctrl"; a '+' at index 0 is left
				// untouched.
				string pasteOptions = new KeysConverter().ConvertToString(Keys.Control);
				int index = pasteOptions?.IndexOf("+", StringComparison.Ordinal) ?? -1;
				if (index > 0)
				{
					pasteOptions = pasteOptions.Substring(0, index);
				}

				buttonPaste.Text = string.Format(MailClient.Resources.UI.Controls_base.PasteOptions, pasteOptions);

				// Seeds the browser's image insert size from settings, then the subscription below
				// keeps it in step; Dispose removes the handler again.
				htmlEditorBrowser.DefaultImageInsertSize = (HtmlEditorControl.ImageSize)CommonSettings.DefaultImageSize;
				CommonSettings.DefaultImageSizeChanged += CommonSettings_DefaultImageSizeChanged;

				documentSpellChecker.EditorControl = this;
				stripButton_Spellcheck.DropDownItems.Add(String.Empty);

				// Multi-resolution image sets are assigned to every toolbar button and menu item;
				// the table delete button uses ImageResources.Close.
				stripButton_Customize.ImageList = MultiResImageResources.Customize;
				stripButton_Spellcheck.ImageList = MultiResImageResources.Spellcheck;
				menuItem_Context_SpellCheckLanguage.ImageList = MultiResImageResources.SpellcheckLanguage;

				stripButton_Copy.ImageList = MultiResImageResources.Copy;
				stripButton_Cut.ImageList = MultiResImageResources.Cut;
				stripButton_Paste.ImageList = MultiResImageResources.Paste;
				stripButton_Bold.ImageList = MultiResImageResources.Bold;
				stripButton_Italic.ImageList = MultiResImageResources.Italic;
				stripButton_Underline.ImageList = MultiResImageResources.Underline;
				stripButton_Strikeout.ImageList = MultiResImageResources.Strikeout;
				stripButton_PaintFormat.ImageList = MultiResImageResources.CopyFormat;
				stripButton_RemoveFormat.ImageList = MultiResImageResources.Clear;
				stripButton_Font.ImageList = MultiResImageResources.Font;
				stripButton_Undo.ImageList = MultiResImageResources.Undo;
				stripButton_Redo.ImageList = MultiResImageResources.Redo;
				stripButton_UnorderedList.ImageList = MultiResImageResources.List;
				stripButton_InsertVariable.ImageList = MultiResImageResources.Variable;
				stripButton_InsertPlaceholder.ImageList = MultiResImageResources.Placeholder;
				toolStripMenuItem_Bullets_Disc.ImageList = MultiResImageResources.ListDisc;
				toolStripMenuItem_Bullets_Circle.ImageList = MultiResImageResources.ListCircle;
				toolStripMenuItem_Bullets_Square.ImageList = MultiResImageResources.ListSquare;
				stripButton_OrderedList.ImageList = MultiResImageResources.NumberedList;
				toolStripMenuItem_Numbering_Decimal.ImageList = MultiResImageResources.ListDecimal;
				toolStripMenuItem_Numbering_LowLatin.ImageList = MultiResImageResources.ListLowerlatin;
				toolStripMenuItem_Numbering_UpperLatin.ImageList = MultiResImageResources.ListUpperlatin;
				toolStripMenuItem_Numbering_LowRoman.ImageList = MultiResImageResources.ListLowerroman;
				toolStripMenuItem_Numbering_UpperRoman.ImageList = MultiResImageResources.ListUpperroman;
				stripButton_FontIncrease.ImageList = MultiResImageResources.FontIncrease;
				stripButton_FontDecrease.ImageList = MultiResImageResources.FontDecrease;
				stripButton_Outdent.ImageList = MultiResImageResources.Outdent;
				stripButton_Indent.ImageList = MultiResImageResources.Indent;
				menuItem_TextAlign_Left.ImageList = MultiResImageResources.LeftAlign;
				menuItem_TextAlign_Center.ImageList = MultiResImageResources.CenterAlign;
				menuItem_TextAlign_Right.ImageList = MultiResImageResources.RightAlign;
				menuItem_TextAlign_Justify.ImageList = MultiResImageResources.Justify;
				stripButton_LeftToRight.ImageList = MultiResImageResources.LeftToRight;
				stripButton_RightToLeft.ImageList = MultiResImageResources.RightToLeft;
				stripButton_InsertLink.ImageList = MultiResImageResources.Link;
				stripButton_InsertImage.ImageList = MultiResImageResources.Picture;
				stripButton_InsertTable.ImageList = MultiResImageResources.Table;
				stripButton_InsertSymbol.ImageList = MultiResImageResources.Symbol;
				stripButton_AddMention.ImageList = MultiResImageResources.Mention;
				menuItem_Table_Border_Left.ImageList = MultiResImageResources.BorderLeft;
				menuItem_Table_Border_Right.ImageList = MultiResImageResources.BorderRight;
				menuItem_Table_Border_Top.ImageList = MultiResImageResources.BorderTop;
				menuItem_Table_Border_Bottom.ImageList = MultiResImageResources.BorderBottom;
				menuItem_Table_Border_NoBorders.ImageList = MultiResImageResources.BorderNone;
				menuItem_Table_Border_All.ImageList = MultiResImageResources.BorderAll;
				menuItem_Table_Border_Inside.ImageList = MultiResImageResources.BorderInside;
				menuItem_Table_Border_Outside.ImageList = MultiResImageResources.BorderOutside;
				menuItem_Table_Align_BottomCenter.ImageList = MultiResImageResources.AlignBottomCenter;
				menuItem_Table_Align_BottomLeft.ImageList = MultiResImageResources.AlignBottomLeft;
				menuItem_Table_Align_BottomRight.ImageList = MultiResImageResources.AlignBottomRight;
				menuItem_Table_Align_Center.ImageList = MultiResImageResources.AlignMidCenter;
				menuItem_Table_Align_CenterLeft.ImageList = MultiResImageResources.AlignMidLeft;
				menuItem_Table_Align_CenterRight.ImageList = MultiResImageResources.AlignMidRight;
				menuItem_Table_Align_TopCenter.ImageList = MultiResImageResources.AlignTopCenter;
				menuItem_Table_Align_TopLeft.ImageList = MultiResImageResources.AlignTopLeft;
				menuItem_Table_Align_TopRight.ImageList = MultiResImageResources.AlignTopRight;
				stripButton_Table_Align.ImageList = MultiResImageResources.AlignBottomCenter;
				stripButton_Table_Border.ImageList = MultiResImageResources.BorderLeft;
				stripButton_Table_Insert.ImageList = MultiResImageResources.New;
				stripButton_Table_Delete.ImageList = ImageResources.Close;
				stripButton_Table_SplitMerge.ImageList = MultiResImageResources.MergeCells;
				stripButton_Table_Properties.ImageList = MultiResImageResources.Table;
				menuItem_Context_Cut.ImageList = MultiResImageResources.Cut;
				menuItem_Context_Copy.ImageList = MultiResImageResources.Copy;
				menuItem_Context_Paste.ImageList = MultiResImageResources.Paste;
				menuItem_Context_PasteAsText.ImageList = MultiResImageResources.Font;
				menuItem_Context_PasteAsQuote.ImageList = MultiResImageResources.Chat;
				menuItem_Context_PasteAsImage.ImageList = MultiResImageResources.Picture;
				menuItem_Context_UndoTyping.ImageList = MultiResImageResources.Undo;
				menuItem_Context_RedoTyping.ImageList = MultiResImageResources.Redo;
				menuItem_Context_SelectAll.ImageList = MultiResImageResources.SelectAll;
				menuItem_Context_Format.ImageList = MultiResImageResources.MessageFormat;
				menuItem_Context_Justify.ImageList = MultiResImageResources.Justify;
				menuItem_Context_Format_FontDialog.ImageList = MultiResImageResources.Font;
				menuItem_Context_Format_FontColor.ImageList = MultiResImageResources.ColorPicker;
				menuItem_Context_Format_Bold.ImageList = MultiResImageResources.Bold;
				menuItem_Context_Format_Italic.ImageList = MultiResImageResources.Italic;
				menuItem_Context_Format_Underline.ImageList = MultiResImageResources.Underline;
				menuItem_Context_Format_Strikeout.ImageList = MultiResImageResources.Strikeout;
				menuItem_Context_Format_FontIncrease.ImageList = MultiResImageResources.FontIncrease;
				menuItem_Context_Format_FontDecrease.ImageList = MultiResImageResources.FontDecrease;
				menuItem_Context_Format_InsertIndent.ImageList = MultiResImageResources.Indent;
				menuItem_Context_Format_RemoveIndent.ImageList = MultiResImageResources.Outdent;
				menuItem_Context_Format_UnorderedList.ImageList = MultiResImageResources.List;
				discToolStripMenuItem.ImageList = MultiResImageResources.ListDisc;
				circleToolStripMenuItem.ImageList = MultiResImageResources.ListCircle;
				squareToolStripMenuItem.ImageList = MultiResImageResources.ListSquare;
				menuItem_Context_Format_OrderedList.ImageList = MultiResImageResources.NumberedList;
				decimalToolStripMenuItem.ImageList = MultiResImageResources.ListDecimal;
				lowerLatinToolStripMenuItem.ImageList = MultiResImageResources.ListLowerlatin;
				upperLatinToolStripMenuItem.ImageList = MultiResImageResources.ListUpperlatin;
				lowerGreekToolStripMenuItem.ImageList = MultiResImageResources.ListLowerroman;
				upperGreekToolStripMenuItem.ImageList = MultiResImageResources.ListUpperroman;
				stripButton_Emoticons.ImageList = MultiResImageResources.Smile;
				buttonPaste.ImageList = MultiResImageResources.Paste;
				buttonImageOptions.ImageList = MultiResImageResources.Picture;
				stripButton_TextAlign.ImageList = MultiResImageResources.LeftAlign;

				// The translate menu item and its separator are shown or hidden together,
				// depending on the branding feature flag.
				menuItem_Context_Translate.Visible = translateSeparator.Visible = BrandingUtils.Features.HasFlag(ApplicationFeatures.TranslationsSupport);

				// When at-mentions are off, the mention button is hidden through both the standard
				// Visible property and the toolbar's own Visibility setting.
				if (AtMentionsEnabled == false)
				{
					stripButton_AddMention.Visible = false;
					stripButton_AddMention.Visibility = ToolStripItemVisibility.Hidden;
				}

				// The placeholder button is hidden only through Visibility here; OnLoad also moves
				// it into the "customize" group.
				if (ShowInsertPlaceholder == false)
				{
					stripButton_InsertPlaceholder.Visibility = ToolStripItemVisibility.Hidden;
				}
			}

			// Snapshots of the table submenus' items are taken as arrays, outside the design-mode
			// guard; later changes to the DropDownItems collections do not alter these arrays.
			tableAlignItems = menuItem_Table_Align.DropDownItems.Cast<System.Windows.Forms.ToolStripItem>().ToArray();
			tableBorderItems = menuItem_Table_Border.DropDownItems.Cast<System.Windows.Forms.ToolStripItem>().ToArray();
			tableInsertItems = menuItem_Table_Insert.DropDownItems.Cast<System.Windows.Forms.ToolStripItem>().ToArray();
			tableDeleteItems = menuItem_Table_Delete.DropDownItems.Cast<System.Windows.Forms.ToolStripItem>().ToArray();

			WebBrowser.ContextMenuStrip.Opening += ContextMenuStrip_Opening;
			WebBrowser.ContextMenuStrip.Closed += ContextMenuStrip_Closed;

			// On macOS the emoticons button is set to take focus when used.
			if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
			{
				stripButton_Emoticons.ShouldSetFocus = true;
			}

			menuItem_Context_UseAutomaticSpellCheck.Click += UseAutomaticSpellCheckMenuItem_Click;
			menuItem_Context_CheckSpelling.Click += CheckSpellingMenuItem_Click;
			menuItem_Context_NextMisspelled.Click += NextMisspelledToolStripMenuItem_Click;
			menuItem_Context_MarkAllMisspelled.Click += MarkAllMisspelledToolStripMenuItem_Click;

			// A minimum height of 20 pixels keeps the edit toolbar from collapsing to zero height.
			toolStrip_Edit.MinimumSize = new Size(0, 20);
		}


		/// <summary>
		/// Keeps the browser's insert size equal to the setting whenever it changes after
		/// construction.
		/// </summary>
		private void CommonSettings_DefaultImageSizeChanged(object sender, EventArgs e)
		{
			htmlEditorBrowser.DefaultImageInsertSize = (HtmlEditorControl.ImageSize)CommonSettings.DefaultImageSize;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				// Both handlers are detached so the settings source and the browser no longer call
				// into a disposed control.
				CommonSettings.DefaultImageSizeChanged -= CommonSettings_DefaultImageSizeChanged;
				htmlEditorBrowser.ZoomChanged -= HtmlEditorBrowser_ZoomChanged;

				// IsDisposed is still false on the first call because base.Dispose has not run
				// yet, so temporary files are deleted only once.
				if (IsDisposed == false)
				{
					foreach (string item in temporaryFiles)
					{
						try
						{
							File.Delete(item);
						}
						catch
						{
							// ignored
						}
					}
				}
			}

			base.Dispose(disposing);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Both toolbars get one pixel of bottom padding.
			toolStrip_Edit.Padding = new Padding(0, 0, 0, 1);
			toolStrip_buttons.Padding = new Padding(0, 0, 0, 1);
			// On macOS the image options button and the browser are switched to layered mode.
			if (OperatingSystem.IsMacOS())
			{
				CommonUIUtils.SetLayered(buttonImageOptions, true);
				CommonUIUtils.SetLayered(htmlEditorBrowser, true);
			}

			// Buttons that are turned off are moved into the "customize" group.
			if (ShowInsertPlaceholder == false)
			{
				stripButton_InsertPlaceholder.GroupKey = "customize";
			}

			if (showInsertVariable == false)
			{
				stripButton_InsertVariable.GroupKey = "customize";
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Toggles JavaScript tracing on L with Shift and the modifier tested by
			// HasDisjointModifier: on sets Verbose and initializes the log file, off sets the
			// level to Off. The key is not consumed and still goes to base processing.
			if (keyData.Code() == Keys.L && keyData.HasDisjointModifier() && (keyData & Keys.Modifiers).HasFlag(Keys.Shift))
			{
				logEnabled = !logEnabled;
				Utils.Tracing.JavaScriptTrace.Level = logEnabled ? TraceLevel.Verbose : TraceLevel.Off;
				if (logEnabled)
				{
					Utils.Tracing.InitializeLog(Utils.DesktopTracing.LogPath);
				}
			}

			// Escape closes one popup per press, checking paste, then image, then table; if none
			// is visible, Escape falls through to base processing.
			if (keyData == Keys.Escape)
			{
				if (buttonPaste.Visible)
				{
					hidePastePopup();
					return true;
				}

				if (buttonImageOptions.Visible)
				{
					hideImagePopup();
					return true;
				}

				if (toolStrip_TableEdit.Visible)
				{
					hideTablePopup();
					return true;
				}
			}

			// On macOS the spellcheck shortcuts are handled here by calling the menu handlers
			// directly, with the matching menu item as sender.
			if (OperatingSystem.IsMacOS())
			{
				if (keyData == NextMisspelledShortcutKeys)
				{
					NextMisspelledToolStripMenuItem_Click(menuItem_Context_NextMisspelled, EventArgs.Empty);
					return true;
				}
				if (keyData == MarkAllMisspelledShortcutKeys)
				{
					MarkAllMisspelledToolStripMenuItem_Click(menuItem_Context_MarkAllMisspelled, EventArgs.Empty);
					return true;
				}
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Shift+Tab moves focus backward to the previous tab stop, wrapping around nested
			// controls; the key is marked handled even when no form is found.
			if (e.Handled == false && e.Modifiers == Keys.Shift && e.KeyCode == Keys.Tab)
			{
				var form = FindForm();
				if (form != null && form.IsDisposed == false)
				{
					form.SelectNextControl(this, false, true, true, true);
				}

				e.Handled = true;
			}

			base.OnKeyDown(e);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// The border uses a zero radius whenever rounded corners are disallowed.
			CommonPaintUtils.DrawControlBorder(e.Graphics, this, AllowRoundedCorners ? RoundedCornerRadius : 0, BorderStyle, () => dag(e));

			// With rounded corners and a visible edit toolbar, two segments are drawn one pixel
			// above the toolbar's bottom: from the left border to the radius, and from the
			// toolbar's right edge to the inner right border. E.g. toolbar height 26 and
			// Padding.Top 5 give y = 31, so both lines are drawn at 30.
			if (roundedCornerRadius > 0 && toolStrip_Edit.Visible)
			{
				int borderWidth = CommonPaintUtils.GetBorderWidth(borderStyle);
				using (var pen = new Pen(ThemeManager.Instance.GetActiveTheme(this).LightLine))
				{
					var y = toolStrip_Edit.Height + Padding.Top;
					e.Graphics.DrawLine(pen, borderWidth, y - 1, roundedCornerRadius, y - 1);
					e.Graphics.DrawLine(pen, toolStrip_Edit.Right, y - 1, Width - borderWidth - 1, y - 1);
				}
			}
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);

			// Repainting on focus change redraws the border through OnPaintBackground.
			Invalidate();
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);

			Invalidate();
		}

		public void ShowColorDialog()
		{
			// The current text color arrives asynchronously; the dialog is queued onto the
			// control's thread with BeginInvoke and starts from that text color, ignoring the
			// background color. The new color is applied only when the user confirms with OK.
			htmlEditorBrowser.GetFontColor((textClr, backClr) =>
			{
				BeginInvoke((MethodInvoker)delegate
				{
					Color clr = textClr;
					if (CommonUIUtils.ShowColorDialog(this, ref clr) == DialogResult.OK)
					{
						htmlEditorBrowser.SetFontColor(clr);
					}
				});
			});

		}

		/// <summary>
		/// Padding is the border width (1 for FixedSingle, 2 for other styles) plus the corner
		/// radius, with a negative radius counted as 0. E.g. Fixed3D with radius 6 gives 8 on every
		/// side; with BorderStyle.None the padding is left unchanged.
		/// </summary>
		private void setPadding()
		{
			if (borderStyle != BorderStyle.None)
			{
				var padding = borderStyle == BorderStyle.FixedSingle ? 1 : 2;
				padding += Math.Max(0, AllowRoundedCorners ? RoundedCornerRadius : 0);
				Padding = new Padding(padding);
			}
		}

		/// <summary>
		/// Returns true when the clipboard holds a bitmap plus either, on macOS, a URL format, or
		/// HTML whose last element or text node is an img; otherwise returns false, including when
		/// the clipboard is empty.
		/// </summary>
		public static bool ClipboardContainsChromeImage()
		{
			var dataObject = Clipboard.GetDataObject();
			if (dataObject == null)
			{
				return false;
			}

			if (OperatingSystem.IsMacOS())
			{
				if (dataObject.GetDataPresent("Bitmap") && dataObject.GetDataPresent("UniformResourceLocatorW"))
				{
					return true;
				}
			}

			if (dataObject.GetDataPresent("Bitmap") && dataObject.GetDataPresent("HTML Format"))
			{
				string _;
				var html = TextHelpers.GetFilteredHtmlFromDataObject(dataObject, string.Empty, string.Empty, out _);

				using (var reader = new Sgml.SgmlReader { DocType = "HTML", Fragment = true, InputStream = new StringReader(html) })
				{
					bool lastIsImage = false, hasImage = false;
					// End tags and whitespace nodes leave the flag alone, so "<p><img></p>" counts
					// as an image, while "<img><span>x</span>" does not because the later element
					// and text reset it.
					while (reader.Read())
					{
						if (reader.NodeType == XmlNodeType.Element)
						{
							if (string.Equals(reader.Name, "img", StringComparison.InvariantCultureIgnoreCase))
							{
								hasImage = true;
								lastIsImage = true;
							}
							else
							{
								lastIsImage = false;
							}
						}
						else if (reader.NodeType == XmlNodeType.Text)
						{
							lastIsImage = false;
						}
					}

					return lastIsImage && hasImage;
				}
			}

			return false;
		}
	}
}
