/*
 * Message-only exception CefRuntime throws when called out of order.
 */
namespace Xilium.CefGlue;

public class CefRuntimeException : Exception
{
	public CefRuntimeException(string message)
		: base(message)
	{
	}
}
