namespace Xilium.CefGlue;

/// <summary>
/// Kind of value held by a CefValue, list entry or dictionary entry; Invalid for a missing entry.
/// </summary>
public enum CefValueType
{
	Invalid,
	Null,
	Bool,
	Int,
	Double,
	String,
	Dictionary,
	List,
}
