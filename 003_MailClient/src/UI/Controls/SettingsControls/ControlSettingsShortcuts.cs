using System.Windows.Forms;
using MailClient.QuickActions;

namespace MailClient.UI.Controls.SettingsControls;

/// <summary>
/// The shortcut settings: checks of the keys the user presses to set a shortcut.
/// </summary>
public class ControlSettingsShortcuts
{
	/// <summary>
	/// True for no key or a modifier key alone (Shift, Ctrl, Alt, the Windows or Command keys),
	/// which cannot make a shortcut by themselves: the user has to press the rest of the
	/// combination.
	/// </summary>
	public static bool IsModifierOrNone(Keys keyCode)
	{
		switch (keyCode & Keys.KeyCode)
		{
			case Keys.None:
			case Keys.ShiftKey:
			case Keys.LShiftKey:
			case Keys.RShiftKey:
			case Keys.ControlKey:
			case Keys.LControlKey:
			case Keys.RControlKey:
			case Keys.Menu:
			case Keys.LMenu:
			case Keys.RMenu:
			case Keys.LWin:
			case Keys.RWin:
			case Keys.Apps:
			case Keys.CapsLock:
				return true;
			default:
				return false;
		}
	}

	/// <summary>
	/// The quick action that the key combination (System.Windows.Forms.Keys with its modifiers)
	/// already runs, or null when none does (and for no key).
	/// </summary>
	public static IQuickAction? IsKeystrokeInUseInQuickActions(int shortcut)
	{
		if (shortcut == 0)
			return null;
		return Program.QuickActionsManager.GetQuickActions().FirstOrDefault(q => q.Shortcut == shortcut);
	}
}
