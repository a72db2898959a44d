// Stand-in for macOS Foundation's NSScriptCommand: a scripting (AppleScript) command sent to the application.
namespace Foundation;

public class NSScriptCommand : NSObject
{
}
