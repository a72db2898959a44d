using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.HtmlConversion;
using MailClient.Mail;
using MailClient.Streams;
using MailClient.UI;
using MailClient.UI.Forms.PrintingForms;
using MailClient.Utils;
using MacBridge;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Runtime.CompilerServices;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;
using MailClient.UI.Forms;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Resources;

namespace MailClient.Printing
{
	public abstract class BrowserPrinter
	{

		/// <summary>
		/// Loaded once when the type is initialized, from the embedded resource "&lt;full type
		/// name&gt;.GetMarkedSelection.js". The string it returns as message argument 0 becomes
		/// currentHtml.
		/// </summary>
		public static readonly string getHtmlWithMarkedSelectionJS = GetEmbeddedJS("GetMarkedSelection");

		/// <summary>
		/// Run in the print browser after load when a selection existed. If both marker elements
		/// are present, it adds a range from the start marker to the end marker to the document
		/// selection.
		/// </summary>
		public const string createSelectionOverMarkedHtmlJS =
			"\r\n\t\t\t{\r\n" +
			"\t\t\t\tvar selStart = document.getElementById('eMSelectedText_start');\r\n" +
			"\t\t\t\tvar selEnd = document.getElementById('eMSelectedText_end');\r\n" +
			"\r\n" +
			"\t\t\t\tif (selStart && selEnd)\r\n" +
			"\t\t\t\t{\r\n" +
			"\t\t\t\t\tvar rng = document.createRange();\r\n" +
			"\t\t\t\t\trng.setStart(selStart, 0);\r\n" +
			"\t\t\t\t\trng.setEnd(selEnd, 0);\r\n" +
			"\t\t\t\t\tdocument.getSelection().addRange(rng);\r\n" +
			"\t\t\t\t}\r\n" +
			"\t\t\t}";

		protected const string pageBreak = @"<DIV style=""page-break-after:always""></DIV>";
		protected const string hr = @"<hr style=""clear:both""><br>";

		/// <summary>
		/// Guards shouldEndOperation, which the timer thread, the UI thread and EndLongOperation
		/// all touch.
		/// </summary>
		protected object longOperationLock = new object();
		protected FormLongOperation longOperationForm;


		protected bool shouldEndOperation;
		protected CefWebBrowserEx currentBrowser;
		protected CefFrame frame;
		protected Control owner;
		protected PrintStyle printStyle;
		/// <summary>
		/// Set to true when a print message starts loading, and cleared once LoadEnd reaches the UI
		/// thread.
		/// </summary>
		protected bool preventSecondPrint;
		protected string filePath;

		/// <summary>
		/// Last HTML returned by the selection script. RefreshMessage and the fallback paths reuse
		/// it, so a refresh re-renders the same captured content. It stays null until the script
		/// has run.
		/// </summary>
		private string currentHtml;

		/// <summary>
		/// Copies of the callback and style from the latest AfterMessageCreated call. LoadEnd
		/// handlers read these fields rather than captured parameters, so a handler registered
		/// during an earlier call acts on the most recent request.
		/// </summary>
		private ComposedFinished appliedFinishedCallback;
		private PrintStyle appliedPrintStyle;

		/// <summary>
		/// Owner is both the parent of the print browser and the control used to marshal all work
		/// onto the UI thread.
		/// </summary>
		protected BrowserPrinter(Control owner, PrintStyle printStyle)
		{
			this.owner = owner;

			if (OperatingSystem.IsMacOS()
				&& appliedPrintStyle == PrintStyle.PrintPreview)
			{
				// The print preview is not available on macOS, so we use the print dialog instead.
				appliedPrintStyle = PrintStyle.Print;
			}

			this.printStyle = printStyle;
		}

		/// <summary>
		/// filePath is the output path that the PrintToPdf branch of LoadEnd writes to.
		/// </summary>
		protected BrowserPrinter(Control owner, PrintStyle printStyle, string filePath)
		{
			this.owner = owner;
			this.filePath = filePath;

			if (OperatingSystem.IsMacOS()
				&& appliedPrintStyle == PrintStyle.PrintPreview)
			{
				// The print preview is not available on macOS, so we use the print dialog instead.
				appliedPrintStyle = PrintStyle.Print;
			}

			this.printStyle = printStyle;
		}

