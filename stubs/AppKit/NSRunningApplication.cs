// Stand-in for macOS AppKit's NSRunningApplication: this running application, whose windows are the open forms.
using System.Windows.Forms;
using Foundation;

namespace AppKit;

public class NSRunningApplication : NSObject
{
	private NSRunningApplication()
	{
	}

	public static NSRunningApplication CurrentApplication { get; } = new NSRunningApplication();

	public bool Active => Form.ActiveForm != null;

	/// <summary>
	/// Brings the application's windows to the front (all of them, or the main one); false when
	/// none is open.
	/// </summary>
	public bool Activate(NSApplicationActivationOptions options)
	{
		var forms = Application.OpenForms.Cast<Form>().Where(f => f.Visible && !f.IsDisposed).ToList();
		if (forms.Count == 0)
		{
			return false;
		}
		if ((options & NSApplicationActivationOptions.ActivateAllWindows) != 0)
		{
			foreach (var form in forms)
			{
				form.BringToFront();
			}
		}
		forms[0].Activate();
		return true;
	}
}
