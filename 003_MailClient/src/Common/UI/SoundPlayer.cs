using AppKit;
using Foundation;

namespace MailClient.Common.UI;

/// <summary>Plays the sounds of the application (notification and send sounds) through the system's sound player.</summary>
public static class SoundPlayer
{
	/// <summary>Starts playing the sound file; false when it is missing or cannot be played.</summary>
	public static bool Play(string soundFile)
	{
		if (string.IsNullOrEmpty(soundFile) || !File.Exists(soundFile))
			return false;
		return new NSSound(new NSUrl(Path.GetFullPath(soundFile), false), false).Play();
	}
}
