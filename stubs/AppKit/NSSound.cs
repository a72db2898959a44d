// Stand-in for macOS AppKit's NSSound: a sound file, played through System.Media (WAVE files) where the host has a sound device.
using System.Media;
using Foundation;

namespace AppKit;

public class NSSound : NSObject
{
	private readonly string? path;

	public NSSound(NSUrl url, bool byRef)
	{
		path = url.Path;
	}

	/// <summary>
	/// Starts playing; false when the file cannot be played here.
	/// </summary>
	public bool Play()
	{
		if (path == null || !File.Exists(path))
		{
			return false;
		}
		try
		{
			var player = new SoundPlayer(path);
			player.Load();
			player.Play();
			return true;
		}
		catch (Exception ex) when (ex is InvalidOperationException || ex is IOException || ex is TimeoutException || ex is PlatformNotSupportedException)
		{
			return false;
		}
	}
}
