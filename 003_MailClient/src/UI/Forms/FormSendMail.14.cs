/*
 * Prepares and sends the message being composed, and also turns images in the editor into
 * attachments and starts AI rewriting of selected text. The send path starts in ValidateForm: off
 * the UI thread it waits for the HTML-loaded and certificate signals, then reads the cleaned
 * editor HTML. It may run a spell-check dialog before handing the HTML to SendMessage. SendMessage
 * checks the size, asks about missing attachments and mail-merge variables, and builds the mail in
 * two phases, each finished through a callback. Work inside browser callbacks is posted back to
 * the form with SafeBeginInvoke before it touches controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using MailClient.Accounts.Mail;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Mail;
using MailClient.Protocols.AI;
using MailClient.Storage.Query.TextConversion;
using MailClient.UI.Categories;
using MailClient.UI.Mail;
using MailClient.UI.Mail.Composing;
using MailClient.UI.MassMail;
using MailClient.UI.SpellChecker;
using Sgml;
using Xilium.CefGlue;
using MessageBox = MailClient.Common.UI.MessageBox;
using BaseCommonOperations = MailClient.UI.Mail.BaseCommonOperations;
using CommonOperations = MailClient.UI.Mail.CommonOperations;

namespace MailClient.UI.Forms;

public partial class formSendMail : BorderlessBaseFormWithToolbar, ICategoryGroupEditable, IToolStripEditable, IEnvelopeFactory, IComposeWindowEncryptionButtons
{

	private void FillMessagePartFromCef(IIntelligentMimePart part, Action onFinished)
	{
		using (BackgroundTask bt = CommonOperations.ExecuteAsBackgroundTask(label_AddingImages.Text))
		{
			// The script result arrives as the first element of the message arguments, itself a
			// list of strings; both list values are disposed once the strings are copied.
			controlMessageEditor.WebBrowser.EvaluateJavaScript("getImageSources()", delegate(CefProcessMessage message2)
			{
				string[] imageSources;
				using (CefListValue value = message2.Arguments)
				{
					using CefListValue list = value.GetList(0);
					imageSources = new string[list.Count];
					for (int i = 0; i < list.Count; i++)
					{
						imageSources[i] = list.GetString(i);
					}
				}
				List<IMimePart> list2 = new List<IMimePart>();
				// Only a mail with an originalMail can resolve embedded references, so for a new
				// message no MIME parts are collected.
				if (originalMail != null)
				{
					// When DecoderFactory reports a decoder is needed, the decoder is awaited
					// synchronously so parts are looked up in the decoded content rather than the
					// raw mail.
					IMail mail = (DecoderFactory.IsDecoderNeeded(originalMail) ? Security.CommonOperations.CreateDecoderWithCallbacksAsync(originalMail, Program.SecurityManager, Program.PassphraseSource).GetAwaiter().GetResult() : originalMail);
					MailView view = new MailView(mail);
					foreach (string imageSource in imageSources)
					{
						if (view != null && imageSource != null && (imageSource.StartsWith("cid:", StringComparison.Ordinal) || imageSource.StartsWith("msg://", StringComparison.Ordinal)))
						{
							// The reference is the text after "cid:", so "cid:img1@x" is looked up
							// as "img1@x".
							ReadOnlySpan<char> part2 = imageSource.AsSpan(imageSource.IndexOf("cid:", StringComparison.Ordinal) + 4);
							IMimePart mimePart = view.FindPart(ref part2);
							// References that match no part of the original mail are dropped
							// silently.
							if (mimePart != null)
							{
								list2.Add(mimePart);
							}
						}
					}
				}
				string[] array = imageSources;
				foreach (string text in array)
				{
					if (text != null && text.StartsWith("file://", StringComparison.Ordinal))
					{
						AddAttachment(Uri.UnescapeDataString(text.Substring(7).TrimStart('/')));
					}
				}
				// Parts from the original mail are attached on the UI thread, after the file
				// attachments above.
				Marshalling.SafeBeginInvoke(this, () =>
				{
					foreach (IMimePart item in list2)
					{
						AddAttachment(item);
					}
				});
				controlMessageEditor.WebBrowser.GetCleanedDocumentHtml(delegate(string innerHtml)
				{
					Marshalling.SafeBeginInvoke(this, () =>
					{
						// If the size check fails, the document stays as it was and onFinished is
						// not called.
						if (CheckDocumentSize(innerHtml, true))
						{
							controlMessageEditor.WebBrowser.SetDocumentHtml(HtmlConversion.HtmlConversion.MakePlainHtml(innerHtml));
							// CSS is reset after the document is replaced, because the new plain
							// HTML replaces the previous document.
							controlMessageEditor.ResetCss();
							onFinished?.Invoke();
						}
					});
				});
			});
		}
	}

	/// <summary>
	/// The clicked item's Tag selects either an instruction or a tone; any other tag leaves both at
	/// their default values.
	/// </summary>
	private void ExecuteAIAction(object sender, EventArgs e, bool autoSelected)
	{
		AIInstruction instruction = default;
		Tone tone = default;
		switch ((sender as ToolStripItem)?.Tag)
		{
			case AIInstruction taggedInstruction:
				instruction = taggedInstruction;
				break;
			case Tone taggedTone:
				tone = taggedTone;
				break;
		}
		controlMessageEditor.WebBrowser.GetSelectedText(delegate(string selectedText)
		{
			// Only an instruction needs selected text, so a tone alone goes straight to the AI
			// form even with nothing selected.
			if (instruction != 0 && selectedText.IsNullOrEmptyOrNewlines())
			{
				if (autoSelected)
				{
					MessageBox.Show(this, Resources.UI.Forms.FormSendMailAISelectTextDescription, Resources.UI.Forms.FormSendMailAISelectTextTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					// The script selects from the first element of the body up to the first
					// signature, reply/forward header or quote block it finds, or the whole body
					// if there are none.
					controlMessageEditor.WebBrowser.ExecuteJavaScript("\n\t\t\t\t\t\tvar signatureElement = document.querySelectorAll('#signature');\n\t\t\t\t\t\tvar headerElement = document.querySelectorAll('[x-em-replyforwardheader]');\n\t\t\t\t\t\tvar replyBlock = document.querySelectorAll('[x-em-quote]');\n\n\t\t\t\t\t\tvar endSelection;\n\n\t\t\t\t\t\tif(signatureElement.length > 0)\n\t\t\t\t\t\t\tendSelection = signatureElement[0];\n\t\t\t\t\t\telse if(headerElement.length > 0)\n\t\t\t\t\t\t\tendSelection = headerElement[0];\n\t\t\t\t\t\telse if(replyBlock.length > 0)\n\t\t\t\t\t\t\tendSelection = replyBlock[0];\n\n\t\t\t\t\t\tvar range = document.createRange();\n\t\t\t\t\t\tvar selection = document.getSelection();\n\t\t\t\t\t\tselection.removeAllRanges();\n\n\t\t\t\t\t\tif(endSelection){\n\t\t\t\t\t\t\trange.setStart(document.body.getElementsByTagName('*')[0], 0);\n\t\t\t\t\t\t\trange.setEnd(endSelection, 0);\n\t\t\t\t\t\t}\n\t\t\t\t\t\telse{\n\t\t\t\t\t\t\trange.selectNodeContents(document.body)\n\t\t\t\t\t\t}\n\n\t\t\t\t\t\tselection.addRange(range);\n");
					// The retry passes autoSelected true, so a selection that is still empty shows
					// the hint box instead of recursing again.
					ExecuteAIAction(sender, e, autoSelected: true);
				}
			}
			else
			{
				Marshalling.SafeBeginInvoke(this, () =>
				{
					// ShowAIForm may return null, in which case nothing is shown; otherwise the
					// form is shown modelessly and AIFormClosed receives it when it closes.
					FormAIMAil formAIMAil = FormAIMAil.ShowAIForm(this, instruction, tone, selectedText);
					if (formAIMAil != null)
					{
						formAIMAil.FormClosed += delegate
						{
							AIFormClosed(formAIMAil);
						};
						formAIMAil.Show(this);
					}
				});
			}
		});
	}

	/// <summary>
	/// async void, so callers cannot await it; the blocking waits run on pool threads to keep the
	/// UI responsive, first on the HTML-loaded signal, then on both certificate signals.
	/// </summary>
	private async void ValidateForm(MailAccount mailAccount)
	{
		await Task.Run(() =>
		{
			htmlLoadedEvent.WaitOne();
		});
		await Task.Run(() =>
		{
			pendingCertificateUpdate.WaitOne();
			pendingCertificateRequests.WaitOne();
		});
		controlMessageEditor.WebBrowser.GetCleanedDocumentHtml(delegate(string innerHtml)
		{
			Marshalling.SafeBeginInvokeNoCheck(this, delegate
			{
				// Spell checking runs only when there is HTML and the setting is on; every other
				// branch sends the HTML unchanged.
				if (!string.IsNullOrEmpty(innerHtml) && Program.Settings.SpellcheckBeforeSend)
				{
					var spellChecker = spellCheckerHandler?.SpellCheckerSettings.GetSpellChecker();
					if (spellChecker != null)
					{
						bool anyWordFound = false;
						// The callback only records that at least one misspelled word exists;
						// output goes to Stream.Null so the HTML checked here is not altered.
						DocumentSpellChecker.FindNextMisspelled(spellChecker, innerHtml, Stream.Null, delegate
						{
							anyWordFound = true;
							return false;
						});
						if (anyWordFound)
						{
							// The HTML is read again so the dialog works on the editor's current
							// content.
							controlMessageEditor.WebBrowser.GetCleanedDocumentHtml(delegate(string documentHtml)
							{
								Marshalling.SafeBeginInvokeNoCheck(this, delegate
								{
									using FormSpellCheck formSpellCheck = new FormSpellCheck(spellChecker, documentHtml);
									((Control)formSpellCheck.ActionButton).Text = Resources.UI.Forms.Send;
                                    // The dialog's action button is relabelled Send and closes it
                                    // with OK.
                                    formSpellCheck.ActionButton.DialogResult = DialogResult.OK;
								
									// When checking reaches the end, the dialog's result is set to
									// OK and its default end handling is suppressed.
									formSpellCheck.End += (object s,FormSpellCheck.EndEventArgs e) =>
									{
										formSpellCheck.DialogResult = DialogResult.OK;
										e.PreventDefault = true;
									};
									((Form)formSpellCheck).FormClosing += delegate(object sender, FormClosingEventArgs e)
									{
										// Closing with OK is cancelled first because the corrected
										// HTML can only be read asynchronously; the callback
										// writes it back to the editor, rechecks spelling, calls
										// Close and sends that corrected HTML.
										if (((Form)formSpellCheck).DialogResult == DialogResult.OK)
										{
											((CancelEventArgs)e).Cancel = true;
											formSpellCheck.GetInnerHtml(delegate(string html)
											{
												controlMessageEditor.WebBrowser.SetInnerHtml(html);
												controlMessageEditor.RecheckSpelling();
												((Form)formSpellCheck).Close();
												SendMessage(html, mailAccount);
											});
										}
									};
									// Closing with any other result lets the dialog close without
									// sending.
									formSpellCheck.ShowDialog(this);
								});
							});
						}
						else
						{
							SendMessage(innerHtml, mailAccount);
						}
					}
					else
					{
						SendMessage(innerHtml, mailAccount);
					}
				}
				else
				{
					SendMessage(innerHtml, mailAccount);
				}
			});
		});	}

	/// <summary>
	/// Runs on the UI thread; every early return aborts sending with the form left open.
	/// </summary>
	private void SendMessage(string innerHtml,MailAccount mailAccount)
	{
		Marshalling.SafeBeginInvoke(this, () =>
		{
			if (CheckDocumentSize(innerHtml, true))
			{
				// The missing-attachment prompt applies only when there are no attachments and the
				// setting is on.
				if (controlAttachments.ItemsCount == 0 && Program.Settings.NotifyMissingAttachment)
				{
					// The resource holds words separated by semicolons; for example "a;b;" yields
					// "a" and "b".
					string[] array = Resources.UI.Forms.MissingAttachmentWords.ToLower().Split(';', StringSplitOptions.RemoveEmptyEntries);
					// Plain text is built without the signature and quoted blocks, so words in
					// quoted text do not trigger the prompt.
					string text = HtmlConversion.HtmlConversion.MakePlainTextNoBlockquote((SgmlReader)new HtmlWithoutSignatureReader
					{
						InputStream = (TextReader)new StringReader(innerHtml),
						DocType = "HTML"
					});
					bool flag = false;
					string[] array2 = array;
					foreach (string value in array2)
					{
						// This is a substring match, ignoring case under the current culture.
						if (text.Contains(value, StringComparison.CurrentCultureIgnoreCase))
						{
							flag = true;
							break;
						}
					}
					if (flag)
					{
						MailClient.Common.UI.TaskDialog.TaskDialog taskDialog = new MailClient.Common.UI.TaskDialog.TaskDialog
						{
							WindowTitle = Resources.UI.Forms.MissingAttachment,
							MainInstruction = Resources.UI.Forms.ItSeemsYouMightHaveForgotten,
							CommonButtons = MailClient.Common.UI.TaskDialog.TaskDialogCommonButtons.YesNo,
							DefaultButton = 6,
							VerificationFlagChecked = false,
							VerificationText = MailClient.Resources.UI.Controls_base.DontAskMeAgain,
							MainIcon = MessageBoxIcon.Question
						};
						// Any result other than 6, the default button, aborts; the "don't ask
						// again" choice is saved only when sending continues.
						if (taskDialog.Show(this) != 6)
						{
							return;
						}
						Program.Settings.NotifyMissingAttachment = !taskDialog.VerificationFlagChecked;
					}
				}
				try
				{
					// Sign and encrypt states are read once here and passed to both phases of mail
					// creation.
					bool sign = stripButton_Sign.Checked;
					bool encrypt = stripButton_Encrypt.Checked;
					MailClient.Security.SigningEncryptionPreset signingEncryptionPreset = SelectedAccount.GetSigningEncryptionPreset(SelectedAddress.Address, Program.Settings);
					if (!CheckInput())
					{
						return;
					}
					bool msgContainsMassMailVariable = false;
					bool checkForVariables = false;
					// A recipient variable in the body or subject sets both flags; otherwise
					// checkForVariables looks for any variable. Empty HTML leaves both false even
					// when the subject has variables.
					if (!string.IsNullOrEmpty(innerHtml))
					{
						bool flag2 = MailClient.UI.MassMail.CommonOperations.ContainsRecipientVariable(innerHtml, PlatformVariableContainer.Current) || MailClient.UI.MassMail.CommonOperations.ContainsRecipientVariable(textSubject.Text, PlatformVariableContainer.Current);
						msgContainsMassMailVariable = flag2;
						checkForVariables = flag2;
						if (!checkForVariables)
						{
							checkForVariables = MailClient.UI.MassMail.CommonOperations.ContainsVariable(innerHtml, PlatformVariableContainer.Current) || MailClient.UI.MassMail.CommonOperations.ContainsVariable(textSubject.Text, PlatformVariableContainer.Current);
						}
					}
					// massMailRecipients starts with the To contacts and gets CC and BCC appended,
					// while list holds only CC and BCC for the check further down.
					List<MassMailRecipient> massMailRecipients = new List<MassMailRecipient>();
					List<MassMailRecipient> list = new List<MassMailRecipient>();
					foreach (ContactWithAddress contactsWithAddress in textTo.GetContactsWithAddresses())
					{
						massMailRecipients.Add(new MassMailRecipient(contactsWithAddress.Contact, contactsWithAddress.Address));
					}
					foreach (ContactWithAddress contactsWithAddress2 in textCC.GetContactsWithAddresses())
					{
						list.Add(new MassMailRecipient(contactsWithAddress2.Contact, contactsWithAddress2.Address));
					}
					foreach (ContactWithAddress contactsWithAddress3 in textBCC.GetContactsWithAddresses())
					{
						list.Add(new MassMailRecipient(contactsWithAddress3.Contact, contactsWithAddress3.Address));
					}
					massMailRecipients.AddRange(list);
					if (Program.Settings.NotifyMultipleRecipientsVariable && msgContainsMassMailVariable && massMailRecipients.Count > 0)
					{
						MailClient.Common.UI.TaskDialog.TaskDialog taskDialog2 = new MailClient.Common.UI.TaskDialog.TaskDialog();
						taskDialog2.WindowTitle = Resources.UI.Forms.VariableFound;
						// The wording depends on whether there is exactly one recipient or
						// several.
						taskDialog2.MainInstruction = ((massMailRecipients.Count == 1) ? Resources.UI.Forms.SingleRecipientVariableFound : Resources.UI.Forms.MultipleRecipientsVariableFound);
						taskDialog2.CommonButtons = MailClient.Common.UI.TaskDialog.TaskDialogCommonButtons.YesNo;
						taskDialog2.DefaultButton = 6;
						taskDialog2.VerificationFlagChecked = false;
						taskDialog2.VerificationText = MailClient.Resources.UI.Controls_base.DontAskMeAgain;
						taskDialog2.MainIcon = MessageBoxIcon.Question;
						MailClient.Common.UI.TaskDialog.TaskDialog taskDialog3 = taskDialog2;
						if (taskDialog3.Show(this) != 6)
						{
							return;
						}
						Program.Settings.NotifyMultipleRecipientsVariable = !taskDialog3.VerificationFlagChecked;
					}
					// This warning fires only when there are CC or BCC recipients and the message
					// is sent as mass mail or contains recipient variables.
					if (Program.Settings.NotifyMassMailCcBcc && (msgContainsMassMailVariable || sendAsMassMail) && list.Count > 0)
					{
						MailClient.Common.UI.TaskDialog.TaskDialog taskDialog4 = new MailClient.Common.UI.TaskDialog.TaskDialog();
						taskDialog4.WindowTitle = Resources.UI.Forms.MassMail;
						taskDialog4.MainInstruction = Resources.UI.Forms.MassMailCcBcc;
						taskDialog4.CommonButtons = MailClient.Common.UI.TaskDialog.TaskDialogCommonButtons.YesNo;
						taskDialog4.DefaultButton = 6;
						taskDialog4.VerificationFlagChecked = false;
						taskDialog4.VerificationText = MailClient.Resources.UI.Controls_base.DontAskMeAgain;
						taskDialog4.MainIcon = MessageBoxIcon.Question;
						MailClient.Common.UI.TaskDialog.TaskDialog taskDialog5 = taskDialog4;
						if (taskDialog5.Show(this) != 6)
						{
							return;
						}
						Program.Settings.NotifyMassMailCcBcc = !taskDialog5.VerificationFlagChecked;
					}
					updateRecipientsHistory();
					// The recipient list is passed only for mass mail or recipient variables,
					// otherwise null; the phase 1 callback posts phase 2 back to the UI thread.
					CreateMailPhase1GUI(failSafe: false, draft: false, (msgContainsMassMailVariable || sendAsMassMail) ? massMailRecipients : null, checkForVariables, delegate(List<CreateMailPhase1Data> mailData)
					{
						Marshalling.SafeBeginInvokeNoCheck(this, delegate
						{
							CreateMailPhase2GUI(mailData, sign, encrypt);
						});
					}, sign, encrypt, signingEncryptionPreset);
				}
				catch (Exception ex)
				{
					// Exceptions that HandleSendExceptions does not handle are rethrown with their
					// original stack trace.
					if (!HandleSendExceptions(ex))
					{
						throw;
					}
				}
			}
		});
	}
}