		/// <summary>
		/// Arms a timer that fires once after 2000 ms and, unless EndLongOperation has already run,
		/// shows a modal cancellable progress form on the owner's UI thread. The flag is checked
		/// both on the timer thread and inside the UI callback, because EndLongOperation can run
		/// between the two. The cancel button calls the supplied invoker.
		/// </summary>
		protected void StartLongOperation(System.Windows.Forms.MethodInvoker cancelled)
		{
			// If no one calls EndLongOperation this timer makes form to appear and we don't end operation. Not visible thread because it keeps 1/5 cpu.
			// We need it in lock because it can invoke after print job was finished
			lock (longOperationLock)
			{
				this.shouldEndOperation = false;
			}

			// Declared before assignment so the callback can capture the timer and dispose it. A
			// period of 0 means it never repeats.
			System.Threading.Timer tmr = null!;
			tmr = new System.Threading.Timer((_) =>
			{
				tmr?.Change(Timeout.Infinite, Timeout.Infinite);
				tmr?.Dispose();

				lock (longOperationLock)
				{
					if (this.shouldEndOperation)
						return;
				}

				MailClient.Common.UI.Marshalling.SafeBeginInvoke(owner, () =>
				{
					lock (longOperationLock)
					{
						if (this.shouldEndOperation)
							return;

					}

					this.longOperationForm = new FormLongOperation(Printing_base.PreparingToPrint, true, false);
					this.longOperationForm.CancelButtonClick += (s, e) =>
					{
						cancelled();
					};
					// ShowDialog blocks this UI callback until the form is closed.
					this.longOperationForm.ShowDialog(owner);
				});
			}, null, 2000, 0);
		}

		/// <summary>
		/// Setting the flag under the lock stops a pending timer or queued UI callback from showing
		/// the form. The method then closes and disposes a form that is already visible.
		/// </summary>
		protected void EndLongOperation()
		{
			lock (longOperationLock)
			{
				this.shouldEndOperation = true;
			}

			if (this.longOperationForm != null)
			{
				this.longOperationForm.Close();
				this.longOperationForm.Dispose();
			}
		}

		/// <summary>
		/// Refreshes the print message in the specified browser.
		/// </summary>
		/// <param name="browser"></param>
		/// <param name="printView"></param>
		/// <param name="printFinishedCallback"></param>
		public void RefreshMessage(CefWebBrowserEx browser, IBrowserPrintView printView, ComposedFinished printFinishedCallback)
		{
			// Rebuilds synchronously from the cached currentHtml, without LongOperationService,
			// and loads the result into the given browser with the Refresh style. Refresh skips
			// printing but still runs the finished callback.
			bool somethingSelected = false;
			var createdMessage = ComposePrintMessageWorker(printView, this.currentHtml, ref somethingSelected, CancellationToken.None);
			if (createdMessage != null)
			{
				AfterMessageCreated(browser, createdMessage, printView, somethingSelected, printFinishedCallback, PrintStyle.Refresh);
			}
		}

