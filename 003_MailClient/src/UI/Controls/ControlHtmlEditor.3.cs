using MailClient.HtmlConversion;
using HtmlEditorControl;
using MailClient.HtmlOperations;
using InternetProtocol;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Themes;
using MailClient.UI.DataObjects;
using MailClient.Utils.Text;
using Microsoft.Win32;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Text;
using System.Windows.Forms;
using Xilium.CefGlue.WindowsForms;

namespace MailClient.UI.Controls
{
	/// <summary>
	/// Class representing control for html editing.
	/// </summary>
	public partial class ControlHtmlEditor : UserControl, IRoundedCornersControl, IInputControl
	{

		private void htmlEditor_PasteNeeded(object sender, PasteNeededEventArgs e)
		{
			if (PasteNeeded != null)
				PasteNeeded(this, e);

			// If either of these 2 the user wants to paste without choosing the option
			// via dialog box and we check what he has in the clipboard in order to pick
			// the correct paste
			if (e.Mode == PasteMode.PasteDependant || e.Mode == PasteMode.PasteUnformatted)
			{
				try
				{
					// Get the IDataObject from the clipboard
					IDataObject dataObject = Clipboard.GetDataObject();

					if (dataObject == null)
						return;

					// figure out what we got
					bool html = dataObject.GetDataPresent(DataFormats.Html);
					bool rtf = dataObject.GetDataPresent(DataFormats.Rtf);
					bool text = dataObject.GetDataPresent(DataFormats.Text);

					bool preferFormatted = Program.Settings.DefaultPasteFormat == PasteFormat.Formatted;
					IDataObject clipboardData = BaseDataObject.GetClipboardDataObject();
					// File drops are checked first, so files on the clipboard win over any text or
					// formatted data that comes with them. Once handled, the editor's own paste is
					// cancelled.
					if (PasteFromDataObject(clipboardData))
					{
						hidePastePopup();

						e.Mode = PasteMode.Cancel;
					}
					else if ((html || rtf) && preferFormatted && !ClipboardContainsChromeImage())
					{
						if (e.Mode == PasteMode.PasteDependant)
						{
							// For a format-dependent paste, a failed formatted paste falls back to
							// plain text. An explicit unformatted request always pastes plain.
							if (!pasteFormatted(true))
							{
								pastePlain(true);
							}
						}
						else
						{
							pastePlain(true);
						}
						e.Mode = PasteMode.Cancel;
					}
					else if (((html || rtf) && !preferFormatted) || text)
					{
						pastePlain(true);
						e.Mode = PasteMode.Cancel;
					}
					else if (AllowImageInsertion)
					{
						if (clipboardData.GetDataPresent("Bitmap") ||
							clipboardData.GetDataPresent("EnhancedMetafile"))
						{
							pasteImage();
							e.Mode = PasteMode.Cancel;
						}
					}
				}
				catch (ExternalException)
				{
					Common.UI.MessageBox.Show(Resources.UI.Forms.PasteOperationFailed,
						Resources.UI.Forms.PasteFailed, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			else if (e.Mode != PasteMode.Cancel)
			{
				// A deferred call lets the editor finish its own paste before the paste button is
				// updated.
				this.SafeBeginInvokeNoCheck((Action)(() => updatePastePopupButton()));
			}
		}

		private bool pasteImage()
		{
			IDataObject dataObject = BaseDataObject.GetClipboardDataObject();
			if (dataObject != null)
			{
				Image image = UIUtils.GetImageFromDataObject(dataObject);
				if (image != null)
				{
					// The random name, with its extension replaced by .png, gives a unique
					// temporary file that matches the format it is saved in. Any failure to save
					// or insert is swallowed, and the method returns false.
					string path = Utils.TemporaryFilesManager.GetTemporaryFileName(Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + ".png", false);
					try
					{
						UIUtils.SaveImageToFile(image, path, System.Drawing.Imaging.ImageFormat.Png);

						htmlEditorBrowser.InsertImage(path);
						return true;
					}
					catch
					{
					}
				}
			}
			return false;
		}


		private bool pasteFormatted(bool updateButton, bool pasteQuote = false)
		{
			// Get the IDataObject from the clipboard
			IDataObject dataObject = Clipboard.GetDataObject();

			if (dataObject == null)
				return false;

			// figure out what we got
			bool html = dataObject.GetDataPresent(DataFormats.Html);
			bool rtf = dataObject.GetDataPresent(DataFormats.Rtf);

			// we prefer to use the html data, since it is the ones to
			// contain the most formatting and preserve it when using
			// the RTF as well
			bool pasteHtmlData = html;
			bool replaceImageData = false;
			if (pasteHtmlData)
			{
				string htmlString = Clipboard.GetData(DataFormats.Html) as string;
				// The VML namespace marks html produced by Office applications, which needs
				// special handling.
				if (!string.IsNullOrEmpty(htmlString) && htmlString.Contains(@"xmlns:v=""urn:schemas-microsoft-com:vml"""))
				{
					if (htmlString.Contains("</table>"))
					{
						// We need to back up original image data copied from Outlook,
						// because CEF's behavior when previously pasted something from Chrome.
						// Chromium html parsing code was re-written to use spec-compliant parsing on all platforms. 
						// This breaks some code written under the old parser, markup produced in 
						// old parser must never change
						replaceImageData = true;
					}
					else if (htmlString.Contains("<v:imagedata"))
					{
						// The background pictures of tables does not works as well, so we better prefer rtf
						pasteHtmlData = !rtf;
					}
				}
			}

			if (html && pasteHtmlData)
			{
				pasteHtml(updateButton, pasteQuote, replaceImageData);

				OnFormattingApplied(this, EventArgs.Empty);
				return true;
			}
			if (rtf)
			{
				pasteRtf(updateButton, pasteQuote);

				OnFormattingApplied(this, EventArgs.Empty);
				return true;
			}
			return false;
		}
		private void pastePlain(bool updateButton, bool pasteQuote = false)
		{
			string html = string.Empty;
			string escapedClip = string.Empty;
			string clip = string.Empty;

			// Get the IDataObject from the clipboard
			IDataObject dataObject = Clipboard.GetDataObject();
			if (dataObject == null)
				return;

			if (dataObject.GetDataPresent(DataFormats.Text))
			{
				clip = Clipboard.GetText();
				// The escaped text is kept so that, below, an unchanged result can be inserted as
				// raw text instead of html.
				html = escapedClip = HtmlEditorBrowser.HtmlEscapePlain(clip);
			}
			else if (dataObject.GetDataPresent(DataFormats.Html))
			{
				html = HtmlConversion.HtmlConversion.MakePlainHtml(dataObject.GetData(DataFormats.Html) as string ?? string.Empty);
			}

			if (WebBrowser.AutoDetectURL)
			{
				html = Utils.BaseTextHelpers.DetectAndReplaceLinks(html);
			}

			
			try
			{
				htmlEditorBrowser.OnBeginPaste();

				if (pasteQuote)
				{
					htmlEditorBrowser.SetSelectedHtml("<div class='quote'>" + html + "</div>");
				}
				else
				{
					// if the retrieved text matches what we encoded we didn't make any changes so we 
					// can paste clipboard text.
					if (html == escapedClip)
						htmlEditorBrowser.SetSelectedText(clip);
					else
						htmlEditorBrowser.SetSelectedHtml(html);
				}
			}
			finally
			{
				if (updateButton)
					updatePastePopupButton();

				// OnEndPaste sits in the finally block so that it is always paired with
				// OnBeginPaste, even when inserting throws.
				htmlEditorBrowser.OnEndPaste();
			}
		}

		private void pasteHtml(bool updateButton, bool pasteQuote, bool replaceImageData)
		{
			// Get the IDataObject from the clipboard
			IDataObject dataObject = Clipboard.GetDataObject();
			if (dataObject == null)
				return;

			// The paste context and styles arrive asynchronously, so the filtering and insertion
			// run inside the callbacks, after this method has returned.
			htmlEditorBrowser.GetPasteContext(context =>
				htmlEditorBrowser.GetStyles(styles =>
					{
						var html = Utils.TextHelpers.GetFilteredHtmlFromDataObject(dataObject, context, styles, out string styleSheet);

						if (replaceImageData)
						{
							// VML image elements are rewritten as plain img tags so the browser's
							// parser renders them.
							html = html.Replace("<v:imagedata", "<img");
						}

						if (pasteQuote)
						{
							html = "<br /><div class='quote'>" + html + "</div>";
						}
						pasteHtml(html, styleSheet, updateButton);
					}));
		}

		private ImageFormat ConvertImageFormat(RtfToHtml.ImageFormatType format)
		{
			switch (format)
			{
				case RtfToHtml.ImageFormatType.Bmp:
					return System.Drawing.Imaging.ImageFormat.Bmp;
				case RtfToHtml.ImageFormatType.Emf:
					return System.Drawing.Imaging.ImageFormat.Emf;
				case RtfToHtml.ImageFormatType.Exif:
					return System.Drawing.Imaging.ImageFormat.Exif;
				case RtfToHtml.ImageFormatType.Gif:
					return System.Drawing.Imaging.ImageFormat.Gif;
				case RtfToHtml.ImageFormatType.Icon:
					return System.Drawing.Imaging.ImageFormat.Icon;
				case RtfToHtml.ImageFormatType.Jpeg:
					return System.Drawing.Imaging.ImageFormat.Jpeg;
				case RtfToHtml.ImageFormatType.MemoryBmp:
					return System.Drawing.Imaging.ImageFormat.MemoryBmp;
				case RtfToHtml.ImageFormatType.Png:
					return System.Drawing.Imaging.ImageFormat.Png;
				case RtfToHtml.ImageFormatType.Tiff:
					return System.Drawing.Imaging.ImageFormat.Tiff;
				case RtfToHtml.ImageFormatType.Wmf:
					return System.Drawing.Imaging.ImageFormat.Wmf;
				default:
					throw new ArgumentOutOfRangeException(nameof(format));
			}
		}

#if false
		[SupportedOSPlatform("macos")]
		bool nativePaste;
#endif
		private void pasteRtf(bool updateButton, bool pasteQuote)
		{
			// The flag keeps a nested paste, raised while the native paste runs, from going down
			// the native path again, and it is always cleared in the finally block. When the
			// method cannot be found, nothing is pasted on macOS; the method still returns without
			// trying the converter.
			if (OperatingSystem.IsMacOS() && !nativePaste)
			{
				nativePaste = true;
				try
				{
					// On Mac OS the RTF pasting is broken for some reason, so we let Chrome paste the rich text.
					// Unfortunately it cannot paste custom MIME formats, so we need to resort to reflection here,
					// but we want it to work also with updated winforms.cefglue from MC Mac, with the native paste. 
					MethodInfo nativePaste = typeof(CefWebBrowser)
						.GetMethod("NativePaste", BindingFlags.Instance | BindingFlags.NonPublic);
					if (nativePaste != null)
					{
						nativePaste.Invoke(WebBrowser, Array.Empty<object>());
						return;
					}
				}
				finally
				{
					nativePaste = false;
				}
				return;
			}
			string rtf = null;
			try
			{
				string plainText = Clipboard.GetText(TextDataFormat.Rtf);

				string tmpPath = Utils.TemporaryFilesManager.CreateTemporarySubfolder();

				// The default font is a static setting, so it affects every later RTF conversion
				// in the process.
				RtfToHtml.DefaultFontName = OperatingSystem.IsMacOS() ? "Geneva" : "Arial";
				RtfToHtml.Converter rtfConverter = new RtfToHtml.Converter(plainText);
				rtfConverter.ImagesPath = tmpPath;
				rtfConverter.UseDivForParagraphs = false;

				rtf = rtfConverter.Convert();

				// sometimes the rtf picture info is put into the clipboard as a metafile,
				// so be sure to convert that metafile to an image. we will do the
				// same for all the images pasted
				foreach (RtfToHtml.ImageInfo imageInfo in rtfConverter.Images)
				{
					// put the image data into a stream that is then made
					// into an image
					using (MemoryStream memoryStream = new MemoryStream(((RtfToHtml.RtfImageInfo)imageInfo).ImageData))
					{
						// convert it to an image
						Image image = Image.FromStream(memoryStream);

						// Each image path is tracked as temporary before saving, so a file left
						// behind by a failed save is still recorded.
						temporaryFiles.Add(imageInfo.Path);

						// save the image as a file in its own format
						UIUtils.SaveImageToFile(image, imageInfo.Path, ConvertImageFormat(imageInfo.ImageFormat));
					}
				}
			}
			catch (Exception)
			{
				// try the html data if the Rtf conversion fails
				IDataObject obj = Clipboard.GetDataObject();
				if (obj != null && obj.GetDataPresent(DataFormats.Html))
				{
					pasteHtml(updateButton, pasteQuote, true);
					return;
				}
			}

			// insert the rtf to html converted code
			if (rtf != null)
			{
				if (pasteQuote)
				{
					rtf = "<div class='quote'>" + rtf + "</div>";
				}
				pasteHtml(rtf, null, updateButton);
			}
			else
			{
				try
				{
					// RichTextBox strips the RTF down to plain text. If that throws too, the
					// clipboard is pasted as plain text.
					using (RichTextBox rtb = new RichTextBox())
					{
						// let the rich text control convert the rtf to plain text
						rtb.Rtf = Clipboard.GetText(TextDataFormat.Rtf);
						string html = rtb.Text.HtmlEscape();

						if (pasteQuote)
						{
							html = "<div class='quote'>" + html + "</div>";
						}

						pasteHtml(html, null, updateButton);
					}
				}
				// all attempts failed, use plain text
				catch
				{
					pastePlain(updateButton, pasteQuote);
				}
			}
		}

		private void pasteHtml(string html, string css, bool updateButton)
		{
			if (WebBrowser.AutoDetectURL)
			{
				html = Utils.BaseTextHelpers.DetectAndReplaceLinks(html);
			}

			try
			{
				htmlEditorBrowser.OnBeginPaste();

				if (!string.IsNullOrEmpty(css))
				{
					// The stylesheet is inserted before the html so the pasted markup picks up its
					// rules.
					htmlEditorBrowser.InsertStyle(css);
				}

				// PasteHtmlSmart completes asynchronously, so the button is updated in its
				// callback, while OnEndPaste in finally may run before that.
				htmlEditorBrowser.PasteHtmlSmart(html, pasted =>
				{
					if (updateButton)
					{
						updatePastePopupButton();
					}
				});
			}
			finally
			{
				htmlEditorBrowser.OnEndPaste();

			}
		}

		private void HtmlEditorBrowser_BeforePaste(object sender, PasteEventArgs e)
		{
			if (WebBrowser.AutoDetectURL)
			{
				e.PasteHtml = Utils.BaseTextHelpers.DetectAndReplaceLinks(e.PasteHtml);
			}
		}

		private bool PasteFromDataObject(IDataObject dataObject)
		{

			if (dataObject.GetDataPresent(DataFormats.FileDrop))
			{
				string[] filesString = dataObject.GetData(DataFormats.FileDrop) as string[];
				if (filesString != null)
				{
					foreach (string file in filesString)
					{
						// Non-image files are ignored, yet the method still returns true for any
						// file list. That suppresses the normal paste even when nothing was
						// inserted.
						if (Utils.BaseUtils.IsImage(Path.GetExtension(file)) && AllowImageInsertion)
						{
							htmlEditorBrowser.InsertImage(file);
						}
					}
					return true;
				}
			}
			return false;
		}

		private void htmlEditor_BeforeBrowse(object sender, BrowseEventArgs e)
		{
			e.Cancel = UI.Mail.CommonOperations.HandleBrowseAction(WebBrowser, e);
		}

		private void htmlEditor_PaintFormatCancelled(object sender, EventArgs e)
		{
			stripButton_PaintFormat.Checked = false;
		}

		private void htmlEditor_KeyDown(object sender, KeyEventArgs e)
		{
			OnKeyDown(e);
		}

		private void HtmlEditorBrowser_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			// This records whether Ctrl was the last key pressed down, so that releasing Ctrl
			// alone (KeyUp) opens the paste options. Any other key pressed in between clears the
			// flag.
			onlyCtrlPressed = (e.KeyCode == Keys.ControlKey);
		}

		private void HtmlEditorBrowser_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.ControlKey && onlyCtrlPressed && buttonPaste.Visible)
			{
				buttonPaste.PerformAction();
			}
		}

