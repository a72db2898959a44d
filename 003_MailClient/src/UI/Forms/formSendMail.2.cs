/*
 * Sets up the compose window from an optional source mail and response type, then handles
 * @-mentions typed into its HTML editor. The constructor resolves the sending account and copies
 * categories, classification, receipt defaults and tab order. It wires editor events, then builds
 * the editor toolbar by placing the form's own buttons before and after the editor's items. The
 * mention handlers show a contact balloon on hover and build suggestions from current recipients
 * and the source conversation. When a mention is added or removed they keep the To field in step.
 * Menu visibility is recomputed recursively from each item's tag.
 */
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Dictionaries;
using MailClient.Mail;
using MailClient.Resources.UI;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Mail.Data;
using MailClient.Storage.Query.TextConversion;
using MailClient.UI.BalloonDetail;
using MailClient.UI.Categories;
using MailClient.UI.Controls.DetailControls;
using MailClient.UI.Controls.Mail;
using MailClient.UI.Mail;
using MailClient.UI.Mail.Composing;
using MailClient.UI.Security;
using MailClient.UI.Shortcuts;
using MailClient.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MailClient.UI.Forms;

public partial class formSendMail : BorderlessBaseFormWithToolbar, ICategoryGroupEditable, IToolStripEditable, IEnvelopeFactory, IComposeWindowEncryptionButtons
{
	/// <summary>
	/// Chains to the parameterless constructor first, so every designer-created control used below
	/// already exists.
	/// </summary>
	private formSendMail(IMail? mail, SendResponseType sendResponseType, MailAccount mailAccount = null, IMail? decodedMail = null)
		: this()
	{
		// Paired with the ResumeLayout near the end, so the many control changes cause a single
		// layout pass.
		SuspendLayout();

		originalMail = mail;
		this.sendResponseType = sendResponseType;
		this.decodedMail = decodedMail;

		// May replace mailAccount through the ref parameter and yields the sender address to
		// select.
		MailClient.UI.Mail.Composing.Utils.DetectAccountAndAddress(originalMail, sendResponseType, (AccountManager)Program.AccountManager, Program.Settings, ref mailAccount, out MailAddress? address);
		// Captured before SelectAccount runs, so it holds the account the button had selected
		// beforehand; the auto-BCC check below compares against it.
		MailAccount currentAccount = stripButton_Accounts.SelectedAccount;

		if (mailAccount != null && address != null)
		{
			stripButton_Accounts.SelectAccount(mailAccount, address);
		}
		else
		{
			stripButton_Accounts.SelectAccount(null);
		}

		// The button may end up with a different account than requested, so mailAccount is
		// replaced with the one actually selected; the category source below then uses that
		// account.
		if (!ReferenceEquals(mailAccount, stripButton_Accounts.SelectedAccount))
		{
			mailAccount = stripButton_Accounts.SelectedAccount;
		}

		// Auto-BCC addresses are added only when the resolved account is the same instance the
		// button held before selection and has at least one auto-BCC entry.
		if (mailAccount != null && mailAccount.MailConfiguration.AutoBcc.Length > 0 && ReferenceEquals(mailAccount, currentAccount))
		{
			textBCC.AddMailAddresses(mailAccount.MailConfiguration.AutoBcc, callChanged: false);
			ShowCcBcc();
		}

		ShortcutManager.ChangeShortcutsForForm(this);
		spellCheckerHandler = new SpellCheckerHandler(SpellCheckerSettings.EmailSettings, this);

		// Cleared again as the last step of the constructor.
		initializing = true;
		stripButton_Accounts.NoAccountText = Controls_base.NoAccount;

		if (Program.Settings.ShowCCBCCInEditor)
		{
			ShowCcBcc();
		}

		// Only replies carry over the source mail's categories, so a forward or edit starts with
		// none.
		if ((sendResponseType == SendResponseType.Reply || sendResponseType == SendResponseType.ReplyAll) && mail is MailItem item)
		{
			categoriesContainer.CategoryNames.UnionWith(item.CategoryNames);
		}

		if (mail is MailItem mailItem)
		{
			Classification = mailItem.Classification;
		}

		// The category source gets the account owning the selected account's inbox, or null when
		// there is no account or no inbox.
		stripButton_Category.SetSource(new[] { categoriesContainer }, ItemType.Mail, mailAccount?.GetSpecialFolder(SpecialFolderType.Inbox)?.Account);

		controlMessageEditor.WebBrowser.ShortcutsEnabled = false;
		controlMessageEditor.InsertFileNeeded += HtmlEditor_InsertFileNeeded;
		controlMessageEditor.PasteNeeded += HtmlEditor_PasteNeeded;
		controlMessageEditor.WebBrowser.Modified += HtmlEditor_Modified;
		controlMessageEditor.WebBrowser.DragEnter += formSendMail_DragEnter;
		controlMessageEditor.WebBrowser.DragDrop += formSendMail_DragDrop;
		refreshAttachments();

		if (Program.Settings.AlwaysRequestReceipt)
		{
			menuItem_Main_Message_ReadReceipt.Checked = true;
		}

		if (Program.Settings.AlwaysRequestDeliveryReceipt)
		{
			menuItem_Main_Message_DeliveryReceipt.Checked = true;
		}

		UpdateDeleteEnabled();
		// These three fields restart edit-time and operation tracking for this window.
		totalOperationsPerformed = 0;
		totalEditTime = TimeSpan.Zero;
		lastEditStart = DateTime.Now;
		insertSignatureItemsIntoEditorContextMenu();
		insertAICommandsIntoEditorContextMenu();
		reloadDropDownButtonSignature();
		reloadDropDownButtonQuickText();

		controlMessageEditor.WebBrowser.CapitalizeFirstLetter = Program.Settings.CapitalizeFirstLetters;

		((Common.UI.Controls.ControlLinkLabel.ControlLinkLabel)textTo.ContainedControl).LinkClicked += controlLinkLabelAddCcBcc_LinkClicked;

		// Both settings are stored as integers and cast to their enums here.
		SetMessageFormat((MessageFormatType)Program.Settings.NewMailFormat);
		PgpFormat = (PgpFormatType)Program.Settings.PGPFormat;

		// Built first because the combined crypto process below takes it together with the S/MIME
		// process.
		pgpComposeProcess = new PgpComposeProcess(this, new PassphraseSourceUIInteraction(this, true), Program.SecurityManager, Program.Settings, Program.PassphraseSource);
		signingEncryptionComposeProcess = new BaseCryptoComposeProcess(pgpComposeProcess, new SmimeComposeProcess(new SmimeComposeProcessUIInteraction(this, this), Program.SecurityManager), this,
			new CryptoComposeProcessUIInteraction(this, this), Program.SecurityManager, Program.CertificateLookupServices);

		tableLayout_Top.TabIndex = 2;

		// Because && binds tighter than ||, a Reply qualifies only while To is empty. For example,
		// a Reply with an empty To makes tableLayoutPanel tab index 0, while a ReplyAll or a Reply
		// with a To puts the editor first.
		if (sendResponseType == SendResponseType.Forward || sendResponseType == SendResponseType.Edit || sendResponseType == SendResponseType.IVCalendar
			|| sendResponseType == SendResponseType.Reply && textTo.Text.Length == 0)
		{
			tableLayoutPanel.TabIndex = 0;
			controlMessageEditor.TabIndex = 1;
		}
		else
		{
			tableLayoutPanel.TabIndex = 1;
			controlMessageEditor.TabIndex = 0;
		}

		if (!UIUtils.DesignMode)
		{
			CultureChanger.Instance.CultureChanged += CultureChanger_CultureChanged;
			ShortcutManager.ShortcutsChanged += ShortcutManager_ShortcutsChanged;
			UISettingsManager.SettingsChanged += UISettingsManager_SettingsChanged;

			// Each editor toolbar item outside the "customize" group is regrouped as "htmlEditor".
			// The loader then ignores both groups, so it never hides or rearranges the editor's
			// built-in buttons.
			foreach (Common.UI.Controls.ControlToolStrip.ToolStripItem toolStripItem in controlMessageEditor.Toolbar.Items)
			{
				if (toolStripItem.GroupKey != "customize")
				{
					toolStripItem.GroupKey = "htmlEditor";
				}
			}
			toolStripItemsLoader_MailItems.IgnoredGroups = "customize;htmlEditor";
			if (!Program.Settings.EnableAtMentions)
			{
				// IgnoredGroups is a semicolon-separated list; the mention button's group is added
				// to it when at-mentions are disabled.
				toolStripItemsLoader_MailItems.IgnoredGroups += ";addMention";
			}

			controlMessageEditor.Toolbar.SuspendLayout();
			toolStrip_Dummy.SuspendLayout();
			// The dummy strip's item groups go first, and the form's buttons are inserted at fixed
			// leading positions ahead of the editor's own items. The AI button appears only when
			// both the branding feature and the setting are on.
			controlMessageEditor.Toolbar.ItemGroups.InsertRange(0, toolStrip_Dummy.ItemGroups);
			controlMessageEditor.Toolbar.Items.Insert(0, stripButton_Attachment);
			controlMessageEditor.Toolbar.Items.Insert(1, stripButton_Important);
			controlMessageEditor.Toolbar.Items.Insert(2, stripButton_Signatures);
			controlMessageEditor.Toolbar.Items.Insert(3, stripButton_QuickTexts);
			controlMessageEditor.Toolbar.Items.Insert(4, stripButton_WatchForReply);
			if (BrandingUtils.Features.HasFlag(ApplicationFeatures.AI) && Program.Settings.EnableArtificialIntelligence)
			{
				controlMessageEditor.Toolbar.Items.Insert(5, stripButton_AI);
			}
			controlMessageEditor.Toolbar.Items.Insert(6, stripButton_Encrypt);
			controlMessageEditor.Toolbar.Items.Insert(7, stripButton_Sign);
			controlMessageEditor.Toolbar.Items.Insert(8, stripButton_ReceiptRead);
			controlMessageEditor.Toolbar.Items.Insert(9, stripButton_ReceiptDelivery);
			controlMessageEditor.Toolbar.Items.Insert(10, stripButton_ReplyTo);
			controlMessageEditor.Toolbar.Items.Insert(11, stripSeparator_Mail1);

			// These buttons are appended after the editor's own items, with the classification
			// button only when reclassification is enabled.
			controlMessageEditor.Toolbar.Items.Add(stripButton_Flag);
			controlMessageEditor.Toolbar.Items.Add(stripButton_Category);
			if (Program.MailClassificationFeature.ReclassificationEnabled)
			{
				controlMessageEditor.Toolbar.Items.Add(stripButton_Classification);
			}
			controlMessageEditor.Toolbar.Items.Add(stripButton_Save);
			controlMessageEditor.Toolbar.Items.Add(stripButton_Spellcheck);
			controlMessageEditor.Toolbar.Items.Add(stripButton_Print);
			controlMessageEditor.Toolbar.Items.Add(stripButton_Format);
			controlMessageEditor.Toolbar.Items.Add(stripButton_Translate);
			controlMessageEditor.Toolbar.Items.Add(stripSeparator_Mail2);

			// The loaders are given the toolbar only after every item is in place, so Load applies
			// to the complete set.
			toolStripItemsLoader_MailItems.ToolStrip = controlMessageEditor.Toolbar;
			toolStripItemsLoader_EditorItems.ToolStrip = controlMessageEditor.Toolbar;
			toolStripItemsLoader_MailItems.Load();
			toolStripItemsLoader_EditorItems.Load();
			toolStrip_Dummy.ResumeLayout();
			controlMessageEditor.Toolbar.ResumeLayout();

			if (Program.MailClassificationFeature.ReclassificationEnabled)
			{
				stripButton_Classification.Visibility = Common.UI.Controls.ControlToolStrip.ToolStripItemVisibility.Always;
				// Classification stays visible but disabled for Google accounts and for accounts
				// IsEwsAccount accepts.
				stripButton_Classification.Enabled = !(stripButton_Accounts.SelectedAccount?.IsGoogle() ?? false) && !IsEwsAccount(stripButton_Accounts.SelectedAccount);
			}
			else
			{
				stripButton_Classification.Visibility = Common.UI.Controls.ControlToolStrip.ToolStripItemVisibility.Never;
			}
		}

		UpdateMenuItems(toolStripButton_Menu);
		// Cleared just before UpdateCryptoUI, so the crypto buttons are refreshed once with the
		// final account and format.
		preventCryptoUiUpdate = false;
		UpdateCryptoUI();

		ResumeLayout();
		sendLaterSelectedOption = Program.Settings.SendLaterOptions;
		initializing = false;
	}

