// Stand-in for macOS Foundation's NSProcessInfo: facts about this process and the system it runs on.
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Foundation;

public class NSProcessInfo : NSObject
{
	public static NSProcessInfo ProcessInfo { get; } = new NSProcessInfo();

	public int ProcessIdentifier { get; } = Process.GetCurrentProcess().Id;

	public string OperatingSystemVersionString => RuntimeInformation.OSDescription;
}