		/// <summary>
		/// With a live, undisposed browser that has a frame (the explicit frame field, or else the
		/// focused frame), the selection script runs asynchronously and the virtual overload
		/// continues from its reply. In every other case the message is composed at once from
		/// currentHtml.
		/// </summary>
		protected void ComposePrintMessage(IBrowserPrintView printView, ComposedFinished printFinishedCallback)
		{
			var browser = this.currentBrowser;

			if (this.currentBrowser is not null)
			{
				if (this.currentBrowser.IsDisposed)
				{
					CreateMessageFromHtml(printView, printFinishedCallback);
					return;
				}

				var browserFrame = this.frame
					?? this.currentBrowser.Browser?.GetFocusedFrame();

				if (browserFrame is null)
				{
					CreateMessageFromHtml(printView, printFinishedCallback);
					return;
				}

				this.currentBrowser.EvaluateJavaScript(
					getHtmlWithMarkedSelectionJS,
					browserFrame,
					message =>
					{
						using var messageArguments = message.Arguments;

						this.currentHtml = messageArguments.GetString(0);

						// A non-empty script result is treated as a selection being present.
						this.ComposePrintMessage(printView, browser, !string.IsNullOrEmpty(this.currentHtml), currentHtml, printFinishedCallback);
					});
			}
			else
			{
				CreateMessageFromHtml(printView, printFinishedCallback);
			}

			// Composes synchronously and passes a null browser, so AfterMessageCreated creates a
			// new print browser using the printStyle field.
			void CreateMessageFromHtml(IBrowserPrintView printView, ComposedFinished printFinishedCallback)
			{
				bool somethingSelected = false;
				var createdMessage = ComposePrintMessage(printView, this.currentHtml, ref somethingSelected);
				if (createdMessage != null)
				{
					AfterMessageCreated(null, createdMessage, printView, somethingSelected, printFinishedCallback, printStyle);
				}
			}
		}

		/// <summary>
		/// Default continuation after the script reply. It composes from the currentHtml field,
		/// which the reply has just set, and passes a null browser to AfterMessageCreated, so a
		/// fresh print browser is created.
		/// </summary>
		protected virtual void ComposePrintMessage(IBrowserPrintView printView, CefWebBrowserEx browser, bool selected, string currentMailHtml, ComposedFinished callback)
		{
			var createdMessage = ComposePrintMessage(printView, currentHtml, ref selected);
			if (createdMessage != null)
			{
				AfterMessageCreated(null, createdMessage, printView, selected, callback, printStyle);
			}
		}

		/// <summary>
		/// The ref flag is copied into sths because a lambda cannot capture a ref parameter; it is
		/// written back once InitOperation returns. Cancellation that the token requested is
		/// swallowed and leaves the result null, and callers then skip AfterMessageCreated.
		/// </summary>
		private IMail ComposePrintMessage(IBrowserPrintView printView, string currentHtml, ref bool somethingSelected)
		{
			IMail createdMessage = null;
			var sths = somethingSelected;
			new LongOperationService(owner).InitOperation(Printing_base.PreparingToPrint,
				canctok =>
				{
					try
					{
						createdMessage = ComposePrintMessageWorker(printView, currentHtml, ref sths, canctok);
					}
					catch (OperationCanceledException) when (canctok.IsCancellationRequested)
					{
						// Do Nothing
					}
				}, showLongOperationForm: false); // The form would hang at this point because we are on UI thread here.
			somethingSelected = sths;
			return createdMessage;
		}

		/// <summary>
		/// Builds the MIME tree: a base64 UTF-8 text/html part inside multipart/alternative. When
		/// embedded parts exist, that tree is wrapped in multipart/related with the embedded parts
		/// as siblings. For example, two images give related(alternative(html), image1, image2).
		/// </summary>
		protected virtual IMail ComposePrintMessageWorker(IBrowserPrintView printView, string currentHtml, ref bool somethingSelected, CancellationToken cancellationToken)
		{
			var body = new ScatteredMemoryStream();
			var embeddedParts = new List<IMimePart>();
			WriteHtmlToStream(body, printView, currentHtml, ref somethingSelected, embeddedParts, cancellationToken);

			var part = new MailComposer.MimePart(body) { MediaType = "text/html", CharSet = "utf-8", ContentTransferEncoding = ContentTransferEncoding.Base64 };
			var alternativePart = new MailComposer.MimePart(Stream.Null) { MediaType = "multipart/alternative" };
			alternativePart.Subparts.Add(part);
			MailComposer.MimePart rootPart;

			// Do we have embedded parts?
			if (embeddedParts.Count > 0)
			{
				// Move HTML part to child of type multipart/related
				rootPart = new MailComposer.MimePart(Stream.Null);
				rootPart.MediaType = "multipart/related";
				rootPart.Subparts.Add(alternativePart);

				// Put all embedded parts as subparts of multipart/related
				foreach (var mimePart in embeddedParts)
					rootPart.Subparts.Add(mimePart);
			}
			else
			{
				rootPart = alternativePart;
			}

			// The envelope carries only the current time, an empty subject, invalid addresses,
			// empty collections and a random message id.
			var message = new MailComposer(new MailEnvelope(DateTime.Now, string.Empty, MailAddress.Invalid, MailAddress.Invalid, MailAddress.Invalid,
				new MailAddressCollection(), new MailAddressCollection(), new MailAddressCollection(), new MessageIdCollection(), new MessageIdCollection(),
				MessageId.Random, MailImportance.Normal), rootPart);

			return message;
		}

