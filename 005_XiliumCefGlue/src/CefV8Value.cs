/*
 * Wraps one script value as one of eleven kinds. Values coming from WebKit go through
 * FromNSObject, which picks the kind and marks them not user-created, while the Create factories
 * make user-created values. Objects, arrays and functions keep their WebScriptObject plus an
 * accessor, which GetValue(string) and SetValue go through. ToNSObject turns a value back into
 * what script calls take, and ToCefValue deep-copies it into a message value by walking array
 * indexes or object keys. The type checks overlap: an Int is also a Double, a non-negative Int is
 * also a UInt, and arrays and functions are also objects.
 */
using System;
using System.Linq;
using Foundation;
using WebKit;

namespace Xilium.CefGlue;

/// <summary>
/// A script value: a primitive read from a WebKit script result, or an object or array held as
/// the WebKit script object and read through an accessor.
/// </summary>
public sealed class CefV8Value : IDisposable
{
	/// <summary>
	/// The value field boxes a bool, int, uint, double, DateTime or string to match the kind;
	/// object kinds leave it null and use scriptObject instead.
	/// </summary>
	private enum Kind { Undefined, Null, Bool, Int, UInt, Double, Date, String, Object, Array, Function }

	private readonly Kind kind;
	private readonly object value;
	private readonly WebScriptObject scriptObject;
	private readonly CefV8Accessor accessor;
	private readonly bool userCreated;

	/// <summary>
	/// The property name a function value was read under.
	/// </summary>
	internal string functionName;

	/// <summary>
	/// An accessor exists only when there is a script object, so for primitives GetValue(string)
	/// gives undefined and SetValue gives false.
	/// </summary>
	private CefV8Value(Kind kind, object value, WebScriptObject scriptObject = null, bool userCreated = true)
	{
		this.kind = kind;
		this.value = value;
		this.scriptObject = scriptObject;
		this.userCreated = userCreated;
		if (scriptObject != null)
			accessor = new CefV8WebScriptObjectAccessor(scriptObject);
	}

	public static CefV8Value CreateUndefined() => new CefV8Value(Kind.Undefined, null);

	public static CefV8Value CreateNull() => new CefV8Value(Kind.Null, null);

	public static CefV8Value CreateBool(bool value) => new CefV8Value(Kind.Bool, value);

	public static CefV8Value CreateInt(int value) => new CefV8Value(Kind.Int, value);

	public static CefV8Value CreateUInt(uint value) => new CefV8Value(Kind.UInt, value);

	public static CefV8Value CreateDouble(double value) => new CefV8Value(Kind.Double, value);

	public static CefV8Value CreateDate(DateTime value) => new CefV8Value(Kind.Date, value);

	/// <summary>
	/// A null string is stored as empty.
	/// </summary>
	public static CefV8Value CreateString(string value) => new CefV8Value(Kind.String, value ?? string.Empty);

	/// <summary>
	/// Shared key used both to tell arrays apart and to read their length.
	/// </summary>
	private static readonly NSString lengthKey = new NSString("length");

	/// <summary>
	/// Converts a WebKit script result: numbers to Int or Double, strings, script objects
	/// (arrays when they have a numeric length, functions when typeof says so); anything else is
	/// undefined.
	/// </summary>
	internal static CefV8Value FromNSObject(WebScriptObject owner, NSObject o)
	{
		switch (o)
		{
			case null:
				return new CefV8Value(Kind.Undefined, null, userCreated: false);
			case NSNull:
				return new CefV8Value(Kind.Null, null, userCreated: false);
			case NSNumber n:
				// There is no Bool branch, so every NSNumber becomes Int or Double: 3.0 gives Int
				// 3, 2.5 gives Double, and 3e10 gives Double because it is above int.MaxValue.
				double d = n.DoubleValue;
				if (Math.Floor(d) == d && d >= int.MinValue && d <= int.MaxValue)
					return new CefV8Value(Kind.Int, (int)d, userCreated: false);
				return new CefV8Value(Kind.Double, d, userCreated: false);
			case NSString s:
				return new CefV8Value(Kind.String, s.ToString(), userCreated: false);
			case WebScriptObject wso:
				// The function test comes before the length test because script functions also
				// have a numeric length. Without an owner, a function is classed as an array.
				if (owner != null && IsScriptFunction(owner, wso))
					return new CefV8Value(Kind.Function, null, wso, false);
				// Any object whose length reads as a number counts as an array.
				if (wso.ValueForKey(lengthKey) is NSNumber)
					return new CefV8Value(Kind.Array, null, wso, false);
				return new CefV8Value(Kind.Object, null, wso, false);
			// Any other object becomes a String holding its ToString text.
			default:
				return new CefV8Value(Kind.String, o.ToString(), userCreated: false);
		}
	}

	private static bool IsScriptFunction(WebScriptObject owner, WebScriptObject candidate)
	{
		// Sets the helper on document on each call and calls it through the returned object. A
		// missing or non-numeric answer counts as not a function.
		var window = owner.EvaluateWebScript("document.isFn__ = function(o) { return typeof o === 'function'; }; document;") as WebScriptObject;
		return window?.CallWebScriptMethod("isFn__", new NSObject[] { candidate }) is NSNumber n && n.BoolValue;
	}

