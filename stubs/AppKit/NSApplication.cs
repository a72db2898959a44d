// Stand-in for macOS AppKit's NSApplication: the application object. Its windows are the open
// Windows Forms forms, its run loop is the Windows Forms message loop, and it keeps the menu bar,
// delegate and termination handlers it is given.
using System.Windows.Forms;
using Foundation;

namespace AppKit;

public class NSApplication : NSResponder
{
	private static NSApplication? shared;
	private readonly List<Form> hiddenForms = new List<Form>();

	private NSApplication()
	{
		CaptureMainThread();
	}

	/// <summary>
	/// The application object; the first use (on the main thread) ties main thread calls to
	/// that thread's message loop.
	/// </summary>
	public static NSApplication SharedApplication => shared ??= new NSApplication();

	public INSApplicationDelegate? Delegate { get; set; }

	/// <summary>
	/// Asked by Terminate whether to quit; null quits at once.
	/// </summary>
	public Func<NSApplication, NSApplicationTerminateReply>? ApplicationShouldTerminate { get; set; }

	public Func<NSApplication, bool, bool>? ApplicationShouldHandleReopen { get; set; }

	public event EventHandler? WillTerminate;

	/// <summary>
	/// The menu bar; kept, not drawn.
	/// </summary>
	public NSMenu? Menu { get; set; }

	public NSMenu? WindowsMenu { get; set; }

	public NSDockTile DockTile { get; } = new NSDockTile();

	/// <summary>
	/// The native event being handled; Windows Forms delivers input here, so there is none.
	/// </summary>
	public NSEvent? CurrentEvent => null;

	public NSWindow[] DangerousWindows => Application.OpenForms.Cast<Form>().Select(NSWindow.FromForm).ToArray();

	public NSWindow? KeyWindow => Form.ActiveForm is Form form ? NSWindow.FromForm(form) : null;

	public NSWindow? ModalWindow
	{
		get
		{
			var modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
			return modal != null ? NSWindow.FromForm(modal) : null;
		}
	}

	public bool Active => Form.ActiveForm != null;

	public bool Running => Application.MessageLoop;

	public NSApplicationPresentationOptions CurrentSystemPresentationOptions =>
		Application.OpenForms.Cast<Form>().Any(f => f.Visible && f.WindowState == FormWindowState.Maximized && f.FormBorderStyle == FormBorderStyle.None)
			? NSApplicationPresentationOptions.FullScreen
			: NSApplicationPresentationOptions.Default;

	/// <summary>
	/// Hides the application's visible windows until UnhideAllApplications.
	/// </summary>
	public void Hide(NSObject sender)
	{
		foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
		{
			hiddenForms.Add(form);
			form.Hide();
		}
	}

	/// <summary>
	/// Other applications' windows are not this process's to hide on this host.
	/// </summary>
	public void HideOtherApplications(NSObject sender)
	{
	}

	public void UnhideAllApplications(NSObject sender)
	{
		foreach (var form in hiddenForms.Where(f => !f.IsDisposed))
		{
			form.Show();
		}
		hiddenForms.Clear();
	}

	/// <summary>
	/// Asks ApplicationShouldTerminate; unless it cancels, raises WillTerminate and ends the
	/// message loop.
	/// </summary>
	public void Terminate(NSObject? sender)
	{
		var reply = ApplicationShouldTerminate?.Invoke(this) ?? NSApplicationTerminateReply.Now;
		if (reply != NSApplicationTerminateReply.Now)
		{
			return;
		}
		WillTerminate?.Invoke(this, EventArgs.Empty);
		Application.Exit();
	}
}
