/*
 * Controls what the compose editor's embedded browser may load until the user has decided about
 * remote content. During the first load, remote http and https requests are blocked, and the
 * tracking-pixel providers and unsafe content they hit are only recorded. At the first load end,
 * ShowDialogs asks the user, and a Yes runs the reload callback so a second load applies the
 * answers. When no reload is needed, the handlers are detached and AfterContentCheckLoadEnd runs,
 * unless the user cancelled, which calls the cancel callback instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MailClient.UI.Controls;
using Xilium.CefGlue.WindowsForms;
using InternetProtocol;
using MailClient.Accounts;
using MailClient.Mail;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.UI.Mail;
using Xilium.CefGlue;
using MailClient.Common.UI.TaskDialog;
using MailClient.Settings;
using MailClient.Common.UI;

namespace MailClient.Utils;

public class UnsafeContentCheck
{
	private readonly controlMessageEditor editor;

	private readonly IMail originalMail;

	private readonly Action reloadAction;

	private readonly Action cancelAction;

	private bool displayUnsafeContent;

	private bool showUnsafeDialog;

	private bool unsafeContentFound;

	private bool unsafeContentDialogAlreadyPresented;

	private DialogResult unsafeContentDialogResult = DialogResult.None;

	/// <summary>
	/// Answer for each provider: true lets its requests through. On the first pass, every provider
	/// met is stored as false until ShowDialogs asks about it.
	/// </summary>
	private Dictionary<string, bool> askedTrackingProviders = new Dictionary<string, bool>();

	/// <summary>
	/// Counts load-end events; 0 means the first load, in which prompts are put off and requests
	/// are only recorded.
	/// </summary>
	private int pass = 0;

	/// <summary>
	/// Set when the page has finished loading; from then on every request is allowed until the next
	/// reload clears it.
	/// </summary>
	private bool htmlBrowserLoadEnd = false;

	public Action AfterContentCheckLoadEnd { get; set; }

	public UnsafeContentCheck(controlMessageEditor editor, IMail originalMail, Action reloadCallback, Action cancelCallback)
	{
		this.editor = editor;
		this.originalMail = originalMail;
		reloadAction = reloadCallback;
		cancelAction = cancelCallback;
		var (showDialog, displayContent) = CommonOperations.ComposeShowUnsafeContent(originalMail);
		showUnsafeDialog = showDialog;
		displayUnsafeContent = displayContent;
		editor.WebBrowser.BeforeResourceLoad += OnBeforeResourceLoad;
		editor.WebBrowser.LoadEnd += OnLoadEnd;
		Form? form = editor.FindForm();
		if (form != null)
		{
			form.Activated += OnFormActivated;
		}
	}

	private void OnLoadEnd(object? sender, LoadEndEventArgs e)
	{
		htmlBrowserLoadEnd = true;
		editor.SafeBeginInvoke(delegate
		{
			// Only the first load end shows the dialogs put off until then; a Yes starts a reload,
			// and the reload's own load end then detaches everything.
			var (reload, cancel) = (pass++ == 0) ? ShowDialogs() : (false, false);
			if (reload)
			{
				htmlBrowserLoadEnd = false;
				reloadAction?.Invoke();
			}
			else
			{
				UnregisterHandlers(cancel);
			}
		});
	}

	/// <summary>
	/// Detaches all three handlers; AfterContentCheckLoadEnd runs only when the check ends without
	/// cancellation.
	/// </summary>
	private void UnregisterHandlers(bool willCancel)
	{
		editor.WebBrowser.BeforeResourceLoad -= OnBeforeResourceLoad;
		editor.WebBrowser.LoadEnd -= OnLoadEnd;
		editor.FindForm();
		Form? form = editor.FindForm();
		if (form != null)
		{
			form.Activated -= OnFormActivated;
		}
		if (!willCancel)
		{
			AfterContentCheckLoadEnd?.Invoke();
		}
	}

	private void OnBeforeResourceLoad(object sender, ResourceLoadEventArgs e)
	{
		if (htmlBrowserLoadEnd)
		{
			e.Action = CefReturnValue.Continue;
			return;
		}
		string uri = InternetProtocol.MsgProtocol.CreateAbsoluteUrl(e.Frame.EnsureNotNull().Url, e.Request.EnsureNotNull().Url);
		// Blocked unless a branch below allows it; schemes other than the four listed and http or
		// https stay blocked.
		e.Action = CefReturnValue.Cancel;
		if (uri.StartsWith("msg://dummy_compose/", StringComparison.OrdinalIgnoreCase))
		{
			e.Action = CefReturnValue.Continue;
		}
		else if (uri.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
		{
			e.Action = CefReturnValue.Continue;
		}
		else if (uri.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase))
		{
			e.Action = CefReturnValue.Continue;
		}
		else if (uri.StartsWith("data:", StringComparison.OrdinalIgnoreCase))
		{
			e.Action = CefReturnValue.Continue;
		}
		else
		{
			if (!uri.StartsWith("http:", StringComparison.OrdinalIgnoreCase) && !uri.StartsWith("https:", StringComparison.OrdinalIgnoreCase))
			{
				return;
			}
			// No later branch sets Cancel again, so a trusted host loads, though the tracking and
			// unsafe-content checks below still run and may record or prompt.
			if (Uri.TryCreate(uri, UriKind.Absolute, out var result) && BrandingUtils.TrustedImageDomains.Contains(result.Host, StringComparer.OrdinalIgnoreCase))
			{
				e.Action = CefReturnValue.Continue;
			}
			if (TrackingPixelProviders.MatchURL(uri) is string provider)
			{
				// The condition reduces to showUnsafeDialog or displayUnsafeContent; when both are
				// false, the request drops to the block below and stays cancelled.
				if (showUnsafeDialog || (!showUnsafeDialog && displayUnsafeContent))
				{
					bool? value = null;
					if (askedTrackingProviders.TryGetValue(provider, out var asked))
					{
						value = asked;
					}
					PrivacyTrackingOptions privacyTrackingOption = Program.Settings.PrivacyTrackingOption;
					if (privacyTrackingOption == PrivacyTrackingOptions.AllowAll || (value.HasValue && value.Value))
					{
						e.Action = CefReturnValue.Continue;
						return;
					}
					if (privacyTrackingOption == PrivacyTrackingOptions.BlockAll || (value.HasValue && !value.Value))
					{
						return;
					}
					// On the first pass this gives None, so the provider is stored as false and
					// blocked for now; ShowDialogs asks about it at load end.
					DialogResult trackingResult = TrackingPixelDialogResult(provider);
					askedTrackingProviders[provider] = trackingResult == DialogResult.Yes;
					switch (trackingResult)
					{
					case DialogResult.Yes:
						e.Action = CefReturnValue.Continue;
						return;
					case DialogResult.Cancel:
						cancelAction?.Invoke();
						return;
					default:
						return;
					}
				}
			}
			if (displayUnsafeContent)
			{
				e.Action = CefReturnValue.Continue;
			}
			else
			{
				if (!showUnsafeDialog)
				{
					return;
				}
				// On the first pass the stored result is still None, so the request stays blocked
				// and only unsafeContentFound is set. After a Yes at load end, the reload gets Yes
				// here and allows all later unsafe content.
				DialogResult unsafeResult = UnsafeContentDialogResult();
				switch (unsafeResult)
				{
				case DialogResult.Yes:
					displayUnsafeContent = true;
					e.Action = CefReturnValue.Continue;
					return;
				case DialogResult.Cancel:
					cancelAction?.Invoke();
					return;
				}
			}
		}
	}

	public (bool NeedsReload, bool NeedsCancel) ShowDialogs()
	{
		bool reload = false;
		// Each recorded provider gets its own dialog; a Cancel on any of them stops at once, and
		// any Yes asks for a reload.
		foreach (string key in askedTrackingProviders.Keys)
		{
			DialogResult result = TrackingPixelDialog(key);
			if (result == DialogResult.Cancel)
			{
				cancelAction?.Invoke();
				return (false, NeedsCancel: true);
			}
			askedTrackingProviders[key] = result == DialogResult.Yes;
			reload |= result == DialogResult.Yes;
		}
		// The unsafe-content dialog appears at most once per instance, and its result is kept for
		// the reload pass.
		if (unsafeContentFound && !unsafeContentDialogAlreadyPresented)
		{
			unsafeContentDialogAlreadyPresented = true;
			unsafeContentDialogResult = UnsafeContentDialog();
			reload |= unsafeContentDialogResult == DialogResult.Yes;
			if (unsafeContentDialogResult == DialogResult.Cancel)
			{
				cancelAction?.Invoke();
				return (NeedsReload: false, NeedsCancel: true);
			}
		}
		return (NeedsReload: reload, NeedsCancel: false);
	}

	private DialogResult TrackingPixelDialogResult(string provider)
	{
		if (pass != 0 && askedTrackingProviders.TryGetValue(provider ?? "", out var value) && value)
		{
			return DialogResult.Yes;
		}
		return DialogResult.None;
	}

	private DialogResult TrackingPixelDialog(string provider)
	{
		return (DialogResult)new TaskDialog
		{
			WindowTitle = Resources.UI.Forms.FormSendMailTrackingPixelDialogTitle,
			Content = string.Format(Resources.UI.Forms.FormSendMailTrackingPixelDialogDescription, provider),
			CommonButtons = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No | TaskDialogCommonButtons.Cancel,
			DefaultButton = 7,
			MainIcon = MessageBoxIcon.Question
		}.Show(editor.FindForm());
	}

	private DialogResult UnsafeContentDialogResult()
	{
		if (pass == 0)
		{
			unsafeContentFound = true;
		}
		return unsafeContentDialogResult;
	}

	private DialogResult UnsafeContentDialog()
	{
		TaskDialog taskDialog = new TaskDialog
		{
			WindowTitle = Resources.UI.Forms.FormSendMailUnsafeContentDialogTitle,
			Content = Resources.UI.Controls_base.ToPreservePrivacy + " " + Resources.UI.Forms.FormSendMailUnsafeContentDialogDescription,
			CommonButtons = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No | TaskDialogCommonButtons.Cancel,
			DefaultButton = 7,
			VerificationFlagChecked = false,
			VerificationText = Resources.UI.Controls_base.DontAskMeAgain,
			MainIcon = MessageBoxIcon.Question
		};
		DialogResult dialogResult = (DialogResult)taskDialog.Show(editor.FindForm());
		// With the checkbox ticked, a Yes or No is saved as the compose default and later prompts
		// are turned off; Cancel saves nothing.
		if (taskDialog.VerificationFlagChecked && dialogResult != DialogResult.Cancel)
		{
			Program.Settings.AskComposeBeforeDownloadingExternalContent = false;
			Program.Settings.ComposeDownloadExternalContent = dialogResult == DialogResult.Yes;
		}
		return dialogResult;
	}

	/// <summary>
	/// While the editor's form is the active one, activation is handed to the last modal form in
	/// Application.OpenForms, which keeps an open dialog in front.
	/// </summary>
	private void OnFormActivated(object sender, EventArgs e)
	{
		Form form = null;
		foreach (Form openForm in Application.OpenForms)
		{
			if (openForm.Modal)
			{
				form = openForm;
			}
		}
		if (form != null && editor.FindForm() == Form.ActiveForm)
		{
			form.Activate();
		}
	}
}
