/*
 * Holds one value, FunctionCallback, which is therefore 0.
 */
namespace Xilium.CefGlue;

public enum CefNamesMsgOut
{
	FunctionCallback,
}
