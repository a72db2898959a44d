/*
 * Connects the editor's toolbar buttons, context-menu items and drop-downs to commands on the
 * embedded browser editor. Most formatting handlers then call OnFormattingApplied so listeners
 * know the content's formatting changed. Toolbar and menu handlers often come in pairs that make
 * the same browser call. The list and alignment handlers also update which drop-down entry is
 * checked. Link, font and image attribute queries return their results through callbacks, and word
 * replacement sends a script to the render process and resumes when that process replies.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using InternetProtocol;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.HtmlOperations;
using MailClient.UI.Controls.Emoticons;
using MailClient.UI.DataObjects;
using MailClient.UI.Forms;
using MailClient.Utils;
using Xilium.CefGlue;
using ControlToolStrip = MailClient.Common.UI.Controls.ControlToolStrip;

namespace MailClient.UI.Controls;

/// <summary>An HTML editor control.</summary>
public partial class ControlHtmlEditor : UserControl, IRoundedCornersControl, IInputControl
{
	/// <summary>Sets text formatting options allowed by MailClient.ChatAllowedTextFormatting</summary>
	/// <param name="allowed">Text formatting options</param>
	public void SetAllowedTextFormatting(ChatAllowedTextFormatting allowed)
	{
		// When the value equals NoFormatting, every button below is made visible; for any other
		// value each button follows its own flag.
		bool noneAllowed = allowed == ChatAllowedTextFormatting.NoFormatting;
		SetButtonStripVisibility(stripButton_Bold, noneAllowed || allowed.HasFlag(ChatAllowedTextFormatting.Bold));
		SetButtonStripVisibility(stripButton_Italic, noneAllowed || allowed.HasFlag(ChatAllowedTextFormatting.Italic));
		SetButtonStripVisibility(stripButton_Underline, noneAllowed || allowed.HasFlag(ChatAllowedTextFormatting.Underline));
		SetButtonStripVisibility(stripButton_Strikeout, noneAllowed || allowed.HasFlag(ChatAllowedTextFormatting.Strikethrough));
		SetButtonStripVisibility(stripButton_Emoticons, noneAllowed || allowed.HasFlag(ChatAllowedTextFormatting.Emoticons));
		SetButtonStripVisibility(stripButton_Font, noneAllowed || allowed.HasFlag(ChatAllowedTextFormatting.Font));
		SetButtonStripVisibility(stripButton_TextAlign, noneAllowed || allowed.HasFlag(ChatAllowedTextFormatting.TextAlign));
		SetButtonStripVisibility(stripButton_InsertTable, noneAllowed || allowed.HasFlag(ChatAllowedTextFormatting.InsertTable));
		SetButtonStripVisibility(stripButton_Indent, noneAllowed || allowed.HasFlag(ChatAllowedTextFormatting.Indent));
		SetButtonStripVisibility(stripButton_Outdent, noneAllowed || allowed.HasFlag(ChatAllowedTextFormatting.Outdent));
		SetButtonStripVisibility(stripButton_UnorderedList, noneAllowed || allowed.HasFlag(ChatAllowedTextFormatting.UnorderedList));
		SetButtonStripVisibility(stripButton_OrderedList, noneAllowed || allowed.HasFlag(ChatAllowedTextFormatting.OrderedList));
		SetButtonStripVisibility(stripButton_InsertLink, noneAllowed || allowed.HasFlag(ChatAllowedTextFormatting.InsertLink));
		// The direction and paint-format buttons have no flag of their own, so they are shown only
		// when the value is NoFormatting.
		SetButtonStripVisibility(stripButton_LeftToRight, noneAllowed);
		SetButtonStripVisibility(stripButton_RightToLeft, noneAllowed);
		SetButtonStripVisibility(stripButton_PaintFormat, noneAllowed);
		// Only when Emoticons is the single flag set is the more button hidden; any other value
		// lets the strip show or hide it by command.
		if (allowed == ChatAllowedTextFormatting.Emoticons)
		{
			toolStrip_Edit.MoreButtonKind = ControlToolStrip.MoreButtonVisibility.Hide;
		}
		else
		{
			toolStrip_Edit.MoreButtonKind = ControlToolStrip.MoreButtonVisibility.ShowHideByCommand;
		}
		// Every entry in both list drop-downs is hidden whatever the flags are. The foreach casts
		// each entry to ToolStripMenuItemEx, so an entry of another type would throw
		// InvalidCastException.
		foreach (ToolStripMenuItemEx unorderedListDropDownItem in stripButton_UnorderedList.DropDownItems)
		{
			unorderedListDropDownItem.Visible = false;
		}
		foreach (ToolStripMenuItemEx orderedListDropDownItem in stripButton_OrderedList.DropDownItems)
		{
			orderedListDropDownItem.Visible = false;
		}
		((ControlToolStrip.ToolStripItem)stripButton_Strikeout).Position = (allowed.HasFlag(ChatAllowedTextFormatting.Strikethrough) ? ControlToolStrip.ToolStripItemPosition.First : ControlToolStrip.ToolStripItemPosition.Hidden);
	}

	private void stripButtonCut_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.Cut();
	}

	private void menuTextCut_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.Cut();
	}

	/// <summary>
	/// Copy is called through the CefWebBrowserEx cast, while Cut and Paste are called on
	/// htmlEditorBrowser directly.
	/// </summary>
	private void stripButtonCopy_Click(object sender, EventArgs e)
	{
		((CefWebBrowserEx)htmlEditorBrowser).Copy();
	}

	private void menuTextCopy_Click(object sender, EventArgs e)
	{
		((CefWebBrowserEx)htmlEditorBrowser).Copy();
	}

	private void stripButtonPaste_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.Paste();
	}

	private void menuTextPaste_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.Paste();
	}

	/// <summary>
	/// Pastes the clipboard contents through the browser's plain-text paste command.
	/// </summary>
	private void menuTextPastePlain_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.PastePlain();
	}

	private void menuTextPasteQuote_Click(object sender, EventArgs e)
	{
		PasteAsQuote();
	}

	/// <summary>
	/// Turns clipboard image data into a temporary PNG file and inserts that file's path as an
	/// image at the caret.
	/// </summary>
	private void menuTextPasteAsImage_Click(object sender, EventArgs e)
	{
		IDataObject dataObject = BaseDataObject.GetClipboardDataObject();
		// With no clipboard data object, the handler returns before any image is created or any
		// file is named.
		if (dataObject == null)
		{
			return;
		}
		// A null image means the clipboard held no usable image; nothing is inserted, and the
		// finally block still runs safely because of the null-conditional Dispose.
		Image image = UIUtils.GetImageFromDataObject(dataObject);
		// GDI+ failures surface as ExternalException and are swallowed by the outer catch. The
		// finally block disposes the image on every path, including the early return after a
		// failed save.
		try
		{
			if (image != null)
			{
				// The random name keeps only its base and gets a .png extension, so "k3j2h1ab.q9z"
				// becomes "k3j2h1ab.png" inside the temporary-files location.
				string tmpFilename = TemporaryFilesManager.GetTemporaryFileName(Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + ".png");
				// The name is recorded before the write, so the file stays tracked even if saving
				// fails partway.
				temporaryFiles.Add(tmpFilename);
				try
				{
					UIUtils.SaveImageToFile(image, tmpFilename, ImageFormat.Png);
				}
				catch
				{
					// Any save failure abandons the paste silently, and no image is inserted.
					return;
				}
				// This call goes through the WebBrowser property rather than htmlEditorBrowser,
				// and passes the path of the PNG just written.
				WebBrowser.InsertImage(tmpFilename);
			}
		}
		catch (ExternalException)
		{
		}
		finally
		{
			image?.Dispose();
		}
	}

	private void stripButtonUndo_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.Undo();
	}

	private void menuTextUndo_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.Undo();
	}

	private void stripButtonRedo_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.Redo();
	}

	private void menuTextRedo_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.Redo();
	}

	private void menuTextSelectAll_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.SelectAll();
	}

	/// <summary>
	/// The bold, italic and underline handlers and the strikeout toolbar button do not call
	/// OnFormattingApplied, unlike the alignment, indent and list handlers.
	/// </summary>
	private void stripButtonBold_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.FormatBold();
	}

	private void menuTextFontBold_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.FormatBold();
	}

	private void stripButtonItalic_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.FormatItalic();
	}

	private void menuTextFontItalic_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.FormatItalic();
	}

	private void stripButtonUnderline_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.FormatUnderline();
	}

	private void stripButtonStrikeout_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.FormatStrikeout();
	}

	private void menuTextFontUnderline_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.FormatUnderline();
	}

	/// <summary>
	/// Each alignment handler applies its command to the current selection and then notifies
	/// listeners through OnFormattingApplied.
	/// </summary>
	private void menuJustifyLeft_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.JustifyLeft();
		OnFormattingApplied(this, e);
	}

	private void menuJustifyCenter_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.JustifyCenter();
		OnFormattingApplied(this, e);
	}

	private void menuJustifyRight_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.JustifyRight();
		OnFormattingApplied(this, e);
	}

	private void menuJustifyBothSides_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.JustifyBoth();
		OnFormattingApplied(this, e);
	}

	private void menuTextFontOutdent_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.Outdent();
		OnFormattingApplied(this, e);
	}

	/// <summary>
	/// Passes a relative step of +1; ChangeFontSize below also refreshes the toolbar afterwards.
	/// </summary>
	private void stripButton_FontIncrease_Click(object sender, EventArgs e)
	{
		ChangeFontSize(1);
	}

	private void stripButton_FontDecrease_Click(object sender, EventArgs e)
	{
		ChangeFontSize(-1);
	}

	private void stripButton_Outdent_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.Outdent();
		OnFormattingApplied(this, e);
	}

	/// <summary>
	/// The drop-down opens from a click only while the button sits in the First position; in any
	/// other position the click does nothing here.
	/// </summary>
	private void stripButton_TextAlign_Click(object sender, EventArgs e)
	{
		if (((ControlToolStrip.ToolStripItem)stripButton_TextAlign).Position == ControlToolStrip.ToolStripItemPosition.First)
		{
			stripButton_TextAlign.ShowDropDown();
		}
	}

	private void menuTextFontIndent_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.Indent();
		OnFormattingApplied(this, e);
	}

	private void stripButton_Indent_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.Indent();
		OnFormattingApplied(this, e);
	}

	/// <summary>
	/// The clicked entry's Tag string names the list style. A non-string or missing Tag makes
	/// insertOrdered do nothing, but the value is still passed to setCheckedListType.
	/// </summary>
	private void stripButton_OrderedList_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
	{
		insertOrdered(e.ClickedItem?.Tag as string);
		setCheckedListType(e.ClickedItem?.Tag as string);
	}

	private void menuItem_Context_Format_OrderedList_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
	{
		insertOrdered(e.ClickedItem?.Tag as string);
	}

	private void menuTextFontListOrdered_Click(object sender, EventArgs e)
	{
		// The context-menu command applies the style of the first entry in the context menu's own
		// ordered-list drop-down.
		insertOrdered(menuItem_Context_Format_OrderedList.DropDownItems[0].Tag as string);
	}

	/// <summary>
	/// A click on the button itself applies the first drop-down entry's style and marks that entry
	/// as checked.
	/// </summary>
	private void stripButton_OrderedList_Click(object sender, EventArgs e)
	{
		insertOrdered(stripButton_OrderedList.DropDownItems[0].Tag as string);
		setCheckedListType(stripButton_OrderedList.DropDownItems[0].Tag as string);
	}

	/// <summary>
	/// A null type is a complete no-op: no list is inserted and OnFormattingApplied is not raised.
	/// </summary>
	private void insertOrdered(string type)
	{
		if (type != null)
		{
			htmlEditorBrowser.InsertOrderedList(type);
			OnFormattingApplied(this, EventArgs.Empty);
		}
	}

	private void stripButton_UnorderedList_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
	{
		insertUnordered(e.ClickedItem?.Tag as string);
		setCheckedListType(e.ClickedItem?.Tag as string);
	}

	private void menuItem_Context_Format_UnorderedList_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
	{
		insertUnordered(e.ClickedItem?.Tag as string);
	}

	private void menuTextFontListUnordered_Click(object sender, EventArgs e)
	{
		// This menu command takes its style from the toolbar drop-down's first entry.
		insertUnordered(stripButton_UnorderedList.DropDownItems[0].Tag as string);
	}

	private void stripButton_UnorderedList_Click(object sender, EventArgs e)
	{
		// The toolbar button takes its style from the context menu drop-down's first entry.
		insertUnordered(menuItem_Context_Format_UnorderedList.DropDownItems[0].Tag as string);
		setCheckedListType(menuItem_Context_Format_UnorderedList.DropDownItems[0].Tag as string);
	}

	private void insertUnordered(string type)
	{
		if (type != null)
		{
			htmlEditorBrowser.InsertUnorderedList(type);
			OnFormattingApplied(this, EventArgs.Empty);
		}
	}

	private void stripButton_Font_SelectedFontChanged(object sender, EventArgs e)
	{
		htmlEditorBrowser.SetFont(stripButton_Font.SelectedFont);
		OnFormattingApplied(this, e);
	}

	private void stripButton_Font_SelectedFontSizeChanged(object sender, EventArgs e)
	{
		// The size is passed together with CommonUIUtils.UIFontUnit, so the browser reads the
		// picker's number in that unit.
		htmlEditorBrowser.SetFontSize(stripButton_Font.FontSize, CommonUIUtils.UIFontUnit);
		OnFormattingApplied(this, e);
	}

	private void stripButton_Font_SelectedTextBackColorChanged(object sender, EventArgs e)
	{
		htmlEditorBrowser.SetHighlightColor(stripButton_Font.BackgroundColor);
		OnFormattingApplied(this, e);
	}

	private void stripButton_Font_SelectedTextColorChanged(object sender, EventArgs e)
	{
		htmlEditorBrowser.SetFontColor(stripButton_Font.TextColor);
		OnFormattingApplied(this, e);
	}

	private void menuInsertLine_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.InsertLine();
		OnFormattingApplied(this, e);
	}

	private void menuInsertTable_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.InsertOrEditTable();
		OnFormattingApplied(this, e);
	}

	/// <summary>
	/// Uses the row and column counts chosen in the table-size picker.
	/// </summary>
	private void stripButton_InsertTable_TableSizeSelected(object sender, EventArgs e)
	{
		htmlEditorBrowser.InsertTable(stripButton_InsertTable.TableRows, stripButton_InsertTable.TableColumns);
		OnFormattingApplied(this, e);
	}

	/// <summary>
	/// Raised by the table picker when a table dialog is needed instead of a grid size; opens the
	/// insert-or-edit table command.
	/// </summary>
	private void stripButton_InsertTable_InsertTableNeeded(object sender, EventArgs e)
	{
		htmlEditorBrowser.InsertOrEditTable();
		OnFormattingApplied(this, e);
	}

	private void menuTextFontDialog_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.ShowFontDialog();
		OnFormattingApplied(this, e);
	}

	private void menuTextFontColor_Click(object sender, EventArgs e)
	{
		ShowColorDialog();
		OnFormattingApplied(this, e);
	}

	private void stripButton_RemoveFormat_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.FormatRemove();
		OnFormattingApplied(this, e);
	}

	/// <summary>
	/// Refreshes the toolbar from the new selection state instead of raising OnFormattingApplied.
	/// </summary>
	private void stripButton_LeftToRight_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.FormatLtR();
		updateToolStripBySelection();
	}

	private void stripButton_RightToLeft_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.FormatRtL();
		updateToolStripBySelection();
	}

	private void menuInsertImage_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.InsertImage();
		OnFormattingApplied(this, e);
	}

	private void stripButton_InsertImage_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.InsertImage();
		OnFormattingApplied(this, e);
	}

	private void stripButton_InsertLink_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.InsertLink();
		OnFormattingApplied(this, e);
	}

	private void menuInsertLink_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.InsertLink();
		OnFormattingApplied(this, e);
	}

	private void menuItem_Context_EditLink_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.InsertLink();
		OnFormattingApplied(this, e);
	}

	/// <summary>
	/// GetLink answers through a callback, and only the href is used; it is loaded into this
	/// editor's own browser.
	/// </summary>
	private void menuItem_Context_OpenLink_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.GetLink(delegate(string hrefLink, string _, string _, bool _)
		{
			((CefWebBrowserEx)htmlEditorBrowser).Load(hrefLink);
		});
	}

	private void menuItem_Context_CopyLink_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.GetLink(delegate(string hrefLink, string hrefText, string _, bool _)
		{
			// Passes an anchor element built from the href and the link text, together with the
			// bare href.
			ClipboardHelper.CopyToClipboard($"<a href=\"{hrefLink}\">{hrefText}</a>", hrefLink);
		});
	}

	private void menuItem_Context_RemoveLink_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.RemoveLink();
	}

	private void symbolToolStripMenuItem_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.InsertSymbol();
	}

	private void stripButton_InsertSymbol_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.InsertSymbol();
	}

	/// <summary>
	/// Toolbar buttons reuse the menu handlers, so both paths behave the same.
	/// </summary>
	private void stripButton_InsertVariable_Click(object sender, EventArgs e)
	{
		menuInsertVariable_Click(sender, e);
	}

	private void stripButton_InsertPlaceholder_Click(object sender, EventArgs e)
	{
		menuInsertPlaceholder_Click(sender, e);
	}

	private void stripButton_AddMention_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.AddMention();
	}

	private void menuEditHtml_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.EditHtml();
	}

	private void dateAndTimeToolStripMenuItem_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.InsertDateTime();
	}

	private void fileToolStripMenuItem_Click(object sender, EventArgs e)
	{
		// The host does the actual file insertion; when nothing is subscribed, this click does
		// nothing.
		if (InsertFileNeeded != null)
		{
			InsertFileNeeded(this, EventArgs.Empty);
		}
	}

	private void imageAsLinkToolStripMenuItem_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.InsertImageAsLink();
		OnFormattingApplied(this, e);
	}

	private void menuInsertText_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.ShowInsertTextDialog();
	}

	private void menuInsertHtml_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.ShowInsertHtmlDialog();
		OnFormattingApplied(this, e);
	}

	/// <summary>
	/// Shows a modal variable picker owned by this control and writes the chosen variable's
	/// ToString as HTML over the current selection.
	/// </summary>
	public void InsertVariable()
	{
		using FormInsertVariable selectDialog = new FormInsertVariable();
		// Cancelling the dialog, or confirming with no variable selected, leaves the document
		// untouched; the using declaration disposes the dialog on both paths.
		if (selectDialog.ShowDialog(this) == DialogResult.OK && selectDialog.SelectedVariable != null)
		{
			((CefWebBrowserEx)htmlEditorBrowser).SetSelectedHtml(selectDialog.SelectedVariable.ToString());
		}
	}

	private void menuInsertVariable_Click(object sender, EventArgs e)
	{
		InsertVariable();
	}

	private void menuInsertPlaceholder_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.InsertPlaceholder();
	}

	/// <summary>
	/// Reads the selection's font attributes asynchronously, then issues the matching Format
	/// command once for each style the callback reports as set.
	/// </summary>
	private void menuTextFontNormal_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.GetFontAttributes(delegate(HtmlEditorControl.HtmlFontProperty c)
		{
			if (c.Bold)
			{
				htmlEditorBrowser.FormatBold();
			}
			if (c.Italic)
			{
				htmlEditorBrowser.FormatItalic();
			}
			if (c.Underline)
			{
				htmlEditorBrowser.FormatUnderline();
			}
			if (c.Superscript)
			{
				htmlEditorBrowser.FormatSuperscript();
			}
			if (c.Subscript)
			{
				htmlEditorBrowser.FormatSubscript();
			}
			if (c.Strikeout)
			{
				htmlEditorBrowser.FormatStrikeout();
			}
			// The notification is raised inside the callback, after the commands, so it reflects
			// the finished changes.
			OnFormattingApplied(this, e);
		});
	}

	private void menuTextFontSuperscript_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.FormatSuperscript();
		OnFormattingApplied(this, e);
	}

	private void menuTextFontSubscript_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.FormatSubscript();
		OnFormattingApplied(this, e);
	}

	private void menuTextFontStrikeout_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.FormatStrikeout();
		OnFormattingApplied(this, e);
	}

	private void menuTextFontIncrease_Click(object sender, EventArgs e)
	{
		ChangeFontSize(1);
	}

	private void menuTextFontDecrease_Click(object sender, EventArgs e)
	{
		ChangeFontSize(-1);
	}

	/// <summary>
	/// Sends a relative size step to the browser, notifies listeners, and then refreshes the
	/// toolbar so the displayed size follows the selection.
	/// </summary>
	private void ChangeFontSize(int value)
	{
		htmlEditorBrowser.ChangeFontSize(value);
		OnFormattingApplied(this, EventArgs.Empty);
		updateToolStripBySelection();
	}

	/// <summary>
	/// Replaces the current word with the clicked suggestion's text without keeping it selected.
	/// SuggestionChosen fires only after the render process replies.
	/// </summary>
	private void suggestionItem_Click(object sender, EventArgs e)
	{
		ReplaceSelectedWord(((ToolStripItem)sender)?.Text, keepSelected: false, delegate
		{
			if (SuggestionChosen != null)
			{
				SuggestionChosen(this, EventArgs.Empty);
			}
		});
	}

	/// <summary>
	/// Builds a replaceWord script call and sends it to the render process as an ExecJS message.
	/// With currentWord "teh" and word "the", the script starts replaceWord('teh', 'the', followed
	/// by keepSelected rendered by JsUtils.ToJS.
	/// </summary>
	public void ReplaceSelectedWord(string word, bool keepSelected, Action completionHandler = null)
	{
		// Both words are encoded for use inside single-quoted JavaScript literals, so quotes in a
		// word cannot end the string early.
		string script = $"replaceWord('{JsUtils.JavaScriptStringEncodeNoXmlEmbed(currentWord)}', '{JsUtils.JavaScriptStringEncodeNoXmlEmbed(word)}', {JsUtils.ToJS(keepSelected)});";
		using CefProcessMessage processMessage = CefProcessMessage.Create("ExecJS");
		using CefListValue arguments = processMessage.Arguments;
		// The script travels as argument 0 of the message. The message and its argument list are
		// disposed when the method returns, after the send call.
		arguments.SetString(0, script);
		((CefWebBrowserEx)WebBrowser).SendMessageToRenderProcess(processMessage, delegate(CefProcessMessage response, CefFrame frame)
		{
			// The handler is optional and runs from the response callback, not when this method
			// returns.
			if (completionHandler != null)
			{
				completionHandler();
			}
		});
	}

	/// <summary>
	/// Dictionary changes are delegated to subscribers with the word last recorded in currentWord;
	/// with no subscriber the click does nothing.
	/// </summary>
	private void menuAddToDictionary_Click(object sender, EventArgs e)
	{
		if (AddCurrentWordToDictionary != null)
		{
			AddCurrentWordToDictionary(this, new HtmlControlAddToDictionaryEventArgs(currentWord));
		}
	}

	private void menuRemoveFromDictionary_Click(object sender, EventArgs e)
	{
		if (RemoveCurrentWordFromDictionary != null)
		{
			RemoveCurrentWordFromDictionary(this, new HtmlControlAddToDictionaryEventArgs(currentWord));
		}
	}

	/// <summary>
	/// Applies the alignment that matches the clicked entry. An entry that matches none of the four
	/// still updates the checks, the button image and the notification.
	/// </summary>
	private void stripButton_TextAlign_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
	{
		if (e.ClickedItem == menuItem_TextAlign_Left)
		{
			htmlEditorBrowser.JustifyLeft();
		}
		else if (e.ClickedItem == menuItem_TextAlign_Center)
		{
			htmlEditorBrowser.JustifyCenter();
		}
		else if (e.ClickedItem == menuItem_TextAlign_Right)
		{
			htmlEditorBrowser.JustifyRight();
		}
		else if (e.ClickedItem == menuItem_TextAlign_Justify)
		{
			htmlEditorBrowser.JustifyBoth();
		}
		foreach (ToolStripItem dropDownItem in stripButton_TextAlign.DropDownItems)
		{
			// Each entry is cast to ToolStripMenuItemEx, so a separator or other item type in this
			// drop-down would throw InvalidCastException.
			ToolStripMenuItem item = (ToolStripMenuItemEx)dropDownItem;
			// Exactly one entry ends up checked: the one that was clicked.
			item.Checked = (item == e.ClickedItem);
		}
		// Refreshes the toolbar button's appearance to match the newly checked alignment.
		setTextAlignButton();
		OnFormattingApplied(this, e);
	}

	private void stripButton_Emoticons_EmoticonSelected(object sender, EmoticonSelectedEventArgs e)
	{
		// InsertText is read only after OnEmoticonInsert has run, and that value is written as
		// HTML over the selection.
		EmoticonInsertEventArgs eventArgs = new EmoticonInsertEventArgs(e.Emoticon);
		OnEmoticonInsert(this, eventArgs);
		((CefWebBrowserEx)htmlEditorBrowser).SetSelectedHtml(eventArgs.InsertText);
	}

	/// <summary>
	/// Emoji go in as plain text. Stickers are skipped entirely when DisableEmbedStickers is set,
	/// and every other item goes in as its HTML.
	/// </summary>
	private void stripButton_Emoticons_ItemSelected(object sender, ItemSelectedEventArgs e)
	{
		if (e.Kind == ItemKind.Emoji)
		{
			((CefWebBrowserEx)htmlEditorBrowser).SetSelectedText(e.ItemText);
		}
		else if (e.Kind != ItemKind.Sticker || !htmlEditorBrowser.DisableEmbedStickers)
		{
			// In base64 mode a sticker is fetched from ImageProtocol by the key in its URL, saved
			// as a temporary PNG and inserted from that file.
			if (htmlEditorBrowser.InsertImagesAsBase64Encoded && e.Kind == ItemKind.Sticker)
			{
				Image image = ImageProtocol.GetImage(ImageProtocol.GetKeyFromUrl(e.ItemText.AsSpan()));
				// When the key finds no image, nothing is inserted.
				if (image != null)
				{
					string fileName = TemporaryFilesManager.GetTemporaryFileName(Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + ".png");
					try
					{
						// Failures while saving or inserting are swallowed, so a broken sticker
						// leaves the document unchanged.
						UIUtils.SaveImageToFile(image, fileName, ImageFormat.Png);
						htmlEditorBrowser.InsertImage(fileName);
					}
					catch
					{
					}
				}
			}
			else
			{
				((CefWebBrowserEx)htmlEditorBrowser).SetSelectedHtml(e.ItemHtml);
			}
		}
	}

	private void stripButton_PaintFormat_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.PaintFormat();
		OnFormattingApplied(this, e);
	}

	/// <summary>
	/// Refreshes the check and enabled states from the selected image before the menu appears.
	/// </summary>
	private void buttonImageOptions_DropDownOpening(object sender, CancelEventArgs e)
	{
		updateImageAttributes(buttonImageOptions.DropDownItems);
	}

	private void menuItem_ImageOptions_Small_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.SetImageSize(HtmlEditorControl.ImageSize.Small);
	}

	private void menuItem_ImageOptions_Medium_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.SetImageSize(HtmlEditorControl.ImageSize.Medium);
	}

	private void menuItem_ImageOptions_Large_Click(object sender, EventArgs e)
	{
		htmlEditorBrowser.SetImageSize(HtmlEditorControl.ImageSize.Large);
	}

	private void menuItem_ImageOptions_Original_Click(object sender, EventArgs e)
	{
		// The Original entry maps to ImageSize.Default, which imageSizeToTag renders as
		// "size_original".
		htmlEditorBrowser.SetImageSize(HtmlEditorControl.ImageSize.Default);
	}

	private void menuItem_ImageOptions_Custom_Click(object sender, EventArgs e)
	{
		// Opens the image properties dialog for custom sizing instead of applying a preset size.
		htmlEditorBrowser.ShowImageProperties();
	}

	private void menuItem_ImageOptions_Rotate_Left_Click(object sender, EventArgs e)
	{
		// Rotate270FlipNone turns the image 90 degrees counter-clockwise.
		transformImage(RotateFlipType.Rotate270FlipNone);
	}

	private void menuItem_ImageOptions_Rotate_Right_Click(object sender, EventArgs e)
	{
		transformImage(RotateFlipType.Rotate90FlipNone);
	}

	private void menuItem_ImageOptions_Flip_Vertical_Click(object sender, EventArgs e)
	{
		// Rotate180FlipX gives the same result as RotateNoneFlipY, which is a vertical flip.
		transformImage(RotateFlipType.Rotate180FlipX);
	}

	private void menuItem_ImageOptions_Flip_Horizontal_Click(object sender, EventArgs e)
	{
		// Rotate180FlipY gives the same result as RotateNoneFlipX, which is a horizontal flip.
		transformImage(RotateFlipType.Rotate180FlipY);
	}

	private void menuItem_ImageOptions_EditAltText_Click(object sender, EventArgs e)
	{
		// The input box is pre-filled with the current alt text; the new text is applied only when
		// the user confirms with OK.
		htmlEditorBrowser.GetImageAttributes(delegate(HtmlEditorControl.HtmlImageProperty imageProp)
		{
			using FormInputBox inputBox = new FormInputBox(Resources.UI.Controls_base.ImageAltText, Resources.UI.Controls_base.PleaseEnterImageAlternativeText, imageProp.Alt);
			if (inputBox.ShowDialog() == DialogResult.OK)
			{
				htmlEditorBrowser.SetImageAlt(inputBox.Result);
			}
		});
	}

	private void menuItem_ImageOptions_SetDefault_Click(object sender, EventArgs e)
	{
		// Opens the application settings on the page passed by name, where the default image size
		// can be changed.
		UISettingsManager.ShowSettings("Compose");
	}

	/// <summary>
	/// Maps each size to the Tag string of its image-options menu entry; any other value yields
	/// null.
	/// </summary>
	private string imageSizeToTag(HtmlEditorControl.ImageSize imageSize)
	{
		switch (imageSize)
		{
		case HtmlEditorControl.ImageSize.Small:
			return "size_small";
		case HtmlEditorControl.ImageSize.Medium:
			return "size_medium";
		case HtmlEditorControl.ImageSize.Large:
			return "size_large";
		case HtmlEditorControl.ImageSize.Default:
			return "size_original";
		case HtmlEditorControl.ImageSize.Custom:
			return "size_custom";
		default:
			return null;
		}
	}

	/// <summary>
	/// Checks the menu entry for the selected image's current size and, for raster images, disables
	/// preset sizes larger than the image allows.
	/// </summary>
	private void updateImageAttributes(ToolStripItemCollection items)
	{
		htmlEditorBrowser.GetImageAttributes(delegate(HtmlEditorControl.HtmlImageProperty imageProp)
		{
			string checkedItemTag = imageSizeToTag(imageProp.ImageSize);
			string[] disabledItemTags = Array.Empty<string>();
			// A missing Src counts as vector, like SVG, so no sizes are disabled and rotate and
			// flip are turned off.
			bool isVectorImage = imageProp.Src == null || HtmlEditorControl.HtmlEditorBrowser.IsSvgImage(imageProp.Src);
			if (!isVectorImage)
			{
				// With MaxImageSize Small, Large and Medium are disabled and Small stays
				// available. Default or Custom disables all three presets, leaving Original and
				// Custom. Any other value disables nothing.
				switch (imageProp.MaxImageSize)
				{
				case HtmlEditorControl.ImageSize.Medium:
					disabledItemTags = new string[1] { imageSizeToTag(HtmlEditorControl.ImageSize.Large) };
					break;
				case HtmlEditorControl.ImageSize.Small:
					disabledItemTags = new string[2]
					{
						imageSizeToTag(HtmlEditorControl.ImageSize.Large),
						imageSizeToTag(HtmlEditorControl.ImageSize.Medium)
					};
					break;
				case HtmlEditorControl.ImageSize.Default:
				case HtmlEditorControl.ImageSize.Custom:
					disabledItemTags = new string[3]
					{
						imageSizeToTag(HtmlEditorControl.ImageSize.Large),
						imageSizeToTag(HtmlEditorControl.ImageSize.Medium),
						imageSizeToTag(HtmlEditorControl.ImageSize.Small)
					};
					break;
				}
			}
			foreach (ToolStripItem item in items)
			{
				// Only menu items are updated; separators and other item kinds are skipped.
				if (item is ToolStripMenuItem menuItem)
				{
					menuItem.Checked = (item.Tag as string == checkedItemTag);
					// Null tags are filtered out first, so an entry without a string Tag is never
					// disabled by this check.
					menuItem.Enabled = !disabledItemTags.Where((string t) => t != null).Contains(item.Tag as string);
				}
			}
			// Rotate and flip are available only for raster images, since vector images cannot be
			// transformed this way.
			menuItem_ImageOptions_Rotate.Enabled = (menuItem_ImageOptions_Flip.Enabled = !isVectorImage);
		});
	}
}