		/// <summary>
		/// Writes the current HTML to stream in stand alone format.
		/// </summary>
		/// <param name="stream"></param>
		/// <param name="printView"></param>
		/// <param name="currentHtml"></param>
		/// <param name="somethingSelected"></param>
		/// <param name="embeddedParts"></param>
		protected void WriteHtmlToStream(Stream stream, IBrowserPrintView printView, string currentHtml, ref bool somethingSelected, List<IMimePart> embeddedParts, CancellationToken cancellationToken)
		{
			// The hook writes body and style at the same time, so each goes into its own buffer
			// first. This lets the style be placed inside head before the body, after GetBasicCss.
			var bodyStream = new ScatteredMemoryStream();
			var styleStream = new ScatteredMemoryStream();

			using (var printBodyStreamWriter = new StreamWriter(bodyStream))
			using (var printStyleStreamWriter = new StreamWriter(styleStream))
			{
				ComposePrintMessageWorkerInternal(printView, currentHtml, ref somethingSelected, cancellationToken, printBodyStreamWriter, printStyleStreamWriter, embeddedParts);
				// Both writers are flushed so the buffered text reaches their streams before
				// WriteTo copies them.
				printBodyStreamWriter.Flush();
				printStyleStreamWriter.Flush();

				// This writer is never disposed, so the target stream stays open. Each Flush
				// before a raw WriteTo keeps the text and the copied buffers in document order.
				var finalStreamWriter = new StreamWriter(stream);

				finalStreamWriter.Write(@"<html><head><title>{0}</title><style type=""text/css"">", GetTitle());

				finalStreamWriter.WriteLine(GetBasicCss());
				finalStreamWriter.Flush();

				styleStream.WriteTo(stream);

				finalStreamWriter.Write("</style></head>");
				finalStreamWriter.Write("<body>");

				finalStreamWriter.Flush();

				bodyStream.WriteTo(stream);

				finalStreamWriter.Write("</body></html>");
				finalStreamWriter.Flush();
			}
		}

		protected virtual string GetTitle()
		{
			return String.Empty;
		}

		protected virtual string GetBasicCss()
		{
			return String.Empty;
		}

		/// <summary>
		/// Default hook: reports no selection and lets the view write body and style. A null view
		/// produces an empty body.
		/// </summary>
		protected virtual void ComposePrintMessageWorkerInternal(IBrowserPrintView printView, string currentHtml, ref bool somethingSelected, CancellationToken cancellationToken, StreamWriter body, StreamWriter style, List<IMimePart> embeddedParts)
		{
			somethingSelected = false;
			if (printView is not null)
			{
				printView.ComposePrintMessage(body, style);
			}
		}

