using System.Windows.Forms;

namespace MailClient.Common.UI;

/// <summary>
/// Recognizing keyboard shortcuts. The command modifier of the Mac edition (Keys.Command) is the
/// Control key on this host.
/// </summary>
public static class KeysExtensions
{
	private const Keys CommandKey = Keys.Control;

	/// <summary>
	/// The key without its modifiers.
	/// </summary>
	public static Keys Code(this Keys keys)
	{
		return keys & Keys.KeyCode;
	}

	/// <summary>
	/// The shortcut with the command modifier written as Control, as the shared shortcut tables
	/// have them.
	/// </summary>
	public static Keys Compat(this Keys keys)
	{
		return (keys & CommandKey) != 0 ? (keys & ~CommandKey) | Keys.Control : keys;
	}

	/// <summary>
	/// Whether the modifiers are exactly the one that adds single items to a selection.
	/// </summary>
	public static bool IsDisjointModifier(this Keys modifiers)
	{
		return (modifiers & Keys.Modifiers) == CommandKey;
	}

	/// <summary>
	/// Whether the modifiers include the one that adds single items to a selection.
	/// </summary>
	public static bool HasDisjointModifier(this Keys modifiers)
	{
		return (modifiers & CommandKey) != 0;
	}

	/// <summary>
	/// The modifier that makes a drag and drop copy instead of move (Option on the Mac).
	/// </summary>
	public static bool IsDragDropCopyModifier(this Keys modifiers)
	{
		return (modifiers & Keys.Alt) != 0;
	}

	/// <summary>
	/// Whether the key is typed text: no command, control or alt modifier.
	/// </summary>
	public static bool IsPlain(this Keys keys)
	{
		return (keys & (Keys.Control | Keys.Alt | CommandKey)) == 0;
	}

	public static bool IsCopy(this Keys keys)
	{
		return Is(keys, Keys.C) || keys == (Keys.Control | Keys.Insert);
	}

	public static bool IsCut(this Keys keys)
	{
		return Is(keys, Keys.X) || keys == (Keys.Shift | Keys.Delete);
	}

	public static bool IsPaste(this Keys keys)
	{
		return Is(keys, Keys.V) || keys == (Keys.Shift | Keys.Insert);
	}

	/// <summary>
	/// Paste without formatting.
	/// </summary>
	public static bool IsPastePlain(this Keys keys)
	{
		return keys == (CommandKey | Keys.Shift | Keys.V) || keys == (CommandKey | Keys.Shift | Keys.Alt | Keys.V);
	}

	public static bool IsSelectAll(this Keys keys)
	{
		return Is(keys, Keys.A);
	}

	public static bool IsUndo(this Keys keys)
	{
		return Is(keys, Keys.Z);
	}

	public static bool IsRedo(this Keys keys)
	{
		return keys == (CommandKey | Keys.Shift | Keys.Z) || Is(keys, Keys.Y);
	}

	public static bool IsZoomIn(this Keys keys)
	{
		return Is(keys, Keys.Oemplus) || Is(keys, Keys.Add) || keys == (CommandKey | Keys.Shift | Keys.Oemplus);
	}

	public static bool IsZoomOut(this Keys keys)
	{
		return Is(keys, Keys.OemMinus) || Is(keys, Keys.Subtract);
	}

	public static bool IsZoomReset(this Keys keys)
	{
		return Is(keys, Keys.D0) || Is(keys, Keys.NumPad0);
	}

	/// <summary>
	/// The shortcut that closes a window (Command+W).
	/// </summary>
	public static bool IsCloseWindow(this Keys keys)
	{
		return Is(keys, Keys.W);
	}

	private static bool Is(Keys keys, Keys code)
	{
		return keys == (CommandKey | code);
	}
}
