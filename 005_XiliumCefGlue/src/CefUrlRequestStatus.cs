/*
 * Outcome of a URL request: Failed is 0, Success 1.
 */
namespace Xilium.CefGlue;

public enum CefUrlRequestStatus
{
	Failed,
	Success,
}
