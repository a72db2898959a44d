// Stand-in for macOS Foundation's NSException: an Objective-C exception object (name, reason, user info); ObjCRuntime.ObjCException carries it into managed code.
namespace Foundation;

public class NSException : NSObject
{
	public NSException(string name, string reason, NSDictionary? userInfo)
	{
		Name = name;
		Reason = reason;
		UserInfo = userInfo;
	}

	public string Name { get; }

	public string Reason { get; }

	public NSDictionary? UserInfo { get; }

	public override string ToString() => Name + ": " + Reason;
}
