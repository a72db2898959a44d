/*
 * Editing-form logic for a contact covering layout, resizing, hiding unsupported fields, and the
 * menu and toolbar commands. Two size-changed handlers grow the window by however much the
 * overview or details table grew. OnSizeChanged and autoSizeNotes stretch the notes editor to fill
 * the details tab, and the shared changingSize flag keeps that stretching from resizing the window
 * again. When the folder changes, CheckUnsupportedFields uses RemoveField to drop fields the
 * target account cannot store, then recomputes sizes. Export, print and forward commands first
 * build a temporary contact through SaveDataToTempContact and then act on it in a callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Controls.ControlPanelSwitcher;
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Contact;
using MailClient.Security;
using MailClient.UI.Attachments;
using MailClient.UI.Controls;
using MailClient.UI.Controls.ToolStripMenuItems;
using MailClient.UI.DataObjects;
using MailClient.UI.Security;
using CommonOperations = MailClient.UI.Contacts.CommonOperations;
using MailClient.Utils;
using Microsoft.Extensions.DependencyInjection;
using IContact = MailClient.Contact.IContact;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.UI.Forms;

public partial class formContact : BorderlessBaseFormWithToolbar
{
	/// <summary>
	/// Sets tab order to reading order, sorting by row and then by column; cells (1,0), (0,1),
	/// (0,0) get TabIndex 2, 1, 0.
	/// </summary>
	private void updateTabOrder(TableLayoutPanel parent)
	{
		List<Tuple<Control, TableLayoutPanelCellPosition>> controls = new();
		foreach (Control control in parent.Controls)
		{
			controls.Add(new Tuple<Control, TableLayoutPanelCellPosition>(control, parent.GetCellPosition(control)));
		}

		int i = 0;
		foreach (Tuple<Control, TableLayoutPanelCellPosition> pair in controls.OrderBy(
					        t => t.Item2.Row).ThenBy(t => t.Item2.Column))
		{
			pair.Item1.TabIndex = i++;
		}
	}

	private void setPlaceholder(ControlTextBox textBox, string text)
	{
		// Builds the placeholder from the label text with RemoveMnemonic applied and trailing
		// colons trimmed, inserted into the Enter0 format.
		textBox.PlaceholderText = string.Format(Resources.UI.Forms.Enter0, text.RemoveMnemonic().TrimEnd(':'));
	}

	/// <summary>
	/// Walks the column-1 controls of the left overview table in row order, excluding the
	/// add-information link. Each control whose string Tag differs from the previous control's Tag
	/// gets the group top margin, and so does the column-0 control in the same row. The first
	/// control is never changed, and a non-string Tag resets prevTag to null.
	/// </summary>
	private void setMarginsForGeneralContactDetails()
	{
		List<Control> controls = new();
		foreach (Control c in tableLayoutPanel_Overview_Left.Controls)
		{
			if (c != linkLabel_AddContactInformation && tableLayoutPanel_Overview_Left.GetColumn(c) == 1)
			{
				controls.Add(c);
			}
		}

		IOrderedEnumerable<Control> controlsIny = controls.OrderBy(
			        c => tableLayoutPanel_Overview_Left.GetRow(c));
		Control? prev = null;
		string prevTag = "";
		int marginTop = this.Scale(18);
		// If every Tag among visible controls appears only once, there are no groups to separate,
		// so the default margin replaces the scaled 18.
		if (controlsIny.Where(c => c.Visible).GroupBy(c => c.Tag)
						.All(g => g.Count() == 1))
		{
			marginTop = this.Scale(CommonUIConstants.DefaultControlMargin.Top);
		}

		foreach (Control control in controlsIny)
		{
			if ((control.Tag is string) && prev != null)
			{
				int row = tableLayoutPanel_Overview_Left.GetRow(control);

				if (control.Tag as string != prevTag)
				{
					control.Margin = new Padding(control.Margin.Left, marginTop, control.Margin.Right, control.Margin.Bottom);
					Control? controlInOtherColumn = tableLayoutPanel_Overview_Left.GetControlFromPosition(0, row);

					if (controlInOtherColumn != null)
					{
						controlInOtherColumn.Margin = control.Margin;
					}
				}
			}

			prevTag = (control.Tag as string)!;
			prev = control;
		}
	}

	/// <summary>
	/// Adds two non-sortable 450-wide columns bound to the Identification and Type properties of
	/// UICertificatePriority.
	/// </summary>
	protected void defineSecurityColumns()
	{
		DataGridColumn col = new DataGridColumn(Resources.UI.Security.KeyIdentification, 450);
		col.Binding = nameof(UICertificatePriority.Identification);
		col.ShowSortArrow = false;
		controlDataGrid_Security_Certificates.Columns.Add(col);

		col = new DataGridColumn(Resources.UI.Security.KeyType, 450);
		col.Binding = nameof(UICertificatePriority.Type);
		col.ShowSortArrow = false;
		controlDataGrid_Security_Certificates.Columns.Add(col);
	}


	private void button_Security_CertificatesImport_Click(object sender, EventArgs e)
	{
	}


	private void button_Security_CertificatesRemove_Click(object sender, EventArgs e)
	{
	}

	/// <summary>
	/// Opens the focused key by media type: X.509 viewer for pkcs7-mime or x-x509-ca-cert, PGP
	/// detail dialog for pgp-keys. Other media types with content do nothing. A key without content
	/// but with an address opens that address as a URL.
	/// </summary>
	private void button_Security_ViewCertificate_Click(object sender, EventArgs e)
	{
		UICertificatePriority? cert = controlDataGrid_Security_Certificates.FocusedItem as UICertificatePriority;
		if (cert == null || cert.Key == null)
		{
			return;
		}
		if (cert.Key.Content != null)
		{
			string? mediaType = cert.Key.MediaType;
			if (mediaType == "application/pkcs7-mime" || mediaType == "application/x-x509-ca-cert")
			{
				try
				{
					X509Certificate2 certificate = new X509Certificate2(cert.Key.Content);
					CertificateUI.DisplayCertificate(certificate);
				}
				catch (SystemException)
				{
					MessageBox.Show(this, Resources.Security_base.CertificateDetailsCertificateInvalid, Resources.Security_base.CertificateDetails, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			else if (cert.Key.MediaType == "application/pgp-keys")
			{
				try
				{
					using FormPgpCertificateDetail detail = new FormPgpCertificateDetail(Certificate.SingleFromPGP(cert.Key.Content), false);
					detail.ShowDialog(this);
				}
				catch (SystemException)
				{
					MessageBox.Show(this, Resources.Security_base.CertificateDetailsCertificateInvalid, Resources.Security_base.CertificateDetails, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}
		else if (cert.Key.Address?.OriginalString != null)
		{
			UIUtils.OpenUrl(cert.Key.Address.OriginalString);
		}
	}


	private void tableLayoutPanel_Overview_General_SizeChanged(object sender, EventArgs e)
	{
		// Applies only after load, while overview controls are being changed, and in the Normal
		// window state. The baseline height updates only when the resize is applied.
		if (oldGeneralTableLayoutHeight != tableLayoutPanel_Overview_General.Height && loaded && changingOverviewControls && this.WindowState == FormWindowState.Normal)
		{
			Screen screen = Screen.FromControl(this);
			// Window grows by the table's height change, capped at the screen working area; table
			// 100→140 on a 600 form gives 640.
			Height = Math.Min(screen.WorkingArea.Height, Height + tableLayoutPanel_Overview_General.Height - oldGeneralTableLayoutHeight);
			oldGeneralTableLayoutHeight = tableLayoutPanel_Overview_General.Height;
		}
	}

	private void tableLayout_Details_SizeChanged(object sender, EventArgs e)
	{
		// Also skipped while changingSize is set, so autoSizeNotes resizing the notes does not
		// feed back into the form height; the baseline always updates.
		if (oldDetailsTableLayoutHeight != tableLayout_Details.Height && loaded && !changingSize && changingDetailsControls && this.WindowState == FormWindowState.Normal)
		{
			Screen screen = Screen.FromControl(this);
			Height = Math.Min(screen.WorkingArea.Height, Height + tableLayout_Details.Height - oldDetailsTableLayoutHeight);
		}

		oldDetailsTableLayoutHeight = tableLayout_Details.Height;
	}



	protected override void OnSizeChanged(EventArgs e)
	{
		if (loaded)
		{
			// Growing: base layout runs first, then the notes fill the new free space with no
			// extra increment.
			if (lastFormSize.Height < Height)
			{
				base.OnSizeChanged(e);
				autoSizeNotes(0);
			}
			else
			{
				// Shrinking or unchanged: the negative delta shrinks the notes first (700→650
				// passes -50), then base layout runs.
				autoSizeNotes(Height - lastFormSize.Height);
				base.OnSizeChanged(e);
			}
		}
		else
		{
			base.OnSizeChanged(e);
		}

		lastFormSize = Size;
	}

	/// <summary>
	/// Free space is tab height minus its vertical padding minus the details table height, plus
	/// sizeIncrement. A 500 tab with 20 padding and a 400 table grows the notes by 80. The notes
	/// never go below their minimum height.
	/// </summary>
	private void autoSizeNotes(int sizeIncrement)
	{
		changingSize = true;

		if (loaded)
		{
			int increment = tabDetails.Height - tabDetails.Padding.Vertical - tableLayout_Details.Height + sizeIncrement;
			text_Details_Notes.Height = Math.Max(text_Details_Notes.MinimumSize.Height, text_Details_Notes.Height + increment);
		}

		changingSize = false;
	}

	private void controlPanelTabSwitcher1_AfterPanelActivated(object sender, PanelEventArgs e)
	{
		if (e.Panel == tabDetails)
		{
			autoSizeNotes(0);
		}
	}

	private void setFormSize(int width)
	{
		// No-op until the handle exists, because Screen.FromControl and border sizes depend on the
		// real window.
		if (!IsHandleCreated)
		{
			return;
		}

		Screen screen = Screen.FromControl(this);
		int borderSize = this.getCurrentBorderSize();

		int overviewHeight = tableLayoutPanel_Overview_General.Height + tableLayoutPanel_Overview_BasicInfo.Height;
		// A new contact (null) sizes for the taller of overview and details, so either tab fits.
		if (contact == null)
		{
			overviewHeight = Math.Max(overviewHeight, tableLayout_Details.Height);
		}

		// Client width removes both borders. Height is content offset plus paddings plus overview
		// height, capped at the working area minus header and borders. Skipped when maximized.
		if(WindowState != FormWindowState.Maximized)
			ClientSize = new Size(width - 2*borderSize, Math.Min(screen.WorkingArea.Height - HeaderHeight - 2*borderSize, panel_Content.Top - HeaderHeight + panel_Content.Padding.Vertical + overviewHeight + Padding.Vertical));
	}



	private void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		LinkLabel lb = (LinkLabel)sender;

		if (lb.ContextMenuStrip != null)
		{
			// Shows the link's context menu directly below the link.
			lb.ContextMenuStrip.Show(lb, new Point(0, lb.Height));
		}
	}


	private void text_Details_Notes_ToolBarChanged(object sender, EventArgs e)
	{
		// Persists the notes editor toolbar layout whenever it changes.
		toolStripItemsLoader_HtmlEditor.Save();
	}


	private void stripButton_ActionButton_Click(object sender, EventArgs e)
	{
		saveAndClose();
	}


	private void tableLayout_Addresses_Layout(object sender, LayoutEventArgs e)
	{
		// Picks the last even index: count 4 gives 2 and count 3 gives 2. With count 0 the index
		// is -1, but the Count check yields null.
		int lastIndex = addressControls.Count - 1;

		int paired = lastIndex % 2 == 1 ? lastIndex - 1 : lastIndex;

		TableLayoutPanel? address = addressControls.Count > 0 ? addressControls[paired] : null;

		if (address != null)
		{
			int maxWidth = 0;

			// Widest visible column-0 control, margin included, ignoring column-spanning ones; the
			// add-address link's left margin becomes that width.
			for (int i = 0; i < address.RowCount; i++)
			{
				Control? control = address.GetControlFromPosition(0, i);

				if (control != null && control.Visible && address.GetColumnSpan(control) == 1)
				{
					maxWidth = Math.Max(maxWidth, control.Width + control.Margin.Horizontal);
				}
			}

			linkLabel_AddAddress.Margin = new Padding(maxWidth, linkLabel_AddAddress.Margin.Top, linkLabel_AddAddress.Margin.Right, linkLabel_AddAddress.Margin.Bottom);
		}
	}

	private void stripButtonContactFolders_Folder_FolderChanged(object sender, EventArgs e)
	{
		IAccountWithFolder? account = this.stripButtonContactFolders_Folder.SelectedFolder?.Account;
		// HTML-only editor features follow SupportsHtml of the selected folder.
		stripButton_ActionButton.Enabled = !(this.stripButtonContactFolders_Folder.SelectedFolder?.Flags.HasFlag(Storage.FolderFlags.WritePolicyEnabled)??false);
		text_Details_Notes.ToolbarVisible = text_Details_Notes.AllowImageInsertion = text_Details_Notes.ShowEditItemsInContextMenu = text_Details_Notes.UseImageEmoticons = text_Details_Notes.WebBrowser.ShortcutsFormattingEnabled = this.SupportsHtml;


		// Category choices are rebound to the new account for a new contact, or when an existing
		// contact's account differs; current selections are passed along.
		if (contact == null)
		{
			combo_Overview_Category.SetAccountAsSource(account, combo_Overview_Category.AllSelectedItemsNotNull, Storage.Application.ItemType.Contact);
		}
		else
		{
			if (contact != null && account != null && contact.Folder.Account != account)
			{
				combo_Overview_Category.SetAccountAsSource(account, combo_Overview_Category.AllSelectedItemsNotNull, Storage.Application.ItemType.Contact);
			}
		}

		// Tag menu is limited to the selected account, or unrestricted (null) when none.
		this.menuItem_Menu_Contact_Tag.Accounts = account == null ? null : new HashSet<IAccount> { account };
		stripButton_ActionButton.Enabled = this.stripButtonContactFolders_Folder.SelectedFolder?.IsReadOnly == false;
		this.CheckUnsupportedFields();
		Changed = true;
	}

	private void text_Details_Notes_ToolBarCustomizeNeeded(object sender, EventArgs e)
	{
		using FormEditToolStripItems form = new FormEditToolStripItems([toolStripItemsLoader_HtmlEditor]);
		form.ShowDialog(this);
	}

	private void CheckUnsupportedFields()
	{
		this.removingUnsupportedFields = true;

		// Changed is saved here and restored at the end, so hiding fields does not mark the
		// contact as edited.
		bool changed = Changed;

		UnsupportedFields flags = this.UnsupportedFields;

		// The disabled list is rebuilt from scratch on each call through RemoveField.
		this.disabledDetailsFields.Clear();

		SuspendLayout();

		// Unsupported attachments hide all attachment UI. HTML editing uses the toolbar attachment
		// button. Plain text uses the browse button.
		if (flags.HasFlag(UnsupportedFields.Attachments))
		{
			label_Overview_Attachments.Visible = toolStripButton_BrowseFiles.Visible = controlAttachments.Visible = false;
			stripButton_Attachment.Visibility = ToolStripItemVisibility.Never;
		}
		else if (this.SupportsHtml)
		{
			toolStripButton_BrowseFiles.Visible = false;
			stripButton_Attachment.Visibility = ToolStripItemVisibility.Manual;
		}
		else
		{
			toolStripButton_BrowseFiles.Visible = true;
			stripButton_Attachment.Visibility = ToolStripItemVisibility.Never;
		}

		if (flags.HasFlag(UnsupportedFields.Salutation))
		{
			RemoveField("SALUTATION");
		}

		if (flags.HasFlag(UnsupportedFields.Office))
		{
			RemoveField("OFFICE");
		}

		if (flags.HasFlag(UnsupportedFields.ManagerName))
		{
			RemoveField("MANAGER_NAME");
		}

		if (flags.HasFlag(UnsupportedFields.ManagerPhone))
		{
			RemoveField("MANAGER_PHONE");
		}

		if (flags.HasFlag(UnsupportedFields.AssistantName))
		{
			RemoveField("ASSISTANT_NAME");
		}

		if (flags.HasFlag(UnsupportedFields.AssistantPhone))
		{
			RemoveField("ASSISTANT_PHONE");
		}

		if (flags.HasFlag(UnsupportedFields.Profession))
		{
			RemoveField("PROFESSION");
		}

		if (flags.HasFlag(UnsupportedFields.BankAccount))
		{
			RemoveField("BANK_ACCOUNT");
		}

		if (flags.HasFlag(UnsupportedFields.Hobbies))
		{
			RemoveField("HOBBIES");
		}

		if (flags.HasFlag(UnsupportedFields.Languages))
		{
			RemoveField("LANGUAGES");
		}

		if (flags.HasFlag(UnsupportedFields.ReferredBy))
		{
			RemoveField("REFERRED_BY");
		}

		if (flags.HasFlag(UnsupportedFields.Gender))
		{
			RemoveField("GENDER");
		}

		if (flags.HasFlag(UnsupportedFields.Anniversary))
		{
			RemoveField("ANNIVERSARY");
		}

		if (flags.HasFlag(UnsupportedFields.Spouse))
		{
			RemoveField("SPOUSE");
		}

		if (flags.HasFlag(UnsupportedFields.Children))
		{
			RemoveField("CHILDREN");
		}

		if (flags.HasFlag(UnsupportedFields.Department))
		{
			RemoveField("DEPARTMENT");
		}

		if (flags.HasFlag(UnsupportedFields.FreeBusyURL))
		{
			RemoveField("FBURL");
		}

		if (flags.HasFlag(UnsupportedFields.CalURI))
		{
			RemoveField("CALURI");
		}

		if (flags.HasFlag(UnsupportedFields.CalReqURI))
		{
			RemoveField("CALREQURI");
		}

		if (flags.HasFlag(UnsupportedFields.FileAs))
		{
			RemoveField("FILE_AS");
		}

		if (flags.HasFlag(UnsupportedFields.Nickname))
		{
			RemoveField("NICKNAME");
		}

		if(flags.HasFlag(UnsupportedFields.Birthday))
		{
			RemoveField("BIRTHDAY");
		}

		check_Details_Private.Visible = !flags.HasFlag(UnsupportedFields.Private);
		label_Overview_Category.Visible = combo_Overview_Category.Visible = !flags.HasFlag(UnsupportedFields.Category);
		controlAvatar.Visible = !flags.HasFlag(UnsupportedFields.Picture);

		// Inline images are only turned off here, never turned back on.
		if (text_Details_Notes.AllowImageInsertion && flags.HasFlag(UnsupportedFields.InlineImage))
		{
			text_Details_Notes.AllowImageInsertion = false;
		}

		// Sizes are recomputed after fields are removed, inside the suspended layout; a forced
		// layout and repaint follow the resume.
		setFormSize(Width);
		autoSizeNotes(0);

		ResumeLayout();

		tableLayoutPanel_Overview_BasicInfo.PerformLayout();
		Invalidate();

		Changed = changed;
		this.removingUnsupportedFields = true;
	}

	/// <summary>
	/// Removes a field by invoking the remove button of its parent ControlWithRemoveButton, for
	/// both detail and webpage controls matched by key. Each key is recorded once in
	/// disabledDetailsFields.
	/// </summary>
	private void RemoveField(string key)
	{
		if (detailsEditControls.TryGetValue(key, out EditControlPair? pair))
		{
			((ControlWithRemoveButton)pair.EditControl.Parent!).ButtonClick();
		}

		TextControlPair? wpTextboxes = webpageEditControls.FirstOrDefault(c => c.Label.Tag?.ToString() == key);

		if (wpTextboxes != null)
		{
			((ControlWithRemoveButton)wpTextboxes.EditControl.Parent!).ButtonClick();
		}

		if (!disabledDetailsFields.Contains(key))
		{
			disabledDetailsFields.Add(key);
		}
	}

	private void Text_Details_Notes_PasteNeeded(object sender, HtmlEditorControl.PasteNeededEventArgs e)
	{
		try
		{
			IDataObject? obj = BaseDataObject.GetClipboardDataObject();

			// When attachments are supported, clipboard content the attachment control accepts is
			// taken as attachments, and the editor is told the paste was a file.
			if (!UnsupportedFields.HasFlag(UnsupportedFields.Attachments) && controlAttachments.PasteFromDataObject(obj))
			{
				e.Mode = HtmlEditorControl.PasteMode.File;
			}
		}
		catch(ExternalException)
		{
			MessageBox.Show(Resources.UI.Forms.PasteOperationFailed, Resources.UI.Forms.PasteFailed, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}


	private MailAccount? GetMailAccount()
	{
		// Returns the mail account bound to the folder's account, or null without a folder.
		if (folder != null)
		{
			return folder.Account.GetBindingAccount<MailAccount>();
		}

		return null;
	}

	/// <summary>
	/// Saved contact AND keep it opened
	/// </summary>
	private void menuItem_Menu_File_Save_Click(object sender, EventArgs e)
	{
		// Empty callback: the contact is saved and the form stays open.
		SaveDataToContact(_ => { });
	}

	private void menuItem_Menu_File_SaveAs_Click(object sender, EventArgs e)
	{
		// Works on a temporary contact built from the current form data, passed to the callback.
		SaveDataToTempContact(item =>
		{
			CommonOperations.SaveAs(this, item);
		});
	}

	private void menuItem_Menu_File_Print_Click(object sender, EventArgs e)
	{
		SaveDataToTempContact(item =>
		{
			Printing.Contact.ContactPrinter.Print(this, item, new Printing.Contact.ContactCardView(), true);
		});
	}

	private void menuItem_Menu_File_Close_Click(object sender, EventArgs e)
	{
		Close();
	}

	private void menuItem_Menu_Contact_CopyToFolder_Click(object sender, EventArgs e)
	{
		MoveOrCopyToFolder(null, false);
	}


	private void menuItem_Menu_Contact_MoveToFolder_Click(object sender, EventArgs e)
	{
		MoveOrCopyToFolder(null, true);
	}

	private void MoveOrCopyToFolder(Storage.Application.Folder? targetFolder, bool move)
	{
		// Acts only for a contact in a physical folder; a null target folder is passed through
		// unchanged.
		if (this.contact != null
		&& this.contact.Folder != null
		&& this.contact.Folder.IsPhysical)
		{
			CommonOperations.MoveOrCopyToFolder(this, new[] { this.contact }, targetFolder, move, folder);
		}
	}

	private void menuItem_Menu_Contact_ShowAsVCard_Click(object sender, EventArgs e)
	{
		SaveDataToTempContact(item =>
		{
			formSource.CreateVCardView(item).Show();
		});
	}

	private void menuItem_Menu_Contact_ForwardAsAttachment_Click(object sender, EventArgs e)
	{
		SaveDataToTempContact(item =>
		{
			// File name comes from the caption; if it is empty or whitespace, the resource default
			// is used. It goes in a new temporary subfolder with a .vcf extension.
			string filename = PathUtils.CreateValidFilename(item.Caption);
			if (string.IsNullOrEmpty(filename.Trim()))
			{
				filename = Resources.UI.Contact.ContactFileName;
			}

			filename = Path.Combine(TemporaryFilesManager.CreateTemporarySubfolder(), filename) + ".vcf";

			VcfExport exporter = new([item], filename);

			// The export runs under a modal progress dialog, so the file exists before it is
			// attached.
			using (formProgress progress = new(Resources.UI.Schedule_base.SavingICalendarItem, exporter.ImportDataWorker, true))
			{
				progress.ShowDialog();
			}

			// The new message uses the mail account bound to this form's folder, if any.
			formSendMail newMessage = formSendMail.CreateNew(string.Empty, GetMailAccount());
			newMessage.AddAttachmentsSafe([filename]);
			newMessage.Show();
		});
	}


	private void menuItem_Menu_Contact_Delete_Click(object sender, EventArgs e)
	{
		// Only a contact in a physical folder can be deleted.
		if (contact != null && contact.Folder != null && contact.Folder.IsPhysical)
		{
			try
			{
				// Folder callbacks are detached before removal and reattached only if removal
				// throws.
				DetachFolderCallbacks();
				this.contact.Folder.ContactItems.Remove(contact);
			}
			catch (Exception ex)
			{
				AttachFolderCallbacks();
				MessageBox.Show(ex.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
	}


	private void menuItem_Menu_Tools_UseAutomaticSpellCheck_Click(object sender, EventArgs e)
	{
		// Toggles automatic spell checking in the notes editor.
		text_Details_Notes.SpellCheckerActive = !text_Details_Notes.SpellCheckerActive;
	}

	private void menuItem_Menu_Tools_CheckSpelling_Click(object sender, EventArgs e)
	{
		text_Details_Notes.ShowSpellCheckForm();
	}

	private void menuItem_Menu_Tools_NextMisspelled_Click(object sender, EventArgs e)
	{
		text_Details_Notes.SpellChecker.MarkNextMisspelling();
	}

	private void menuItem_Menu_Tools_MarkAllMisspelled_Click(object sender, EventArgs e)
	{
		text_Details_Notes.SpellChecker.MarkAllMisspellings();
	}
}
