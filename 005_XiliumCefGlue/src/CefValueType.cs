namespace Xilium.CefGlue;

public enum CefValueType
{
	Bool,
	Dictionary,
	Double,
	Int,
	List,
	String,
}
