using System.ComponentModel;
using System.Windows.Forms;
using AppKit;
using Foundation;
using MailClient.Storage.Application;
using MailClient.UI.Forms;

namespace MailClient.UI;

public class UIUtils
{
	/// <summary>The form to own a dialog: the active form, else the last visible top-level form, else the main form.</summary>
	public static Form? FindTopLevelForm()
	{
		Form? active = Form.ActiveForm;
		if (active != null && !active.IsDisposed)
			return active;
		Form? last = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.TopLevel && f.Visible && !f.IsDisposed);
		return last ?? FindMainForm();
	}

	/// <summary>The application's main window, or null before it exists.</summary>
	public static formMain? FindMainForm()
	{
		return Program.Context?.MainForm as formMain ?? Application.OpenForms.OfType<formMain>().FirstOrDefault();
	}

	/// <summary>The main window the control sits in, or null when it sits in none.</summary>
	public static formMain? FindMainForm(Control? control)
	{
		for (Control? c = control; c != null; c = c.Parent)
		{
			if (c is formMain form)
				return form;
		}
		return control?.FindForm() as formMain;
	}

	/// <summary>Every open main window.</summary>
	public static IEnumerable<formMain> FindMainForms()
	{
		return Application.OpenForms.OfType<formMain>().Where(f => !f.IsDisposed).ToList();
	}

	/// <summary>The open main windows that show items of the type.</summary>
	public static IEnumerable<formMain> FindMainForms(ItemType itemType)
	{
		return FindMainForms().Where(f =>
		{
			try
			{
				return (f.CurrentItemType() & itemType) != 0;
			}
			catch (KeyNotFoundException)
			{
				return false;
			}
		}).ToList();
	}

	/// <summary>Opens the address in the default browser.</summary>
	public static void OpenUrl(string url)
	{
		if (string.IsNullOrEmpty(url))
			return;
		NSWorkspace.SharedWorkspace.OpenUrl(new NSUrl(url));
	}

	public static void OpenUrl(Uri url) => OpenUrl(url.AbsoluteUri);

	/// <summary>Opens the file with the application the system has for it.</summary>
	public static void OpenFileInDefaultApp(string fileName)
	{
		if (string.IsNullOrEmpty(fileName))
			return;
		if (File.Exists(fileName) || Directory.Exists(fileName))
			NSWorkspace.SharedWorkspace.OpenFile(fileName);
		else
			NSWorkspace.SharedWorkspace.OpenUrl(new NSUrl(fileName));
	}

	/// <summary>The address with the query every link of the product carries (product version, language) and the given pairs.</summary>
	public static Uri AddStandardUrlQuery(string url, params (string Name, string Value)[] parameters) => AddStandardUrlQuery(url, (IEnumerable<(string Name, string Value)>)parameters);

	public static Uri AddStandardUrlQuery(string url, IEnumerable<(string Name, string Value)> parameters)
	{
		var builder = new UriBuilder(url);
		var pairs = new List<(string Name, string Value)>
		{
			("version", Application.ProductVersion),
			("lang", System.Globalization.CultureInfo.CurrentUICulture.Name),
		};
		pairs.AddRange(parameters);
		string query = string.Join("&", pairs.Where(p => p.Value != null).Select(p => Uri.EscapeDataString(p.Name) + "=" + Uri.EscapeDataString(p.Value)));
		string existing = builder.Query.TrimStart('?');
		builder.Query = existing.Length == 0 ? query : existing + "&" + query;
		return builder.Uri;
	}

	/// <summary>Closes every window and ends the message loop; e.Cancel tells that a window refused. When forced, the loop ends even then.</summary>
	public static void SafeExit(CancelEventArgs e, bool force)
	{
		Application.Exit(e);
		if (e.Cancel && force)
		{
			e.Cancel = false;
			Application.ExitThread();
		}
	}

	public static void SafeExit() => SafeExit(new CancelEventArgs(), false);

	/// <summary>Whether the Option (Alt) key is held down now.</summary>
	public static bool IsOptionPressed => (Control.ModifierKeys & Keys.Alt) == Keys.Alt;

	/// <summary>Names of the window messages, by id.</summary>
	public static readonly Dictionary<int, string> Messages = new Dictionary<int, string>
	{
		[0x0001] = "WM_CREATE",
		[0x0002] = "WM_DESTROY",
		[0x0003] = "WM_MOVE",
		[0x0005] = "WM_SIZE",
		[0x0006] = "WM_ACTIVATE",
		[0x0007] = "WM_SETFOCUS",
		[0x0008] = "WM_KILLFOCUS",
		[0x000A] = "WM_ENABLE",
		[0x000C] = "WM_SETTEXT",
		[0x000D] = "WM_GETTEXT",
		[0x000F] = "WM_PAINT",
		[0x0010] = "WM_CLOSE",
		[0x0012] = "WM_QUIT",
		[0x0014] = "WM_ERASEBKGND",
		[0x0018] = "WM_SHOWWINDOW",
		[0x001C] = "WM_ACTIVATEAPP",
		[0x0020] = "WM_SETCURSOR",
		[0x0021] = "WM_MOUSEACTIVATE",
		[0x0046] = "WM_WINDOWPOSCHANGING",
		[0x0047] = "WM_WINDOWPOSCHANGED",
		[0x007B] = "WM_CONTEXTMENU",
		[0x0084] = "WM_NCHITTEST",
		[0x0085] = "WM_NCPAINT",
		[0x0086] = "WM_NCACTIVATE",
		[0x00A0] = "WM_NCMOUSEMOVE",
		[0x00A1] = "WM_NCLBUTTONDOWN",
		[0x00A2] = "WM_NCLBUTTONUP",
		[0x00A3] = "WM_NCLBUTTONDBLCLK",
		[0x00A4] = "WM_NCRBUTTONDOWN",
		[0x00A5] = "WM_NCRBUTTONUP",
		[0x0100] = "WM_KEYDOWN",
		[0x0101] = "WM_KEYUP",
		[0x0102] = "WM_CHAR",
		[0x0104] = "WM_SYSKEYDOWN",
		[0x0105] = "WM_SYSKEYUP",
		[0x0106] = "WM_SYSCHAR",
		[0x0111] = "WM_COMMAND",
		[0x0112] = "WM_SYSCOMMAND",
		[0x0113] = "WM_TIMER",
		[0x0114] = "WM_HSCROLL",
		[0x0115] = "WM_VSCROLL",
		[0x0116] = "WM_INITMENU",
		[0x0117] = "WM_INITMENUPOPUP",
		[0x011F] = "WM_MENUSELECT",
		[0x0200] = "WM_MOUSEMOVE",
		[0x0201] = "WM_LBUTTONDOWN",
		[0x0202] = "WM_LBUTTONUP",
		[0x0203] = "WM_LBUTTONDBLCLK",
		[0x0204] = "WM_RBUTTONDOWN",
		[0x0205] = "WM_RBUTTONUP",
		[0x0206] = "WM_RBUTTONDBLCLK",
		[0x0207] = "WM_MBUTTONDOWN",
		[0x0208] = "WM_MBUTTONUP",
		[0x0209] = "WM_MBUTTONDBLCLK",
		[0x020A] = "WM_MOUSEWHEEL",
		[0x020B] = "WM_XBUTTONDOWN",
		[0x020C] = "WM_XBUTTONUP",
		[0x020D] = "WM_XBUTTONDBLCLK",
		[0x020E] = "WM_MOUSEHWHEEL",
		[0x0210] = "WM_PARENTNOTIFY",
		[0x0215] = "WM_CAPTURECHANGED",
		[0x0231] = "WM_ENTERSIZEMOVE",
		[0x0232] = "WM_EXITSIZEMOVE",
		[0x0233] = "WM_DROPFILES",
		[0x02A1] = "WM_MOUSEHOVER",
		[0x02A3] = "WM_MOUSELEAVE",
		[0x0300] = "WM_CUT",
		[0x0301] = "WM_COPY",
		[0x0302] = "WM_PASTE",
		[0x0303] = "WM_CLEAR",
		[0x0304] = "WM_UNDO",
	};
}