	/// <summary>
	/// Hovering a mailto mention shows a balloon for the mentioned contact; other links are left to
	/// default handling.
	/// </summary>
	private void WebBrowser_AtMentionMouseEnter(object? sender, HtmlEditorControl.HtmlEditorBrowser.AtMentionMouseEventArgs e)
	{
		if (!e.Url.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase))
		{
			return;
		}

		// The URL slice below drops the seven characters of "mailto:" and takes the first valid To
		// address as the fallback.
		if (!MailAddress.TryCreate(e.FullAddress ?? string.Empty, out MailAddress? address) || address.Address == MailAddress.Invalid.Address)
		{
			// For mentions where the full address does not contain valid email information, try to get the address from the URL
			MailtoUriParser parser = new MailtoUriParser(e.Url[7..]);
			address = parser.GetValidToAddresses().FirstOrDefault();
		}

		if (address == null || address.Address == MailAddress.Invalid.Address)
		{
			return;
		}

		e.Handled = true;

		// Results are cached per address, including a null when nothing matches, so repeated
		// hovers skip the lookup. Among matches, contacts with a caption come first, then those
		// with an avatar.
		if (!currentContacts.TryGetValue(address, out ContactItem? contact))
		{
			currentContacts[address] = contact = Program.AccountManager.FindContactByEmailAndDisplayName(address.Address, address.Name, true)
				.OrderBy(ci => ci.BaseCaption == null ? 1 : 0)
				.ThenBy(ci => ci.Avatar == null ? 1 : 0)
				.FirstOrDefault();
		}

