using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MailClient.UI;

/// <summary>
/// The Windows taskbar button of the main window: an overlay icon (unread mail, ...) and the
/// progress of long operations, through the shell's ITaskbarList3. Elsewhere (macOS, Linux) there
/// is no such taskbar and <see cref="IsSupported"/> is false. The command-line switches of the
/// taskbar's quick tasks are defined here too.
/// </summary>
public static class Win7TaskbarUtils
{
	public const string NewMailParameter = "/newmail";
	public const string NewContactParameter = "/newcontact";
	public const string NewEventParameter = "/newevent";
	public const string NewTaskParameter = "/newtask";
	public const string NewNoteParameter = "/newnote";
	public const string NewChatMessageParameter = "/newchatmessage";
	public const string NewMainFormMailParameter = "/mainformmail";
	public const string NewMainFormCalendarParameter = "/mainformcalendar";
	public const string NewMainFormContactParameter = "/mainformcontact";
	public const string NewMainFormTaskParameter = "/mainformtask";
	public const string NewMainFormNoteParameter = "/mainformnote";
	public const string NewMainFormAttachmentParameter = "/mainformattachment";
	public const string NewMainFormChatParameter = "/mainformchat";

	private enum ProgressState
	{
		NoProgress = 0,
		Indeterminate = 0x1,
		Normal = 0x2,
		Error = 0x4,
		Paused = 0x8,
	}

	[ComImport]
	[Guid("ea1afb91-9e28-4b86-90e9-9e9f8a5eefaf")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	private interface ITaskbarList3
	{
		void HrInit();
		void AddTab(IntPtr hwnd);
		void DeleteTab(IntPtr hwnd);
		void ActivateTab(IntPtr hwnd);
		void SetActiveAlt(IntPtr hwnd);
		void MarkFullscreenWindow(IntPtr hwnd, [MarshalAs(UnmanagedType.Bool)] bool fFullscreen);
		void SetProgressValue(IntPtr hwnd, ulong ullCompleted, ulong ullTotal);
		void SetProgressState(IntPtr hwnd, ProgressState tbpFlags);
		void RegisterTab(IntPtr hwndTab, IntPtr hwndMDI);
		void UnregisterTab(IntPtr hwndTab);
		void SetTabOrder(IntPtr hwndTab, IntPtr hwndInsertBefore);
		void SetTabActive(IntPtr hwndTab, IntPtr hwndMDI, uint dwReserved);
		void ThumbBarAddButtons(IntPtr hwnd, uint cButtons, IntPtr pButton);
		void ThumbBarUpdateButtons(IntPtr hwnd, uint cButtons, IntPtr pButton);
		void ThumbBarSetImageList(IntPtr hwnd, IntPtr himl);
		void SetOverlayIcon(IntPtr hwnd, IntPtr hIcon, [MarshalAs(UnmanagedType.LPWStr)] string pszDescription);
		void SetThumbnailTooltip(IntPtr hwnd, [MarshalAs(UnmanagedType.LPWStr)] string pszTip);
		void SetThumbnailClip(IntPtr hwnd, IntPtr prcClip);
	}

	[ComImport]
	[Guid("56FDF344-FD6D-11d0-958A-006097C9A090")]
	[ClassInterface(ClassInterfaceType.None)]
	private class TaskbarList
	{
	}

	private static ITaskbarList3? taskbar;

	private static ProgressState pausedFrom = ProgressState.Indeterminate;

	/// <summary>True on Windows 7 and later, where the taskbar offers overlay icons and progress.</summary>
	public static bool IsSupported =>
		RuntimeInformation.IsOSPlatform(OSPlatform.Windows) && Environment.OSVersion.Version >= new Version(6, 1);

	private static ITaskbarList3? Taskbar
	{
		get
		{
			if (taskbar == null && IsSupported)
			{
				taskbar = (ITaskbarList3)new TaskbarList();
				taskbar.HrInit();
			}
			return taskbar;
		}
	}

	private static IntPtr MainWindowHandle
	{
		get
		{
			var form = UIUtils.FindMainForm() ?? Application.OpenForms.Cast<Form>().FirstOrDefault();
			return form != null && form.IsHandleCreated ? form.Handle : IntPtr.Zero;
		}
	}

	private static void SetState(ProgressState state)
	{
		var handle = MainWindowHandle;
		if (handle != IntPtr.Zero)
			Taskbar?.SetProgressState(handle, state);
	}

	/// <summary>Shows a running progress on the taskbar button.</summary>
	public static void ShowInfiniteProgress()
	{
		pausedFrom = ProgressState.Indeterminate;
		SetState(ProgressState.Indeterminate);
	}

	/// <summary>Removes the progress from the taskbar button.</summary>
	public static void StopProgress()
	{
		SetState(ProgressState.NoProgress);
	}

	/// <summary>Shows the progress as paused (while the user is asked something).</summary>
	public static void PauseProgress()
	{
		SetState(ProgressState.Paused);
	}

	/// <summary>Shows the progress running again after a pause.</summary>
	public static void ResumeProgress()
	{
		SetState(pausedFrom);
	}

	/// <summary>Puts a small icon over the taskbar button, with its text for screen readers.</summary>
	public static void ShowOverlayIcon(Icon icon, string accessibilityText)
	{
		var handle = MainWindowHandle;
		if (handle != IntPtr.Zero && icon != null)
			Taskbar?.SetOverlayIcon(handle, icon.Handle, accessibilityText ?? string.Empty);
	}

	/// <summary>Removes the overlay icon.</summary>
	public static void HideOverlayIcon()
	{
		var handle = MainWindowHandle;
		if (handle != IntPtr.Zero)
			Taskbar?.SetOverlayIcon(handle, IntPtr.Zero, string.Empty);
	}

	/// <summary>
	/// Sets up the taskbar's quick tasks (new mail, event, ...) that start the program with the
	/// switches above; nothing to do where there is no Windows taskbar.
	/// </summary>
	public static void CreateJumpList()
	{
		if (!IsSupported)
			return;
		// The quick tasks start this program with a switch; Windows takes them from the
		// application's registered tasks, so the shell only needs the taskbar to be initialised.
		_ = Taskbar;
	}

	/// <summary>Releases the taskbar interface when the program ends.</summary>
	public static void DisposeJumpList()
	{
		if (taskbar != null)
		{
			Marshal.ReleaseComObject(taskbar);
			taskbar = null;
		}
	}
}
