/*
 * Edits a mail template: its name, To/Cc/Bcc recipients, subject, font, text colour, background
 * colour or image, attachments and HTML body, which lives in an embedded Chromium editor. A
 * working copy, tempTemplate, collects the style choices and is applied to the editor document
 * each time a load ends; the constructor used decides whether a new template is built or an
 * existing one is edited. Saving reads cleaned styles, inner HTML and text direction from the
 * browser through nested asynchronous callbacks. It then returns to the UI thread, embeds images
 * as content-id attachments, and either adds a Template to Program.Templates or updates the
 * existing one. A changed flag, raised by text, editor, style and attachment events, drives the
 * save prompt on closing.
 */
using MailClient.Attachments;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Controls.ControlLinkLabel;
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Themes;
using MailClient.Dictionaries;
using MailClient.Emoticons.Emoticons;
using MailClient.HtmlOperations;
using MailClient.Mail;
using MailClient.RestoreState;
using MailClient.Storage.Application.Template;
using MailClient.Streams;
using MailClient.UI.Controls;
using static MailClient.UI.Controls.ControlHtmlEditor;
using MailClient.UI.Controls.TextBox;
using MailClient.UI.Controls.ToolStripButtons;
using MailClient.UI.DataObjects;
using MailClient.UI.Mail;
using MailClient.UI.Shortcuts;
using MailClient.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xilium.CefGlue;
using AttachmentType = MailClient.Attachments.AttachmentType;
using GraphicsUnit = System.Drawing.GraphicsUnit;

namespace MailClient.UI.Forms
{
	/// <summary>
	/// Borderless form with a caption toolbar. Template stays null while a new template is edited,
	/// until the first successful save sets it.
	/// </summary>
	public class formEditTemplate : BorderlessBaseFormWithToolbar
	{
		/// <summary>
		/// Inline content that was applied by loading template in constructor.
		/// It is passed to HtmlImageEmbeddingRewriterHandler not to be inlined again and same attachments added again.
		/// It could occur after process of inlining and reversing because of external images.
		/// </summary>
		private IDisposable loadedInlineContent;

		#region Properties

		/// <summary>
		/// Null for a new template until a save adds one. Otherwise it is the instance passed to
		/// the constructor, which SaveAndClose updates in place instead of adding a copy.
		/// </summary>
		public Template Template { get; private set; }

		#endregion

		#region Fields

		/// <summary>
		/// Working copy holding priority, font, colours, background, body and attachments. Style
		/// handlers change it and re-apply it to the browser, and SaveAndClose reads from it. Its
		/// name stays empty; the saved name comes from textName.
		/// </summary>
		private Template tempTemplate;
		/// <summary>
		/// Font shown in comboBox_Font and preselected when the font dialog opens.
		/// </summary>
		private Font actualFont;
		/// <summary>
		/// Set when the attachment list changes or a background image is newly embedded. It lets
		/// SaveAndClose keep an existing template's AllAttachments when nothing related to
		/// attachments changed.
		/// </summary>
		private bool userAttachmentsChanged;
		/// <summary>
		/// Unsaved-edit flag read by OnFormClosing. It is cleared after an existing template
		/// finishes loading and after each save.
		/// </summary>
		private bool changed;
		#endregion

		#region Designer fields

		/// <summary>
		/// Container for designer components, disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private MailClient.UI.Controls.controlMessageEditor htmlEditorControl;
		private MailClient.Common.UI.Controls.LabelEx labelName;
		private MailClient.Common.UI.Controls.LabelEx labelTemplateSubject;
		private MailClient.RestoreState.RealPosition realPosition1;
		private ToolStripItemsLoader toolStripItemsLoader_EditorItems;
		private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStrip controlToolStrip_Caption;
		private MailClient.UI.Controls.ToolStripButtons.ControlToolStripButtonMenu toolStripButton_Menu;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_File;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_Edit;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_Insert;
		private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_Help;
		private System.Windows.Forms.ToolStripMenuItem menuItem_File_Import;
		private System.Windows.Forms.ToolStripMenuItem menuItem_File_Save;
		private System.Windows.Forms.ToolStripMenuItem menuItem_File_SaveAs;
		private System.Windows.Forms.ToolStripSeparator menuItem_File_Splitter;
		private System.Windows.Forms.ToolStripMenuItem menuItem_File_Print;
		private System.Windows.Forms.ToolStripSeparator menuItem_File_Splitter1;
		private System.Windows.Forms.ToolStripMenuItem menuItem_File_Close;
		private System.Windows.Forms.ToolStripMenuItem menuItem_Edit_Undo;
		private System.Windows.Forms.ToolStripMenuItem menuItem_Edit_Redo;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem menuItem_Edit_Cut;
		private System.Windows.Forms.ToolStripMenuItem menuItem_Edit_Copy;
		private System.Windows.Forms.ToolStripMenuItem menuItem_Edit_Paste;
		private System.Windows.Forms.ToolStripMenuItem menuItem_Edit_PasteAsText;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem menuItem_Edit_Find;
		private System.Windows.Forms.ToolStripMenuItem menuItem_Edit_Replace;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem menuItem_Edit_EditSource;
		private System.Windows.Forms.ToolStripMenuItem menuItem_Insert_DateTime;
		private System.Windows.Forms.ToolStripMenuItem menuItem_Insert_Image;
		private System.Windows.Forms.ToolStripMenuItem menuItem_Insert_ImageAsLink;
		private System.Windows.Forms.ToolStripMenuItem menuItem_Insert_Link;
		private System.Windows.Forms.ToolStripMenuItem menuItem_Insert_Text;
		private System.Windows.Forms.ToolStripMenuItem menuItem_Insert_Html;
		private System.Windows.Forms.ToolStripMenuItem menuItem_Insert_Table;
		private System.Windows.Forms.ToolStripMenuItem menuItem_Insert_Symbol;
		private System.Windows.Forms.ToolStripMenuItem menuItem_Insert_Line;
		private System.Windows.Forms.ToolStripMenuItem menuItem_Help_Contents;
		private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayout_Main;
		private MailClient.Common.UI.Controls.LabelEx labelFontType;
		private MailClient.Common.UI.Controls.LabelEx labelBackground;
		private MailClient.Common.UI.Controls.LabelEx labelTemplate;
		private MailClient.Common.UI.Controls.LabelEx labelFontColor;
		private MailClient.Common.UI.Controls.ComboBoxControl comboBox_Font;
		private MailClient.UI.Controls.ComboBoxColorSelector comboBoxColorSelector_FontColor;
		/// <summary>
		/// Nested selector type declared at the end of this class; it adds a browse-image entry to
		/// the colour list.
		/// </summary>
		private formEditTemplate.ComboBoxBackgroundSelector comboBoxBackgroundSelector_Background;
		private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton toolStripLookButtonTo;
		private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton controlToolStripButtonCc;
		private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton controlToolStripButtonBcc;
		private MailClient.UI.Controls.TextBox.ControlContactTextBoxWithLinkLabel textTo;
		private MailClient.UI.Controls.TextBox.ControlContactTextBox textCC;
		private MailClient.UI.Controls.TextBox.ControlContactTextBox textBCC;
		private MailClient.UI.Controls.TextBox.ControlSpellCheckTextBox textName;
		private MailClient.UI.Controls.TextBox.ControlSpellCheckTextBox textSubject;
		private MailClient.Common.UI.Controls.LabelEx labelAttachments;
		private MailClient.UI.Controls.ControlAttachmentsNonMail controlAttachments;
		private System.Windows.Forms.ToolStripMenuItem menuItem_Insert_Variable;
		private System.Windows.Forms.ToolStripMenuItem menuItem_Insert_Placeholder;
		private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_Attachment;

		#endregion

