/*
 * Builds and handles the compose form's signature, quick-text and AI menus and inserts the chosen
 * snippets into the message editor. Signature and quick-text lists are rebuilt the same way in
 * three places: the toolbar drop-down, the main Insert menu and the editor's own Insert submenu
 * when it exists. The selected signature is stored in stripButton_Signatures.Tag as a Snippet,
 * "None" or "Default" (null counts as "Default"), and refreshSignature turns that into a
 * ReplaceSignature call. Snippet bodies go through getConvertedSnippetHtml so that they match the
 * current message format before they reach the editor.
 */
using MailClient.Common.UI.Controls.ToolStripMenuItems;
using MailClient.HtmlOperations;
using MailClient.Mail;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Snippet;
using MailClient.Storage.Snippet.Data;
using MailClient.UI.Mail;
using MailClient.UI.Mail.Composing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace MailClient.UI.Forms
{
	public partial class formSendMail
	{
		/// <summary>
		/// Copies the toolbar AI drop-down into the editor context menu. It returns early unless
		/// the branding includes the AI feature and the user setting enables it. Any earlier copy
		/// tagged "editor_AI" is removed first, so repeated calls leave a single AI entry. Each
		/// copy forwards its click to the original item through PerformClick, so the toolbar
		/// handlers stay the only place where the AI actions run.
		/// </summary>
		private void insertAICommandsIntoEditorContextMenu()
		{
			if (!MailClient.BrandingUtils.Features.HasFlag(ApplicationFeatures.AI) || !Program.Settings.EnableArtificialIntelligence)
			{
				return;
			}

			var aiMenuItem = controlMessageEditor.ContextMenu.Items.OfType<MailClient.Common.UI.Controls.ToolStripMenuItemEx>().FirstOrDefault(mi => mi.Tag?.ToString() == "editor_AI");
			if (aiMenuItem != null)
			{
				controlMessageEditor.ContextMenu.Items.Remove(aiMenuItem);
			}

			var aiActionsMenu = new MailClient.Common.UI.Controls.ToolStripMenuItemEx(MailClient.Resources.UI.Controls_base.AI) { Tag = "editor_AI", ImageList = MultiResImageResources.AI };

			// ToList takes a snapshot of the items, so the loop does not walk the live collection
			// it reads from.
			foreach (var item in stripButton_AI.DropDown.Items.OfType<ToolStripItem>().ToList())
			{
				var copy = new MailClient.Common.UI.Controls.ToolStripMenuItemEx(item.Text.EnsureNotNull(), item.Image, delegate { item.PerformClick(); });

				// Top-level copies follow the visibility of their toolbar originals, so actions
				// hidden on the toolbar are also hidden in the context menu.
				item.VisibleChanged += delegate { copy.Visible = item.Visible; };

				if (item is MailClient.Common.UI.Controls.ToolStripMenuItemEx menu)
				{
					copy.ImageList = menu.ImageList;

					foreach (var subitem in menu.DropDownItems.OfType<ToolStripItem>().ToList())
					{
						var subCopy = new MailClient.Common.UI.Controls.ToolStripMenuItemEx(subitem.Text.EnsureNotNull(), subitem.Image, delegate { subitem.PerformClick(); });
						subCopy.VisibleChanged += delegate { subCopy.Visible = subitem.Visible; };

						if (subitem is MailClient.Common.UI.Controls.ToolStripMenuItemEx submenu)
						{
							subCopy.ImageList = submenu.ImageList;
						}

						copy.DropDownItems.Add(subCopy);
					}
				}

				aiActionsMenu.DropDownItems.Add(copy);
			}

			controlMessageEditor.ContextMenu.Items.Insert(22, aiActionsMenu);
		}

		/// <summary>
		/// Finds the editor's Insert submenu entry tagged "editor_Signatures". It returns null when
		/// the editor has no Insert menu or no such entry, and callers then skip that third menu.
		/// </summary>
		private ToolStripMenuItem getEditorSignatureMenuItem()
		{
			if (controlMessageEditor.InsertMenu != null)
			{
				foreach (ToolStripItem item in controlMessageEditor.InsertMenu.DropDownItems)
				{
					if (item.Tag as string == "editor_Signatures")
					{
						return (ToolStripMenuItem)item;
					}
				}
			}
			return null;
		}

		private ToolStripMenuItem getEditorQuickTextMenuItem()
		{
			if (controlMessageEditor.InsertMenu != null)
			{
				foreach (ToolStripItem item in controlMessageEditor.InsertMenu.DropDownItems)
				{
					if (item.Tag as string == "editor_QuickTexts")
					{
						return (ToolStripMenuItem)item;
					}
				}
			}
			return null;
		}

		private void signatureMenuItem_Click(object sender, EventArgs e)
		{
			selectSignatureItem((ToolStripMenuItem)sender);
		}

		/// <summary>
		/// Inserts a signature snippet at the caret without changing the selected signature. In
		/// HTML mode the snippet's styles are inserted unscoped, which differs from AddQuickText.
		/// </summary>
		private void insertOnCaretMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem is ToolStripMenuItem menuItem
				&& menuItem.Tag is Snippet snippet)
			{
				if (messageFormat == MessageFormatType.Html
					&& !string.IsNullOrEmpty(snippet.Styles))
				{
					controlMessageEditor.WebBrowser.InsertStyle(snippet.Styles);
				}
				controlMessageEditor.WebBrowser.SetSelectedHtml(getConvertedSnippetHtml(snippet.Body));
			}
		}

		/// <summary>
		/// Dispatches on the clicked item's Tag. "Manage" opens the snippet editor. "Library"
		/// imports from the signature library. "InsertOnCaret" is ignored here because its children
		/// are handled by insertOnCaretMenuItem_DropDownItemClicked. Any other tag ("Default",
		/// "None" or a Snippet) becomes the selected signature.
		/// </summary>
		private void selectSignatureItem(ToolStripMenuItem item)
		{
			if (string.Equals(item.Tag as string, "Manage"))
			{
				using (var form = new FormSnippets(SnippetType.Signature))
				{
					form.ShowDialog(this);
					if (form.WasChanged)
					{
						reloadDropDownButtonSignature();
					}
				}
			}
			else if (string.Equals(item.Tag as string, "Library"))
			{
				using (var form = new FormSnippetLibrary(SnippetType.Signature))
				{
					if (form.ShowDialog(this) == DialogResult.OK
						&& form.SelectedSnippet != null)
					{
						Snippet snippet = form.SelectedSnippet;

						// Yes saves the library signature under a name the user chooses before
						// selecting it. No applies it to this message only, without saving it.
						var result = MailClient.Common.UI.MessageBox.Show(
							this, Resources.UI.Forms.ComposeAddFromSignatureLibraryDescription, 
							Resources.UI.Forms.ComposeAddFromSignatureLibraryTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
						if (result == DialogResult.Yes || result == DialogResult.No)
						{
							if (result == DialogResult.Yes)
							{
								using (var formInput = new FormInputBox(Resources.UI.Forms.Name, Resources.UI.Forms.Name, snippet.Name, false))
								{
									formInput.ShowDialog(this);
									// The name is taken from formInput.Result whatever dialog
									// result the input box returned.
									snippet.Name = formInput.Result;
									var snippetRepositoryItem = Program.Snippets.AddAndReturn(snippet);

									reloadDropDownButtonSignature();

									// After the reload the menu holds fresh items, so the saved
									// snippet is found by UniqueId. Clicking it goes back through
									// signatureMenuItem_Click, which checks the item and replaces
									// the signature. The return below then prevents a second
									// ReplaceSignature.
									foreach (ToolStripItem subItem in stripButton_Signatures.DropDownItems)
									{
										if (subItem.Tag is Snippet dropDownSnippet &&
											dropDownSnippet.UniqueId == snippetRepositoryItem.UniqueId)
										{
											subItem.PerformClick();
											break;
										}
									}
									return;
								}
							}

							ReplaceSignature(snippet);
						}
					}
				}
			}
			else if (!string.Equals(item.Tag as string, "InsertOnCaret"))
			{
				// The check marks are synchronised across all three signature menus so that they
				// show the same selection.
				List<ToolStripItem> items = new List<ToolStripItem>();
				items.AddRange(stripButton_Signatures.DropDownItems.Cast<ToolStripItem>());
				items.AddRange(menuItem_Main_Insert_Signature.DropDownItems.Cast<ToolStripItem>());
				var editorSignatureMenuItem = getEditorSignatureMenuItem();
				if (editorSignatureMenuItem != null)
				{
					items.AddRange(editorSignatureMenuItem.DropDownItems.Cast<ToolStripItem>());
				}

				foreach (ToolStripItem aux in items)
				{
					if (aux is ToolStripMenuItem menuItem && item.Tag != null)
					{
						menuItem.Checked = item.Tag.Equals(menuItem.Tag);
					}
				}

				stripButton_Signatures.Tag = item.Tag;
				refreshSignature();
			}
		}

		/// <summary>
		/// Does nothing while the form is still initialising. It also does nothing when
		/// getSelectedSignature cannot resolve a choice, for example when the "Default" option has
		/// no selected account.
		/// </summary>
		private void refreshSignature()
		{
			Snippet signature;
			if (!initializing && getSelectedSignature(out signature))
			{
				ReplaceSignature(signature);
			}
		}

		/// <summary>
		/// Returns true when the choice is resolved. The out value is then a Snippet, or null for
		/// "None". A null Tag is treated as "Default". That option picks the account's signature
		/// preset for the selected sender address and uses the preset's New, Reply or Forward id
		/// according to sendResponseType. It returns false only when "Default" has no selected
		/// account, and it throws for any other string tag.
		/// </summary>
		private bool getSelectedSignature(out Snippet signature)
		{
			signature = stripButton_Signatures.Tag as Snippet;
			if (signature != null)
			{
				return true;
			}

			string renderOption = stripButton_Signatures.Tag as string ?? "Default";
			switch (renderOption)
			{
				case "None":
					return true;
				case "Default":
					var account = stripButton_Accounts.SelectedAccount;
					if (account != null)
					{
						var mailAddress = stripButton_Accounts.SelectedMailAddress?.Sender?.Address;
						var signaturePreset = account.MailConfiguration.GetSignaturePresetForEmailAddress(mailAddress);

						if (sendResponseType == SendResponseType.New || sendResponseType == SendResponseType.Search)
						{
							signature = Program.Snippets.GetByUniqueId(signaturePreset.New);
						}
						else if (sendResponseType == SendResponseType.Reply)
						{
							signature = Program.Snippets.GetByUniqueId(signaturePreset.Reply);
						}
						else if (sendResponseType == SendResponseType.Forward)
						{
							signature = Program.Snippets.GetByUniqueId(signaturePreset.Forward);
						}
						else if (sendResponseType == SendResponseType.Open)
						{
							// A reopened message ("Open") is classified by its references: reply
							// references take the Reply preset, otherwise a forward reference
							// takes the Forward preset, otherwise the New preset is used.
							if (replyReferences != null && replyReferences.Count > 0)
							{
								signature = Program.Snippets.GetByUniqueId(signaturePreset.Reply);
							}
							else if (forwardReference != null)
							{
								signature = Program.Snippets.GetByUniqueId(signaturePreset.Forward);
							}
							else
							{
								signature = Program.Snippets.GetByUniqueId(signaturePreset.New);
							}
						}

						return true;
					}
					break;
				default:
					throw new NotImplementedException("Missing Signature Option");
			}

			return false;
		}

		/// <summary>
		/// Rebuilds the signature list in the toolbar drop-down, the main Insert menu and, if
		/// present, the editor's signature submenu.
		/// </summary>
		private void reloadDropDownButtonSignature()
		{
			if (stripButton_Signatures.DropDown == null)
			{
				var items = stripButton_Signatures.DropDownItems.Count;
			}
			reloadDropDownButtonSignature(stripButton_Signatures.DropDown);
			reloadDropDownButtonSignature(menuItem_Main_Insert_Signature.DropDown);

			var editorSignatureMenuItem = getEditorSignatureMenuItem();
			if (editorSignatureMenuItem != null)
			{
				reloadDropDownButtonSignature(editorSignatureMenuItem.DropDown);
			}
		}

		/// <summary>
		/// Fills one drop-down in this order: Default, None, separator, one item per saved
		/// signature, separator, the insert-at-caret submenu, separator, then Library and Manage.
		/// With no saved signatures only Library and Manage are added. Afterwards the item whose
		/// Tag equals the current selection is checked.
		/// </summary>
		private void reloadDropDownButtonSignature(ToolStripDropDown dropDown)
		{
			dropDown.SuspendLayout();

			ToolStripItemCollection dropDownItems = dropDown.Items;
			dropDownItems.Clear();

			var sortedList = Program.Snippets.SortedSignatures;
			if (sortedList.Count > 0)
			{
				dropDownItems.Add(new MailClient.Common.UI.Controls.ToolStripMenuItemEx(MailClient.Resources.UI.Forms.DefaultSignature, null, signatureMenuItem_Click) { Tag = "Default" });
				dropDownItems.Add(new MailClient.Common.UI.Controls.ToolStripMenuItemEx(MailClient.Resources.UI.Forms.None, null, signatureMenuItem_Click) { Tag = "None" });
				dropDownItems.Add(new ToolStripSeparator());

				int shortCutKey = 0;
				
				foreach (var item in sortedList)
				{
					ToolStripMenuItem subItem = new MailClient.Common.UI.Controls.ToolStripMenuItemEx(item.Name.EscapeAmpersand());
					subItem.Tag = item;
					// Only the first nine signatures get shortcuts. Keys.D1 + index maps index 0
					// to Ctrl+1 and index 8 to Ctrl+9, and a tenth signature gets none.
					if (shortCutKey < 9)
					{
						subItem.ShortcutKeys = Keys.Control | Keys.D1 + shortCutKey;
					}

					dropDownItems.Add(subItem);
					subItem.Click += new EventHandler(signatureMenuItem_Click);

					shortCutKey++;
				}

				dropDownItems.Add(new ToolStripSeparator());

				var insertOnCaretMenuItem = new MailClient.Common.UI.Controls.ToolStripMenuItemEx(Resources.UI.Forms.InsertSignatureOnCaret) { Tag = "InsertOnCaret" };
				insertOnCaretMenuItem.DropDownItemClicked += insertOnCaretMenuItem_DropDownItemClicked;
				foreach (var item in sortedList)
				{
					ToolStripMenuItem subItem = new MailClient.Common.UI.Controls.ToolStripMenuItemEx(item.Name.EscapeAmpersand());
					subItem.Tag = item;
					insertOnCaretMenuItem.DropDownItems.Add(subItem);
				}
				dropDownItems.Add(insertOnCaretMenuItem);

				dropDownItems.Add(new ToolStripSeparator());
			}

			dropDownItems.Add(new MailClient.Common.UI.Controls.ToolStripMenuItemEx(MailClient.Resources.UI.Controls_base.SignatureLibrary + "…", null, signatureMenuItem_Click) { Tag = "Library" });
			dropDownItems.Add(new MailClient.Common.UI.Controls.ToolStripMenuItemEx(Resources.UI.Forms.Manage2, null, signatureMenuItem_Click) { Tag = "Manage" });

			bool itemFound = false;
			if (stripButton_Signatures.Tag != null)
			{
				foreach (ToolStripMenuItem dropDownItem in dropDownItems.Cast<ToolStripItem>().OfType<ToolStripMenuItem>())
				{
					if (stripButton_Signatures.Tag.Equals(dropDownItem.Tag))
					{
						dropDownItem.Checked = true;
						itemFound = true;
						break;
					}
				}
			}

			// When the stored selection matches no item and the list has more than the two fixed
			// entries, item 0 ("Default") is checked. Both Tags are cleared, and a null Tag is
			// read as "Default" by getSelectedSignature.
			if (!itemFound && dropDownItems.Count > 2)
			{
				((ToolStripMenuItem)dropDownItems[0]).Checked = true;
				stripButton_Signatures.Tag = null;
				menuItem_Main_Insert_Signature.Tag = null;
			}

			dropDown.ResumeLayout();
		}

		private void reloadDropDownButtonQuickText()
		{
			if (stripButton_QuickTexts.DropDown == null)
			{
				var items = stripButton_QuickTexts.DropDownItems.Count;
			}

			reloadDropDownButtonQuickText(stripButton_QuickTexts.DropDown);
			reloadDropDownButtonQuickText(menuItem_Main_Insert_QuickText.DropDown);

			var editorQuickTextMenuItem = getEditorQuickTextMenuItem();
			if (editorQuickTextMenuItem != null)
			{
				reloadDropDownButtonQuickText(editorQuickTextMenuItem.DropDown);
			}
		}

		/// <summary>
		/// Works like the signature version, but it has no Default or None entries, and the
		/// shortcuts are Ctrl+Shift+1 to Ctrl+Shift+9 for the first nine quick texts.
		/// </summary>
		private void reloadDropDownButtonQuickText(ToolStripDropDown dropDown)
		{
			dropDown.SuspendLayout();

			ToolStripItemCollection dropDownItems = dropDown.Items;

			dropDownItems.Clear();

			var sortedList = Program.Snippets.SortedQuickTexts;
			if (sortedList.Count > 0)
			{
				int shortCutKey = 0;

				foreach (var item in sortedList)
				{
					ToolStripMenuItem subItem = new MailClient.Common.UI.Controls.ToolStripMenuItemEx(item.Name.EscapeAmpersand());
					subItem.Tag = item;
					if (shortCutKey < 9)
					{
						subItem.ShortcutKeys = Keys.Control | Keys.Shift | Keys.D1 + shortCutKey;
					}

					dropDownItems.Add(subItem);

					subItem.Click += new EventHandler(stripDropDownButton_QuickTexts_MenuItem_Click);

					shortCutKey++;
				}

				dropDownItems.Add(new ToolStripSeparator());
			}

			dropDownItems.Add(new MailClient.Common.UI.Controls.ToolStripMenuItemEx(MailClient.Resources.UI.Controls_base.QuickTextLibrary + "…", null, stripDropDownButton_QuickTexts_MenuItem_Click) { Tag = "Library" });
			dropDownItems.Add(new MailClient.Common.UI.Controls.ToolStripMenuItemEx(Resources.UI.Forms.Manage2, null, stripDropDownButton_QuickTexts_MenuItem_Click) { Tag = "Manage" });

			// A search box is put at the top once the drop-down holds nine or more items, except
			// on macOS. Each time the menu opens, the box is widened to the menu's text area
			// width.
			if (!OperatingSystem.IsMacOS() && dropDown.Items.Count >= 9)
			{
				var searchItem = CreateSearchMenuItem();
				dropDown.Items.Insert(0, searchItem);
				void opening(object _, CancelEventArgs e)
				{
					if (dropDown is ToolStripDropDownMenu ddmenu)
					{
						var size = searchItem.Size;
						size.Width = MailClient.Common.UI.CommonUIUtils.GetTextRectangle(ddmenu).Width;
						searchItem.Size = size;
					}
				}
				dropDown.Opening += opening;
			}

			dropDown.ResumeLayout();
		}

		private static ToolStripSearchTextBox CreateSearchMenuItem()
		{
			var searchTBox = new ToolStripSearchTextBox
			{
				SearchText = Resources.UI.Forms.Search + "\u200C"
			};
			searchTBox.TextChanged += SearchTBox_TextChanged;
			return searchTBox;

			void SearchTBox_TextChanged(object? sender, EventArgs e)
			{
			}
		}

		/// <summary>
		/// Routes a quick-text menu click. A Snippet tag inserts that snippet, "Manage" opens the
		/// editor and reloads the lists if anything changed, and "Library" imports from the
		/// library. Any other sender or tag does nothing.
		/// </summary>
		private void stripDropDownButton_QuickTexts_MenuItem_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem item = sender as ToolStripMenuItem;

			var snippet = item?.Tag as Snippet;
			if (snippet != null)
			{
				AddQuickText(snippet);
			}
			else if (string.Equals(item?.Tag as string, "Manage"))
			{
				using (var form = new FormSnippets(SnippetType.QuickText))
				{
					form.ShowDialog(this);
					if (form.WasChanged)
					{
						reloadDropDownButtonQuickText();
					}
				}
			}
			else if (string.Equals(item?.Tag as string, "Library"))
			{
				using (var form = new FormSnippetLibrary(SnippetType.QuickText))
				{
					if (form.ShowDialog(this) == DialogResult.OK
						&& form.SelectedSnippet != null)
					{
						Snippet selectedSnippet = form.SelectedSnippet;

						var result = MailClient.Common.UI.MessageBox.Show(
							this, Resources.UI.Forms.ComposeAddFromQuickTextLibraryDescription, 
							Resources.UI.Forms.ComposeAddFromQuickTextLibraryTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
						// In both the Yes and No cases the library snippet is inserted. Yes first
						// saves it under the chosen name and rebuilds the quick-text menus.
						if (result == DialogResult.Yes || result == DialogResult.No)
						{
							if (result == DialogResult.Yes)
							{
								using (var formInput = new FormInputBox(Resources.UI.Forms.Name, Resources.UI.Forms.Name, selectedSnippet.Name, false))
								{
									formInput.ShowDialog(this);
									selectedSnippet.Name = formInput.Result;
									Program.Snippets.Add(selectedSnippet);

									reloadDropDownButtonQuickText();
								}
							}

							AddQuickText(selectedSnippet);
						}
					}
				}
			}
		}

		/// <summary>
		/// Inserts a quick text at the editor selection and returns at once if the body is empty or
		/// whitespace. In HTML mode the snippet's styles are scoped to a random id, which also
		/// wraps the inserted span, so the styles apply only to this insertion. Afterwards the
		/// page's placeholder script is wired up, and if the body contains placeholder markers the
		/// first one is selected.
		/// </summary>
		public void AddQuickText(Snippet quickText)
		{
			if (string.IsNullOrWhiteSpace(quickText.Body))
			{
				return;
			}

			if (messageFormat == MessageFormatType.Html
				&& !string.IsNullOrEmpty(quickText.Styles))
			{
				string randomId = HtmlUtils.GetRandomTagId();
				controlMessageEditor.WebBrowser.InsertStyle(CssUtils.WrapStyles(quickText.Styles, randomId));
				controlMessageEditor.WebBrowser.SetSelectedHtml($"<span id=\"{randomId}\">{getConvertedSnippetHtml(quickText.Body)}</span>");
			}
			else
			{
				controlMessageEditor.WebBrowser.SetSelectedHtml(getConvertedSnippetHtml(quickText.Body));
			}

			controlMessageEditor.WebBrowser.ExecuteJavaScript("if (typeof(addPlaceholderCallbacks) !== 'undefined') addPlaceholderCallbacks();");

			if (quickText.Body.Contains("_em_placeholder"))
			{
				controlMessageEditor.WebBrowser.ExecuteJavaScript("if (typeof(findNextPlaceholder) !== 'undefined') findNextPlaceholder(false);");
			}
		}

		/// <summary>
		/// Adapts snippet HTML to the message. Empty input becomes an empty string, and plain-text
		/// mode gets a plain HTML fragment. Otherwise emoticons are replaced at the form's display
		/// scale when that setting is on, and the HTML is returned unchanged when it is off.
		/// </summary>
		private string getConvertedSnippetHtml(string html)
		{
			if(string.IsNullOrEmpty(html))
			{
				return string.Empty;
			}

			if(messageFormat == MessageFormatType.Plain)
			{
				return HtmlConversion.HtmlConversion.MakePlainHtmlFragment(html);
			}

			if(Program.Settings.ReplaceEmoticonsOnRead)
			{
				return Program.EmoticonManager.ReplaceEmoticonsInHtmlFragment(html, MailClient.Common.UI.ScaleUtils.GetScaleFactor(this));
			}

			return html;
		}

		/// <summary>
		/// Both recipient helpers add to the To field only.
		/// </summary>
		public void AddContactAsRecipient(ContactItem contact)
		{
			textTo.AddContact(contact, false);
		}

		public void AddMailAddressAsRecipient(MailAddress mailAddress)
		{
			textTo.AddMailAddress(mailAddress, false, false);
		}
	}
}
