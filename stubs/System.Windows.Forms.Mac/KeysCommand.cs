// Stand-in for the Mac edition of Windows Forms' Keys.Command (the ⌘ modifier): on this host the
// Control key plays its part, so Keys.Command is Keys.Control. It is declared in System.Windows.Forms
// so that files importing only that namespace find it.
namespace System.Windows.Forms;

public static class KeysCommand
{
	extension(Keys)
	{
		public static Keys Command => Keys.Control;
	}
}