		/// <summary>
		/// Aftermail message created.
		/// </summary>
		/// <param name="browser"></param>
		/// <param name="createdMessage"></param>
		/// <param name="printView"></param>
		/// <param name="selected"></param>
		/// <param name="finishedCallback"></param>
		/// <param name="printStyle"></param>
		private void AfterMessageCreated(CefWebBrowserEx browser, IMail createdMessage, IBrowserPrintView printView, bool selected, ComposedFinished finishedCallback, PrintStyle printStyle)
		{
			CefWebBrowserEx webBrowser = browser;

			// create message and use HTML version of message as the URL to load
			var messageId = MsgProtocol.AddMessage(createdMessage, null, true);
			var mode = string.Empty;

			if (printView is not null && printView.PlainText())
			{
				mode = "-plain";
			}
			else if (printView is not null && printView.NoLinks())
			{
				mode = "-nolinks";
			}

			var url = "msg://dummy_read/" + messageId + "/printable" + mode;

			// Captured both by the cancel invoker and by LoadEnd, so a cancel from the progress
			// form makes LoadEnd skip printing and dispose a browser created here.
			bool cancelled = false;


			preventSecondPrint = true;

			// remember the 'applied' values
			appliedFinishedCallback = finishedCallback;
			appliedPrintStyle = printStyle;

			if (webBrowser is null)
			{
				// create new webBrowser
				webBrowser = new CefWebBrowserEx();

				webBrowser.BrowserSettings.RemoteFonts = CefState.Disabled;

				webBrowser.Parent = owner;

				if (!OperatingSystem.IsMacOS())
				{
					webBrowser.Visible = false;
				}

				// Cancels navigation to an empty translated URL, or to any URL that neither starts
				// with "msg" (case-insensitive) nor equals about:blank. An https URL, for example,
				// is blocked.
				webBrowser.BeforeBrowse += (s, e) =>
				{
					var urlToValidate = MsgProtocol.TranslateRequestUrl(e.Request.EnsureNotNull());

					if (String.IsNullOrWhiteSpace(urlToValidate))
					{
						e.Cancel = true;
						return;
					}

					var comparisonOptions = StringComparison.InvariantCultureIgnoreCase;

					if (!urlToValidate.StartsWith("msg", comparisonOptions)
						&& !urlToValidate.Equals("about:blank", comparisonOptions))
					{
						e.Cancel = true;
						return;
					}
				};

				// Messages are removed from MsgProtocol only when a browser created here is
				// disposed.
				webBrowser.Disposed += (s, e) =>
				{
					// ensure cleanup
					MsgProtocol.RemoveMessage(messageId);
				};

				// Counts sightings per request identifier: the first sets 1, the second and third
				// raise it to 2 and 3, and the fourth and any later sightings are cancelled.
				var requestIdCounts = new Dictionary<ulong, int>();

				webBrowser.BeforeResourceLoad += (s, e) =>
				{
					if (e.Request is not null)
					{
						if (requestIdCounts.TryGetValue(e.Request.Identifier, out var count))
						{
							if (count >= 3)
							{
								// Fail if something keeps loading too much (like our 302 request).
								e.Action = CefReturnValue.Cancel;
							}
							else
							{
								requestIdCounts[e.Request.Identifier]++;
							}
						}
						else
						{
							requestIdCounts[e.Request.Identifier] = 1;
						}
					}
				};

				// Fires first for about:blank and then for the message page. For the message page
				// it ends the progress form and, on the UI thread, handles cancel, restores the
				// selection, prints according to appliedPrintStyle, calls the callback and
				// detaches the browser from its owner.
				webBrowser.LoadEnd += (sender2, e) =>
				{
					// An empty page has been loaded, so navigate to the message now.
					if (e.Frame.Url == "about:blank")
					{
						webBrowser.Load(url);
						return;
					}

					EndLongOperation();

					owner.BeginInvoke((System.Windows.Forms.MethodInvoker)delegate
					{
						preventSecondPrint = false;

						if (cancelled)
						{
							if (browser is null)
							{
								webBrowser?.Dispose();
							}

							return;
						}

						if (selected)
						{
							webBrowser.ExecuteJavaScript(createSelectionOverMarkedHtmlJS);
						}

						// PrintPreview and Refresh only reach the callback below.
						if (appliedPrintStyle != PrintStyle.PrintPreview)
						{
							switch (appliedPrintStyle)
							{
								case PrintStyle.Print:
									using (var host = webBrowser.Browser.GetHost())
									{
										// GetPrintCallback returns null everywhere except macOS.
										host.Print(GetPrintCallback());
										break;
									}
								case PrintStyle.PrintToPdf:
									using (var host = webBrowser.Browser.GetHost())
									{
										// Writes the PDF to filePath with today's short date and
										// backgrounds enabled; no completion callback is passed.
										host.PrintToPdf(this.filePath, new CefPdfPrintSettings()
										{
											LocalizedDate = DateTimeUtils.ToShortDateString(DateTime.Now),
											BackgroundsEnabled = true
										}, null);
										break;
									}
								case PrintStyle.Refresh:
									break;
							}
						}

						// callback to ComposePrintMessage() method to check if we need to create another message and
						// reload our web browser with new URL
						if (appliedFinishedCallback is not null)
						{
							appliedFinishedCallback(webBrowser, createdMessage, selected);
						}

						// prevent dispose when we are creating preview
						webBrowser.Parent = null;
					});
				};
			}

			if (browser is not null)
			{
				// attach to the owner
				webBrowser.Parent = owner;

				webBrowser.Load(url);
			}

			// create long operation 'printing' form
			owner.BeginInvoke((System.Windows.Forms.MethodInvoker)delegate
			{
				System.Windows.Forms.MethodInvoker invoker = () =>
				{
					// cancel print job
					cancelled = true;

					if (webBrowser.Browser is not null)
					{
						webBrowser.Browser.StopLoad();
					}
				};

				StartLongOperation(invoker);
			});
		}

