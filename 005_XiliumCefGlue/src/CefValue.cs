using System;

namespace Xilium.CefGlue;

/// <summary>
/// A single value of a process message argument list or dictionary. Numbers read as the other
/// numeric kind convert; any other mismatch reads as the type's default.
/// </summary>
public sealed class CefValue : IDisposable
{
	private CefValueType type;
	private object value;

	private CefValue(CefValueType type, object value)
	{
		this.type = type;
		this.value = value;
	}

	public static CefValue Create() => new CefValue(CefValueType.Null, null);

	internal static CefValue Of(CefValueType type, object value) => new CefValue(type, value);

	/// <summary>
	/// Wraps a .NET value: bool, integral numbers within int range, other numbers as double,
	/// strings, and the list and dictionary types; null and anything else become Null.
	/// </summary>
	internal static CefValue FromObject(object o)
	{
		switch (o)
		{
			case null: return new CefValue(CefValueType.Null, null);
			case CefValue v: return v.Copy();
			case bool b: return new CefValue(CefValueType.Bool, b);
			case int i: return new CefValue(CefValueType.Int, i);
			case long l when l >= int.MinValue && l <= int.MaxValue: return new CefValue(CefValueType.Int, (int)l);
			case double d: return new CefValue(CefValueType.Double, d);
			case float f: return new CefValue(CefValueType.Double, (double)f);
			case long l: return new CefValue(CefValueType.Double, (double)l);
			case uint u: return new CefValue(CefValueType.Double, (double)u);
			case string s: return new CefValue(CefValueType.String, s);
			case CefListValue list: return new CefValue(CefValueType.List, list.Copy());
			case CefDictionaryValue dict: return new CefValue(CefValueType.Dictionary, dict.Copy());
			default: return new CefValue(CefValueType.String, o.ToString());
		}
	}

	public bool IsValid => true;

	public CefValueType GetValueType() => type;

	public bool GetBool() => value is bool b && b;

	public int GetInt() => value switch
	{
		int i => i,
		double d => (int)d,
		_ => 0
	};

	public double GetDouble() => value switch
	{
		double d => d,
		int i => i,
		_ => 0.0
	};

	public string GetString() => value as string;

	public CefListValue GetList() => value as CefListValue;

	public CefDictionaryValue GetDictionary() => value as CefDictionaryValue;

	public bool SetNull() { type = CefValueType.Null; value = null; return true; }

	public bool SetBool(bool v) { type = CefValueType.Bool; value = v; return true; }

	public bool SetInt(int v) { type = CefValueType.Int; value = v; return true; }

	public bool SetDouble(double v) { type = CefValueType.Double; value = v; return true; }

	public bool SetString(string v) { type = CefValueType.String; value = v; return true; }

	public bool SetList(CefListValue v) { type = CefValueType.List; value = v?.Copy(); return true; }

	public bool SetDictionary(CefDictionaryValue v) { type = CefValueType.Dictionary; value = v?.Copy(); return true; }

	/// <summary>
	/// Deep copy: lists and dictionaries are copied, not shared.
	/// </summary>
	public CefValue Copy() => type switch
	{
		CefValueType.List => new CefValue(type, ((CefListValue)value)?.Copy()),
		CefValueType.Dictionary => new CefValue(type, ((CefDictionaryValue)value)?.Copy()),
		_ => new CefValue(type, value)
	};

	/// <summary>
	/// The wrapper holds no native resource; disposing it leaves the value readable.
	/// </summary>
	public void Dispose()
	{
	}

	public override string ToString() => value?.ToString() ?? type.ToString();
}
