using System.Windows.Forms;
using MailClient.Common.UI.TaskDialog;

namespace MailClient.Common.UI;

/// <summary>
/// The application's message box: a Windows Forms dialog in the application's style, with the
/// calls and results of System.Windows.Forms.MessageBox. Without an owner it is owned by
/// OnTopForm (when shown) or the active form.
/// </summary>
public static class MessageBox
{
	/// <summary>
	/// A form kept above the others (the splash screen) that owns message boxes shown without an
	/// owner.
	/// </summary>
	public static Form OnTopForm { get; set; }

	public static DialogResult Show(string text)
	{
		return Show(null, text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
	}

	public static DialogResult Show(string text, string caption)
	{
		return Show(null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
	}

	public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
	{
		return Show(null, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
	}

	public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
	{
		return Show(null, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
	}

	public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
	{
		return Show(null, text, caption, buttons, icon, defaultButton);
	}

	public static DialogResult Show(IWin32Window owner, string text)
	{
		return Show(owner, text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
	}

	/// <summary>
	/// A message with an icon and an OK button, titled with the product's name.
	/// </summary>
	public static DialogResult Show(IWin32Window owner, string text, MessageBoxIcon icon)
	{
		return Show(owner, text, BrandingUtils.BrandName, MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1);
	}

	public static DialogResult Show(IWin32Window owner, string text, string caption)
	{
		return Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
	}

	public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
	{
		return Show(owner, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
	}

	public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
	{
		return Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
	}

	/// <summary>
	/// Shows the message box on the UI thread and returns the pressed button.
	/// </summary>
	public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
	{
		Form invokeForm = Marshalling.InvokeForm;
		if (invokeForm != null && invokeForm.SafeInvokeRequired())
		{
			return invokeForm.SafeInvoke(() => Show(owner, text, caption, buttons, icon, defaultButton));
		}

		TaskDialogCommonButtons common = GetCommonButtons(buttons);
		var dialog = new TaskDialog.TaskDialog
		{
			WindowTitle = caption,
			Content = text,
			MainIcon = icon,
			CommonButtons = common,
			DefaultButton = GetDefaultButtonId(buttons, defaultButton),
		};
		int result = dialog.Show(owner);
		// Closing the window answers Cancel; a box without Cancel then gives its only or last answer.
		if (result == (int)DialogResult.Cancel && (common & TaskDialogCommonButtons.Cancel) == 0)
		{
			return buttons == MessageBoxButtons.OK ? DialogResult.OK : buttons == MessageBoxButtons.YesNo ? DialogResult.No : buttons == MessageBoxButtons.AbortRetryIgnore ? DialogResult.Abort : DialogResult.Cancel;
		}
		return (DialogResult)result;
	}

	/// <summary>
	/// The owner of a dialog shown without one: OnTopForm while it is shown, else the active form.
	/// </summary>
	internal static IWin32Window GetDefaultOwner()
	{
		Form onTop = OnTopForm;
		if (onTop != null && !onTop.IsDisposed && onTop.Visible)
		{
			return onTop;
		}
		Form active = Form.ActiveForm;
		return active != null && !active.IsDisposed && active.Visible ? active : null;
	}

	private static TaskDialogCommonButtons GetCommonButtons(MessageBoxButtons buttons)
	{
		switch (buttons)
		{
			case MessageBoxButtons.OKCancel:
				return TaskDialogCommonButtons.Ok | TaskDialogCommonButtons.Cancel;
			case MessageBoxButtons.AbortRetryIgnore:
				return TaskDialogCommonButtons.Abort | TaskDialogCommonButtons.Retry | TaskDialogCommonButtons.Ignore;
			case MessageBoxButtons.YesNoCancel:
				return TaskDialogCommonButtons.YesNoCancel;
			case MessageBoxButtons.YesNo:
				return TaskDialogCommonButtons.YesNo;
			case MessageBoxButtons.RetryCancel:
				return TaskDialogCommonButtons.Retry | TaskDialogCommonButtons.Cancel;
			default:
				return TaskDialogCommonButtons.Ok;
		}
	}

	private static int GetDefaultButtonId(MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
	{
		DialogResult[] order;
		switch (buttons)
		{
			case MessageBoxButtons.OKCancel:
				order = new[] { DialogResult.OK, DialogResult.Cancel };
				break;
			case MessageBoxButtons.AbortRetryIgnore:
				order = new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
				break;
			case MessageBoxButtons.YesNoCancel:
				order = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
				break;
			case MessageBoxButtons.YesNo:
				order = new[] { DialogResult.Yes, DialogResult.No };
				break;
			case MessageBoxButtons.RetryCancel:
				order = new[] { DialogResult.Retry, DialogResult.Cancel };
				break;
			default:
				order = new[] { DialogResult.OK };
				break;
		}
		int index = defaultButton == MessageBoxDefaultButton.Button3 ? 2 : defaultButton == MessageBoxDefaultButton.Button2 ? 1 : 0;
		return (int)order[Math.Min(index, order.Length - 1)];
	}
}
