// Stand-in for macOS Foundation's NSSearchPathDirectory: the standard folders NSFileManager finds.
namespace Foundation;

public enum NSSearchPathDirectory
{
	LibraryDirectory = 5,
	CachesDirectory = 13,
	ApplicationSupportDirectory = 14,
	DownloadsDirectory = 15,
}
