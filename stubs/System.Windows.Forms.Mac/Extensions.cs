// Stand-in for the Mac edition of Windows Forms' System.Windows.Forms.Mac.Extensions: helpers
// between Windows Forms and the Cocoa objects (menus, key equivalents, views, values of defaults).
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using AppKit;
using Foundation;
using ObjCRuntime;
using WebKit;

namespace System.Windows.Forms.Mac;

public static class Extensions
{
	/// <summary>
	/// Throws the Objective-C exception into managed code.
	/// </summary>
	public static void Raise(NSException exception) => throw new ObjCException(exception);

	/// <summary>
	/// Hides the separators that would show at the top or bottom of the menu or next to another
	/// separator (hidden items not counting); the others show again.
	/// </summary>
	public static void RemoveRedundantSeparators(NSMenu menu)
	{
		NSMenuItem? pending = null;
		bool afterItem = false;
		foreach (var item in menu.Items)
		{
			if (item.IsSeparatorItem)
			{
				item.Hidden = true;
				if (afterItem && pending == null)
				{
					pending = item;
				}
			}
			else if (!item.Hidden)
			{
				if (pending != null)
				{
					pending.Hidden = false;
					pending = null;
				}
				afterItem = true;
			}
		}
	}

	/// <summary>
	/// Whether the view is placed in a view of a Windows Forms form (a form's window).
	/// </summary>
	public static bool IsContainedBySwfControl(this NSView view)
	{
		var top = view;
		while (top.Superview != null)
		{
			top = top.Superview;
		}
		var window = top.Window;
		return window != null && window.IsFormWindow && top == window.ContentView;
	}

	/// <summary>
	/// The web view the view is part of, or null.
	/// </summary>
	public static WebView? FindEnclosingWebView(this NSView view)
	{
		for (NSView? current = view; current != null; current = current.Superview)
		{
			if (current is WebView webView)
			{
				return webView;
			}
		}
		return null;
	}

	/// <summary>
	/// Whether the web view is editing (an editor's view).
	/// </summary>
	public static bool IsWebEditorActive(this WebView webView) => webView.Editable;

	/// <summary>
	/// Whether the system is macOS 12 (Monterey) or later; false on other systems.
	/// </summary>
	public static bool IsMontereyOrHigher(this NSProcessInfo processInfo) =>
		RuntimeInformation.IsOSPlatform(OSPlatform.OSX) && Environment.OSVersion.Version.Major >= 21;

	/// <summary>
	/// The screen resolution of the control, in dots per inch.
	/// </summary>
	public static SizeF GetScreenDeviceDpi(this Control control)
	{
		using var graphics = control.CreateGraphics();
		return new SizeF(graphics.DpiX, graphics.DpiY);
	}

	/// <summary>
	/// The key equivalent (the character a menu shows and matches) and modifiers of a shortcut;
	/// false when the shortcut has no key. Keys.Command (Control here) becomes the ⌘ modifier.
	/// </summary>
	public static bool ToKeyEquivalentAndModifiers(this Keys keys, out string keyEquivalent, out NSEventModifierMask modifiers)
	{
		modifiers = 0;
		if ((keys & Keys.Control) != 0) modifiers |= NSEventModifierMask.CommandKeyMask;
		if ((keys & Keys.Shift) != 0) modifiers |= NSEventModifierMask.ShiftKeyMask;
		if ((keys & Keys.Alt) != 0) modifiers |= NSEventModifierMask.AlternateKeyMask;
		var code = keys & Keys.KeyCode;
		keyEquivalent = code switch
		{
			>= Keys.A and <= Keys.Z => ((char)('a' + (code - Keys.A))).ToString(),
			>= Keys.D0 and <= Keys.D9 => ((char)('0' + (code - Keys.D0))).ToString(),
			>= Keys.NumPad0 and <= Keys.NumPad9 => ((char)('0' + (code - Keys.NumPad0))).ToString(),
			>= Keys.F1 and <= Keys.F24 => ((char)(0xF704 + (code - Keys.F1))).ToString(),
			Keys.Back => "\u232B",
			Keys.Delete => "\u2326",
			Keys.Return => "\r",
			Keys.Escape => "\u001B",
			Keys.Tab => "\t",
			Keys.Space => " ",
			Keys.Up => "\uF700",
			Keys.Down => "\uF701",
			Keys.Left => "\uF702",
			Keys.Right => "\uF703",
			Keys.Home => "\uF729",
			Keys.End => "\uF72B",
			Keys.PageUp => "\uF72C",
			Keys.PageDown => "\uF72D",
			Keys.OemSemicolon => ";",
			Keys.Oemcomma => ",",
			Keys.OemPeriod => ".",
			Keys.OemQuestion => "/",
			Keys.Oemplus => "=",
			Keys.OemMinus => "-",
			Keys.OemOpenBrackets => "[",
			Keys.OemCloseBrackets => "]",
			Keys.OemPipe => "\\",
			Keys.OemQuotes => "'",
			Keys.Oemtilde => "`",
			Keys.Add => "+",
			Keys.Subtract => "-",
			Keys.Multiply => "*",
			Keys.Divide => "/",
			_ => string.Empty,
		};
		return keyEquivalent.Length > 0;
	}