		Control control = (HtmlEditorControl.HtmlEditorBrowser)sender!;

		// Shows the contact when one was found, otherwise the bare address.
		balloonManager.ShowBalloon<ControlSidebarContactDetails>(contact ?? (object)address, control, e.Rect, BalloonAlignment.Top, address);
	}

	private void WebBrowser_AtMentionMouseLeave(object? sender, HtmlEditorControl.HtmlEditorBrowser.AtMentionMouseEventArgs e)
	{
		if (!e.Url.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase))
		{
			return;
		}

		e.Handled = true;

		Control control = (HtmlEditorControl.HtmlEditorBrowser)sender!;
		// The mention rectangle is in editor coordinates and is converted to screen coordinates.
		// If the balloon overlaps it, the balloon stays open so the pointer can move into it.
		Rectangle controlBounds = new Rectangle(control.PointToScreen(e.Rect.Location), e.Rect.Size);
		if (balloonManager.CurrentBalloonBounds.IntersectsWith(controlBounds))
		{
			return;
		}

		balloonManager.HideBalloon();
	}

	/// <summary>
	/// A click on a mailto mention closes any open balloon and marks the event handled.
	/// </summary>
	private void WebBrowser_AtMentionMouseClick(object? sender, HtmlEditorControl.HtmlEditorBrowser.AtMentionMouseEventArgs e)
	{
		if (!e.Url.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase))
		{
			return;
		}

		e.Handled = true;

		balloonManager.HideBalloon();
	}

	/// <summary>
	/// Fills the event's own list in place; duplicates across the sources are not removed here.
	/// </summary>
	private void AtMentionPopupHelper_DefaultSuggestions(object? sender, MailAtMentionPopupWindowHelper.DefaultSuggestionsEventArgs e)
	{
		if (IsDisposed || Disposing)
		{
			// we are being disposed, so we do not need to update the UI at this point anymore
			return;
		}

		List<ContactWithAddress> suggestions = e.Suggestions;
		suggestions.AddRange(textTo.GetContactsWithAddresses());
		suggestions.AddRange(textCC.GetContactsWithAddresses());
		suggestions.AddRange(textBCC.GetContactsWithAddresses());

		// Conversation participants are added only for a non-ghost MailItem with a conversation
		// id, a set account and real item repositories.
		if (originalMail is MailItem item && item.DataObject is { ConversationId: { } conversationId } && !item.IsGhost
			&& item.Folder.Account.IsSet() && item.Folder.ItemRepositories is not DummyItemRepositories)
		{
			// get all contacts from the mail conversation and add them to the autocomplete as well
			IConversationRepositoryItem? conversation = item.Folder.ItemRepositories.MailRepository?.FindConversation(conversationId);
			if (conversation != null)
			{
				suggestions.AddRange(conversation.Recipients.Select(cp => new ContactWithAddress(null, cp.Address)));
				suggestions.AddRange(conversation.Senders.Select(cp => new ContactWithAddress(null, cp.Address)));
			}
		}
	}

	/// <summary>
	/// The chosen contact is added to To unless its address already appears in To, CC or BCC.
	/// </summary>
	private void AtMentionPopupHelper_ContactChosen(object? sender, MailAtMentionPopupWindowHelper.ContactChosenEventArgs e)
	{
		balloonManager.HideBalloon();

		MailAddress address = e.Email;
		List<MailAddress> existingContacts = new();
		existingContacts.AddRange(textTo.GetContactsWithAddresses().Select(cwa => cwa.Address));
		existingContacts.AddRange(textCC.GetContactsWithAddresses().Select(cwa => cwa.Address));
		existingContacts.AddRange(textBCC.GetContactsWithAddresses().Select(cwa => cwa.Address));
		if (!existingContacts.Any(a => a.EqualAddress(address)))
		{
			textTo.AddMention(address, e.Contact, false);
		}
	}

	/// <summary>
	/// Unlike ContactChosen, the duplicate check reads the display text with distribution lists
	/// expanded, so a list member already present counts as a recipient.
	/// </summary>
	private void AtMentionPopupHelper_MentionAdded(object? sender, MailAtMentionPopupWindowHelper.MentionAddedEventArgs e)
	{
		balloonManager.HideBalloon();

		MailAddress address = e.Email;
		MailAddressCollection toContacts = MailAddressCollection.FromDisplay(textTo.GetTextWithExpandedDistributionLists());
		MailAddressCollection ccContacts = MailAddressCollection.FromDisplay(textCC.GetTextWithExpandedDistributionLists());
		MailAddressCollection bccContacts = MailAddressCollection.FromDisplay(textBCC.GetTextWithExpandedDistributionLists());
		int totalCount = toContacts.Count + ccContacts.Count + bccContacts.Count;
		List<MailAddress> existingContacts = new(totalCount);
		// The list is sized to exactly totalCount and filled through its span. For example, 2 To,
		// 1 CC and 0 BCC give totalCount 3, with slots 0 and 1 from To and slot 2 from CC.
		CollectionsMarshal.SetCount(existingContacts, totalCount);
		Span<MailAddress> existingContactsSpan = CollectionsMarshal.AsSpan(existingContacts);
		int i = 0;
		foreach (MailAddress existingTo in toContacts)
		{
			existingContactsSpan[i] = existingTo;
			i++;
		}

		foreach (MailAddress existingCc in ccContacts)
		{
			existingContactsSpan[i] = existingCc;
			i++;
		}

		foreach (MailAddress existingBcc in bccContacts)
		{
			existingContactsSpan[i] = existingBcc;
			i++;
		}

		if (!existingContacts.Any(a => a.EqualAddress(address)))
		{
			textTo.AddMention(address, null, true);
		}
	}

	/// <summary>
	/// Removing a mention from the body also removes it from the To field.
	/// </summary>
	private void AtMentionPopupHelper_MentionRemoved(object? sender, MailAtMentionPopupWindowHelper.MentionRemovedEventArgs e)
	{
		balloonManager.HideBalloon();

		textTo.RemoveMention(e.Email);
	}

	private void WebBrowser_LoadEnd(object? sender, Xilium.CefGlue.WindowsForms.LoadEndEventArgs e)
	{
		// The JS method might not exist yet, if the template has not been loaded yet
		controlMessageEditor.WebBrowser.ExecuteJavaScript("if (typeof(addPlaceholderCallbacks) !== 'undefined') addPlaceholderCallbacks();");
	}

	/// <summary>
	/// Reloads toolbar items and the signature and quick-text drop-downs so changed UI settings
	/// apply to this open window.
	/// </summary>
	private void UISettingsManager_SettingsChanged(object? sender, EventArgs e)
	{
		toolStripItemsLoader_MailItems.Load();
		toolStripItemsLoader_EditorItems.Load();

		reloadDropDownButtonSignature();
		reloadDropDownButtonQuickText();
	}

	/// <summary>
	/// Layout is suspended around the recursive pass, so toggling many items causes one layout.
	/// </summary>
	private void UpdateMenuItems(Common.UI.Controls.ControlToolStrip.ControlToolStripButton button)
	{
		button.DropDown.SuspendLayout();

		UpdateMenuItems(button.DropDownItems);

		button.DropDown.ResumeLayout();
	}

	/// <summary>
	/// A null collection is a no-op, and items other than menu items (such as separators) are left
	/// unchanged. Submenus are visited only under visible parents, so a hidden parent keeps its
	/// children's previous state.
	/// </summary>
	private static void UpdateMenuItems(ToolStripItemCollection? items)
	{
		if (items != null)
		{
			foreach (ToolStripItem item in items)
			{
				if (item is ToolStripMenuItem menuItem)
				{
					bool visible = !Common.UI.Tag.IsHidden(menuItem.Tag);
					menuItem.Visible = visible;

					if (visible)
					{
						UpdateMenuItems(menuItem.DropDownItems);
					}
				}
			}
		}
	}
}
