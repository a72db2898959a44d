// Stand-in for macOS AppKit's NSTextInputContext: the text input state; the keyboard layout comes from Windows Forms' input language.
using System.Windows.Forms;
using Foundation;

namespace AppKit;

public class NSTextInputContext : NSObject
{
	private NSTextInputContext()
	{
	}

	public static NSTextInputContext? CurrentInputContext { get; } = new NSTextInputContext();

	public string? SelectedKeyboardInputSource
	{
		get
		{
			try
			{
				return InputLanguage.CurrentInputLanguage?.LayoutName;
			}
			catch (Exception ex) when (ex is InvalidOperationException || ex is NotSupportedException || ex is NotImplementedException)
			{
				return null;
			}
		}
	}

	/// <summary>
	/// The text view being edited; Windows Forms controls are no Cocoa text clients, so none.
	/// </summary>
	public INSTextInputClient? Client => null;
}
