// Stand-in for macOS CoreSpotlight (the macOS host that these machines lack).
namespace CoreSpotlight;

public class CSSearchableItemAttributeSet
{
}
