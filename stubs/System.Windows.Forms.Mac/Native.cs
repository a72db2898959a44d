// Stand-in for the Mac edition of Windows Forms' System.Windows.Forms.Mac.Native: the window message numbers.
namespace System.Windows.Forms.Mac;

public static class Native
{
	public enum Msgs
	{
		WM_ACTIVATE = 0x0006,
		WM_CLOSE = 0x0010,
		WM_KEYDOWN = 0x0100,
	}
}