		private void htmlEditor_TextFormatChanged(object sender, EventArgs e)
		{
			OnFormattingApplied(this, e);
			htmlEditor_SelectionChanged(sender, e);
		}

		private void htmlEditor_LinkUrlNeeded(object sender, LinkUrlNeededEventArgs e)
		{
			// Retro-support for RelativeToAbsoluteUrls, we only need to
			// apply it to local filesystem urls, any other urls are handled by Chrome
			Uri parsed;
			if (Uri.TryCreate(e.Url, UriKind.Absolute, out parsed)
				&& parsed.Scheme.Equals("file", StringComparison.InvariantCultureIgnoreCase)
				&& !string.IsNullOrEmpty(parsed.LocalPath))
			{
				// A file URL is rebuilt from its decoded local path before being made absolute.
				e.Url = "file://" + parsed.LocalPath;
			}
			e.Url = MsgProtocol.CreateAbsoluteUrl("", e.Url) ?? string.Empty;
		}

		private void HtmlEditorBrowser_Modified(object sender, EventArgs e)
		{
			hidePastePopup();
		}

		private void HtmlEditorBrowser_DocumentChange(object sender, CefWebBrowserEx.DocumentChangeEventArgs e)
		{
			// Scripts are not injected when a frame detaches, because that frame can no longer run
			// them.
			if (e.ChangeType == CefWebBrowserEx.DocumentChangeType.FrameDetached)
				return;

			using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream($"{nameof(MailClient)}.{nameof(MailClient.UI)}.{nameof(Controls)}.{nameof(ControlHtmlEditor)}.js"))
			{
				StringBuilder scripts = StringBuilderCache.Acquire(16);
				using (StreamReader reader = new StreamReader(stream))
				{
					scripts.AppendReaderContent(reader);
					if (!this.PlaceholderText.IsNullOrEmpty())
					{
						// The placeholder is escaped for an html attribute first and then for a
						// JavaScript string literal, because it is embedded in both.
						string text = JsUtils.JavaScriptStringEncodeNoXmlEmbed(this.PlaceholderText.HtmlAttributeValueEscape(), false);

						scripts.Append($@"function SetPlaceholderText() {{ document.body.setAttribute('placeholder', '{text}'); }}
								 if (document.body)
									SetPlaceholderText();
								 else
									document.addEventListener('DOMContentLoaded', SetPlaceholderText);");
					}
				}

				WebBrowser.ExecuteJavaScript(StringBuilderCache.GetStringAndRelease(scripts), $"htmleditor", e.Frame);
			}
		}