		/// <summary>
		/// The null-forgiving stream means a missing resource throws while the static field
		/// initializes, on first use of the type.
		/// </summary>
		private static string GetEmbeddedJS(string name)
		{
			var typeInfo = typeof(BrowserPrinter);
			using (var reader = new StreamReader(typeInfo.Assembly.GetManifestResourceStream(typeInfo.FullName + "." + name + ".js")!))
			{
				return reader.ReadToEnd();
			}
		}

		/// <summary>
		/// On macOS, fills the option bag with the header/footer setting, backgrounds enabled, and
		/// localized labels. The labels come from the check boxes of a temporary
		/// FormPrintPreviewBase that is disposed right afterwards.
		/// </summary>
		private CefPrintCallback GetPrintCallback()
		{
			if (!RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
				return null;

			var callback = new MacPrintCallback();

			var options = callback.Options;
			options["PrintHeadersAndFooters"] = Program.Settings.MailPrintHeaderFooter;
			options["PrintBackgrounds"] = true;

			using (var previewBase = new FormPrintPreviewBase(new Control()))
			{
				options["PrintHeadersAndFootersLocalizedLabel"] =
					previewBase.check_ShowHeaderFooter.Text;
				options["PrintBackgroundsLocalizedLabel"] =
					previewBase.check_PrintBackground.Text;
			}

			return callback;
		}

		/// <summary>
		/// Writes a two-cell table row: a bold, non-wrapping header and a value that breaks long
		/// words. Both texts are HTML-escaped.
		/// </summary>
		protected void WriteHtmlRow(TextWriter writer, string header, string value)
		{
			writer.Write($@"<tr width=""80%""><td style=""white-space: nowrap; vertical-align: top""><b>");
			writer.WriteAsHtmlEscapedString(header.AsSpan());
			writer.Write(@"</b></td><td style=""word-break: break-word"">");
			writer.WriteAsHtmlEscapedString(value.AsSpan());
			writer.Write(@"</td></tr>");
		}

		/// <summary>
		/// Refresh loads the message without printing. LoadEnd's switch has no case for
		/// PrintToHtml.
		/// </summary>
		protected enum PrintStyle
		{
			Print,
			PrintPreview,
			PrintToPdf,
			PrintToHtml,
			Refresh,
		}

		public delegate void ComposedFinished(CefWebBrowserEx webBrowser, IMail mail, bool somethingSelected);

		/// <summary>
		/// Option bag passed as the print callback on macOS. The finished result is ignored.
		/// </summary>
		private class MacPrintCallback : CefPrintCallback
		{
			protected override void OnPrintFinished(bool ok) { }

			public Dictionary<string, object> Options { get; set; } = new Dictionary<string, object>();
		}
	}
}
