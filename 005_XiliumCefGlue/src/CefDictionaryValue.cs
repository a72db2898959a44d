/*
 * Stores named values as CefValue entries in a managed dictionary. Setters wrap the value with
 * CefValue.Of and store it through Put, which refuses a null key. Getters go through At, which
 * gives null for a null or missing key, so each typed getter falls back to false, zero or null.
 * SetValue, SetList and SetDictionary store copies of what they are given, and GetValue hands out
 * a copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Xilium.CefGlue;

/// <summary>
/// String-keyed values, e.g. a rectangle sent from script as { left, top, width, height }.
/// Reading a missing key gives the type's default.
/// </summary>
public sealed class CefDictionaryValue : IDisposable
{
	private readonly Dictionary<string, CefValue> items = new Dictionary<string, CefValue>();

	public static CefDictionaryValue Create() => new CefDictionaryValue();

	public bool IsValid => true;

	public int Count => items.Count;

	/// <summary>
	/// A null key is reported as absent instead of reaching the dictionary, which would throw.
	/// </summary>
	public bool HasKey(string key) => key != null && items.ContainsKey(key);

	public string[] GetKeys() => items.Keys.ToArray();

	public bool Remove(string key) => key != null && items.Remove(key);

	public bool Clear()
	{
		items.Clear();
		return true;
	}

	private CefValue At(string key) => key != null && items.TryGetValue(key, out var v) ? v : null;

	private bool Put(string key, CefValue value)
	{
		if (key == null)
			return false;
		items[key] = value;
		return true;
	}

	public CefValueType GetValueType(string key) => At(key)?.GetValueType() ?? CefValueType.Invalid;

	public CefValue GetValue(string key) => At(key)?.Copy();

	public bool GetBool(string key) => At(key)?.GetBool() ?? false;

	public int GetInt(string key) => At(key)?.GetInt() ?? 0;

	public double GetDouble(string key) => At(key)?.GetDouble() ?? 0.0;

	public string GetString(string key) => At(key)?.GetString();

	public CefListValue GetList(string key) => At(key)?.GetList();

	public CefDictionaryValue GetDictionary(string key) => At(key)?.GetDictionary();

	/// <summary>
	/// A null value is stored as a Null entry rather than rejected.
	/// </summary>
	public bool SetValue(string key, CefValue value) => Put(key, value?.Copy() ?? CefValue.Create());

	public bool SetNull(string key) => Put(key, CefValue.Create());

	public bool SetBool(string key, bool value) => Put(key, CefValue.Of(CefValueType.Bool, value));

	public bool SetInt(string key, int value) => Put(key, CefValue.Of(CefValueType.Int, value));

	public bool SetDouble(string key, double value) => Put(key, CefValue.Of(CefValueType.Double, value));

	public bool SetString(string key, string value) => Put(key, CefValue.Of(CefValueType.String, value));

	public bool SetList(string key, CefListValue value) => Put(key, CefValue.Of(CefValueType.List, value?.Copy()));

	public bool SetDictionary(string key, CefDictionaryValue value) => Put(key, CefValue.Of(CefValueType.Dictionary, value?.Copy()));

	/// <summary>
	/// Each entry is copied through CefValue.Copy rather than shared with the new dictionary.
	/// </summary>
	public CefDictionaryValue Copy()
	{
		var copy = new CefDictionaryValue();
		foreach (var item in items)
			copy.items[item.Key] = item.Value.Copy();
		return copy;
	}

	/// <summary>
	/// Holds no native resource, so nothing is released and the entries stay usable.
	/// </summary>
	public void Dispose()
	{
	}

	public override string ToString() => "{" + string.Join(", ", items.Select(kv => kv.Key + ": " + kv.Value)) + "}";
}
