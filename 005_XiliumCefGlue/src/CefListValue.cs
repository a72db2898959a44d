/*
 * Keeps an ordered list of CefValue entries addressed by index. Writes go through Put, which
 * rejects negative indexes and grows the list with Null entries through SetSize when the index is
 * past the end. Reads go through At, which turns any out-of-range index into null, so each typed
 * getter returns its default. SetValue, SetList and SetDictionary store copies, GetValue returns
 * one, and Copy duplicates every entry.
 */
using System;
using System.Collections.Generic;

namespace Xilium.CefGlue;

/// <summary>
/// Indexed argument list. Setting past the end grows the list with Null entries; reading a missing
/// index gives the type's default (null for strings, lists and dictionaries).
/// </summary>
public sealed class CefListValue : IDisposable
{
	private readonly List<CefValue> items = new List<CefValue>();

	public static CefListValue Create() => new CefListValue();

	public bool IsValid => true;

	public int Count => items.Count;

	/// <summary>
	/// Grows with Null entries or trims from the end to exactly the size. Example: a list of 2 set
	/// to 5 gains Nulls at 2, 3 and 4; set to 1 it drops index 1.
	/// </summary>
	public bool SetSize(int size)
	{
		if (size < 0)
			return false;
		while (items.Count < size)
			items.Add(CefValue.Create());
		if (items.Count > size)
			items.RemoveRange(size, items.Count - size);
		return true;
	}

	public bool Clear()
	{
		items.Clear();
		return true;
	}

	/// <summary>
	/// Later entries shift down by one, so their indexes change.
	/// </summary>
	public bool Remove(int index)
	{
		if (index < 0 || index >= items.Count)
			return false;
		items.RemoveAt(index);
		return true;
	}

	private CefValue At(int index) => index >= 0 && index < items.Count ? items[index] : null;

	/// <summary>
	/// Example: on an empty list, Put(3, v) first sizes the list to four Nulls, then replaces index
	/// 3, leaving 0 to 2 as Null.
	/// </summary>
	private bool Put(int index, CefValue value)
	{
		if (index < 0)
			return false;
		if (index >= items.Count)
			SetSize(index + 1);
		items[index] = value;
		return true;
	}

	public CefValueType GetValueType(int index) => At(index)?.GetValueType() ?? CefValueType.Invalid;

	public CefValue GetValue(int index) => At(index)?.Copy();

	public bool GetBool(int index) => At(index)?.GetBool() ?? false;

	public int GetInt(int index) => At(index)?.GetInt() ?? 0;

	public double GetDouble(int index) => At(index)?.GetDouble() ?? 0.0;

	public string GetString(int index) => At(index)?.GetString();

	public CefListValue GetList(int index) => At(index)?.GetList();

	public CefDictionaryValue GetDictionary(int index) => At(index)?.GetDictionary();

	public bool SetValue(int index, CefValue value) => Put(index, value?.Copy() ?? CefValue.Create());

	public bool SetNull(int index) => Put(index, CefValue.Create());

	public bool SetBool(int index, bool value) => Put(index, CefValue.Of(CefValueType.Bool, value));

	public bool SetInt(int index, int value) => Put(index, CefValue.Of(CefValueType.Int, value));

	public bool SetDouble(int index, double value) => Put(index, CefValue.Of(CefValueType.Double, value));

	public bool SetString(int index, string value) => Put(index, CefValue.Of(CefValueType.String, value));

	public bool SetList(int index, CefListValue value) => Put(index, CefValue.Of(CefValueType.List, value?.Copy()));

	public bool SetDictionary(int index, CefDictionaryValue value) => Put(index, CefValue.Of(CefValueType.Dictionary, value?.Copy()));

	public CefListValue Copy()
	{
		var copy = new CefListValue();
		foreach (var item in items)
			copy.items.Add(item.Copy());
		return copy;
	}

	/// <summary>
	/// The wrapper holds no native resource; disposing it leaves the list readable through its
	/// owner.
	/// </summary>
	public void Dispose()
	{
	}
}