	public bool IsValid => true;
	public bool IsUndefined => kind == Kind.Undefined;
	public bool IsNull => kind == Kind.Null;
	public bool IsBool => kind == Kind.Bool;
	public bool IsInt => kind == Kind.Int;
	/// <summary>
	/// Returns true for a UInt, and also for an Int of 0 or more.
	/// </summary>
	public bool IsUInt => kind == Kind.UInt || (kind == Kind.Int && (int)value >= 0);
	public bool IsDouble => kind == Kind.Double || kind == Kind.Int || kind == Kind.UInt;
	public bool IsDate => kind == Kind.Date;
	public bool IsString => kind == Kind.String;
	public bool IsObject => kind == Kind.Object || kind == Kind.Array || kind == Kind.Function;
	public bool IsArray => kind == Kind.Array;
	public bool IsFunction => kind == Kind.Function;
	public bool IsUserCreated => userCreated;

	public bool GetBoolValue() => kind == Kind.Bool && (bool)value;

	/// <summary>
	/// A double is cast, so 2.9 gives 2 and -2.9 gives -2. Dates, strings and object kinds give 0.
	/// </summary>
	public int GetIntValue() => value switch { int i => i, uint u => (int)u, double d => (int)d, _ => 0 };

	public uint GetUIntValue() => value switch { uint u => u, int i => (uint)i, double d => (uint)d, _ => 0u };

	public double GetDoubleValue() => value switch { double d => d, int i => i, uint u => u, _ => 0.0 };

	/// <summary>
	/// Kinds other than Date give default(DateTime).
	/// </summary>
	public DateTime GetDateValue() => value is DateTime dt ? dt : default;

	/// <summary>
	/// Kinds other than String give the empty string.
	/// </summary>
	public string GetStringValue() => value as string ?? string.Empty;

	public string GetFunctionName() => functionName ?? string.Empty;

	/// <summary>
	/// Array indexes for an array, own enumerable property names for an object, none otherwise.
	/// </summary>
	public string[] GetKeys()
	{
		if (scriptObject == null)
			return new string[0];
		if (kind == Kind.Array)
		{
			// A missing or non-numeric length gives no keys. A length of 3 gives "0", "1", "2".
			int length = (scriptObject.ValueForKey(lengthKey) as NSNumber)?.Int32Value ?? 0;
			return Enumerable.Range(0, length).Select(i => i.ToString()).ToArray();
		}
		// Object.keys is joined with newlines in script and split back here. An empty result gives
		// no keys.
		var window = scriptObject.EvaluateWebScript("document.keys__ = function(o) { return Object.keys(o).join('\\n'); }; document;") as WebScriptObject;
		var keys = window?.CallWebScriptMethod("keys__", new NSObject[] { scriptObject })?.ToString();
		return string.IsNullOrEmpty(keys) ? new string[0] : keys.Split('\n');
	}

	public CefV8Value GetValue(string key)
	{
		// The accessor's exception text is dropped; a failed read gives undefined.
		if (accessor != null && accessor.get(key, this, out var result, out _))
			return result;
		return CreateUndefined();
	}

	/// <summary>
	/// The array is passed as owner, so a function element is still recognised as a function.
	/// </summary>
	public CefV8Value GetValue(int index) => kind == Kind.Array && scriptObject != null
		? FromNSObject(scriptObject, scriptObject.WebScriptValueAtIndex(index))
		: CreateUndefined();

	public bool SetValue(string key, CefV8Value value) => accessor != null && accessor.set(key, this, value, out _);

	/// <summary>
	/// The WebKit object for the value, as script calls expect it.
	/// </summary>
	internal NSObject ToNSObject() => kind switch
	{
		Kind.Undefined => null,
		Kind.Null => NSNull.Null,
		Kind.Bool => new NSNumber((bool)value),
		Kind.Int => new NSNumber((int)value),
		Kind.UInt => new NSNumber((uint)value),
		Kind.Double => new NSNumber((double)value),
		Kind.Date => new NSString(((DateTime)value).ToString("o")),
		Kind.String => new NSString((string)value),
		_ => scriptObject
	};

	/// <summary>
	/// Copies the value into a message value: arrays become lists, objects dictionaries.
	/// </summary>
	internal CefValue ToCefValue()
	{
		var result = CefValue.Create();
		switch (kind)
		{
			case Kind.Bool: result.SetBool((bool)value); break;
			case Kind.Int: result.SetInt((int)value); break;
			// A UInt is stored as Double, since CefValue has no unsigned kind and a uint can
			// exceed int range.
			case Kind.UInt: result.SetDouble((uint)value); break;
			case Kind.Double: result.SetDouble((double)value); break;
			// Dates travel as round-trip ISO 8601 strings.
			case Kind.Date: result.SetString(((DateTime)value).ToString("o")); break;
			case Kind.String: result.SetString((string)value); break;
			case Kind.Array:
				var list = CefListValue.Create();
				var keys = GetKeys();
				// Elements are converted recursively by index, up to the count GetKeys gives.
				for (int i = 0; i < keys.Length; i++)
					list.SetValue(i, GetValue(i).ToCefValue());
				result.SetList(list);
				break;
			case Kind.Object:
				var dict = CefDictionaryValue.Create();
				foreach (var key in GetKeys())
					dict.SetValue(key, GetValue(key).ToCefValue());
				result.SetDictionary(dict);
				// Undefined, Null and Function match no case and stay as the Null that Create
				// gave.
				break;
		}
		return result;
	}

	/// <summary>
	/// Does nothing, so the value stays readable after Dispose.
	/// </summary>
	public void Dispose()
	{
	}
}
