/*
 * Declares a static class named Preferences that has no members.
 */
namespace Xilium.CefGlue;

public static class Preferences
{
}
