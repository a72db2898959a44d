// Stand-in for the Mac bridge (MacApi) (the macOS host that these machines lack).
namespace MacApi.AppKit;

public static class NSSearchPath
{
}