		/// <summary>
		/// Constructor for a new template. Template stays null, so the first save goes through the
		/// add branch of SaveAndClose.
		/// </summary>
		public formEditTemplate()
		{
			Text = Resources.UI.Forms.NewTemplate;
			Init();

			if (!UIUtils.DesignMode)
			{
				// The default font comes from the message-send font settings. Its point size is
				// truncated to an int for the working template, so 10.5 pt becomes 10.
				actualFont = UIUtils.GetFontFromSettingsWithOverridden(UIUtils.FontType.MessageSend);
				refreshFontText(actualFont);

				// Empty name, priority 0, empty body, styles and recipients, with font values
				// copied from actualFont.
				tempTemplate = new Template("", 0, true, string.Empty, string.Empty, string.Empty,
					string.Empty, string.Empty, string.Empty, actualFont.Name, (int)actualFont.SizeInPoints, actualFont.Bold, actualFont.Italic);

				comboBoxColorSelector_FontColor.SelectedItem = ComboBoxColorSelector.DefaultColorInfo;
			}
			else
			{
				// In the designer no settings are read, so the system default font and a size of
				// 12 are used.
				actualFont = SystemFonts.DefaultFont;

				tempTemplate = new Template(string.Empty, 0, true, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 12, false, false);
			}

			//apply template styles after document is loaded
			htmlEditorControl.WebBrowser.LoadEnd += (sender, e) =>
			{
				// Modify events are suspended while the caret, template styles and CSS are
				// applied, so these programmatic edits do not mark the form as changed.
				htmlEditorControl.WebBrowser.SuspendModifyEvents(htmlEditorControl.WebBrowser.Browser.GetMainFrame());

				htmlEditorControl.WebBrowser.SetCaretOnStart();

				tempTemplate.ApplyAll(htmlEditorControl.WebBrowser);

				// Appends the message foreground CSS after the template styles so that both are
				// present in the document.
				MailCss.AppendCss(htmlEditorControl.WebBrowser, MailCssType.MessageForeground);

				htmlEditorControl.WebBrowser.ResumeModifyEvents(htmlEditorControl.WebBrowser.Browser.GetMainFrame());
				// Subscribed only after setup, so only later edits by the user set changed through
				// WebBrowser_Modified.
				htmlEditorControl.WebBrowser.Modified += new System.EventHandler(WebBrowser_Modified);

				// With a dark theme, a script is run that checks the contrast between the text and
				// background colours.
				if (ColorCache.Shared.IsDarkTheme)
				{
					htmlEditorControl.WebBrowser.ExecuteJavaScript("checkContrastOfTextAndBackground();");
				}
			};
			// With no attachments yet, this hides the attachment row and resets the label layout.
			SetAttachmentsLabel();
			// A new template starts with focus in the name box.
			ActiveControl = textName;
		}
		/// <summary>
		/// Constructor for an existing template. It fills every field from templ and builds the
		/// working copy. Template is set to templ, so saving updates that same object.
		/// </summary>
		public formEditTemplate(Template templ)
		{
			Template = templ;
			// The IDisposable returned here is kept until OnClosed disposes it.
			loadedInlineContent = InternetProtocol.MsgProtocol.AddContent(templ.ContentAttachments);

			// Init must run first because every control used below is created by
			// InitializeComponent inside it.
			Init();

			textName.Text = templ.Name;

			FontStyle fs;

			// we have image background
			if (!string.IsNullOrWhiteSpace(templ.BackgroundImage))
			{
				// Suspend stops OnSelectedIndexChanged from opening the image chooser while the
				// image entry is selected in code. That entry sits third from the end because of
				// the order in the selector's constructor.
				comboBoxBackgroundSelector_Background.Suspend();

				//image option is third from the end of the dropdown
				comboBoxBackgroundSelector_Background.SelectedItem = comboBoxBackgroundSelector_Background.DataGrid.DataSource[^3];
				// A cid: reference is mapped back to the file name of the content attachment with
				// the same ContentId, for display. For example, cid:abc paired with an attachment
				// whose ContentId is abc shows that attachment's Filename; if nothing matches, the
				// raw cid: string is shown.
				string backgroundImage = templ.BackgroundImage;
				if (backgroundImage.StartsWith("cid:"))
				{
					string cid = backgroundImage.Substring("cid:".Length);
					IAttachment att = templ.ContentAttachments.FirstOrDefault(a => a.ContentId == cid);

					if (att != null)
					{
						backgroundImage = att.Filename;
					}
				}

				comboBoxBackgroundSelector_Background.ImagePath = backgroundImage;
				// Invalidate repaints the combo so that OnPaint draws the file icon and the path.
				comboBoxBackgroundSelector_Background.Invalidate();

				comboBoxBackgroundSelector_Background.Resume();
			}
			// we have only color background (no image)
			else if (templ.BackgroundColor != null)
			{
				// Used only when there is no background image; a null colour leaves the selector
				// on its default None entry.
				comboBoxBackgroundSelector_Background.Color = templ.BackgroundColor.Value;
			}

			// Maps the two flags to a FontStyle: both set gives Bold|Italic, neither gives
			// Regular.
			if (templ.FontIsBold && templ.FontIsItalic)
			{
				fs = FontStyle.Bold | FontStyle.Italic;
			}
			else if (templ.FontIsBold && !templ.FontIsItalic)
			{
				fs = FontStyle.Bold;
			}
			else if (!templ.FontIsBold && templ.FontIsItalic)
			{
				fs = FontStyle.Italic;
			}
			else
			{
				fs = FontStyle.Regular;
			}

			// The stored size is passed to FontCache as it stands, together with the family name
			// and the derived style.
			actualFont = FontCache.CreateFont(templ.FontFamily, templ.FontSize, fs);
			refreshFontText(actualFont);

			Text = Resources.UI.Forms.TemplateEditing;
			// The working copy duplicates every value of templ except the name, which is left
			// empty. Edits touch only this copy until SaveAndClose copies them back.
			tempTemplate = new Template("", templ.Priority, true, templ.Body, templ.Styles, templ.To,
				templ.Cc, templ.Bcc, templ.Subject, templ.FontFamily, templ.FontSize, templ.FontIsBold, templ.FontIsItalic, templ.TextColor, templ.BackgroundColor, templ.BackgroundImage, templ.AllAttachments);

			textSubject.Text = templ.Subject;

			// Recipients are stored as display strings. A null value is treated as empty, and a
			// string that fails to parse leaves its box empty.
			if (MailAddressCollection.TryParseFromDisplay(templ.To ?? string.Empty, out MailAddressCollection to))
			{
				textTo.AddMailAddresses(to);
			}

			if (MailAddressCollection.TryParseFromDisplay(templ.Cc ?? string.Empty, out MailAddressCollection cc))
			{
				textCC.AddMailAddresses(cc);
			}

			if (MailAddressCollection.TryParseFromDisplay(templ.Bcc ?? string.Empty, out MailAddressCollection bcc))
			{
				textBCC.AddMailAddresses(bcc);
			}
			// The Cc and Bcc rows are revealed only when either field holds text; otherwise the
			// add link inside textTo stays visible.
			if (!string.IsNullOrEmpty(templ.Cc) || !string.IsNullOrEmpty(templ.Bcc))
			{
				ShowCcBcc();
			}

			//apply template styles after document is loaded
			htmlEditorControl.WebBrowser.LoadEnd += (sender, e) =>
			{
				// Runs after the document load ends. Modify events stay suspended until the
				// styles, CSS, emoticons and caret have all been applied.
				htmlEditorControl.WebBrowser.SuspendModifyEvents(htmlEditorControl.WebBrowser.Browser.GetMainFrame());

				// A null TextColor selects the default entry, so the theme's default foreground is
				// used rather than a fixed colour.
				if (templ.TextColor != null)
				{
					comboBoxColorSelector_FontColor.Color = templ.TextColor.Value;
				}
				else
				{
					comboBoxColorSelector_FontColor.SelectedItem = ComboBoxColorSelector.DefaultColorInfo;
				}

				tempTemplate.ApplyAll(htmlEditorControl.WebBrowser);

				MailCss.AppendCss(htmlEditorControl.WebBrowser, MailCssType.MessageForeground);

				// Emoticons in the loaded body are replaced only when the read setting asks for
				// it.
				if (Program.Settings.ReplaceEmoticonsOnRead)
				{
					Program.EmoticonManager.ReplaceEmoticons(htmlEditorControl.WebBrowser, htmlEditorControl.WebBrowser.Browser.GetMainFrame());
				}

				if (ColorCache.Shared.IsDarkTheme)
				{
					htmlEditorControl.WebBrowser.ExecuteJavaScript("checkContrastOfTextAndBackground();");
				}

				// The caret is placed at the start after all styles are applied, and then modify
				// events resume.
				htmlEditorControl.WebBrowser.SetCaretOnStart();
				htmlEditorControl.WebBrowser.ResumeModifyEvents(htmlEditorControl.WebBrowser.Browser.GetMainFrame());
				htmlEditorControl.WebBrowser.Modified += new System.EventHandler(WebBrowser_Modified);
				// Cleared last, so flags raised while restoring the selectors and styles during
				// loading do not count as user edits.
				changed = false;

				htmlEditorControl.Focus();
			};
			// Focuses the body editor; formEditTemplate_Load selects it again once loading
			// finishes.
			htmlEditorControl.Select();

			// Attachments are loaded first and the flags are cleared afterwards, so loading never
			// counts as an edit or forces the attachment list to be rebuilt on save.
			controlAttachments.LoadFromTemplate(templ);
			SetAttachmentsLabel();
			userAttachmentsChanged = false;
			changed = false;
		}

		/// <summary>
		/// Setup shared by both constructors. It builds the controls, wires drag and drop, paste
		/// and attachment events, and outside design mode configures spell checking, the attachment
		/// toolbar button and the saved toolbar layout. Layout is suspended for the whole run.
		/// </summary>
		private void Init()
		{
			SuspendLayout();

			InitializeComponent();

			stripButton_Attachment.ImageList = MultiResImageResources.Attachment;

			// Drops on the browser reach controlBody_DragDrop with the browser as sender, which is
			// what allows a single image to be inserted inline.
			htmlEditorControl.WebBrowser.DragEnter += new System.Windows.Forms.DragEventHandler(formEditTemplate_DragEnter);
			htmlEditorControl.WebBrowser.DragDrop += new System.Windows.Forms.DragEventHandler(controlBody_DragDrop);
			// Lets this form take over pasting of images and files before the editor's own paste.
			htmlEditorControl.PasteNeeded += new System.EventHandler<HtmlEditorControl.PasteNeededEventArgs>(htmlEditorControl_PasteNeeded);
			htmlEditorControl.WebBrowser.ChangeColorsWhenDark = true;
			// Adding and removing both go to one handler, which updates the label and sets both
			// change flags.
			controlAttachments.AttachmentsAdded += new System.EventHandler<MailClient.UI.Controls.AttachmentEventArgs<MailClient.Attachments.IAttachment>>(controlAttachments_AttachmentsChanged);
			controlAttachments.AttachmentsRemoved += new System.EventHandler<MailClient.UI.Controls.AttachmentEventArgs<MailClient.Attachments.IAttachment>>(controlAttachments_AttachmentsChanged);

			// The To, Cc and Bcc buttons dock right within their table cells.
			controlToolStripButtonCc.Dock = controlToolStripButtonBcc.Dock = toolStripLookButtonTo.Dock = DockStyle.Right;

			// All three recipient buttons share the To button's margin with the right margin set
			// to 0.
			var defaultMargin = new Padding(toolStripLookButtonTo.Margin.Left, toolStripLookButtonTo.Margin.Top, 0, toolStripLookButtonTo.Margin.Bottom);
			controlToolStripButtonBcc.Margin = controlToolStripButtonCc.Margin = toolStripLookButtonTo.Margin = defaultMargin;

			if (!UIUtils.DesignMode)
			{
				stripButton_ActionButton.ImageList = MultiResImageResources.Save;

				// The subject box shares this e-mail spell checker later on; the initial active
				// state follows the UseSpellChecker setting.
				htmlEditorControl.SpellCheckerHandler = new SpellCheckerHandler(SpellCheckerSettings.EmailSettings, this);
				htmlEditorControl.SpellCheckerActive = htmlEditorControl.SpellCheckerHandler.SpellCheckerSettings.UseSpellChecker;
				htmlEditorControl.CleanupAllStyles = true;

				// The attachment button is placed first on the editor toolbar in a group of its
				// own.
				htmlEditorControl.Toolbar.Items.Insert(0, stripButton_Attachment);
				htmlEditorControl.Toolbar.ItemGroups.Insert(0, new ToolStripItemGroup
				{
					GroupName = stripButton_Attachment.GroupKey
				});

				// Its group is appended to IgnoredGroups so that the toolbar loader excludes it.
				// With the value set in InitializeComponent, the result is
				// "customize;addMention;attachment".
				this.toolStripItemsLoader_EditorItems.IgnoredGroups += $";{stripButton_Attachment.GroupKey}";
				htmlEditorControl.Toolbar.RefreshGroups();

				// ToolStrip must be assigned before Load so that the saved item layout is applied
				// to the editor toolbar.
				toolStripItemsLoader_EditorItems.ToolStrip = htmlEditorControl.Toolbar;
				toolStripItemsLoader_EditorItems.Load();

				((ControlLinkLabel)textTo.ContainedControl).LinkClicked += controlLinkLabelAddCcBcc_LinkClicked;

				// The subject box uses the same spell checker instance as the body editor.
				textSubject.SpellCheckerHandler = htmlEditorControl.SpellCheckerHandler;

				htmlEditorControl.ShowInsertPlaceholder = true;
			}

			// The default choice of the text colour selector shows the active theme's mail
			// foreground colour.
			comboBoxColorSelector_FontColor.DefaultColor = ThemeManager.Instance.GetActiveTheme(this).MailForeground;

			ResumeLayout();
		}

		#region Methods

		/// <summary>
		/// Escape closes the form, and OnFormClosing may still prompt to save. Any other key is
		/// matched against the menu shortcuts before base handling.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			KeyEventArgs key = new KeyEventArgs(keyData);
			if (key.KeyCode == Keys.Escape)
			{
				Close();
				return true;
			}

			if (HandleShortcuts(keyData))
			{
				return true;
			}

			return base.ProcessDialogKey(keyData);
		}

		/// <summary>
		/// The base handler runs first, then a prompt appears if changed is set. Yes cancels this
		/// close and calls SaveAndClose, which closes again after the save has reset changed, so no
		/// second prompt appears; a failed name check keeps the form open. No closes without
		/// saving, and Cancel keeps the form open.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);

			if (changed)
			{
				DialogResult dr = MailClient.Common.UI.MessageBox.Show(this,
					Resources.UI.Forms.DoYouWantToSaveChanges,
					Resources.UI.Forms.SaveChanges,
					MessageBoxButtons.YesNoCancel,
					MessageBoxIcon.Question);

				if (dr == System.Windows.Forms.DialogResult.Yes)
				{
					e.Cancel = true;
					SaveAndClose();
				}
				else if (dr == System.Windows.Forms.DialogResult.Cancel)
				{
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Escape with no modifier closes the form; any other key is marked handled only when it
		/// triggers a menu shortcut.
		/// </summary>
		private void htmlEditorControl_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape && e.Modifiers == Keys.None)
			{
				Close();
				e.Handled = true;
			}
			else
			{
				e.Handled = HandleShortcuts(e.KeyData);
			}
		}