		/// <summary>
		/// Handles the LoadStarted event of the HtmlEditorBrowser control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="LoadStartEventArgs"/> instance containing the event data.</param>
		private void HtmlEditorBrowser_LoadStarted(object sender, LoadStartEventArgs e)
		{
			// These names must match the callbacks raised by the injected script, which reports
			// them through JsFunctionCallback.
			WebBrowser.RegisterFunctionCallback("imageSelected");
			WebBrowser.RegisterFunctionCallback("imageUnselected");
			WebBrowser.RegisterFunctionCallback("tableSelected");
			WebBrowser.RegisterFunctionCallback("tableUnselected");

			hideImagePopup();
			hidePastePopup();
			hideTablePopup();
		}

		private void webBrowser_JsFunctionCallback(Xilium.CefGlue.CefProcessMessage message, Xilium.CefGlue.CefFrame frame)
		{
			using (Xilium.CefGlue.CefListValue arguments = message.Arguments)
			{
				string name = arguments.GetString(0);

				if (name == "windowScroll")
				{
					if (buttonPaste.Visible)
					{
						updatePasteButtonPosition(false);

						// An open paste drop-down is closed by toggling it again, because its
						// anchor has moved with the scroll.
						if (buttonPaste.DropDown != null && buttonPaste.DropDown.Visible)
						{
							buttonPaste.PerformAction();
						}
					}

					if (buttonImageOptions.Enabled)
					{
						updateImageButtonPosition();
					}

					if (toolStrip_TableEdit.Enabled)
					{
						updateTableToolbarPosition();
					}
				}
				else if (name == "imageSelected")
				{
					buttonImageOptions.BorderColor = ThemeManager.Instance.GetActiveTheme(this).MenuColors.MenuBorder;
					buttonImageOptions.Enabled = true; // shows the button
					updateImageButtonPosition();
				}
				else if (name == "imageUnselected")
				{
					hideImagePopup();
				}
				else if (name == "tableSelected")
				{
					// A table selected while the context menu is open does not show the toolbar,
					// to avoid covering the menu.
					if (contextMenuStrip.Visible)
					{
						return;
					}
					toolStrip_TableEdit.Enabled = true; // shows the toolbar
					updateTableToolbarPosition();
				}
				else if (name == "tableUnselected")
				{
					hideTablePopup();
				}
			}
		}