	/// <summary>
	/// The Mac symbol of one key name of a shortcut text (a part of KeysConverter's "Ctrl+Shift+S"):
	/// Ctrl (the ⌘ key here, see Keys.Command) becomes ⌘, Shift ⇧, Alt ⌥, Enter ↩ and so on; a name
	/// with no symbol (a letter, F5) stays as it is. With <paramref name="withName"/> the name
	/// follows the symbol ("⌘ Ctrl").
	/// </summary>
	public static string KeysAsStringToSymbol(this string keyName, bool withName)
	{
		string symbol = keyName.Trim() switch
		{
			"Ctrl" or "Control" or "Command" or "Cmd" => "\u2318",
			"Shift" => "\u21E7",
			"Alt" or "Option" => "\u2325",
			"Enter" or "Return" => "\u21A9",
			"Del" or "Delete" => "\u2326",
			"Back" or "Backspace" => "\u232B",
			"Esc" or "Escape" => "\u238B",
			"Tab" => "\u21E5",
			"Space" => "\u2423",
			"Up" => "\u2191",
			"Down" => "\u2193",
			"Left" => "\u2190",
			"Right" => "\u2192",
			"Home" => "\u2196",
			"End" => "\u2198",
			"PgUp" or "PageUp" or "Prior" => "\u21DE",
			"PgDn" or "PageDown" or "Next" => "\u21DF",
			_ => string.Empty,
		};
		if (symbol.Length == 0)
			return keyName;
		return withName ? symbol + " " + keyName.Trim() : symbol;
	}

	/// <summary>
	/// The value of the key (of a defaults or dictionary node) as T, or the default when it is
	/// missing or cannot be read as T.
	/// </summary>
	public static T GetValue<T>(this NSObject node, string key, T defaultValue)
	{
		var value = node.ValueForKey(new NSString(key));
		if (value == null)
		{
			return defaultValue;
		}
		try
		{
			return FromNSObject(value, typeof(T)) is T result ? result : defaultValue;
		}
		catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException || ex is ArgumentException || ex is NotSupportedException)
		{
			return defaultValue;
		}
	}

	/// <summary>
	/// Sets the key to the value; null removes the key.
	/// </summary>
	public static void SetValue<T>(this NSObject node, string key, T value)
	{
		node.SetValueForKey(ToNSObject(value), new NSString(key));
	}

	private static NSObject? ToNSObject(object? value)
	{
		switch (value)
		{
			case null:
				return null;
			case NSObject obj:
				return obj;
			case string s:
				return new NSString(s);
			case bool b:
				return new NSNumber(b);
			case Enum e:
				return new NSNumber(Convert.ToInt64(e));
			case ulong u:
				return new NSNumber(u);
			case sbyte or byte or short or ushort or int or uint or long:
				return new NSNumber(Convert.ToInt64(value));
			case float or double or decimal:
				return new NSNumber(Convert.ToDouble(value));
			case DateTime d:
				return (NSDate)d;
			case byte[] bytes:
				return new NSData(bytes);
			case string[] strings:
				return NSArray.FromNSObjects(strings.Select(s => (NSObject?)(s == null ? null : new NSString(s))).ToArray());
			default:
				return new NSString(TypeDescriptor.GetConverter(value.GetType()).ConvertToInvariantString(value) ?? string.Empty);
		}
	}

	private static object? FromNSObject(NSObject value, Type type)
	{
		type = Nullable.GetUnderlyingType(type) ?? type;
		if (type.IsInstanceOfType(value))
		{
			return value;
		}
		if (type == typeof(string) || type == typeof(object))
		{
			return value.ToString();
		}
		if (type == typeof(byte[]))
		{
			return (value as NSData)?.ToArray();
		}
		if (type == typeof(string[]))
		{
			return (value as NSArray)?.Snapshot().Select(i => i?.ToString()).ToArray();
		}
		if (type == typeof(DateTime))
		{
			return value is NSDate date ? (DateTime)date : DateTime.Parse(value.ToString(), System.Globalization.CultureInfo.InvariantCulture);
		}
		if (value is NSNumber number)
		{
			if (type == typeof(bool))
			{
				return number.BoolValue;
			}
			if (type.IsEnum)
			{
				return Enum.ToObject(type, number.Int64Value);
			}
			if (type == typeof(float) || type == typeof(double) || type == typeof(decimal))
			{
				return Convert.ChangeType(number.DoubleValue, type, System.Globalization.CultureInfo.InvariantCulture);
			}
			if (type == typeof(ulong))
			{
				return number.UInt64Value;
			}
			return Convert.ChangeType(number.Int64Value, type, System.Globalization.CultureInfo.InvariantCulture);
		}
		var text = value.ToString();
		if (type == typeof(bool))
		{
			return text == "1" || bool.Parse(text);
		}
		if (type.IsEnum)
		{
			return Enum.Parse(type, text, true);
		}
		return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
	}
}