		/// <summary>
		/// A single image file dropped on the browser is inserted inline. Several files, files that
		/// are not images, drops on other controls and data that is not a file list all go to the
		/// attachment control. A FileDrop whose data is not a string array is ignored.
		/// </summary>
		private void controlBody_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];

				if (files != null)
				{
					// single image file, insert it to the HTML editor
					if (sender == htmlEditorControl.WebBrowser && files.Length == 1 && BaseUtils.IsImage(Path.GetExtension(files[0])))
					{
						htmlEditorControl.WebBrowser.InsertImage(files[0]);
					}
					// other files - add as attachments
					else
					{
						controlAttachments.PasteFromDataObject(e.Data);
					}
				}
			}
			else
			{
				controlAttachments.PasteFromDataObject(e.Data);
			}
		}

		/// <summary>
		/// Paste order: a bitmap or metafile with no file data becomes a temporary PNG inserted
		/// inline; a file list has its images inserted inline and its other files attached;
		/// anything else is offered to the attachment control. Only a branch that succeeds sets
		/// Mode to Handled; otherwise Mode is left as it arrived.
		/// </summary>
		private void htmlEditorControl_PasteNeeded(object sender, HtmlEditorControl.PasteNeededEventArgs e)
		{
			try
			{
				IDataObject ido = BaseDataObject.GetClipboardDataObject();

				if (ido is null)
				{
					return;
				}

				// File data counts whether it arrives as FileDrop or as "FilePromise".
				bool filesDataPresent = ido.GetDataPresent(DataFormats.FileDrop) || ido.GetDataPresent("FilePromise");

				// Copy image
				// when copying file but without selected icon, the image DOES show on GetDataPresent, so we must exclude this case, because we have have FileDrop data
				if ((ido.GetDataPresent(DataFormats.Bitmap) || ido.GetDataPresent(DataFormats.EnhancedMetafile)) && !filesDataPresent)
				{
					// Declared outside the try so that the finally block can dispose the clipboard
					// image on every path, including the early return.
					Image img = null;

					try
					{
						img = Clipboard.GetImage();

						if (img != null)
						{
							// Temporary name made of a random file name without its extension plus
							// ".png".
							string imagePath = TemporaryFilesManager.GetTemporaryFileName(Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + ".png");

							try
							{
								// If writing the PNG fails, the method returns without setting
								// Mode, and the image is still disposed in finally.
								UIUtils.SaveImageToFile(img, imagePath, ImageFormat.Png);
							}
							catch
							{
								return;
							}

							htmlEditorControl.WebBrowser.InsertImage(imagePath);
							e.Mode = HtmlEditorControl.PasteMode.Handled;
						}
					}
					catch (ExternalException)
					{
					}
					finally
					{
						img?.Dispose();
					}
				}
				// Copy file or copy one file contained in document
				else if (ido.GetData(DataFormats.FileDrop) is string[] files)
				{
					// Each image file is inserted inline in list order; the remaining files are
					// collected and attached in one call.
					List<string> attachmentList = new List<string>();

					foreach (string file in files)
					{
						if (BaseUtils.IsImage(Path.GetExtension(file)))
						{
							htmlEditorControl.WebBrowser.InsertImage(file);
						}
						else
						{
							attachmentList.Add(file);
						}
					}

					if (attachmentList.Count > 0)
					{
						controlAttachments.AddAttachments(attachmentList.ToArray());
					}

					// Marked handled even when every file was inserted as an image and nothing was
					// attached.
					e.Mode = HtmlEditorControl.PasteMode.Handled;
				}
				else if (controlAttachments.PasteFromDataObject(ido))
				{
					// Fallback for clipboard data that is neither an image nor a file list; it
					// counts as handled only if the attachment control accepted it.
					e.Mode = HtmlEditorControl.PasteMode.Handled;
				}
			}
			catch (ExternalException)
			{
				// Reached for clipboard errors outside the image branch, whose own
				// ExternalException is swallowed.
				MailClient.Common.UI.MessageBox.Show(Resources.UI.Forms.PasteOperationFailed, Resources.UI.Forms.PasteFailed, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Walks the top-level File, Edit, Insert and Help menus and lets ShortcutManager look for
		/// a matching shortcut inside each, stopping at the first item it clicks.
		/// </summary>
		private bool HandleShortcuts(Keys keydata)
		{
			foreach (ToolStripMenuItem item in toolStripButton_Menu.DropDownItems)
			{
				if (ShortcutManager.FindAndClickOnMenuItemWithShortcut(item, keydata))
				{
					return true;
				}
			}

			return false;
		}

		private void stripButton_ActionButton_Click(object sender, EventArgs e)
		{
			SaveAndClose();
		}

		/// <summary>
		/// Checks the name, then fetches cleaned styles, cleaned inner HTML (AddUrlParams) and the
		/// body direction through three nested asynchronous browser calls. The last callback
		/// marshals to the UI thread with SafeBeginInvoke for the actual save. The method therefore
		/// returns before saving happens. Passing close=false (File &gt; Save) keeps the form open
		/// afterwards.
		/// </summary>
		private void SaveAndClose(bool close = true)
		{
			// Captured before the asynchronous work and used only on the error path for a missing
			// name.
			bool newTemplate = Template == null;

			if (textName.Text.Length > 0)
			{
				//get styles
				htmlEditorControl.WebBrowser.GetCleanedStyles(delegate (string styles)
				{
					//get innerHtml
					htmlEditorControl.WebBrowser.GetCleanedInnerHtml(delegate (string innerHtml)
					{
						// The body's inline direction is read separately because cleaned styles
						// and inner HTML do not carry it.
						htmlEditorControl.WebBrowser.EvaluateJavaScript("document.body.style.direction", delegate (CefProcessMessage message)
						{
							using (CefListValue args = message.Arguments)
							{
								// An rtl body direction is kept by appending a body rule: styles
								// "p{}" becomes "p{} body { direction: rtl }".
								if (args.GetString(0) == "rtl")
								{
									styles += " body { direction: rtl }";
								}

								this.SafeBeginInvoke(() =>
								{
									#region actual saving
									// Rechecked inside the UI callback, so a save that has already
									// added the template updates it instead.
									if (Template == null)
									{
										#region new template
										var templates = Program.Templates;

										// Names must be unique among Program.Templates, compared
										// with ordinal ==, so "News" and "news" are treated as
										// different. A clash shows an error and aborts, leaving
										// the form open and changed unchanged.
										if (templates.Any(t => t.Name == textName.Text))
										{
											MailClient.Common.UI.MessageBox.Show(this,
												string.Format(MailClient.Resources.UI.Forms.TemplateAlreadyExistsText, textName.Text),
												Resources.UI.Forms.TemplateAlreadyExistsTitle,
												MessageBoxButtons.OK,
												MessageBoxIcon.Error);
											return;
										}

										var attachments = new List<IAttachment>();

										// inline background image - if image is present, but it is image location (not inline already)
										var backgroundImagePath = tempTemplate.BackgroundImage;
										if (!string.IsNullOrWhiteSpace(backgroundImagePath))
										{
											// A background given as a file path is read into an
											// inline attachment with a new content id, and the
											// working background becomes a cid: reference. A value
											// that is already cid: is kept. A read error leaves
											// the path as it is and adds nothing.
											if (!backgroundImagePath.StartsWith("cid:"))
											{
												if (File.Exists(backgroundImagePath))
												{
													try
													{
														using FileStream stream = File.OpenRead(backgroundImagePath);

														string filename = Path.GetFileName(backgroundImagePath);
														string contentType = Utils.Utils.MimeTypeFromFilename(filename);

														// A fresh id for each save, so the same file
														// embedded twice gets different content ids.
														var contentId = MailClient.Mail.MessageId.GenerateNewId();

														var att = new MailClient.Attachments.AttachmentComposer(MailClient.Attachments.AttachmentType.File, filename, string.Empty, stream, null, contentType)
														{
															ContentId = contentId
														};

														// For example, id "x1" makes the stored background
														// "cid:x1", which the template constructor maps back
														// to the file name for display.
														tempTemplate.BackgroundImage = "cid:" + contentId;
														attachments.Add(att);
													}
													catch
													{
														//ignore reading errors
													}
												}
											}
										}

										// Filled by the embedding handler with the images it
										// embeds while rewriting the body.
										var inlinedImages = new List<MailClient.Mail.IMimePart>();

										using var rewriter = new HtmlRewriter(innerHtml);

										// The emoticon handler is passed before the
										// image-embedding handler in one rewrite pass, and the
										// rewritten HTML replaces innerHtml.
										rewriter.Rewrite(new EmoticonHtmlRewriterHandler(), new HtmlImageEmbeddingRewriterHandler(false, null, inlinedImages));

										innerHtml = rewriter.GetRewrittenHtml();

										// Each MIME part becomes a file attachment that keeps its
										// content id, file name, description, stream and media
										// type, with missing values turned into empty strings.
										var inlinedAttachments = inlinedImages.Select(mp => new AttachmentComposer(AttachmentType.File, mp.ContentDisposition?.FileName ?? string.Empty, mp.ContentDescription ?? string.Empty, mp.ContentStream, null, mp.ContentType.MediaType ?? string.Empty)
										{
											ContentId = mp.ContentId
										}).ToList<IAttachment>();

										// Final order: background image, then the user's
										// attachments, then the embedded images.
										attachments.AddRange(controlAttachments.GetAttachments());
										attachments.AddRange(inlinedAttachments);

										// Recipients are taken from
										// GetTextWithExpandedDistributionLists; font, colours,
										// background and priority come from the working copy.
										Template = new Template(textName.Text, tempTemplate.Priority, true, innerHtml, styles, textTo.GetTextWithExpandedDistributionLists(), textCC.GetTextWithExpandedDistributionLists(), textBCC.GetTextWithExpandedDistributionLists(), textSubject.Text, tempTemplate.FontFamily, tempTemplate.FontSize, tempTemplate.FontIsBold, tempTemplate.FontIsItalic, tempTemplate.TextColor, tempTemplate.BackgroundColor, tempTemplate.BackgroundImage, attachments);
										// Once added, Template is non-null, so a later File > Save
										// in this form takes the update branch.
										templates.Add(Template);
										#endregion
									}
									else
									{
										#region existing template

										// The duplicate check runs only when the name changed, so
										// re-saving under the same name does not clash with
										// itself.
										if (Template.Name != textName.Text)
										{
											var templates = Program.Templates;

											if (templates.Any(t => t.Name == textName.Text))
											{
												MailClient.Common.UI.MessageBox.Show(this,
													string.Format(MailClient.Resources.UI.Forms.TemplateAlreadyExistsText, textName.Text),
													Resources.UI.Forms.TemplateAlreadyExistsTitle,
													MessageBoxButtons.OK,
													MessageBoxIcon.Error);
												return;
											}

											Template.Name = textName.Text;
										}

										// Font and text colour are copied straight away; the body
										// and background are copied after the attachments are
										// resolved.
										Template.FontSize = tempTemplate.FontSize;
										Template.FontFamily = tempTemplate.FontFamily;
										Template.FontIsBold = tempTemplate.FontIsBold;
										Template.FontIsItalic = tempTemplate.FontIsItalic;
										Template.TextColor = tempTemplate.TextColor;

										var attachments = new List<IAttachment>();

										// Content ids already inline, either from the background
										// or from cid: references found in the body. Existing
										// content attachments with these ids are kept.
										var alreadyInlinedContent = new HashSet<string>();

										// inline background image - if image is present, but it is image location (not inline already)
										var backgroundImagePath = tempTemplate.BackgroundImage;
										if (!string.IsNullOrWhiteSpace(backgroundImagePath))
										{
											if (!backgroundImagePath.StartsWith("cid:"))
											{
												if (File.Exists(backgroundImagePath))
												{
													try
													{
														using FileStream stream = File.OpenRead(backgroundImagePath);

														string filename = Path.GetFileName(backgroundImagePath);
														string contentType = Utils.Utils.MimeTypeFromFilename(filename);

														var contentId = MailClient.Mail.MessageId.GenerateNewId();

														var att = new AttachmentComposer(AttachmentType.File, filename, string.Empty, stream, null, contentType)
														{
															ContentId = contentId
														};

														tempTemplate.BackgroundImage = "cid:" + contentId;
														attachments.Add(att);
														userAttachmentsChanged = true; // mark changed used attachments, so they will be added later in this method
													}
													catch
													{
														//ignore reading errors
													}
												}
											}
											else
											{
												// For example, "cid:abc" stores "abc" so that it
												// matches the ContentId of an attachment.
												alreadyInlinedContent.Add(backgroundImagePath.Substring("cid:".Length));
											}
										}

										var inlineImages = new List<IMimePart>();

										var handler = new HtmlImageEmbeddingRewriterHandler(false, null, inlineImages);
										// Each cid: reference the rewriter meets in the body adds
										// its id, marking that existing attachment as still in
										// use.
										handler.CidFound += (s, e) => alreadyInlinedContent.Add(e.ContentId);

										using var rewriter = new HtmlRewriter(innerHtml);

										rewriter.Rewrite(new EmoticonHtmlRewriterHandler(), handler);

										innerHtml = rewriter.GetRewrittenHtml();

										var inlinedAttachments = inlineImages.Select(mp => new AttachmentComposer(AttachmentType.File, mp.ContentDisposition?.FileName ?? string.Empty, mp.ContentDescription ?? string.Empty, mp.ContentStream, null, mp.ContentType.MediaType ?? string.Empty)
										{
											ContentId = mp.ContentId
										}).ToList<IAttachment>();

										// find cids that was not inlined - occur when image was external so it was not rewritten (only small/embedded images use cids)
										bool notInlinedCidFound = false;
										// Existing content attachments whose ids are referenced
										// are kept. Any other existing content attachment sets
										// notInlinedCidFound, which forces the attachment list to
										// be rebuilt from the user's attachments and the
										// referenced inline ones.
										if (alreadyInlinedContent.Count > 0)
										{
											foreach (IAttachment attachment in Template.ContentAttachments)
											{
												if (attachment.ContentId != null && alreadyInlinedContent.Contains(attachment.ContentId))
												{
													inlinedAttachments.Add(attachment);
												}
												else
												{
													notInlinedCidFound = true;
												}
											}

											// add all inline attachments found under inline content - example: if signature contained inline image, but it was only a link (not assigned to the template), it must still be added to the resulting template - because it is still part of the body
											inlinedAttachments.AddRange(Template.ContentAttachments.Where(a => alreadyInlinedContent.Contains(a.ContentId ?? string.Empty)));
										}

										// AllAttachments is replaced only when something changed:
										// the user's list, a newly embedded background, an
										// unreferenced old content attachment, or newly embedded
										// body images. Otherwise the existing list is kept as it
										// is.
										if (userAttachmentsChanged || notInlinedCidFound || inlineImages.Count > 0) // don't refresh attachments, if they was not changed (is faster)
										{
											attachments.AddRange(controlAttachments.GetAttachments());
											attachments.AddRange(inlinedAttachments);

											Template.AllAttachments = attachments;
										}

										// The remaining fields are overwritten on every successful
										// update, whether or not the attachments were rebuilt.
										Template.Body = innerHtml;
										Template.Styles = styles;
										Template.Subject = textSubject.Text;
										Template.BackgroundColor = tempTemplate.BackgroundColor;
										Template.BackgroundImage = tempTemplate.BackgroundImage;
										Template.To = textTo.GetTextWithExpandedDistributionLists();
										Template.Cc = textCC.GetTextWithExpandedDistributionLists();
										Template.Bcc = textBCC.GetTextWithExpandedDistributionLists();
										#endregion
									}

									// Both flags are reset so that closing after this save does
									// not prompt again, and a later save does not rebuild the
									// attachments without a reason.
									changed = false;
									userAttachmentsChanged = false;

									// Closing with OK lets the caller detect a completed save
									// through DialogResult.
									if (close)
									{
										DialogResult = System.Windows.Forms.DialogResult.OK;
										Close();
									}
									#endregion
								});
							}
						});
					}, CefWebBrowserEx.HtmlCleanType.AddUrlParams);
				});
			}
			else
			{
				// An empty name blocks saving; the form stays open with the editor contents
				// unchanged.
				MailClient.Common.UI.MessageBox.Show(this, Resources.UI.Forms.TemplateNameMustBeSetText,
					Resources.UI.Forms.TemplateNameMustBeSetTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				if (newTemplate)
				{
					Template = null;
				}
			}
		}

		/// <summary>
		/// Focus is set from a thread-pool item that invokes back onto the UI thread, so the
		/// selection happens after Load has finished: the name box for a new template, the body
		/// editor otherwise.
		/// </summary>
		private void formEditTemplate_Load(object sender, EventArgs e)
		{
			ThreadPool.QueueUserWorkItem((a) =>
			{
				this.SafeInvoke(() =>
				{
					if (Template == null)
					{
						textName.Select();
					}
					else
					{
						htmlEditorControl.Select(); //select html editor
					}
				});
			});
		}

		/// <summary>
		/// Disposes the inline content registered by the template constructor; for a new template
		/// it is null and nothing is done.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			loadedInlineContent?.Dispose();

			base.OnClosed(e);
		}

		/// <summary>
		/// The attachment control decides the allowed drag effect for the form and for the browser.
		/// </summary>
		private void formEditTemplate_DragEnter(object sender, DragEventArgs e)
		{
			controlAttachments.OnDragEnterFromControl(e);
		}

		/// <summary>
		/// A drop on the form outside the editor always becomes attachments, images included.
		/// </summary>
		private void formEditTemplate_DragDrop(object sender, DragEventArgs e)
		{
			controlAttachments.PasteFromDataObject(e.Data);
		}

		#region attachments


		/// <summary>
		/// Shared by the add and remove events; it updates the row layout and marks both the
		/// attachments and the form as changed.
		/// </summary>
		private void controlAttachments_AttachmentsChanged(object sender, AttachmentEventArgs<IAttachment> e)
		{
			SetAttachmentsLabel();

			userAttachmentsChanged = true;
			changed = true;
		}
		#endregion
		#endregion

		#region font & color
		/// <summary>
		/// Shows the size in CSS pixels. Point sizes are converted by 96/72 and truncated: 10 pt
		/// gives 13.33, which becomes 13, so the text reads "13px, Arial". Other units show Size
		/// unchanged.
		/// </summary>
		private void refreshFontText(Font font)
		{
			string sizeText = (((font.Unit == GraphicsUnit.Point) ? (int)(font.Size * 96.0f / 72.0f) : (int)font.Size)) + "px";

			comboBox_Font.Text = sizeText + ", " + font.Name;
		}


		/// <summary>
		/// The null check skips events raised before a constructor has created tempTemplate. The
		/// default entry stores a null TextColor; any other choice stores the selector's colour.
		/// Only the colour styles are re-applied.
		/// </summary>
		private void comboBoxColorSelector_FontColor_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (tempTemplate != null)
			{
				var colorInfo = comboBoxColorSelector_FontColor.SelectedItem as ComboBoxColorSelector.ColorInfo;
				tempTemplate.TextColor = colorInfo != null && colorInfo.Type != MailClient.UI.Controls.ComboBoxColorSelector.ColorInfoType.Default ? comboBoxColorSelector_FontColor.Color : (Color?)null;
				tempTemplate.ApplyStyles(htmlEditorControl.WebBrowser, Template.TemplateStyleType.Color);

				changed = true;
			}
		}

		/// <summary>
		/// The image entry (Other) stores ImagePath and clears the colour. None or Custom stores
		/// that entry's colour, Color.Empty for None, and clears the image. Any other type clears
		/// both. Only the background styles are re-applied.
		/// </summary>
		private void comboBoxBackgroundSelector_Background_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (tempTemplate != null)
			{
				var colorInfo = comboBoxBackgroundSelector_Background.SelectedItem as ComboBoxColorSelector.ColorInfo;
				tempTemplate.BackgroundImage = colorInfo != null && colorInfo.Type == ComboBoxColorSelector.ColorInfoType.Other ? comboBoxBackgroundSelector_Background.ImagePath : null;
				tempTemplate.BackgroundColor = colorInfo != null && (colorInfo.Type == ComboBoxColorSelector.ColorInfoType.None || colorInfo.Type == ComboBoxColorSelector.ColorInfoType.Custom) ? colorInfo.Color : (Color?)null;

				tempTemplate.ApplyStyles(htmlEditorControl.WebBrowser, Template.TemplateStyleType.Background);

				changed = true;
			}
		}
		#endregion

		#region WebBrowser.ToolBar
		/// <summary>
		/// Opens the modal toolbar customisation dialog on the shared items loader.
		/// </summary>
		private void htmlEditorControl_ToolBarCustomizeNeeded(object sender, EventArgs e)
		{
			using (FormEditToolStripItems form = new FormEditToolStripItems(toolStripItemsLoader_EditorItems))
			{
				form.ShowDialog(this);
			}
		}

		/// <summary>
		/// Persists the editor toolbar layout under the loader's settings key whenever it changes.
		/// </summary>
		private void htmlEditorControl_ToolBarChanged(object sender, EventArgs e)
		{
			toolStripItemsLoader_EditorItems.Save();
		}
		#endregion

		#region ToolBar handlers

		#region File menu
		/// <summary>
		/// Loads an HTML file into the editor. The file is copied into a memory stream in 64 KB
		/// chunks and released before loading, and no CSS is appended. Load errors are shown with
		/// the exception message. The new document raises LoadEnd again.
		/// </summary>
		private void menuItem_File_Import_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog openDialog = new OpenFileDialog
			{
				DefaultExt = "eml",
				Filter = String.Format("{0} (*.htm, *.html)|*.htm;*.html", Resources.UI.Forms.HTMLFile),
				CheckFileExists = true
			})
			{
				if (openDialog.ShowDialog(this) == DialogResult.OK)
				{
					try
					{
						using (FileStream fs = File.Open(openDialog.FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
						{
							var stream = new ScatteredMemoryStream();
							fs.CopyTo(stream, 65536);
							stream.Position = 0;
							htmlEditorControl.LoadDocument(stream, MailClient.UI.Controls.controlMessageEditor.CssAppendType.None);
						}
					}
					catch (Exception ex)
					{
						MailClient.Common.UI.MessageBox.Show(Resources.UI.Forms.ErrorWhenOpeningFile + ex.Message,
							Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}
		/// <summary>
		/// Saves without closing; the save still completes asynchronously.
		/// </summary>
		private void menuItem_File_Save_Click(object sender, EventArgs e)
		{
			SaveAndClose(false);
		}
		/// <summary>
		/// Exports the editor's whole cleaned document to an HTML file and leaves Template and
		/// changed untouched. The suggested name is the template name plus ".html", made valid for
		/// a file name, then split into name and extension: "News" gives "News" and ".html".
		/// </summary>
		private void menuItem_File_Save_As_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog saveDialog = new SaveFileDialog())
			{
				string directory = CommonSettings.LastSaveDirectory;
				string initialFilename = PathUtils.CreateValidFilename(textName.Text + ".html");

				saveDialog.InitialDirectory = directory;
				saveDialog.FileName = System.IO.Path.GetFileNameWithoutExtension(initialFilename);
				saveDialog.DefaultExt = System.IO.Path.GetExtension(initialFilename);
				saveDialog.Filter = String.Format("{0} (*.htm, *.html)|*.htm;*.html", Resources.UI.Forms.HTMLFile);
				saveDialog.RestoreDirectory = true;

				if (saveDialog.ShowDialog(this) == DialogResult.OK)
				{
					CommonSettings.LastSaveDirectory = saveDialog.FileName;

					// get HTML with embedded images and hide undesired items
					htmlEditorControl.WebBrowser.GetCleanedDocumentHtml(delegate (string html)
					{
						// Runs in the browser callback after the dialog has closed; write errors
						// are reported with their message.
						try
						{
							// FileMode.Create overwrites an existing file; StreamWriter writes
							// UTF-8 by default.
							using (FileStream fs = File.Open(saveDialog.FileName, FileMode.Create, FileAccess.Write))
							using (StreamWriter sw = new StreamWriter(fs))
							{
								sw.Write(html);
							}
						}
						catch (Exception ex)
						{
							MailClient.Common.UI.MessageBox.Show(string.Format(Resources.UI.Forms.ErrorWhenSavingFile, ex.Message),
								Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}, MailClient.Common.UI.Controls.CefWebBrowserEx.CefWebBrowserEx.HtmlCleanType.AddUrlParams);
				}
			}
		}
		/// <summary>
		/// Prints the current editor contents through a preview window.
		/// </summary>
		private void menuItem_File_Print_Click(object sender, EventArgs e)
		{
			UIUtils.ShowPrintPreview(htmlEditorControl.WebBrowser);
		}
		private void menuItem_File_Close_Click(object sender, EventArgs e)
		{
			Close();
		}
		#endregion
		#region Edit menu
		/// <summary>
		/// Edit menu items call the browser's editing commands directly; their shortcuts reach them
		/// through HandleShortcuts.
		/// </summary>
		private void menuItem_Edit_Undo_Click(object sender, EventArgs e)
		{
			htmlEditorControl.WebBrowser.Undo();
		}
		private void menuItem_Edit_Redo_Click(object sender, EventArgs e)
		{
			htmlEditorControl.WebBrowser.Redo();
		}
		private void menuItem_Edit_Cut_Click(object sender, EventArgs e)
		{
			htmlEditorControl.WebBrowser.Cut();
		}
		private void menuItem_Edit_Copy_Click(object sender, EventArgs e)
		{
			htmlEditorControl.WebBrowser.Copy();
		}
		private void menuItem_Edit_Paste_Click(object sender, EventArgs e)
		{
			htmlEditorControl.WebBrowser.Paste();
		}
		private void menuItem_Edit_PasteAsText_Click(object sender, EventArgs e)
		{
			htmlEditorControl.WebBrowser.PastePlain();
		}
		private void menuItem_Edit_Find_Click(object sender, EventArgs e)
		{
			htmlEditorControl.WebBrowser.ShowFindReplaceDialog(false);
		}
		private void menuItem_Edit_Replace_Click(object sender, EventArgs e)
		{
			htmlEditorControl.WebBrowser.ShowFindReplaceDialog(true);
		}
		private void menuItem_Edit_EditSource_Click(object sender, EventArgs e)
		{
			htmlEditorControl.WebBrowser.EditHtml();
		}
		#endregion
		#region Insert menu
		/// <summary>
		/// Insert menu items call the editor; Variable goes through the editor control rather than
		/// its browser.
		/// </summary>
		private void menuItem_Insert_DateTime_Click(object sender, EventArgs e)
		{
			htmlEditorControl.WebBrowser.InsertDateTime();
		}
		private void menuItem_Insert_Image_Click(object sender, EventArgs e)
		{
			htmlEditorControl.WebBrowser.InsertImage();
		}
		private void menuItem_Insert_ImageAsLink_Click(object sender, EventArgs e)
		{
			htmlEditorControl.WebBrowser.InsertImageAsLink();
		}
		private void menuItem_Insert_Link_Click(object sender, EventArgs e)
		{
			htmlEditorControl.WebBrowser.InsertLink();
		}
		private void menuItem_Insert_Text_Click(object sender, EventArgs e)
		{
			htmlEditorControl.WebBrowser.ShowInsertTextDialog();
		}
		private void menuItem_Insert_Html_Click(object sender, EventArgs e)
		{
			htmlEditorControl.WebBrowser.ShowInsertHtmlDialog();
		}
		private void menuItem_Insert_Table_Click(object sender, EventArgs e)
		{
			htmlEditorControl.WebBrowser.InsertOrEditTable();
		}
		private void menuItem_Insert_Symbol_Click(object sender, EventArgs e)
		{
			htmlEditorControl.WebBrowser.InsertSymbol();
		}
		private void menuItem_Insert_Line_Click(object sender, EventArgs e)
		{
			htmlEditorControl.WebBrowser.InsertLine();
		}

		private void menuItem_Insert_Variable_Click(object sender, EventArgs e)
		{
			htmlEditorControl.InsertVariable();
		}

		private void menuItem_Insert_Placeholder_Click(object sender, EventArgs e)
		{
			htmlEditorControl.WebBrowser.InsertPlaceholder();
		}
		
		#endregion
		#region Help menu
		/// <summary>
		/// Opens the online help.
		/// </summary>
		private void menuItem_Help_Contents_Click(object sender, EventArgs e)
		{
			Documentation.OpenWebHelp();
		}
		#endregion

		#endregion

		#region Custom controls Handlers
		#region comboBox_Font
		/// <summary>
		/// Opening the font drop-down shows a FontDialog instead of a list. An ArgumentException
		/// from creating the font leaves font null, so nothing changes. On success the working copy
		/// takes the name, the rounded size and the bold and italic flags, and only the font styles
		/// are re-applied.
		/// </summary>
		private void comboBox_Font_DropDown(object sender, EventArgs e)
		{
			using (FontDialog dialog = new FontDialog()
			{
				AllowScriptChange = false,
				AllowVerticalFonts = false,
				ShowEffects = false,
				Font = actualFont
			})
			{
				Font font = null;

				try
				{
					if (dialog.ShowDialog(this) == DialogResult.OK)
					{
						// Rounds the point size to an int: 10.5 pt becomes 11 (Math.Round rounds
						// halves to even, so 10.5 gives 10).
						font = FontCache.CreateFont(dialog.Font.FontFamily, (int)Math.Round(dialog.Font.SizeInPoints), dialog.Font.Style);
					}
				}
				catch (ArgumentException)
				{
					MailClient.Common.UI.MessageBox.Show(this, MailClient.Resources.UI.Forms.FontNotTrueType, MailClient.Resources.UI.Forms.FontNotTrueTypeCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}

				if (font != null)
				{
					actualFont = dialog.Font;
					tempTemplate.FontFamily = dialog.Font.Name;
					tempTemplate.FontSize = (int)Math.Round(dialog.Font.Size);
					tempTemplate.FontIsBold = dialog.Font.Bold;
					tempTemplate.FontIsItalic = dialog.Font.Italic;
					refreshFontText(actualFont);
					tempTemplate.ApplyStyles(htmlEditorControl.WebBrowser, Template.TemplateStyleType.Font);
					changed = true;
				}
			}
		}
		#endregion

		/// <summary>
		/// Draws a divider line midway between the subject box and the font colour row, inset by 3
		/// scaled pixels plus one on each side. For example, subject bottom 100 and colour top 120
		/// give y = 100 + 10 + 1 = 111.
		/// </summary>
		private void tableLayout_Main_Paint(object sender, PaintEventArgs e)
		{
			using (Pen p = new Pen(ThemeManager.Instance.GetActiveTheme(this).LightLine))
			{
				int x1 = ScaleUtils.Scale(this, 3) + 1;
				int y = textSubject.Bottom + ((this.comboBoxColorSelector_FontColor.Top - textSubject.Bottom) / 2) + 1;
				e.Graphics.DrawLine(p, x1, y, tableLayout_Main.Width - x1, y);
			}
		}
		#endregion

		#region Layout
		#region Cc & Bcc
		/// <summary>
		/// Reveals the Cc and Bcc rows and moves focus to Cc.
		/// </summary>
		private void controlLinkLabelAddCcBcc_LinkClicked(object sender, ControlLinkClickedEventArgs e)
		{
			ShowCcBcc();
			textCC.Focus();
		}

		/// <summary>
		/// Works one way: it hides the add link and shows the Cc and Bcc boxes with their buttons;
		/// nothing in this form hides them again.
		/// </summary>
		public void ShowCcBcc()
		{
			SuspendLayout();

			((ControlLinkLabel)textTo.ContainedControl).Visible = false;
			textBCC.Visible = controlToolStripButtonBcc.Visible = textCC.Visible = controlToolStripButtonCc.Visible = true;

			ResumeLayout();
		}
		#endregion

		#region Look for contact
		private void toolStripLookButtonTo_Click(object sender, EventArgs e)
		{
			showSelectContact(formSelectContact.ActiveMailField.To);
		}

		private void controlToolStripButtonCc_Click(object sender, EventArgs e)
		{
			showSelectContact(formSelectContact.ActiveMailField.CC);
		}

		private void controlToolStripButtonBcc_Click(object sender, EventArgs e)
		{
			showSelectContact(formSelectContact.ActiveMailField.Bcc);
		}

		/// <summary>
		/// Copies all three recipient boxes into the modal contact picker and copies them back on
		/// OK. The Cc and Bcc rows appear when either block count changed, for example Cc going
		/// from 0 to 1 block.
		/// </summary>
		private void showSelectContact(formSelectContact.ActiveMailField field)
		{
			using (formSelectContact selectDialog = new formSelectContact(formSelectContact.SelectContactType.SendMail, true))
			{
				selectDialog.ActiveField = field;
				copyTextBlocks(textTo, selectDialog.textTo);
				copyTextBlocks(textCC, selectDialog.textCC);
				copyTextBlocks(textBCC, selectDialog.textBCC);

				if (selectDialog.ShowDialog() == DialogResult.OK)
				{
					copyTextBlocks(selectDialog.textTo, textTo);

					int originalCc = textCC.TextBlocks.Count;
					int originalBcc = textBCC.TextBlocks.Count;

					copyTextBlocks(selectDialog.textCC, textCC);
					copyTextBlocks(selectDialog.textBCC, textBCC);

					if (originalCc != textCC.TextBlocks.Count || originalBcc != textBCC.TextBlocks.Count)
					{
						ShowCcBcc();
					}
				}
			}
		}

		/// <summary>
		/// Replaces the destination's block list rather than appending to it. Contact blocks are
		/// recreated bound to the destination, with an explicit email only when the source had one;
		/// other blocks are duplicated with Copy.
		/// </summary>
		private static void copyTextBlocks(ControlContactTextBox source, ControlContactTextBox destination)
		{
			List<TextBlock> copies = new List<TextBlock>();
			foreach (TextBlock block in source.TextBlocks)
			{
				if (block is ContactTextBlock)
				{
					ContactTextBlock contactBlock = (ContactTextBlock)block;

					if (contactBlock.Email == null)
					{
						copies.Add(new ContactTextBlock(destination, contactBlock.Contact));
					}
					else
					{
						copies.Add(new ContactTextBlock(destination, contactBlock.Contact, contactBlock.Email));
					}
				}
				else
				{
					copies.Add(block.Copy());
				}
			}

			destination.TextBlocks = copies;
		}
		#endregion
		#endregion

		#region Windows XP

		/// <summary>
		/// The attachment row is visible only when there are items. The label is then docked to the
		/// top, with a top margin that centres it on the first row: row height 24 and label height
		/// 16 give 4 plus the control's top margin.
		/// </summary>
		private void SetAttachmentsLabel()
		{
			controlAttachments.Visible = labelAttachments.Visible = controlAttachments.HasItems;

			var pad = ScaleUtils.Scale(this, 3);
			if (controlAttachments.HasItems)
			{
				//this is winform effect - set label to top - but only in some cases it is visually ok
				labelAttachments.Dock = DockStyle.Top;
				labelAttachments.Margin = new Padding(pad, (int)Math.Round((controlAttachments.RowHeight - labelAttachments.Height) / 2f) + controlAttachments.Margin.Top, pad, pad);
			}
			else
			{
				labelAttachments.Margin = new Padding(pad);
				labelAttachments.Dock = DockStyle.Fill;
			}
		}

		/// <summary>
		/// Shared by the name, To, Cc, Bcc and subject boxes; any text edit marks the form as
		/// unsaved.
		/// </summary>
		private void textBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			changed = true;
		}

		/// <summary>
		/// Subscribed after each load, so edits made while loading do not reach it.
		/// </summary>
		private void WebBrowser_Modified(object sender, EventArgs e)
		{
			changed = true;
		}
		#endregion

		/// <summary>
		/// Opens the attachment control's own add dialog.
		/// </summary>
		private void stripButton_Attachment_Click(object sender, EventArgs e)
		{
			controlAttachments.ShowAddDialog();
		}

		#region HTML EDITOR

		/// <summary>
		/// Every toolbar item other than the attachment button keeps its remove option.
		/// </summary>
		private void Text_General_Description_ToolBarEditContextMenuOpening(object sender, ToolBarEditContextMenuOpeningEventArgs e)
		{
			//user can't hide/remove attach button
			e.RemoveButtonEnabled = e.ToolStripItem != stripButton_Attachment;
		}
		#endregion

		#region Designer

		/// <summary>
		/// Disposes the designer components, then the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the controls and applies their localised resources. It builds the File, Edit,
		/// Insert and Help menus under the caption menu button, places the fields in
		/// tableLayout_Main rows 0 to 10 and wires the handlers. The attachment button is created
		/// here but added to the editor toolbar later, by Init. KeyPreview routes keys through this
		/// form first.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formEditTemplate));
			this.controlToolStrip_Caption = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStrip();
			this.toolStripButton_Menu = new MailClient.UI.Controls.ToolStripButtons.ControlToolStripButtonMenu();
			this.menuItem_Menu_File = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_File_Import = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_File_Splitter = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_File_Save = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_File_SaveAs = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_File_Print = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_File_Splitter1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_File_Close = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Menu_Edit = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Edit_Undo = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Edit_Redo = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Edit_Cut = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Edit_Copy = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Edit_Paste = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Edit_PasteAsText = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Edit_Find = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Edit_Replace = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItem_Edit_EditSource = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Menu_Insert = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Insert_DateTime = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Insert_Image = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Insert_ImageAsLink = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Insert_Link = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Insert_Text = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Insert_Html = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Insert_Table = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Insert_Symbol = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Insert_Line = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Insert_Variable = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Insert_Placeholder = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem_Menu_Help = new MailClient.Common.UI.Controls.ToolStripMenuItemEx();
			this.menuItem_Help_Contents = new System.Windows.Forms.ToolStripMenuItem();
			this.tableLayout_Main = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
			this.labelName = new MailClient.Common.UI.Controls.LabelEx();
			this.textName = new MailClient.UI.Controls.TextBox.ControlSpellCheckTextBox();
			this.toolStripLookButtonTo = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.textTo = new MailClient.UI.Controls.TextBox.ControlContactTextBoxWithLinkLabel();
			this.controlToolStripButtonCc = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.textCC = new MailClient.UI.Controls.TextBox.ControlContactTextBox();
			this.controlToolStripButtonBcc = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.textBCC = new MailClient.UI.Controls.TextBox.ControlContactTextBox();
			this.labelTemplateSubject = new MailClient.Common.UI.Controls.LabelEx();
			this.textSubject = new MailClient.UI.Controls.TextBox.ControlSpellCheckTextBox();
			this.labelFontType = new MailClient.Common.UI.Controls.LabelEx();
			this.comboBox_Font = new MailClient.Common.UI.Controls.ComboBoxControl();
			this.labelFontColor = new MailClient.Common.UI.Controls.LabelEx();
			this.comboBoxColorSelector_FontColor = new MailClient.UI.Controls.ComboBoxColorSelector();
			this.labelBackground = new MailClient.Common.UI.Controls.LabelEx();
			this.comboBoxBackgroundSelector_Background = new formEditTemplate.ComboBoxBackgroundSelector();
			this.labelAttachments = new MailClient.Common.UI.Controls.LabelEx();
			this.controlAttachments = new MailClient.UI.Controls.ControlAttachmentsNonMail();
			this.labelTemplate = new MailClient.Common.UI.Controls.LabelEx();
			this.htmlEditorControl = new MailClient.UI.Controls.controlMessageEditor();
			this.stripButton_Attachment = new MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
			this.realPosition1 = new MailClient.RestoreState.RealPosition(this.components);
			this.toolStripItemsLoader_EditorItems = new ToolStripItemsLoader(this.components);
			this.panel_Content.SuspendLayout();
			this.toolStrip_Left.SuspendLayout();
			this.controlToolStrip_Caption.SuspendLayout();
			this.tableLayout_Main.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.realPosition1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// stripButton_ActionButton
			// 
			resources.ApplyResources(this.stripButton_ActionButton, "stripButton_ActionButton");
			this.stripButton_ActionButton.Click += new System.EventHandler(this.stripButton_ActionButton_Click);
			// 
			// toolStrip_Center
			// 
			resources.ApplyResources(this.toolStrip_Center, "toolStrip_Center");
			// 
			// panel_Content
			// 
			this.panel_Content.Controls.Add(this.tableLayout_Main);
			resources.ApplyResources(this.panel_Content, "panel_Content");
			// 
			// toolStrip_Left
			// 
			resources.ApplyResources(this.toolStrip_Left, "toolStrip_Left");
			// 
			// controlToolStrip_Caption
			// 
			resources.ApplyResources(this.controlToolStrip_Caption, "controlToolStrip_Caption");
			this.controlToolStrip_Caption.Controls.Add(this.toolStripButton_Menu);
			this.controlToolStrip_Caption.Items.Add(this.toolStripButton_Menu);
			this.controlToolStrip_Caption.Name = "controlToolStrip_Caption";
			this.controlToolStrip_Caption.MoreButtonKind = MailClient.Common.UI.Controls.ControlToolStrip.MoreButtonVisibility.Never;
			// 
			// toolStripButton_Menu
			// 
			this.toolStripButton_Menu.DropDownArrowVisible = false;
			this.toolStripButton_Menu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuItem_Menu_File,
			this.menuItem_Menu_Edit,
			this.menuItem_Menu_Insert,
			this.menuItem_Menu_Help});
			resources.ApplyResources(this.toolStripButton_Menu, "toolStripButton_Menu");
			this.toolStripButton_Menu.Name = "toolStripButton_Menu";
			this.toolStripButton_Menu.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Image;
			// 
			// menuItem_Menu_File
			// 
			this.menuItem_Menu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuItem_File_Import,
			this.menuItem_File_Splitter,
			this.menuItem_File_Save,
			this.menuItem_File_SaveAs,
			this.menuItem_File_Print,
			this.menuItem_File_Splitter1,
			this.menuItem_File_Close});
			this.menuItem_Menu_File.Name = "menuItem_Menu_File";
			resources.ApplyResources(this.menuItem_Menu_File, "menuItem_Menu_File");
			// 
			// menuItem_File_Import
			// 
			this.menuItem_File_Import.Name = "menuItem_File_Import";
			resources.ApplyResources(this.menuItem_File_Import, "menuItem_File_Import");
			this.menuItem_File_Import.Click += new System.EventHandler(this.menuItem_File_Import_Click);
			// 
			// menuItem_File_Splitter
			// 
			this.menuItem_File_Splitter.Name = "menuItem_File_Splitter";
			resources.ApplyResources(this.menuItem_File_Splitter, "menuItem_File_Splitter");
			// 
			// menuItem_File_Save
			// 
			this.menuItem_File_Save.Name = "menuItem_File_Save";
			resources.ApplyResources(this.menuItem_File_Save, "menuItem_File_Save");
			this.menuItem_File_Save.Click += new System.EventHandler(this.menuItem_File_Save_Click);
			// 
			// menuItem_File_SaveAs
			// 
			this.menuItem_File_SaveAs.Name = "menuItem_File_SaveAs";
			resources.ApplyResources(this.menuItem_File_SaveAs, "menuItem_File_SaveAs");
			this.menuItem_File_SaveAs.Click += new System.EventHandler(this.menuItem_File_Save_As_Click);
			// 
			// menuItem_File_Print
			// 
			this.menuItem_File_Print.Name = "menuItem_File_Print";
			resources.ApplyResources(this.menuItem_File_Print, "menuItem_File_Print");
			this.menuItem_File_Print.Click += new System.EventHandler(this.menuItem_File_Print_Click);
			// 
			// menuItem_File_Splitter1
			// 
			this.menuItem_File_Splitter1.Name = "menuItem_File_Splitter1";
			resources.ApplyResources(this.menuItem_File_Splitter1, "menuItem_File_Splitter1");
			// 
			// menuItem_File_Close
			// 
			this.menuItem_File_Close.Name = "menuItem_File_Close";
			resources.ApplyResources(this.menuItem_File_Close, "menuItem_File_Close");
			this.menuItem_File_Close.Click += new System.EventHandler(this.menuItem_File_Close_Click);
			// 
			// menuItem_Menu_Edit
			// 
			this.menuItem_Menu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuItem_Edit_Undo,
			this.menuItem_Edit_Redo,
			this.toolStripSeparator3,
			this.menuItem_Edit_Cut,
			this.menuItem_Edit_Copy,
			this.menuItem_Edit_Paste,
			this.menuItem_Edit_PasteAsText,
			this.toolStripSeparator4,
			this.menuItem_Edit_Find,
			this.menuItem_Edit_Replace,
			this.toolStripSeparator5,
			this.menuItem_Edit_EditSource});
			this.menuItem_Menu_Edit.Name = "menuItem_Menu_Edit";
			resources.ApplyResources(this.menuItem_Menu_Edit, "menuItem_Menu_Edit");
			// 
			// menuItem_Edit_Undo
			// 
			this.menuItem_Edit_Undo.Name = "menuItem_Edit_Undo";
			resources.ApplyResources(this.menuItem_Edit_Undo, "menuItem_Edit_Undo");
			this.menuItem_Edit_Undo.Click += new System.EventHandler(this.menuItem_Edit_Undo_Click);
			// 
			// menuItem_Edit_Redo
			// 
			this.menuItem_Edit_Redo.Name = "menuItem_Edit_Redo";
			resources.ApplyResources(this.menuItem_Edit_Redo, "menuItem_Edit_Redo");
			this.menuItem_Edit_Redo.Click += new System.EventHandler(this.menuItem_Edit_Redo_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			// 
			// menuItem_Edit_Cut
			// 
			this.menuItem_Edit_Cut.Name = "menuItem_Edit_Cut";
			resources.ApplyResources(this.menuItem_Edit_Cut, "menuItem_Edit_Cut");
			this.menuItem_Edit_Cut.Click += new System.EventHandler(this.menuItem_Edit_Cut_Click);
			// 
			// menuItem_Edit_Copy
			// 
			this.menuItem_Edit_Copy.Name = "menuItem_Edit_Copy";
			resources.ApplyResources(this.menuItem_Edit_Copy, "menuItem_Edit_Copy");
			this.menuItem_Edit_Copy.Click += new System.EventHandler(this.menuItem_Edit_Copy_Click);
			// 
			// menuItem_Edit_Paste
			// 
			this.menuItem_Edit_Paste.Name = "menuItem_Edit_Paste";
			resources.ApplyResources(this.menuItem_Edit_Paste, "menuItem_Edit_Paste");
			this.menuItem_Edit_Paste.Click += new System.EventHandler(this.menuItem_Edit_Paste_Click);
			// 
			// menuItem_Edit_PasteAsText
			// 
			this.menuItem_Edit_PasteAsText.Name = "menuItem_Edit_PasteAsText";
			resources.ApplyResources(this.menuItem_Edit_PasteAsText, "menuItem_Edit_PasteAsText");
			this.menuItem_Edit_PasteAsText.Click += new System.EventHandler(this.menuItem_Edit_PasteAsText_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
			// 
			// menuItem_Edit_Find
			// 
			this.menuItem_Edit_Find.Name = "menuItem_Edit_Find";
			resources.ApplyResources(this.menuItem_Edit_Find, "menuItem_Edit_Find");
			this.menuItem_Edit_Find.Click += new System.EventHandler(this.menuItem_Edit_Find_Click);
			// 
			// menuItem_Edit_Replace
			// 
			this.menuItem_Edit_Replace.Name = "menuItem_Edit_Replace";
			resources.ApplyResources(this.menuItem_Edit_Replace, "menuItem_Edit_Replace");
			this.menuItem_Edit_Replace.Click += new System.EventHandler(this.menuItem_Edit_Replace_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
			// 
			// menuItem_Edit_EditSource
			// 
			this.menuItem_Edit_EditSource.Name = "menuItem_Edit_EditSource";
			resources.ApplyResources(this.menuItem_Edit_EditSource, "menuItem_Edit_EditSource");
			this.menuItem_Edit_EditSource.Click += new System.EventHandler(this.menuItem_Edit_EditSource_Click);
			// 
			// menuItem_Menu_Insert
			// 
			this.menuItem_Menu_Insert.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuItem_Insert_DateTime,
			this.menuItem_Insert_Image,
			this.menuItem_Insert_ImageAsLink,
			this.menuItem_Insert_Link,
			this.menuItem_Insert_Text,
			this.menuItem_Insert_Html,
			this.menuItem_Insert_Table,
			this.menuItem_Insert_Symbol,
			this.menuItem_Insert_Line,
			this.menuItem_Insert_Variable,
			this.menuItem_Insert_Placeholder});
			this.menuItem_Menu_Insert.Name = "menuItem_Menu_Insert";
			resources.ApplyResources(this.menuItem_Menu_Insert, "menuItem_Menu_Insert");
			// 
			// menuItem_Insert_DateTime
			// 
			this.menuItem_Insert_DateTime.Name = "menuItem_Insert_DateTime";
			resources.ApplyResources(this.menuItem_Insert_DateTime, "menuItem_Insert_DateTime");
			this.menuItem_Insert_DateTime.Click += new System.EventHandler(this.menuItem_Insert_DateTime_Click);
			// 
			// menuItem_Insert_Image
			// 
			this.menuItem_Insert_Image.Name = "menuItem_Insert_Image";
			resources.ApplyResources(this.menuItem_Insert_Image, "menuItem_Insert_Image");
			this.menuItem_Insert_Image.Click += new System.EventHandler(this.menuItem_Insert_Image_Click);
			// 
			// menuItem_Insert_ImageAsLink
			// 
			this.menuItem_Insert_ImageAsLink.Name = "menuItem_Insert_ImageAsLink";
			resources.ApplyResources(this.menuItem_Insert_ImageAsLink, "menuItem_Insert_ImageAsLink");
			this.menuItem_Insert_ImageAsLink.Click += new System.EventHandler(this.menuItem_Insert_ImageAsLink_Click);
			// 
			// menuItem_Insert_Link
			// 
			this.menuItem_Insert_Link.Name = "menuItem_Insert_Link";
			resources.ApplyResources(this.menuItem_Insert_Link, "menuItem_Insert_Link");
			this.menuItem_Insert_Link.Click += new System.EventHandler(this.menuItem_Insert_Link_Click);
			// 
			// menuItem_Insert_Text
			// 
			this.menuItem_Insert_Text.Name = "menuItem_Insert_Text";
			resources.ApplyResources(this.menuItem_Insert_Text, "menuItem_Insert_Text");
			this.menuItem_Insert_Text.Click += new System.EventHandler(this.menuItem_Insert_Text_Click);
			// 
			// menuItem_Insert_Html
			// 
			this.menuItem_Insert_Html.Name = "menuItem_Insert_Html";
			resources.ApplyResources(this.menuItem_Insert_Html, "menuItem_Insert_Html");
			this.menuItem_Insert_Html.Click += new System.EventHandler(this.menuItem_Insert_Html_Click);
			// 
			// menuItem_Insert_Table
			// 
			this.menuItem_Insert_Table.Name = "menuItem_Insert_Table";
			resources.ApplyResources(this.menuItem_Insert_Table, "menuItem_Insert_Table");
			this.menuItem_Insert_Table.Click += new System.EventHandler(this.menuItem_Insert_Table_Click);
			// 
			// menuItem_Insert_Symbol
			// 
			this.menuItem_Insert_Symbol.Name = "menuItem_Insert_Symbol";
			resources.ApplyResources(this.menuItem_Insert_Symbol, "menuItem_Insert_Symbol");
			this.menuItem_Insert_Symbol.Click += new System.EventHandler(this.menuItem_Insert_Symbol_Click);
			// 
			// menuItem_Insert_Variable
			// 
			this.menuItem_Insert_Variable.Name = "menuItem_Insert_Variable";
			resources.ApplyResources(this.menuItem_Insert_Variable, "menuItem_Insert_Variable");
			this.menuItem_Insert_Variable.Click += new System.EventHandler(this.menuItem_Insert_Variable_Click);
			// 
			// menuItem_Insert_Placeholder
			// 
			this.menuItem_Insert_Placeholder.Name = "menuItem_Insert_Placeholder";
			resources.ApplyResources(this.menuItem_Insert_Placeholder, "menuItem_Insert_Placeholder");
			this.menuItem_Insert_Placeholder.Click += new System.EventHandler(this.menuItem_Insert_Placeholder_Click);
			// 
			// menuItem_Insert_Line
			// 
			this.menuItem_Insert_Line.Name = "menuItem_Insert_Line";
			resources.ApplyResources(this.menuItem_Insert_Line, "menuItem_Insert_Line");
			this.menuItem_Insert_Line.Click += new System.EventHandler(this.menuItem_Insert_Line_Click);
			// 
			// menuItem_Menu_Help
			// 
			this.menuItem_Menu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuItem_Help_Contents});
			this.menuItem_Menu_Help.Name = "menuItem_Menu_Help";
			resources.ApplyResources(this.menuItem_Menu_Help, "menuItem_Menu_Help");
			// 
			// menuItem_Help_Contents
			// 
			this.menuItem_Help_Contents.Name = "menuItem_Help_Contents";
			resources.ApplyResources(this.menuItem_Help_Contents, "menuItem_Help_Contents");
			this.menuItem_Help_Contents.Click += new System.EventHandler(this.menuItem_Help_Contents_Click);
			// 
			// tableLayout_Main
			// 
			resources.ApplyResources(this.tableLayout_Main, "tableLayout_Main");
			this.tableLayout_Main.Controls.Add(this.labelName, 0, 0);
			this.tableLayout_Main.Controls.Add(this.textName, 1, 0);
			this.tableLayout_Main.Controls.Add(this.toolStripLookButtonTo, 0, 1);
			this.tableLayout_Main.Controls.Add(this.textTo, 1, 1);
			this.tableLayout_Main.Controls.Add(this.controlToolStripButtonCc, 0, 2);
			this.tableLayout_Main.Controls.Add(this.textCC, 1, 2);
			this.tableLayout_Main.Controls.Add(this.controlToolStripButtonBcc, 0, 3);
			this.tableLayout_Main.Controls.Add(this.textBCC, 1, 3);
			this.tableLayout_Main.Controls.Add(this.labelTemplateSubject, 0, 4);
			this.tableLayout_Main.Controls.Add(this.textSubject, 1, 4);
			this.tableLayout_Main.Controls.Add(this.labelFontType, 0, 6);
			this.tableLayout_Main.Controls.Add(this.comboBox_Font, 1, 6);
			this.tableLayout_Main.Controls.Add(this.labelFontColor, 3, 6);
			this.tableLayout_Main.Controls.Add(this.comboBoxColorSelector_FontColor, 4, 6);
			this.tableLayout_Main.Controls.Add(this.labelBackground, 0, 7);
			this.tableLayout_Main.Controls.Add(this.comboBoxBackgroundSelector_Background, 1, 7);
			this.tableLayout_Main.Controls.Add(this.labelAttachments, 0, 8);
			this.tableLayout_Main.Controls.Add(this.controlAttachments, 1, 8);
			this.tableLayout_Main.Controls.Add(this.labelTemplate, 0, 10);
			this.tableLayout_Main.Controls.Add(this.htmlEditorControl, 1, 10);
			this.tableLayout_Main.Name = "tableLayout_Main";
			this.tableLayout_Main.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayout_Main_Paint);
			// 
			// labelName
			// 
			resources.ApplyResources(this.labelName, "labelName");
			this.labelName.Name = "labelName";
			// 
			// textName
			// 
			this.textName.AllowDrop = true;
			this.tableLayout_Main.SetColumnSpan(this.textName, 4);
			resources.ApplyResources(this.textName, "textName");
			this.textName.Name = "textName";
			this.textName.TextChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlTextBox.TextChangedEventArgs>(this.textBox_TextChanged);
			// 
			// toolStripLookButtonTo
			// 
			this.toolStripLookButtonTo.CanUseNativeControl = false;
			resources.ApplyResources(this.toolStripLookButtonTo, "toolStripLookButtonTo");
			this.toolStripLookButtonTo.ForeColor = System.Drawing.Color.FromArgb(50, 50, 50);
			this.toolStripLookButtonTo.Name = "toolStripLookButtonTo";
			this.toolStripLookButtonTo.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Text;
			this.toolStripLookButtonTo.TabStop = false;
			this.toolStripLookButtonTo.TextAlignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.toolStripLookButtonTo.Click += new System.EventHandler(this.toolStripLookButtonTo_Click);
			// 
			// textTo
			// 
			resources.ApplyResources(this.textTo, "textTo");
			this.textTo.AllowDrop = true;
			this.textTo.AllowSuggestionWidthExceed = true;
			this.textTo.ClipboardNewLineReplaceString = "; ";
			this.tableLayout_Main.SetColumnSpan(this.textTo, 4);
			this.textTo.Multiline = true;
			this.textTo.Name = "textTo";
			this.textTo.TextChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlTextBox.TextChangedEventArgs>(this.textBox_TextChanged);
			// 
			// controlToolStripButtonCc
			// 
			this.controlToolStripButtonCc.CanUseNativeControl = false;
			resources.ApplyResources(this.controlToolStripButtonCc, "controlToolStripButtonCc");
			this.controlToolStripButtonCc.ForeColor = System.Drawing.Color.FromArgb(50, 50, 50);
			this.controlToolStripButtonCc.Name = "controlToolStripButtonCc";
			this.controlToolStripButtonCc.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Text;
			this.controlToolStripButtonCc.TabStop = false;
			this.controlToolStripButtonCc.TextAlignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.controlToolStripButtonCc.Click += new System.EventHandler(this.controlToolStripButtonCc_Click);
			// 
			// textCC
			// 
			resources.ApplyResources(this.textCC, "textCC");
			this.textCC.AllowDrop = true;
			this.textCC.AllowSuggestionWidthExceed = true;
			this.textCC.ClipboardNewLineReplaceString = "; ";
			this.tableLayout_Main.SetColumnSpan(this.textCC, 4);
			this.textCC.Multiline = true;
			this.textCC.Name = "textCC";
			this.textCC.TextChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlTextBox.TextChangedEventArgs>(this.textBox_TextChanged);
			// 
			// controlToolStripButtonBcc
			// 
			this.controlToolStripButtonBcc.CanUseNativeControl = false;
			resources.ApplyResources(this.controlToolStripButtonBcc, "controlToolStripButtonBcc");
			this.controlToolStripButtonBcc.ForeColor = System.Drawing.Color.FromArgb(50, 50, 50);
			this.controlToolStripButtonBcc.Name = "controlToolStripButtonBcc";
			this.controlToolStripButtonBcc.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Text;
			this.controlToolStripButtonBcc.TabStop = false;
			this.controlToolStripButtonBcc.TextAlignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.controlToolStripButtonBcc.Click += new System.EventHandler(this.controlToolStripButtonBcc_Click);
			// 
			// textBCC
			// 
			resources.ApplyResources(this.textBCC, "textBCC");
			this.textBCC.AllowDrop = true;
			this.textBCC.AllowSuggestionWidthExceed = true;
			this.textBCC.ClipboardNewLineReplaceString = "; ";
			this.tableLayout_Main.SetColumnSpan(this.textBCC, 4);
			this.textBCC.Multiline = true;
			this.textBCC.Name = "textBCC";
			this.textBCC.TextChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlTextBox.TextChangedEventArgs>(this.textBox_TextChanged);
			// 
			// labelTemplateSubject
			// 
			resources.ApplyResources(this.labelTemplateSubject, "labelTemplateSubject");
			this.labelTemplateSubject.Name = "labelTemplateSubject";
			// 
			// textSubject
			// 
			this.textSubject.AllowDrop = true;
			this.tableLayout_Main.SetColumnSpan(this.textSubject, 4);
			resources.ApplyResources(this.textSubject, "textSubject");
			this.textSubject.Name = "textSubject";
			this.textSubject.TextChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlTextBox.TextChangedEventArgs>(this.textBox_TextChanged);
			// 
			// labelFontType
			// 
			resources.ApplyResources(this.labelFontType, "labelFontType");
			this.labelFontType.Name = "labelFontType";
			// 
			// comboBox_Font
			// 
			resources.ApplyResources(this.comboBox_Font, "comboBox_Font");
			this.comboBox_Font.Name = "comboBox_Font";
			this.comboBox_Font.DropDown += new System.EventHandler(this.comboBox_Font_DropDown);
			// 
			// labelFontColor
			// 
			resources.ApplyResources(this.labelFontColor, "labelFontColor");
			this.labelFontColor.Name = "labelFontColor";
			// 
			// comboBoxColorSelector_FontColor
			// 
			resources.ApplyResources(this.comboBoxColorSelector_FontColor, "comboBoxColorSelector_FontColor");
			this.comboBoxColorSelector_FontColor.Name = "comboBoxColorSelector_FontColor";
			this.comboBoxColorSelector_FontColor.ShowDefaultColorOption = true;
			this.comboBoxColorSelector_FontColor.UseDatagridForPaint = true;
			this.comboBoxColorSelector_FontColor.SelectedIndexChanged += new System.EventHandler(this.comboBoxColorSelector_FontColor_SelectedIndexChanged);
			// 
			// labelBackground
			// 
			resources.ApplyResources(this.labelBackground, "labelBackground");
			this.labelBackground.Name = "labelBackground";
			// 
			// comboBoxBackgroundSelector_Background
			// 
			resources.ApplyResources(this.comboBoxBackgroundSelector_Background, "comboBoxBackgroundSelector_Background");
			this.comboBoxBackgroundSelector_Background.ImagePath = null;
			this.comboBoxBackgroundSelector_Background.Name = "comboBoxBackgroundSelector_Background";
			this.comboBoxBackgroundSelector_Background.UseDatagridForPaint = true;
			this.comboBoxBackgroundSelector_Background.SelectedIndexChanged += new System.EventHandler(this.comboBoxBackgroundSelector_Background_SelectedIndexChanged);
			// 
			// labelAttachments
			// 
			resources.ApplyResources(this.labelAttachments, "labelAttachments");
			this.labelAttachments.MacAlignment = MailClient.Common.UI.Controls.LabelEx.MacTextAlignment.Right;
			this.labelAttachments.Name = "labelAttachments";
			// 
			// controlAttachments
			// 
			this.controlAttachments.AllowDrop = true;
			this.tableLayout_Main.SetColumnSpan(this.controlAttachments, 4);
			resources.ApplyResources(this.controlAttachments, "controlAttachments");
			this.controlAttachments.Name = "controlAttachments";
			// 
			// labelTemplate
			// 
			resources.ApplyResources(this.labelTemplate, "labelTemplate");
			this.labelTemplate.Name = "labelTemplate";
			// 
			// htmlEditorControl
			// 
			this.tableLayout_Main.SetColumnSpan(this.htmlEditorControl, 4);
			resources.ApplyResources(this.htmlEditorControl, "htmlEditorControl");
			this.htmlEditorControl.MarkAllMisspelledShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) | System.Windows.Forms.Keys.OemSemicolon)));
			this.htmlEditorControl.Name = "htmlEditorControl";
			this.htmlEditorControl.NextMisspelledShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.OemSemicolon)));
			this.htmlEditorControl.ToolBarCustomizeNeeded += new System.EventHandler(this.htmlEditorControl_ToolBarCustomizeNeeded);
			this.htmlEditorControl.ToolBarChanged += new System.EventHandler(this.htmlEditorControl_ToolBarChanged);
			this.htmlEditorControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.htmlEditorControl_KeyDown);
			this.htmlEditorControl.ToolBarEditContextMenuOpening += new System.EventHandler<MailClient.UI.Controls.ControlHtmlEditor.ToolBarEditContextMenuOpeningEventArgs>(this.Text_General_Description_ToolBarEditContextMenuOpening);
			// 
			// realPosition1
			// 
			this.realPosition1.Parent = this;
			// 
			// toolStripItemsLoader_EditorItems
			// 
			this.toolStripItemsLoader_EditorItems.HiddenItemPosition = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.End;
			this.toolStripItemsLoader_EditorItems.IgnoredGroups = "customize;addMention";
			this.toolStripItemsLoader_EditorItems.SettingsKey = "toolStripItems_HtmlEditor";
			// 
			// stripButton_Attachment
			// 
			this.stripButton_Attachment.GroupKey = "attachment";
			resources.ApplyResources(this.stripButton_Attachment, "stripButton_Attachment");
			this.stripButton_Attachment.Name = "stripButton_Attachment";
			this.stripButton_Attachment.Style = MailClient.Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Image;
			this.stripButton_Attachment.Click += new System.EventHandler(this.stripButton_Attachment_Click);
			// 
			// formEditTemplate
			// 
			this.AcceptButton = this.stripButton_ActionButton;
			this.AllowDrop = true;
			resources.ApplyResources(this, "$this");
			this.CaptionToolStrip = this.controlToolStrip_Caption;
			this.ShowIcon = false;
			this.Controls.Add(this.controlToolStrip_Caption);
			this.IconLight = ((System.Drawing.Icon)(resources.GetObject("$this.IconLight")));
			this.KeyPreview = true;
			this.MinimizeBox = false;
			this.Name = "formEditTemplate";
			this.realPosition1.SetRestoreLocation(this, true);
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.formEditTemplate_Load);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.formEditTemplate_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.formEditTemplate_DragEnter);
			this.Controls.SetChildIndex(this.panel_Content, 0);
			this.Controls.SetChildIndex(this.controlToolStrip_Caption, 0);
			this.panel_Content.ResumeLayout(false);
			this.toolStrip_Left.ResumeLayout(false);
			this.toolStrip_Left.PerformLayout();
			this.controlToolStrip_Caption.ResumeLayout(false);
			this.controlToolStrip_Caption.PerformLayout();
			this.tableLayout_Main.ResumeLayout(false);
			this.tableLayout_Main.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.realPosition1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#region ComboBoxBackgroundSelector
		/// <summary>
		/// We are using UseDatagridForPaint - so we only need to draw custom icon
		/// </summary>
		public class ComboBoxBackgroundSelector : ComboBoxColorSelector
		{
			/// <summary>
			/// The constructor appends three entries after the base colours: browse image, a
			/// separator, then None. This places the image entry third from the end, which the
			/// template constructor relies on with DataSource[^3].
			/// </summary>
			private ColorInfo noneColorInfo;
			/// <summary>
			/// Compared by reference in OnSelectedIndexChanged and OnPaint to detect the image
			/// entry.
			/// </summary>
			private ColorInfo useImageColorInfo;

			/// <summary>
			/// When true, the value will not be set when SelectedIndex changes.
			/// It is useful when we have more suspends because for example OnChanged event is called even with IgnoreChanges set to true.
			/// </summary>
			private bool suspended = false;

			/// <summary>
			/// Source path of image.
			/// </summary>
			private string imagePath;

			/// <summary>
			/// Icon of the image file.
			/// </summary>
			private Image imageIcon;

			/// <summary>
			/// Path for Image that will be displayed in label. (Can be URI) It must be updated in Template aswell (set to null for default template)
			/// </summary>
			public string ImagePath
			{
				get
				{
					return imagePath;
				}
				// A new path drops the cached icon, so OnPaint loads the icon of the new file.
				set
				{
					imagePath = value;
					imageIcon = null;
				}
			}

			/// <summary>
			/// Outside design mode this appends the image, separator and None entries and selects
			/// None, so a new selector means no background.
			/// </summary>
			public ComboBoxBackgroundSelector()
			{
				if (!UIUtils.DesignMode)
				{
					noneColorInfo = new MailClient.UI.Controls.ComboBoxColorSelector.ColorInfo(Color.Empty, Resources.UI.Controls_base.None, MailClient.UI.Controls.ComboBoxColorSelector.ColorInfoType.None);
					//free = direct browsing (not linking)
					useImageColorInfo = new MailClient.UI.Controls.ComboBoxColorSelector.ColorInfo(Color.Empty, Resources.UI.Controls_base.BrowsePicture, MailClient.UI.Controls.ComboBoxColorSelector.ColorInfoType.Other);

					DataGrid.DataSource.Add(useImageColorInfo);
					DataGrid.DataSource.Add(new MailClient.UI.Controls.ComboBoxColorSelector.ColorInfo(Color.Empty, "", MailClient.UI.Controls.ComboBoxColorSelector.ColorInfoType.Separator)); // separator
					DataGrid.DataSource.Add(noneColorInfo);
					SelectedItem = noneColorInfo;
				}
			}

			/// <summary>
			/// Choosing the image entry while not suspended opens the image chooser. OK stores the
			/// new path; cancelling restores the old path and icon. The base event fires afterwards
			/// either way, so the form's handler reads ImagePath after the dialog has closed.
			/// </summary>
			protected override void OnSelectedIndexChanged(EventArgs e)
			{
				if (this.SelectedItem == useImageColorInfo && !suspended) // free browsing
				{
					string oldPath = imagePath;
					var oldIcon = imageIcon;

					// Cleared while the dialog is open, so a repaint during it draws no stale
					// image.
					imagePath = null;
					imageIcon = null;

					if (UIUtils.ShowChooseImageDialog(out var file, true) == DialogResult.OK)
					{
						imagePath = file;
						imageIcon = null;
					}
					else
					{
						// restore values
						imagePath = oldPath;
						imageIcon = oldIcon;
					}

					this.Invalidate();
				}

				base.OnSelectedIndexChanged(e);
			}

			/// <summary>
			/// Disables onSelectedIndexChanged event
			/// </summary>
			public void Suspend()
			{
				// Suspension skips only the browse dialog; the base SelectedIndexChanged still
				// fires.
				suspended = true;
			}

			public void Resume()
			{
				suspended = false;
			}

			/// <summary>
			/// With the image entry selected and a path set, paints the file icon centred in the
			/// swatch column, the path text after it with an ellipsis, and the drop-down arrow,
			/// skipping base painting. Otherwise the base colour painting runs.
			/// </summary>
			protected override void OnPaint(PaintEventArgs e)
			{
				if (this.SelectedItem == useImageColorInfo && !string.IsNullOrEmpty(imagePath))
				{
					if (imageIcon == null)
					{
						// The icon is loaded on first paint and cached until ImagePath changes.
						imageIcon = UIUtils.GetItemIcon(UIUtils.FileItemType.Unknown, imagePath, IconReader.IconSize.Small);
					}

					// The swatch width is the first grid column's width scaled to the current DPI,
					// so the icon lines up with the colour swatches in the list.
					int colorWidth = ScaleUtils.Scale(this, DataGrid.Columns[0].Width);

					// draw image icon
					e.Graphics.DrawImage(imageIcon, this.clientAreaRectangle.Left + (colorWidth - imageIcon.Width) / 2, this.clientAreaRectangle.Top + (this.clientAreaRectangle.Height - imageIcon.Height) / 2);

					// draw label
					int xStart = this.clientAreaRectangle.Left + colorWidth;

					// The path is clipped to the remaining width and centred vertically, and an
					// ellipsis is added when it does not fit.
					TextRenderer.DrawText(e.Graphics, imagePath, this.Font, new Rectangle(xStart, this.clientAreaRectangle.Top, this.clientAreaRectangle.Right - xStart, this.clientAreaRectangle.Height), this.ForeColor, TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter);

					// draw arrow
					CommonPaintUtils.DrawDropDownButton(e.Graphics, this, this.DropDownArrowRectangle, buttonPushed, this.UseSystemDropDownPaint);

					return;
				}

				base.OnPaint(e);
			}
		}
		#endregion
	}
}