		private void HtmlEditorBrowser_DragDrop(object sender, DragEventArgs e)
		{
			if (AllowFileDrop && e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				PasteFromDataObject(e.Data);
			}
		}

		private void HtmlEditorBrowser_DragEnter(object sender, DragEventArgs e)
		{
			if (AllowFileDrop && e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.Copy;
			}
		}

		/// <summary>
		/// Handles the ZoomChanged event of the HtmlEditorBrowser control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		protected virtual void HtmlEditorBrowser_ZoomChanged(object sender, EventArgs e)
		{
			ZoomChanged?.Invoke(this, EventArgs.Empty);
		}

		void WebBrowser_BeforeContextMenuOpen(object sender, Common.UI.Controls.CefWebBrowserEx.BeforeContextMenuOpenEventArgs e)
		{
			// The browser's own menu is always suppressed. The custom menu is shown once the
			// asynchronous attribute queries return.
			e.Cancel = true; // We are going to open our own context menu anyway.

			if (System.OperatingSystem.IsMacOS())
			{
				htmlEditorBrowser.GetWordAt(e.Point, false, true, true, (word) =>
				htmlEditorBrowser.GetFontAttributes(font =>
					htmlEditorBrowser.GetSelectionAttributes(selection =>
					{
						ShowContextMenu(e, font, selection);
					})));
			}
			else
			{
				htmlEditorBrowser.GetFontAttributes(font =>
							htmlEditorBrowser.GetSelectionAttributes(selection =>
							{
								ShowContextMenu(e, font, selection);
							}));
			}

			menuItem_Context_Insert_File.Enabled = InsertFileNeeded != null;
		}

