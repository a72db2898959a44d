// Stand-in for the Mac edition of Windows Forms' FontDialog.AllowSystemFontButton (a button of the
// Cocoa font panel that picks the system font). The value is kept per dialog; the font dialog of this
// host has no such button. Declared in System.Windows.Forms so that files importing only that
// namespace find it.
using System.Runtime.CompilerServices;

namespace System.Windows.Forms;

public static class FontDialogMac
{
	private sealed class State
	{
		public bool AllowSystemFontButton;
	}

	private static readonly ConditionalWeakTable<FontDialog, State> states = new();

	extension(FontDialog dialog)
	{
		public bool AllowSystemFontButton
		{
			get => states.GetOrCreateValue(dialog).AllowSystemFontButton;
			set => states.GetOrCreateValue(dialog).AllowSystemFontButton = value;
		}
	}
}
