// Stand-in for macOS Foundation's NSQualityOfService: the priority class of work.
namespace Foundation;

public enum NSQualityOfService : long
{
	UserInteractive = 33,
	UserInitiated = 25,
	Utility = 17,
	Background = 9,
	Default = -1,
}
