/*
 * Empty class that declares no members, so an instance carries no state or behaviour.
 */
namespace Xilium.CefGlue;

public class CefBeforeDownloadCallback
{
}