		void ShowContextMenu(Common.UI.Controls.CefWebBrowserEx.BeforeContextMenuOpenEventArgs e, HtmlFontProperty font, HtmlSelectionProperty selection)
		{
			int x = e.Point.X;
			int y = e.Point.Y;

			bool isImage = e.Params.MediaType == Xilium.CefGlue.CefContextMenuMediaType.Image;
			bool isLink = e.Params.MediaType == Xilium.CefGlue.CefContextMenuMediaType.None && !string.IsNullOrEmpty(e.Params.LinkUrl);

			bool tableVisible = selection.TableSelection.TableSelected;

			string word = selection.CurrentWord;
			int positionIndex = OperatingSystem.IsMacOS() ? 0 : selection.PositionInsideWord;

			// Trim word by delimiters to figure out the range which should contain valid word chars.
			int startIndex = 0;
			// Both scans leave the defaults when no letter or digit is found, so an
			// all-punctuation word such as "--" keeps start 0 and end 1 and is not emptied by this
			// pass alone. An empty word gives endIndex -1, which fails the check below and yields
			// an empty string.
			int endIndex = word.Length - 1;

			for (int i = startIndex; i < word.Length; ++i)
			{
				if (char.IsLetterOrDigit(word[i]))
				{
					startIndex = i;
					break;
				}
			}

			for (int i = endIndex; i >= 0; --i)
			{
				if (char.IsLetterOrDigit(word[i]))
				{
					endIndex = i;
					break;
				}
			}

			if (startIndex >= 0 && endIndex >= startIndex)
			{
				word = word.Substring(startIndex, endIndex - startIndex + 1);
			}
			else
			{
				word = string.Empty;
			}

			// The caret may sit one past the last kept character, at the end of the word. For
			// "(word)" the kept range is 1..4, so positions 1 to 5 keep the word and 0 or 6 clear
			// it. On macOS the position is forced to 0, so any leading delimiter clears the word.
			if (positionIndex < startIndex || positionIndex > endIndex + 1)
			{
				word = string.Empty;
			}

			// The menu is filled and shown on the UI thread, because these callbacks can arrive
			// from the browser. The updating flag stops item event handlers from acting while item
			// states are set.
			this.SafeBeginInvoke((Action)(() =>
			{
				updating = true;

				currentWord = word;

				menuItem_Context_Table.Visible = tableVisible;

				menuItem_Context_Image.Visible = isImage;
				menuItem_Context_Separator2.Visible = tableVisible | isImage;
				if (isImage)
				{
					updateImageAttributes(menuItem_Context_Image.DropDownItems);

					createImageDropDown();
				}

				menuItem_Context_Format_Bold.Checked = font.Bold;
				menuItem_Context_Format_Italic.Checked = font.Italic;
				menuItem_Context_Format_Underline.Checked = font.Underline;
				menuItem_Context_Format_Strikeout.Checked = font.Strikeout;
				menuItem_Context_Format_Superscript.Checked = font.Superscript;
				menuItem_Context_Format_Subscript.Checked = font.Subscript;

				menuItem_Context_CopyLink.Visible = menuItem_Context_RemoveLink.Visible =
					menuItem_Context_OpenLink.Visible = menuItem_Context_EditLink.Visible =
					menuItem_Context_SeparatorLinks.Visible = isLink;

				HtmlControlSuggestionsCheckEventArgs args
					= new HtmlControlSuggestionsCheckEventArgs(word);

				if (!string.IsNullOrEmpty(word) && !isLink)
				{
					SuggestionsNeeded?.Invoke(this, args);
				}

				// "No suggestions" shows only when a check actually ran and returned an empty
				// array. A null Suggestions, as when no handler ran, hides both this item and "Add
				// to dictionary".
				menuItem_Context_NoSuggestions.Visible
					= !args.WordInDictionary
					&& args.Suggestions != null
					&& args.Suggestions.Length == 0
					&& !isLink;

				bool wordAddVisibility
					= !string.IsNullOrEmpty(word)
					&& !args.WordInDictionary
					&& args.Suggestions != null
					&& !isLink;

				bool wordRemoveVisibility
					= !string.IsNullOrEmpty(word)
					&& args.WordInDictionary
					&& args.IsCustomWord;

				menuItem_Context_AddToDictionary.Visible = wordAddVisibility;
				menuItem_Context_RemoveFromDictionary.Visible = wordRemoveVisibility;
				menuItem_Context_Separator1.Visible = menuMainSep4.Visible
					= !isLink && wordAddVisibility;

				// Suggestion items from the previous opening are removed first, walking from the
				// end so that RemoveAt does not shift the items still to be visited.
				for (int i = contextMenuStrip.Items.Count - 1; i >= 0; --i)
				{
					ToolStripItem item = contextMenuStrip.Items[i];
					if (item.Tag != null && item.Tag.ToString() == "suggestion")
					{
						contextMenuStrip.Items.RemoveAt(i);
					}
				}

				if (!args.WordInDictionary && args.Suggestions != null)
				{
					// We need to iterate on suggestions backwards
					// due to inserting takes the very same index each time.
					for (int i = args.Suggestions.Length - 1; i >= 0; --i)
					{
						ToolStripItem item = new ToolStripMenuItem(
							args.Suggestions[i]);
						item.Tag = "suggestion";
						item.Click += suggestionItem_Click;
						contextMenuStrip.Items.Insert(0, item);
					}
				}

				menuMainSep1.Visible = menuItem_Context_Format.Visible
					= menuItem_Context_Justify.Visible
					= menuItem_Context_Separator6.Visible
					= menuItem_Context_Insert.Visible
					= menuItem_Context_EditSource.Visible
					= menuItem_Context_Separator7.Visible
					= menuItem_Context_Insert_Table.Visible
					= stripButton_RightToLeft.Visible
					= stripButton_LeftToRight.Visible = showEditItemsInContextMenu;

				menuItem_Context_Insert_Variable.Available = ShowInsertVariable;
				menuItem_Context_Insert_Placeholder.Available = ShowInsertPlaceholder;

				menuItem_Context_Justify_Left.Checked = font.TextAlignment == HtmlTextAlignment.Left;
				menuItem_Context_Justify_Center.Checked = font.TextAlignment == HtmlTextAlignment.Center;
				menuItem_Context_Justify_Right.Checked = font.TextAlignment == HtmlTextAlignment.Right;
				menuItem_Context_Justify_BothSides.Checked = font.TextAlignment == HtmlTextAlignment.Justify;

				menuItem_Table_Shading.Color = selection.TableSelection.CellBgColor;

				// The table submenus are shared with the toolbar. They are moved into the context
				// menu here and moved back in ContextMenuStrip_Closed.
				this.setTableMenuItemsTo(
					menuItem_Table_Align.DropDownItems,
					menuItem_Table_Border.DropDownItems,
					menuItem_Table_Insert.DropDownItems,
					menuItem_Table_Delete.DropDownItems
				);

				updateTableMenuItems(selection.TableSelection);

				updating = false;

				contextMenuStrip.Show(this.WebBrowser, new Point(x, y));
				updating = false;
			}));
		}

		void ContextMenuStrip_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			setTableMenuItemsTo(
				  stripButton_Table_Align.DropDownItems,
				  stripButton_Table_Border.DropDownItems,
				  stripButton_Table_Insert.DropDownItems,
				  stripButton_Table_Delete.DropDownItems
			);
		}
	}
}
